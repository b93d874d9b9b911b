/*
 * Builds and runs the puzzle-select popup, the on-screen puzzle title label and the step-by-step
 * tutorial overlay. Awake stores the instance in a static accessor, and CreateTitles builds every
 * widget once; it must run before Update, SwitchOnTitleBox or TutorialUpdate, because they all use
 * those widgets. SwitchOnTitleBox fills the popup for Grid.comp.validGrids[0] and the current
 * pack, then places it off screen. After that, Update eases it toward the aim point, and its
 * buttons close it, start the puzzle or reopen it through SwitchOnTitleBox. TutorialUpdate reads
 * Grid.comp.tutorialState and redraws the tutorial step whenever Grid.comp.tutorialStateChange is
 * set. The forward button and the two TutorialAllowTouch methods move the state on and raise that
 * flag.
 */
using UnityEngine;

public class Titles : MonoBehaviour {

	/// <summary>
	/// Written with Time.time by the X, tick and new game buttons and by dismissPuzzleSelectBox, so
	/// it always holds the moment the popup was last closed.
	/// </summary>
	public float titleboxdismissedtime;
	// used to see how long status of title box has been not active for, so tutorial stuff doesn't keep popping up

	public bool freeVIPpuzzle;
	// have set this within title box and used to colour in puzzle preview with nice backdrop

	SuSprite titlepic;

	//
	//tutorial box
	//

	public NuiPicture tutorialboxbackground;
	/// <summary>
	/// Back-arrow button mirrored to point forward. Its touch handler advances only the tutorial
	/// steps that wait for a button press.
	/// </summary>
	public NuiButton tutorialforward;
	public NuiFlowingText tutorialtext;

	/// <summary>
	/// Bobbing pointers whose resting anchors are arrow1x/arrow1y and arrow2x/arrow2y.
	/// TutorialUpdate animates them only while they are not hidden.
	/// </summary>
	public NuiPicture tutorialarrow1;
	public NuiPicture tutorialarrow2;
	/// <summary>
	/// Anchor positions chosen per tutorial step. TutorialUpdate adds a diagonal bob offset to them
	/// every time it runs, so changing these moves the arrow's resting point, not its live
	/// position.
	/// </summary>
	public float arrow1x = 0;
	public float arrow1y = 0 ;
	public float arrow2x = 0;
	public float arrow2y = 0 ;
	
	/// <summary>
	/// Target position of the title box container. Update moves the container a quarter of the
	/// remaining distance toward it on each call, and SwitchOnTitleBox sets it from its aim
	/// arguments.
	/// </summary>
	public float titleboxaimXco = 0f;
	public float titleboxaimYco = 0f;

	/// <summary>
	/// Parent of every title box widget, so hiding it recursively hides the whole popup. Update
	/// tests its hidden flag to decide whether to slide it.
	/// </summary>
	public NuiContainer	titleboxContainer;

	NuiPicture titleboxbackground;
	NuiText titleboxTitle;
	NuiText titleboxnametext;
	NuiButton titleboxxButton;
	NuiButton titleboxtickButton;
	NuiButton titleboxnewgameButton;
	NuiText newgametext;
	NuiText sizeText;
	NuiText difficultyText;
	/// <summary>
	/// Cost line of the popup. The red strikethrough is its child, so it moves and hides with it.
	/// </summary>
	NuiText titleboxCost;
	NuiPicture titleboxstrikethrough;

	/// <summary>
	/// Badge shown for the daily free puzzle. Update rocks its rotation while freeVIPpuzzle is set,
	/// and the "free" cost text and strikethrough visibility follow that same flag.
	/// </summary>
	NuiPicture titleboxdailyspecialpicture;
	NuiFlowingText titleboxdailyspecialtext;
	NuiFlowingText titleboxdailyspecialcosttext;

	NuiFlowingText titleboxReward;

	Color textCol;
	Color headingCol;


	/// <summary>
	/// Holds the standalone title label drawn over the grid, separate from the name shown in the
	/// popup.
	/// </summary>
	public Title puzzleTitle;

	/// <summary>
	/// Wraps the single label created in CreateTitles. Nothing else is stored here.
	/// </summary>
	public struct Title {
		public NuiText label;

	}


	/// <summary>
	/// Set by Awake, so if several instances exist, comp returns whichever one woke last.
	/// </summary>
	static Titles m_component;
	public static Titles comp { get { return m_component; } }

	/// <summary>
	/// Runs before Start, so other components can reach comp from their own Start. The widgets
	/// still stay null until CreateTitles runs.
	/// </summary>
	private void Awake() {
		m_component = this;
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// for sliding up title box:

		if (!titleboxContainer.hidden) {

			// Easing step of 25% of the gap. For example, with the box at 700 and the aim at 60,
			// dist is 160 and the box moves to 540 on the next call, then 380, and so on.
			float dist = titleboxContainer.localPositionX - titleboxaimXco;
			dist *= 0.25f;
			// Once the quarter step falls inside (-1, 1), the box snaps exactly onto the aim. The
			// picture and badge placement below runs only on frames where the box is still moving.
			if (dist<1 && dist>-1) {
				titleboxContainer.localPositionX = titleboxaimXco;
			} else {

				if (dist<1 && dist>0) {
					dist = 1;
				}

				if (dist>-1 && dist<0) {
					dist = 1;
				}

				// Subtracting the signed step approaches the aim from either side. A box entering
				// from -700 has a negative dist and moves right.
				titleboxContainer.localPositionX -= dist;
				//picture inside box:
				Vector2 cpos;
				// Keeps the preview picture pinned 126 left and 48 below the container while it
				// slides. The picture is not under the Nui hierarchy, so it must be placed by
				// hand.
				cpos.x = titleboxContainer.localPositionX - 126;
				cpos.y = titleboxContainer.localPositionY - 48;
				titlepic.transform.localPosition =cpos;

				// use set active as this saves on drops in fps for other things
				titlepic.gameObject.SetActive(true );

				// For the free daily puzzle, the preview picture is hidden and the strikethrough
				// and "free" text are shown instead. Otherwise both are hidden. These states
				// persist after the box snaps, because this branch stops running then.
				if (freeVIPpuzzle) {
					titlepic.gameObject.SetActive(false );
					titleboxstrikethrough.hiddenRecursive = false;
					titleboxdailyspecialcosttext.hiddenRecursive = false;
				} else {
					titleboxstrikethrough.hiddenRecursive = true;
					titleboxdailyspecialcosttext.hiddenRecursive = true;
				}

			}

			// wiggle the free:
			if (freeVIPpuzzle) {
				// Rotation swings between -15 and +15 with a period of about 3.14 seconds (2π
				// divided by the factor of 2).
				float coff = (Mathf.Sin (Time.time*2f));
				coff *=15;
				titleboxdailyspecialpicture.localRotation = coff;
			}

		} else {
			// Keeps the separately rendered preview sprite from lingering after the popup is
			// hidden recursively.
			titlepic.gameObject.SetActive(false );
		}


		// The vertical easing runs even while the box is hidden and uses the same 25% step and
		// snap rule as the horizontal one. SwitchOnTitleBox sets Y directly to the aim, so
		// normally this just snaps.
		float dist2 = titleboxContainer.localPositionY - titleboxaimYco;
		dist2 *= 0.25f;

		// The early return ends Update once Y is settled. Anything added after this block would be
		// skipped on those frames.
		if (dist2 <1 && dist2 >-1) {
			titleboxContainer.localPositionY = titleboxaimYco;
			return;
		} 

		if (dist2 <1 && dist2 >0) {
			dist2 = 1;
		}
		
		if (dist2 >-1 && dist2 <0) {
			dist2 = 1;
		}
		
		// Moves a quarter of the remaining vertical gap, with the sign giving the direction.
		titleboxContainer.localPositionY -=dist2;

	}

	/// <summary>
	/// Creates every widget of the title label, tutorial box and title box, plus the cloned preview
	/// sprite, and leaves the title box hidden. It must run once before Update, because Update
	/// dereferences titleboxContainer and titlepic.
	/// </summary>
	public void CreateTitles(NuiRoot root, NuiControlRenderer fontRenderer) {

		int tileboxdepth = 11;


		// the portrait mode pack carousel around chessboard in aimmode 1 causes an offset to the tutorial text 

		Grid.SetupColourSwatches();

		// Vertical shift for the tutorial and title layout. It is 0 when realAspectRatio equals
		// the camera aspect. For example, a real ratio of 0.5 with a camera aspect of 0.75 gives
		// 300 × (1 − 0.667) = 100. It is also reused by updateGridTitles.
		TitlesBoxOffset = 300.0f * (1.0f - (Example.comp.realAspectRatio / Example.comp.referenceCamera.aspect));
		// TitlesBoxOffset only offsets when in portrait mode, otherwise it = 0

		Vector2 pos;
		float scale = 0.45f;
		pos.x = 0;
		pos.y = 25 ;
		// Places the title label near the top (y 430 plus the offset). updateGridTitles later
		// moves it to y −388 plus the offset.
		pos.y = 405 + TitlesBoxOffset + 25;


		Grid.SetupColourSwatches();

		tileboxdepth = 0;

		// Created hidden and empty. Its text and visibility are set later by updateGridTitles,
		// setPuzzleTitleString and setPuzzleTitleViewable.
		puzzleTitle.label = NuiText.Create("label", fontRenderer, pos, "", scale, Grid.cluetextcol, tileboxdepth);
		puzzleTitle.label.parent = root;
		puzzleTitle.label.hiddenRecursive = true;

		Grid.SetupColourSwatches();

		textCol = Grid.popuptextcol;
		headingCol = Grid.popuptextcol;


		//
		//tutorial box:
		//


		tutorialboxbackground = NuiPicture.Create("tutorialboxbackground", Example.comp.mainBlendRenderer, new Vector2(0, 360), "Button_Menu_An.png", tileboxdepth);
		// Stretched horizontally to 1.5 times its width to fit the flowing tutorial text.
		// TutorialUpdate slides it vertically.
		tutorialboxbackground.scale = new Vector2(1.5f, 1.0f);

		Color headingcol = Grid.comp.GetheadingsColour();
		tutorialboxbackground.colour = headingcol;


		// Parented to the tutorial box, so hiding the box recursively also hides this button.
		tutorialforward = NuiButton.Create("tutorialforward", Example.comp.mainBlendRenderer, new Vector2(288, 0), "TutorialButton_Back_An.png", "TutorialButton_Back_Ap.png", "Button_Back_An.png", tileboxdepth);
		tutorialforward.parent = tutorialboxbackground;
		// The negative x scale flips the back-arrow art into a forward arrow. TutorialUpdate keeps
		// the x scale negative when it pulses the button.
		tutorialforward.scale = new Vector2(-1, 1);

		tutorialforward.upColour = Grid.comp.GetBoxesColour();
		tutorialforward.downColour = headingcol;


		// Worked example of the skip rules: from step 2, a press gives 3, which is rewritten to 6.
		// From step 5, a press gives 6, which becomes 8. From step 6, a press goes straight to 7,
		// because the skip checks look only at the new value.
		tutorialforward.onTouchEnded += (NuiButton button, CustomTouch touch) => {

			// only the steps that wait for the forward button move on here:
			if (Grid.comp.tutorialState<7
			    || (Grid.comp.tutorialState>8 && Grid.comp.tutorialState<11)
			    || Grid.comp.tutorialState==13 || Grid.comp.tutorialState==14 || Grid.comp.tutorialState==18
			    || (Grid.comp.tutorialState>19 && Grid.comp.tutorialState<23)) {

				// The ==6 check comes before the ==3 check. A 3 rewritten to 6 is therefore not
				// bumped on to 8 in the same press.
				Grid.comp.tutorialState++;
				// skip ahead:
				if (Grid.comp.tutorialState==6) {
					Grid.comp.tutorialState = 8;
				}
				if (Grid.comp.tutorialState==3) {
					Grid.comp.tutorialState = 6;
				}
				Grid.comp.tutorialStateChange = true;
				
				//sound
				Sfx.instance.Play("select");
			}
			
		};



		// Drawn with the popup renderer and parented to root rather than to the tutorial box.
		// Their anchors are root-space values, and they must be hidden separately.
		tutorialarrow1 = NuiPicture.Create("tutorialarrow1", Example.comp.popupBlendRenderer, new Vector2(0, 0), "arrow.png", tileboxdepth);
		tutorialarrow1.colour = Color.white;
		tutorialarrow1.parent = root;
		tutorialarrow2 = NuiPicture.Create("tutorialarrow2", Example.comp.popupBlendRenderer, new Vector2(50, 0), "arrow.png", tileboxdepth);
		tutorialarrow2.colour = Color.white;
		tutorialarrow2.parent = root;


		Color linkcol = Color.grey;
		// A dark grey at 25% for red, green and blue, used for the tutorial body text.
		linkcol.r= linkcol.g= linkcol.b = 0.25f;

		// The wrap width is 560. TutorialUpdate resets its position to (-50, 46) and its scale to
		// 0.335 on each step change before the step's own overrides.
		tutorialtext = NuiFlowingText.Create("tutorialtext", Example.comp.fontRenderer, new Vector2(-50, 46), 560, "", 0.335f, linkcol, tileboxdepth);
		tutorialtext.parent = tutorialboxbackground;
		tutorialtext.lineSpacingScale = 0.85f;



		//
		//titlebox:
		//
		
		titleboxContainer = NuiContainer.Create("titleboxContainer", new Vector2(60, -320));
		// The container starts at (60, -320) under root. SwitchOnTitleBox overwrites its position
		// each time the popup opens.
		titleboxContainer.parent = root;

		int titleboxzdepth = 6;


		
		// Children of the container are positioned relative to it, so the whole popup moves as one
		// during the slide.
		titleboxbackground = NuiPicture.Create("titleboxbackground", Example.comp.popupBlendRenderer, new Vector2(0, -6 ), "Box_A.png", titleboxzdepth);
		Color boxcol;
		boxcol = Color.white;
		// A white tint at 75% alpha lets the background show slightly through the box.
		boxcol.a = 0.75f;
		titleboxbackground.scale = new Vector2 (1.0f, 1.025f); 

		titleboxbackground.colour = boxcol;
		titleboxbackground.parent = titleboxContainer;


		//for special pictures:
		titleboxdailyspecialpicture = NuiPicture.Create("titleboxdailyspecialpicture", Example.comp.popupBlendRenderer, 
		                                                new Vector2(-124, -44), "Label_Value_An.png", titleboxzdepth);
		// Parented to the background rather than the container, so it moves with the box. Its two
		// texts are children of the badge and rotate with it.
		titleboxdailyspecialpicture.scale = new Vector2(1.425f, 1.425f);
		titleboxdailyspecialpicture.parent = titleboxbackground;		


		// Reads the localized message once at creation. Changing language later does not update
		// this text.
		titleboxdailyspecialtext = NuiFlowingText.Create("titleboxdailyspecialtext", Example.comp.popupFontRenderer, new Vector2(0, 50), 
		                                                 150, Supersonic.TextHandler.GetString("vipofferMess")
		                                                 , 0.375f, Color.white, titleboxzdepth);
		titleboxdailyspecialtext.lineSpacingScale = 0.75f;
		titleboxdailyspecialtext.parent = titleboxdailyspecialpicture;


		// Large "free" label shown over the badge only when freeVIPpuzzle is set. Update toggles
		// it.
		titleboxdailyspecialcosttext = NuiFlowingText.Create("titleboxdailyspecialcosttext", Example.comp.popupFontRenderer, new Vector2(0, 0), 
		                                                 150, Supersonic.TextHandler.GetString("freemess")
		                                                 , 0.6f, Color.white, titleboxzdepth);
		titleboxdailyspecialcosttext.lineSpacingScale = 0.75f;
		titleboxdailyspecialcosttext.parent = titleboxdailyspecialpicture;
		
		
		titleboxzdepth = 6;

		
		// Starts with the new-puzzle heading. SwitchOnTitleBox replaces it according to the
		// heading type.
		titleboxTitle = NuiText.Create("titleboxTitle", Example.comp.popupFontRenderer, new Vector2(0, 156), 
		                               Supersonic.TextHandler.GetString("newpuzzleMess"), 
		                               0.45f, Color.black, titleboxzdepth);
		titleboxTitle.parent = titleboxContainer;
		if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE)
		{
			titleboxTitle.scale = new Vector2 (0.35f, 0.4f); // Make room for new Tutorial text; not enough room
		}
		
		
		scale = 0.4f;
		// The placeholder name is overwritten by SetupTitleOfPuzzle or by "???" for heading types
		// 0, 1 and 3.
		titleboxnametext = NuiText.Create("titleboxnametext", Example.comp.popupFontRenderer, new Vector2(0, 108), "puzzle name", scale, Color.black, titleboxzdepth);
		titleboxnametext.parent = titleboxContainer;
		
		// Depth titleboxzdepth−1, i.e. 5, one step off the box depth of 6, the same offset used
		// for the other buttons.
		titleboxxButton = NuiButton.Create("titleboxxButton", Example.comp.popupBlendRenderer, new Vector2(225, 140), "Button_Close_An.png", "Button_Close_Ap.png", titleboxzdepth-1);
		titleboxxButton.parent = titleboxContainer;
		// Closes the popup without starting a puzzle and re-enables the map icon sprite for the
		// selected grid.
		titleboxxButton.onTouchEnded += (NuiButton button, CustomTouch touch) => {
			
			Sfx.instance.Play("xbutton");
			titleboxContainer.hiddenRecursive = true;

			titleboxdismissedtime = Time.time;
			Grid.comp.SetMapModeIconTextures();
			// Indexes the icon array by validGrids[0], so that value must be a valid icon index
			// when the button is pressed.
			FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true );
					
		};
		
		
		titleboxtickButton = NuiButton.Create("titleboxtickButton", Example.comp.popupBlendRenderer, new Vector2(225, -144), "Button_Tick_An.png", "Button_Tick_Ap.png", titleboxzdepth-1);
		titleboxtickButton.parent = titleboxContainer;
		// Confirms the selection. It plays a fanfare, switches the grid into puzzle mode and hides
		// the popup.
		titleboxtickButton.onTouchEnded += (NuiButton button, CustomTouch touch) => {
			
			Sfx.instance.Play("fanfare2");
			
			if (titleboxnewgameButton.hidden) { // if we don't choose new game, we will clear pause lock:
				// The new game button is visible only for heading type 3, so for every other
				// heading type the selected puzzle's pause-locked flags are cleared here.
				PlayerProgress.ClearPauseLockedFlags(Grid.comp.validGrids[0]);
			}

			// Switching to puzzle mode happens before the popup hides. Both happen in the same
			// touch event.
			Grid.comp.SetPuzzleMode();
			titleboxContainer.hiddenRecursive = true;

			titleboxdismissedtime = Time.time;
		};
		
		
		titleboxnewgameButton = NuiButton.Create("titleboxnewgameButton", Example.comp.popupBlendRenderer, new Vector2(70, -150), "newgame_a.png", "newgame_p.png", titleboxzdepth-1);
		titleboxnewgameButton.parent = titleboxContainer;
		// Closes the popup, restores the map icon, then reopens the popup for the same puzzle at
		// the same aim point. Because SwitchOnTitleBox resets X to ±700, the box slides in again.
		titleboxnewgameButton.onTouchEnded += (NuiButton button, CustomTouch touch) => {
			
			Sfx.instance.Play("select");
			titleboxContainer.hiddenRecursive = true;
			titleboxdismissedtime = Time.time;

			Grid.comp.SetMapModeIconTextures();
			FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true );
			
			// Copies the aim before SwitchOnTitleBox overwrites the fields, though it writes back
			// the same values.
			float xco = titleboxaimXco;
			float yco = titleboxaimYco;
			int pnum = Grid.comp.validGrids[0];
			int cost = 	TextDataCreator.comp.getTokenCost(pnum);
			bool billstyle = false;
			int headtype = 0;
			
			// means we using coins, or nuke 3 grid means one of 'behind the scenes' grids:
			if (PlayerProgress.GetStatusOfThisPuzzle(pnum)==3) {
				// A puzzle with status 3 reopens with heading type 2, which shows the replay
				// heading and the real preview picture.
				headtype = 2;
				cost = 0;
				if (cost>50) {
					billstyle = true;
				}
			} else {
				// Any other status reopens with heading type 1, which shows the continue heading
				// with the "???" placeholder picture. In both branches the cost is 0, so the cost
				// line is cleared.
				headtype = 1;
				cost = 0;
				
			}
			// The piece count comes from getDefaultNumPieces, which feeds the placeholder picture
			// name and the size line.
			SwitchOnTitleBox (headtype, TextDataCreator.comp.getDefaultNumPieces(pnum), cost, billstyle, xco, yco);
			
		};


		scale = 0.35f;
		// Child of the new game button, so it is hidden whenever SwitchOnTitleBox hides the
		// button.
		newgametext = NuiText.Create("newgametext", Example.comp.popupFontRenderer, new Vector2(0, 20), 
		                             Supersonic.TextHandler.GetString("newgameMess"), scale, Color.white,
		                             titleboxzdepth-1);
		newgametext.parent = titleboxnewgameButton;
		if (Example.GetLanguageEnum() == Example.lang.SPANISH)
		{
			newgametext.scale = new Vector2 (0.3f, 0.3f);
		}



		scale = 0.45f;
		
		
		
		// Left-anchored at x −16 so the size, difficulty, cost and reward lines start at the same
		// left edge. Their y values step down by 40: 30, −10, −50, −90.
		sizeText = NuiText.Create("sizeText", Example.comp.popupFontRenderer, new Vector2(-16, 30), Supersonic.TextHandler.GetString("numpiecesMess"), 0.375f, textCol, titleboxzdepth);
		sizeText.horizontalAnchor = Nui.HorizontalAnchor.Left;
		sizeText.parent = titleboxContainer;
		difficultyText = NuiText.Create("difficultyText", Example.comp.popupFontRenderer, new Vector2(-16, -10), Supersonic.TextHandler.GetString("difficultyMess"), 0.375f, headingCol, titleboxzdepth);
		difficultyText.horizontalAnchor = Nui.HorizontalAnchor.Left;
		difficultyText.parent = titleboxContainer;

		// A smaller scale for Russian only. All other languages use 0.375.
		float scl = 0.375f;
		if (Example.GetLanguageEnum() == Example.lang.RUSSIAN)
		{
			scl = 0.35f;
		}
		titleboxCost = NuiText.Create("titleboxCost", Example.comp.popupFontRenderer, new Vector2(-16, -50), Supersonic.TextHandler.GetString("costMess"), scl, headingCol, titleboxzdepth);
		titleboxCost.horizontalAnchor = Nui.HorizontalAnchor.Left;
		titleboxCost.parent = titleboxContainer;

		// Child of the cost text, scaled 5× wide and tilted 3 degrees, so it crosses out the price
		// line.
		titleboxstrikethrough = NuiPicture.Create("titleboxstrikethrough", Example.comp.popupBlendRenderer, new Vector2(90, -20), "strikethrough.png", titleboxzdepth-1);
		titleboxstrikethrough.colour = Color.red;
		titleboxstrikethrough.scale= new Vector2(5f, 1f);
		titleboxstrikethrough.localRotation = 3f;
		titleboxstrikethrough.parent = titleboxCost;
		
		
		// A flowing text with a 200 wrap width. Its y is reset per opening to −90, or −50 when the
		// new game button shows.
		titleboxReward = NuiFlowingText.Create("titleboxReward", Example.comp.popupFontRenderer, new Vector2(-16, -90), 200, Supersonic.TextHandler.GetString("rewardMess"), 0.375f, headingCol, titleboxzdepth);
		titleboxReward.alignment = Nui.Alignment.FlushLeft;
		titleboxReward.horizontalAnchor = Nui.HorizontalAnchor.Left;
		titleboxReward.parent = titleboxContainer;
		
		

		// The preview sprite is cloned outside the Nui tree, under the same parent as the main
		// atlas sprite. Update and SwitchOnTitleBox must therefore place and toggle it directly.
		Transform parent = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
		// The clone comes from TitleSpriteToClone. It is renamed and placed at z 5 under the
		// shared parent.
		SuSprite sprite = Object.Instantiate(SpriteExample.instance.TitleSpriteToClone);
		sprite.name = "titlepic";
		sprite.transform.parent = parent;
		sprite.transform.localPosition = new Vector3(0.0f, 0.0f, 5.0f);
		// 176 by 176 units. SwitchOnTitleBox sets its UVs per puzzle from the renderer's texture
		// atlas.
		sprite.size = new Vector2(176, 176);

		Vector2 mniuv = Vector2.zero;
		Vector2 mxuv = Vector2.one;
		
		sprite.minUV = mniuv;
		sprite.maxUV = mxuv;
		
		// Inactive until the popup slides. Update activates it only while the box is moving.
		sprite.gameObject.SetActive( false );


		titlepic = sprite;


		// The popup stays hidden until SwitchOnTitleBox is called.
		titleboxContainer.hiddenRecursive = true;

	}
	
	/// <summary>
	/// Fills the popup for Grid.comp.validGrids[0] using the current FrontEnd pack. It chooses the
	/// preview picture and UVs, heading, size, difficulty, cost and reward text, then places the
	/// box 700 units to one side so Update slides it to (aimxco, aimyco). Heading types 0, 1 and 3
	/// hide the real picture and name.
	/// </summary>
	public void SwitchOnTitleBox(int headingtype, int puzzlelength, int cost, bool coinsortokens, float aimxco, float aimyco) {		

		// using global FrontEnd.comp.whichpuzzlepack to get right name for picture:

		freeVIPpuzzle = false;
		// A puzzle counts as the free daily VIP puzzle only when both its number and its pack
		// match. The flag is cleared first, so it never carries over from a previous opening.
		if ((Grid.comp.VIPDailyFreePuzzleNumber == Grid.comp.validGrids[0]) && (Grid.comp.VIPDailyFreePuzzlePack == FrontEnd.comp.whichpuzzlepack)) {
			freeVIPpuzzle = true;
		}

		// The box is shown immediately, but at x ±700, so it enters from off screen.
		titleboxContainer.hiddenRecursive = false;

		Vector2 mniuv = Vector2.zero;
		Vector2 mxuv = Vector2.one;

		TextureAtlas textureAtlas = Example.comp.lisamosaicBlendRenderer.textureAtlas;
		
		// Default naming splits the grid number into groups of 20: the letter is the remainder and
		// the digit is the group plus 1. For example, grid 45 gives 2 and 5, so it becomes
		// "F3.png". Packs not matched below, such as 0 and 6, keep this name.
		int picnum = Grid.comp.validGrids[0] / 20 ;

		int picntwo = Grid.comp.validGrids[0] - (picnum * 20);
		
		char cha = (char)(picntwo + 65); // 0 becomes 'A'

		picnum ++;
		string picname = "" + cha + picnum + ".png";
		// default one



		if (FrontEnd.comp.whichpuzzlepack == 1) {
			// Summer and Winter use groups of 8. For example, grid 45 gives 5 and 5, so it becomes
			// "SummerF6.png".
			picnum = Grid.comp.validGrids[0] / 8 ; 
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 8); 
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "Summer" + cha + picnum + ".png"; 

		}

		if (FrontEnd.comp.whichpuzzlepack == 2) {
			picnum = Grid.comp.validGrids[0] / 8 ; 
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 8); 
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "Winter" + cha + picnum + ".png"; 
			
		}


		if (FrontEnd.comp.whichpuzzlepack == 3) {
			picnum = Grid.comp.validGrids[0] / 20 ;
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 20);
			
			// Pack 3 reverses the letter within each group of 20. For example, grid 45 gives
			// remainder 5, turned into 14, so it becomes "dO3.png".
			picntwo = 19 - picntwo;
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "d" + cha + picnum + ".png";
			
		}

		// Packs 4, 5, 7, 8, 9 and 10 use groups of 10. For example, grid 45 gives "PetStoreF5.png"
		// for pack 4.
		if (FrontEnd.comp.whichpuzzlepack == 4) {
			
			picnum = Grid.comp.validGrids[0] / 10 ;
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 10);
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "PetStore" + cha + picnum + ".png";
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 5) {

			
			picnum = Grid.comp.validGrids[0] / 10 ;
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 10);
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "Restaurant" + cha + picnum + ".png";

		}

		if (FrontEnd.comp.whichpuzzlepack == 7) {
			
			
			picnum = Grid.comp.validGrids[0] / 10 ;
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 10);
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "HomeSweetHome" + cha + picnum + ".png";
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 8) {
			
			
			picnum = Grid.comp.validGrids[0] / 10 ;
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 10);
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "WildAnimals" + cha + picnum + ".png";
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 9) {
			
			
			picnum = Grid.comp.validGrids[0] / 10 ;
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 10);
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "ThemePark" + cha + picnum + ".png";
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 10) {
			
			
			picnum = Grid.comp.validGrids[0] / 10 ;
			
			picntwo = Grid.comp.validGrids[0] - (picnum * 10);
			
			cha = (char)(picntwo + 65);
			
			picnum ++;
			picname = "" + "OnTheBeach" + cha + picnum + ".png";
			
		}

		if (FrontEnd.comp.whichpuzzlepack==11) {
			

			// Packs 11 and 12 take the picture name directly from TextDataCreator rather than
			// computing it.
			picname = TextDataCreator.comp.getnmappng(Grid.comp.validGrids[0]);
			
		}

		if (FrontEnd.comp.whichpuzzlepack==12) {
			
			
			picname = TextDataCreator.comp.getnmappng(Grid.comp.validGrids[0]);
			
		}
		
		if (headingtype==0 || headingtype==1  || headingtype==3) { // if we dont own puzzle, we look in currency hub for preview picture:

			// The placeholder name depends only on puzzlelength. For example, a length of 10 gives
			// "question10.png". This replaces any pack-specific name chosen above.
			picname = "question" + puzzlelength + ".png";
			titleboxnametext.text = "???";
		}

		
		// The picture must exist in the lisamosaic renderer's atlas. Its UV rectangle is copied
		// onto the preview sprite.
		TextureAtlas.SubTexture info = textureAtlas.GetSubTexture(picname);
		mniuv = info.uvMin;
		mxuv = info.uvMax;

		// For owned pictures in pack 3, the min and max U values are swapped, which mirrors the
		// preview horizontally to match the reversed letter order used above.
		if (headingtype!=0 && headingtype!=1 && headingtype!=3 && FrontEnd.comp.whichpuzzlepack==3) {
			mxuv.x = info.uvMin.x;
			mniuv.x = info.uvMax.x;
		}

		titlepic.minUV = mniuv;
		titlepic.maxUV = mxuv;
		// The mesh must be rebuilt after changing minUV and maxUV for the new picture to show.
		titlepic.UpdateMeshUVs();



		titleboxaimXco = aimxco;
		titleboxaimYco = aimyco;
		
		
		
		// swoop in from intended side:
		if (aimxco>0) {
			// A positive aim enters from the right at 700. Zero or negative aims enter from the
			// left at −700.
			titleboxContainer.localPositionX = 700;
		} else {
			titleboxContainer.localPositionX = -700;
		}
		// Y is set straight to the aim, so only the horizontal slide animates.
		titleboxContainer.localPositionY = aimyco;
		
		// Heading type 0 normally shows the new-puzzle heading, but switches to the continue
		// wording when cost is 0.
		if (headingtype==0) {
			titleboxTitle.text = Supersonic.TextHandler.GetString("newpuzzleMess");
			if (cost==0)  {
				titleboxTitle.text = Supersonic.TextHandler.GetString("continuewithpuzzleMess");
			}

		}
		
		if (headingtype==1) {
			titleboxTitle.text = Supersonic.TextHandler.GetString("continuewithpuzzleMess");
		}
		
		
		if (headingtype==2) {
			titleboxTitle.text = Supersonic.TextHandler.GetString("replaypuzzleMess");
		}


		if (headingtype == 3) {
			titleboxTitle.text = Supersonic.TextHandler.GetString("continuepuzzleMess");
		}

		// Only heading type 3 shows the new game button. The tick handler and the reward offset
		// below both depend on this visibility.
		if (headingtype==3) {
			titleboxnewgameButton.hiddenRecursive = false;
		} else {
			titleboxnewgameButton.hiddenRecursive = true;
		}
		
		
		// Shows the grid as N x N. For example, 15 gives "… 15 x 15".
		sizeText.text = Supersonic.TextHandler.GetString("numpiecesMess") + " " + puzzlelength + " x " + puzzlelength;
		
		

		// change string with difficulty level
		int diffval = TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]);
		// The localized "difficulty" prefix plus a space is kept only for languages not listed
		// below. French, German, Italian, Portuguese and Russian show just the difficulty word.
		difficultyText.text = Supersonic.TextHandler.GetString("difficultyMess") + " ";
		if (Example.GetLanguageEnum() == Example.lang.FRENCH)
		{
			difficultyText.text = "";
		}
		
		if (Example.GetLanguageEnum() == Example.lang.GERMAN)
		{
			difficultyText.text = "";
		}
		if (Example.GetLanguageEnum() == Example.lang.ITALIAN)
		{
			difficultyText.text = "";
		}
		if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE)
		{
			difficultyText.text =  "";
		}
		if (Example.GetLanguageEnum() == Example.lang.RUSSIAN)
		{
			difficultyText.text = "";
		}
		
		
		
		// Values 0 to 4 map to super easy through super hard. Any other value leaves only the
		// prefix.
		if (diffval==0) {
			difficultyText.text += Supersonic.TextHandler.GetString("supereasyMess");
		}
		
		if (diffval==1) {
			difficultyText.text += Supersonic.TextHandler.GetString("easyMess");
		}
		
		if (diffval==2) {
			difficultyText.text += Supersonic.TextHandler.GetString("mediumMess");
		}
		
		if (diffval==3) {
			difficultyText.text += Supersonic.TextHandler.GetString("hardMess");
		}
		
		if (diffval==4) {
			difficultyText.text += Supersonic.TextHandler.GetString("superhardMess");
		}
		
		
		// The coinsortokens flag picks the currency word: true gives coins, false gives tokens.
		if (coinsortokens) {
			titleboxCost.text = Supersonic.TextHandler.GetString("costMess") + " " + cost + " " + Supersonic.TextHandler.GetString("coinsMess");
		} else {
			titleboxCost.text = Supersonic.TextHandler.GetString("costMess") + " " + cost + " " + Supersonic.TextHandler.GetString("tokensMess");
		}
		
		// A zero cost hides the cost line entirely, regardless of currency.
		if (cost==0) {
			titleboxCost.text = "";
		}
		
		
		
		// For the highlighted affordable puzzle while the video flag is set, the cost line becomes
		// the watch-video text. This applies even when cost is 0. Non-English languages drop the
		// cost prefix.
		if (Grid.comp.highlightaffordablepuzzle == Grid.comp.validGrids[0]) {
			if (Grid.comp.flashvideopuzzle) {
				titleboxCost.text = Supersonic.TextHandler.GetString("costMess") + " " + Supersonic.TextHandler.GetString("watchaddMess");
				if (Example.GetLanguageEnum() != Example.lang.ENGLISH ){
					titleboxCost.text = Supersonic.TextHandler.GetString("watchaddMess");
				}
			}
		}

		
		// The reward line sits at −90 normally, and moves up to −50 when the new game button
		// occupies the lower area.
		float offadjust = -90f;
		if (!titleboxnewgameButton.hidden) {
			offadjust = -50f;
		}


		// Building the reward string also sets TextDataCreator.comp.forcedrewardamount as a side
		// effect.
		titleboxReward.text = GetRewardStringForPuzzle(Grid.comp.validGrids[0]);
		titleboxReward.localPositionY = offadjust; // -90
	
		// hide initially so does not look like its sliding in
		titlepic.gameObject.SetActive( false );
	}

	/// <summary>
	/// Returns the reward line for a puzzle and sets TextDataCreator.comp.forcedrewardamount. That
	/// amount is −1 for locked puzzles or status 0 or 1, and the replay reward otherwise. A zero
	/// reward gives the no-reward message. Otherwise it picks the singular or plural token word.
	/// </summary>
	string GetRewardStringForPuzzle(int puzzlenum) {
		string st = "";
		
		
		int ansreward = 0;
		
		TextDataCreator.comp.forcedrewardamount = -1; // use default
	
		// Locked puzzles show an unknown reward "?" and keep the forced amount at −1.
		if ( PlayerProgress.IsThisPuzzleLocked(puzzlenum)) {
			st = Supersonic.TextHandler.GetString("rewardMess") + " ?";
			return st;
		} 


		// Statuses 0 and 1 are also shown as "?". Every other status goes on to the replay reward.
		int unlockstate = PlayerProgress.GetStatusOfThisPuzzle(puzzlenum);
		if (unlockstate==0 || unlockstate==1) {
			st = Supersonic.TextHandler.GetString("rewardMess") + " ?";
			return st;
		} 
		
		// The reward comes only from difficulty, through getReplayReward.
		ansreward = getReplayReward(puzzlenum);
		
		TextDataCreator.comp.forcedrewardamount = ansreward; // as now using ansreward for reward rtext, and not rewardvalue

		
		if (ansreward==0) {
			st = Supersonic.TextHandler.GetString("norewardMess");
			return st;
		} 
		
		st = Supersonic.TextHandler.GetString("rewardMess") + " ";
		
		// The plural word is used only above 1. For example, 2 gives "… 2 tokens", and 1 gives "…
		// 1 token".
		if (ansreward>1) {
			st += ansreward + " " + Supersonic.TextHandler.GetString("tokensMess");
		} else {
			st += ansreward + " " + Supersonic.TextHandler.GetString("tokenMess");
		}
		
		return st;

	
	}

	/// <summary>
	/// Maps difficulty to a token reward: 0 or 1 gives 1, 2 gives 2, and 3 or 4 gives 3. Any other
	/// difficulty gives 0, which GetRewardStringForPuzzle turns into the no-reward message.
	/// </summary>
	public int getReplayReward(int pnum) {
		int ansreward = 0;
		
		int diffval = TextDataCreator.comp.getDifficulty(pnum);
		
		if (diffval==0) {
			ansreward = 1;
		}
		
		if (diffval==1) {
			ansreward = 1;
		}
		
		if (diffval==2) {
			ansreward = 2;
		}
		
		if (diffval==3) {
			ansreward = 3;
		}

		if (diffval==4) {
			ansreward = 3;
		}

		return ansreward;
		
		
	}


	/// <summary>
	/// Moves the title label to the bottom at half scale, shows it, and sets it to the
	/// touch-the-grid prompt.
	/// </summary>
	public void updateGridTitles () {
		float adjusty = TitlesBoxOffset;
		// This call first writes the puzzle name into the label. The prompt assigned below then
		// replaces it, while the popup's name text keeps the puzzle name.
		SwitchOffAnswerTiles();
		Vector2 tilepos;
		tilepos.x = 0;
		// y −388 plus the aspect offset computed in CreateTitles. It is 0 until CreateTitles has
		// run.
		tilepos.y = -388 + adjusty;
		puzzleTitle.label.position = tilepos;
		tilepos.x = 0.5f;
		tilepos.y = 0.5f;
		puzzleTitle.label.scale = tilepos;
		// Assigning this text after SwitchOffAnswerTiles matters; in the reverse order the puzzle
		// name would show instead.
		puzzleTitle.label.text = Supersonic.TextHandler.GetString("touchthegridMess");
		puzzleTitle.label.hiddenRecursive = false;
	}
	
	
	/// <summary>
	/// Writes the selected puzzle's name into both the popup name text and the grid title label.
	/// This replaces any "???" placeholder set by SwitchOnTitleBox.
	/// </summary>
	public void SetupTitleOfPuzzle () {
		titleboxnametext.text = puzzleTitle.label.text = TextDataCreator.comp.getPuzzleNameString(Grid.comp.validGrids[0]);
		
	}

	/// <summary>
	/// Refreshes the puzzle name and, in view mode 0 after the first puzzle has been beaten, starts
	/// the navigation buttons.
	/// </summary>
	public void SwitchOffAnswerTiles () {

		SetupTitleOfPuzzle();

		// Before the first puzzle is beaten, the navigation buttons are not started here.
		if (Grid.comp.viewMode == 0f && PlayerProgress.HasPlayerBeatenFirstPuzzle()) {
			Grid.comp.startNavButtons(true );
		}

	
	}

	// this might be used for other info popups to:
	public void setPuzzleTitleViewable(bool state) {
		// The argument is a hidden flag: passing true hides the label.
		puzzleTitle.label.hiddenRecursive = state;
	}
	
	/// <summary>
	/// Replaces the label text without changing its visibility or position.
	/// </summary>
	public void setPuzzleTitleString(string st) {
		puzzleTitle.label.text = st;
	}
	
	/// <summary>
	/// Records the puzzle at the grid's gridX and gridY as status 2 and plays the completion sound.
	/// It does nothing once the solved sequence has started, so calls after that point neither
	/// replay the sound nor record again.
	/// </summary>
	public void SolvePuzzle() {
		if (!(Grid.comp.solvedsequencestarted)) {
			
			Sfx.instance.PlayWithPitchAndVolume("PuzzleComplete", 1f, 1f);
			
			// gridX and gridY are cast to int, so fractional values are truncated.
			PlayerProgress.UpdateIndividualPuzzle((int)Grid.comp.gridX, (int)Grid.comp.gridY, 2);
		}
	}

	/// <summary>
	/// Closes the popup the same way the X button does, but it does not restore the map icon or
	/// play a sound.
	/// </summary>
	public void dismissPuzzleSelectBox () {
		titleboxContainer.hiddenRecursive = true;

		titleboxdismissedtime = Time.time;
	}

	/// <summary>
	/// Set in CreateTitles from the aspect ratio, and read by updateGridTitles.
	/// </summary>
	float TitlesBoxOffset = 0;

	/// <summary>
	/// Draws the tutorial overlay. It slides the box down, rebuilds the step's text, arrows and
	/// preview squares when tutorialStateChange is set, then animates the arrows, the forward
	/// button pulse and the per-step demo squares from Time.time.
	/// </summary>
	public void TutorialUpdate() {

		// no need for tutorial in aimmode now anymore:

		if (Grid.comp.viewModeAim==1f) {
			// In aim mode 1, the box and both arrows are hidden and nothing else runs, including
			// the state-change rebuild.
			tutorialboxbackground.hiddenRecursive = true;
			tutorialarrow1.hidden = true;
			tutorialarrow2.hidden = true;
			return;
		}

		// Only a doingTutorial value of exactly 1 shows the tutorial. Any other value hides it.
		if (Grid.comp.doingTutorial != 1) {
			tutorialboxbackground.hiddenRecursive = true;
			tutorialarrow1.hidden = true;
			tutorialarrow2.hidden = true;
			return;
		}
		// we wait until puzzle intro is over...

		float aimy = 360;

		// Screens narrower than 8:12, i.e. with an aspect below about 0.667, rest the box 20 units
		// higher.
		if( ( 8.0f / 12.0f ) / Example.comp.referenceCamera.aspect > 1.0f )
		{
			aimy = 380;
		}


		// The box only ever moves down toward its rest height. A step change resets it to 600, so
		// it drops in again.
		if (tutorialboxbackground.localPositionY > aimy) {
			// Moves half the remaining distance, clamped to between 1 and 16. For example, from
			// 600 with a target of 360 that is 120, clamped to 16. At 361 it is 0.5, raised to 1,
			// so it lands on 360.
			float ydif = tutorialboxbackground.localPositionY - aimy;
			ydif /= 2;
			if (ydif > 16 ) {
				ydif = 16;
			}
			if (ydif < 1) {
				ydif = 1;
			}


			tutorialboxbackground.localPositionY -= ydif;
		}


		// The rebuild runs once per step change. The flag is cleared at the end of the block.
		if (Grid.comp.tutorialStateChange == true) {



			tutorialarrow1.hidden = true;
			tutorialarrow2.hidden = true;

			// Common defaults are applied first: arrows hidden, box back at y 600, text at (-50,
			// 46) and scale 0.335. Each case then overrides only what differs.
			tutorialboxbackground.localPositionY = 600;
			tutorialtext.localPositionX = -50;
			tutorialtext.localPositionY = 46;
			tutorialtext.scale = new Vector2(0.335f, 0.335f);


			// States with no case here, such as values above 25, keep only the defaults and
			// whatever box visibility was already set.
			int choz = Grid.comp.tutorialState;
			switch (choz) {
			// First step: the text is enlarged to 0.5, the bottom HUD is turned off and the puzzle
			// map container is hidden.
			case 0:
				tutorialboxbackground.hiddenRecursive = false;

				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut1Mess");

				Info.comp.bottomhudonoffaim = 0;

				tutorialtext.scale = new Vector2(0.5f, 0.5f);

				FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(true);
				break;
			// Shows the puzzle map container again and sets the puzzle-mode icon textures.
			case 1:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut2Mess");

				tutorialtext.scale = new Vector2(0.4f, 0.4f);
				tutorialtext.localPositionY = 40.0f;
				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.localPositionY = 52.0f;
				}
				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.localPositionY = 52.0f;
				}


				FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(false);
				Grid.comp.setPuzzleModeIconTextures(Grid.comp.puzzlegridsize);

				Info.comp.bottomhudonoffaim = 0;
				
				if (PlayerProgress.HasPlayerBeatenFirstPuzzle()) { // if we've already beaten a puzzle this suddenly appears ready to use
					Info.comp.bottomhudonoffaim = 1;
					Info.comp.XButton.hiddenRecursive = true;
					Info.comp.FullButton.hiddenRecursive = true;
					Info.comp.AnchorButton.hiddenRecursive = true;
					Info.comp.AnchorButtonPinned.hiddenRecursive = true;
					Info.comp.HUDtick.hiddenRecursive = true;
				}
				
				break;
			case 2:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut3Mess");
				tutorialtext.scale = new Vector2(0.4f, 0.4f);
				tutorialtext.localPositionY = 52.0f;
				break;
			// Step 3 has no extra squares here. If the forward button is pressed from step 2, the
			// state jumps from 3 to 6, so this case is reached only by setting the state directly.
			case 3:
				tutorialboxbackground.hiddenRecursive = false;

				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut4Mess");

				tutorialarrow1.hidden = false;
				arrow1x = -220f;
				arrow1y = 116;
				tutorialtext.scale = new Vector2(0.4f, 0.4f);
				tutorialtext.localPositionY =36.0f;
				break;
			// Step 4's row of squares is animated every time TutorialUpdate runs, in the state 4
			// block below.
			case 4:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut5Mess");

				tutorialarrow1.hidden = false;
				arrow1x = -220f;
				arrow1y = 116;
				tutorialtext.scale = new Vector2(0.4f, 0.4f);
				tutorialtext.localPositionY =52.0f;
				break;
			case 5:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut6Mess");
				tutorialtext.scale = new Vector2(0.4f, 0.4f);
				tutorialtext.localPositionY = 52.0f;

				tutorialarrow1.hidden = false;
				arrow1x = -240f;
				arrow1y = -4;

				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.scale = new Vector2(0.35f, 0.35f);
					tutorialtext.localPositionY = 48.0f;
				}
				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.scale = new Vector2(0.35f, 0.35f);
					tutorialtext.localPositionY = 48.0f;
				}

				break;
			case 6:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut7Mess");
				tutorialtext.scale = new Vector2(0.4f, 0.4f);
				tutorialarrow1.hidden = false;
				arrow1x = -220f;
				arrow1y = 56f;
				
				tutorialtext.localPositionY = 36.0f;
				break;
			// Hides the forward button, because step 7 advances through grid touches handled in
			// TutorialAllowTouchInGrid.
			case 7:
				comp.tutorialboxbackground.hiddenRecursive = false;
				comp.tutorialforward.hidden = true;
				
				comp.tutorialtext.text = Supersonic.TextHandler.GetString("PCtut8Mess");
				tutorialtext.localPositionX = 0;
				tutorialtext.scale = new Vector2(0.50f, 0.50f);
				if (Example.GetLanguageEnum() == Example.lang.ITALIAN) {
					tutorialtext.localPositionY = 28;
				}

				
				break;
			// Step 8 advances only by filling columns 2 and 6. The squares drawn below preview
			// those columns, and each arrow points at one of them.
			case 8:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialforward.hidden = true;
			
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut9Mess");
				
				tutorialarrow1.hidden = false;
				arrow1x = -36;
				arrow1y = 190;
				tutorialarrow2.hidden = false;
				arrow2x = 204;
				arrow2y = 190;
				
				// Rows 0 and 2 to 7 are marked in columns 2 and 6. Row 1 is skipped.
				Grid.comp.SetPuzzleSquareSprite (2, 0, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				Grid.comp.SetPuzzleSquareSprite (6, 0, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				
				for (int i = 2; i < 8; i++) {
					Grid.comp.SetPuzzleSquareSprite (2, i, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
					Grid.comp.SetPuzzleSquareSprite (6, i, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				}
				tutorialtext.localPositionY = 44f;
				tutorialtext.localPositionX = 0;
				tutorialtext.scale = new Vector2(0.475f, 0.475f);
				if (Example.GetLanguageEnum() == Example.lang.SPANISH) {
					tutorialtext.scale = new Vector2(0.425f, 0.425f);
				}
				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.scale = new Vector2(0.425f, 0.425f);
				}
				
				break;
				
				
			case 9:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut10Mess");
				tutorialarrow1.hidden = false;
				
				arrow1x = -156;
				arrow1y = 190;
				tutorialtext.localPositionY = 52;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.localPositionY = 42;
				}
				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.localPositionY = 42;
				}
				break;
			case 10:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut11Mess");
				tutorialarrow1.hidden = false;
				
				arrow1x = -156;
				arrow1y = 190;
				
				tutorialtext.localPositionY = 36;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.localPositionY = 52.0f;
				}
				if (Example.GetLanguageEnum() == Example.lang.ITALIAN) {
					tutorialtext.localPositionY = 52.0f;
				}
				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.scale = new Vector2(0.375f, 0.375f);
				}
				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.localPositionY = 52.0f;
				}
				break;
				
			// Step 11 turns the bottom HUD on and shows the X and full buttons. The arrow points
			// at the X button, which pulses while this step lasts.
			case 11:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut12Mess");
				tutorialarrow1.hidden = false;
				
				Info.comp.bottomhudonoffaim = 1;

				Info.comp.XButton.hidden = false;
				Info.comp.FullButton.hiddenRecursive = false;
				// Places the HUD tick 20 units to the right of the full button.
				Info.comp.HUDtick.localPositionX = Info.comp.FullButton.localPositionX + 20.0f;
				Info.comp.HUDtick.hiddenRecursive = false;

				arrow1x = 10;
				arrow1y = -370;

				tutorialtext.localPositionX = 0;
				tutorialtext.localPositionY = 28;
				tutorialtext.scale = new Vector2(0.5f, 0.5f);

				if (Example.GetLanguageEnum() == Example.lang.FRENCH){
					tutorialtext.localPositionY = 36;
					tutorialtext.scale = new Vector2(0.45f, 0.45f);
				}

				if (Example.GetLanguageEnum() == Example.lang.GERMAN){
					tutorialtext.localPositionY = 52;
				}
				
				if (Example.GetLanguageEnum() == Example.lang.ITALIAN){
					tutorialtext.localPositionY = 52;
				}
				
				if (Example.GetLanguageEnum() == Example.lang.SPANISH) {
					tutorialtext.localPositionY = 52;
				}

				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE){
					tutorialtext.localPositionY = 36;
					tutorialtext.scale = new Vector2(0.45f, 0.45f);
				}

				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN){
					tutorialtext.localPositionY = 48;
				}
				break;
				
				
			// Step 12 is the column-0 step in colour mode. It previews rows 0 and 2 to 7 with
			// value 2.
			case 12:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut13Mess");
				
				// These seven cells match the counter check for state 12 in
				// TutorialAllowTouchInGrid: it looks for six already set, plus the cell being
				// touched.
				Grid.comp.SetPuzzleSquareSprite (0, 0, 2, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				for (int i = 2; i < 8; i++) {
					Grid.comp.SetPuzzleSquareSprite (0, i, 2, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				}
				tutorialtext.localPositionX = 0;
				tutorialtext.localPositionY = 28;
				tutorialtext.scale = new Vector2(0.50f, 0.50f);
				
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.localPositionY = 24;
					tutorialtext.scale = new Vector2(0.45f, 0.45f);
				}
				
				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.localPositionY = 24;
					tutorialtext.scale = new Vector2(0.45f, 0.45f);
				}
				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.localPositionY = 24;
					tutorialtext.scale = new Vector2(0.45f, 0.45f);
				}
				break;
				
				
			// Steps 13 and 14 keep the forward button visible, because its handler advances them.
			case 13:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut14Mess");
				tutorialtext.localPositionY = 36;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.localPositionY = 52;
				}
				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.localPositionY = 52;
				}
				break;
				
				
			case 14:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut15Mess");
				tutorialtext.localPositionY = 52;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				
				tutorialarrow1.hidden = false;
				arrow1x = -220f;
				arrow1y = 116;
				
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.localPositionY = 48;
					tutorialtext.scale = new Vector2(0.325f, 0.325f);
				}
				
				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.localPositionY = 48;
					tutorialtext.scale = new Vector2(0.335f, 0.335f);
				}
				if (Example.GetLanguageEnum() == Example.lang.ITALIAN) {
					tutorialtext.localPositionY = 48;
					tutorialtext.scale = new Vector2(0.335f, 0.335f);
				}
				if (Example.GetLanguageEnum() == Example.lang.SPANISH) {
					tutorialtext.localPositionY = 48;
					tutorialtext.scale = new Vector2(0.325f, 0.325f);
				}

				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.localPositionY = 48;
					tutorialtext.scale = new Vector2(0.325f, 0.325f);
				}

				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.localPositionY = 48;
					tutorialtext.scale = new Vector2(0.325f, 0.325f);
				}

				break;
				
			// Points at the full button, which pulses in the state 15 block below.
			case 15:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut16Mess");
				tutorialarrow1.hidden = false;
				
				arrow1x = -110;
				arrow1y = -370;
				
				tutorialtext.localPositionX = 0;
				tutorialtext.scale = new Vector2(0.50f, 0.50f);
				break;
				
				
			// Step 16 previews cells 1, 3, 4, 5 and 7 of row 0. It advances through row-0 touches.
			case 16:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut17Mess");
				
				tutorialarrow1.hidden = false;
				arrow1x = -220f;
				arrow1y = 116;
				
				Grid.comp.SetPuzzleSquareSprite (1, 0, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				Grid.comp.SetPuzzleSquareSprite (3, 0, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				Grid.comp.SetPuzzleSquareSprite (4, 0, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				Grid.comp.SetPuzzleSquareSprite (5, 0, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				Grid.comp.SetPuzzleSquareSprite (7, 0, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				
				tutorialtext.localPositionX = 0;
				tutorialtext.scale = new Vector2(0.50f, 0.50f);
				if (Example.GetLanguageEnum() == Example.lang.ITALIAN) {
					tutorialtext.localPositionY = 36;
				}

				break;
				
			// Two arrows point at columns 1 and 5. The squares preview rows 2 to 6 of column 1 and
			// rows 2 to 5 of column 5.
			case 17:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut18Mess");
				
				tutorialarrow1.hidden = false;
				arrow1x = -96;
				arrow1y = 190;
				tutorialarrow2.hidden = false;
				arrow2x = 144;
				arrow2y = 190;
				
				
				
				// The bounds 1+1 and 6+1 make i run from 2 to 6.
				for (int i = 1 + 1; i < 6 + 1; i++) {
					Grid.comp.SetPuzzleSquareSprite (1, i, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				}
				
				for (int i = 1 + 1; i < 5 + 1; i++) {
					Grid.comp.SetPuzzleSquareSprite (5, i, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				}
				
				tutorialtext.localPositionY = 52;
				tutorialtext.localPositionX = 0;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				break;
				
				
			// Step 18 clears the column 1 and 5 previews drawn for step 17 by passing false for
			// rows 0 to 6 and 0 to 5.
			case 18:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut19Mess");
				tutorialtext.localPositionY = 36;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.scale = new Vector2(0.39f, 0.39f);
				}
				if (Example.GetLanguageEnum() == Example.lang.SPANISH) {
					tutorialtext.localPositionY = 52;
				}
				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.localPositionY = 52;
				}
				// i runs from 0 to 6 here, covering every row the step 17 check counts in column
				// 1.
				for (int i = 0; i < 1+6; i++) {
					Grid.comp.SetPuzzleSquareSprite (1, i, 1, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
				}
				
				for (int i = 0; i < 1+5; i++) {
					Grid.comp.SetPuzzleSquareSprite (5, i, 1, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
				}
				
				break;
				
			// The colour-mode preview: cell (1,7), column 3 rows 2 to 5, column 4 rows 2 to 7,
			// column 5 rows 6 to 7 and column 7 rows 2 to 5. That is 17 cells, the shape checked
			// in TutorialAllowTouchInGrid state 19.
			case 19:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut20Mess");
				
				Grid.comp.SetPuzzleSquareSprite (1, 7, 2, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				for (int i = 2; i < 6; i++) {
					Grid.comp.SetPuzzleSquareSprite (3, i, 2, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				}
				for (int i = 2; i < 8; i++) {
					Grid.comp.SetPuzzleSquareSprite (4, i, 2, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				}
				for (int i = 6; i < 8; i++) {
					Grid.comp.SetPuzzleSquareSprite (5, i, 2, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				}
				for (int i = 2; i < 6; i++) {
					Grid.comp.SetPuzzleSquareSprite (7, i, 2, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				}
				
				tutorialtext.localPositionX = 0;
				tutorialtext.scale = new Vector2(0.50f, 0.50f);
				if (Example.GetLanguageEnum() == Example.lang.ITALIAN) {
					tutorialtext.localPositionY = 52;
					tutorialtext.scale = new Vector2(0.45f, 0.45f);
				}
				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.localPositionY = 52;
					tutorialtext.scale = new Vector2(0.45f, 0.45f);
				}
				break;
				
			case 20:
				tutorialboxbackground.hiddenRecursive = false;

				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut21Mess");
				tutorialtext.scale = new Vector2(0.50f, 0.50f);
				break;
				
			case 21:
				tutorialboxbackground.hiddenRecursive = false;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut22Mess");
				tutorialtext.localPositionY = 52;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.localPositionY = 42;
				}

				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.scale = new Vector2(0.35f, 0.35f);
				}

				break;
				
			case 22:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut23Mess");
				tutorialtext.localPositionY = 52;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.scale = new Vector2(0.375f, 0.375f);
				}

				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.localPositionY = 46;
					tutorialtext.scale = new Vector2(0.325f, 0.325f);
				}

				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.localPositionY = 46;
					tutorialtext.scale = new Vector2(0.325f, 0.325f);
				}

				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.localPositionY = 46;
					tutorialtext.scale = new Vector2(0.325f, 0.325f);
				}

				break;
				
				
			// Step 23 advances through the clue touch at row 6 handled in
			// TutorialAllowTouchInClue, so the forward button is hidden.
			case 23:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut24Mess");
				
				tutorialarrow1.hidden = false;
				arrow1x = -250f;
				arrow1y = -244;
				
				tutorialtext.localPositionX = 0;
				tutorialtext.localPositionY = 28;
				tutorialtext.scale = new Vector2(0.50f, 0.50f);
				
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.localPositionY = 42;
				}
				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.localPositionY = 42;
				}
				
				if (Example.GetLanguageEnum() == Example.lang.ITALIAN) {
					tutorialtext.localPositionY = 42;
				}
				
				if (Example.GetLanguageEnum() == Example.lang.SPANISH) {
					tutorialtext.localPositionY = 42;
				}
				
				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.localPositionY = 42;
				}

				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.localPositionY = 42;
				}

				break;
				
				
			// Step 24's row 6 clue squares and its arrow are refreshed each time TutorialUpdate
			// runs, in the block near the end of this method.
			case 24:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut25Mess");
				
				
				tutorialtext.localPositionX = 0;
				tutorialtext.localPositionY = 52;
				tutorialtext.scale = new Vector2(0.50f, 0.50f);
				
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.localPositionY = 48;
				}
				
				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.localPositionY = 48;
				}
				
				break;
				
				
			// Step 25 is the last case. The forward button stays hidden, and no handler shown here
			// advances past it.
			case 25:
				tutorialboxbackground.hiddenRecursive = false;
				tutorialforward.hidden = true;
				
				tutorialtext.text = Supersonic.TextHandler.GetString("PCtut26Mess");
				
				
				tutorialtext.localPositionX = 0;
				tutorialtext.localPositionY = 52;
				tutorialtext.scale = new Vector2(0.40f, 0.40f);
				
				if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
					tutorialtext.scale = new Vector2(0.375f, 0.375f);
				}
				
				if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
					tutorialtext.scale = new Vector2(0.375f, 0.375f);
				}

				if (Example.GetLanguageEnum() == Example.lang.ITALIAN) {
					tutorialtext.scale = new Vector2(0.375f, 0.375f);
				}

				if (Example.GetLanguageEnum() == Example.lang.SPANISH) {
					tutorialtext.scale = new Vector2(0.365f, 0.365f);
				}

				if (Example.GetLanguageEnum() == Example.lang.PORTUGUESE) {
					tutorialtext.scale = new Vector2(0.325f, 0.325f);
				}

				if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
					tutorialtext.scale = new Vector2(0.35f, 0.35f);
				}

				break;
				
				
			}
			
			
			
			// Clearing the flag means the layout above is not rebuilt until a handler raises it
			// again.
			Grid.comp.tutorialStateChange = false;
		}

		// The second arrow is animated only when the first is visible, so showing arrow 2 alone
		// leaves it static.
		if (tutorialarrow1.hidden == false) {

			// for tutorial arrow:
			
			float radsin = Mathf.Sin (Time.time * 5f);
			
			// The sine is scaled by 8, and positive values are clamped to 0, giving a value
			// between −8 and 0.
			radsin *= 8;
			
			if (radsin>0) {
				radsin = 0;
			}
			
			float cox = arrow1x;
			float coy = arrow1y ;
			
			// coff ranges from 1 to 2 and is used both as the arrow scale and in the bob offset.
			float coff = (Mathf.Sin (Time.time * 5f)) + 1f;
			coff /= 2f;
			coff += 1f;
			// Combined offset: sin 1 gives −20, sin 0 gives −15, and sin −1 gives −18. The arrow
			// therefore bobs between 15 and 20 units up and left of its anchor.
			radsin -=(coff) * 10f;
			
			// Adding to x and subtracting from y with the same value moves the arrow along a
			// diagonal, left and up.
			cox += radsin;
			coy -= radsin;

			tutorialarrow1.localPositionX = cox;
			tutorialarrow1.localPositionY = coy;
			tutorialarrow1.scale= new Vector2(coff, coff);

			// now the other arrow if its there and if shown:
			if (tutorialarrow2.hidden == false) {
				cox = arrow2x;
				coy = arrow2y;
				
				cox += radsin;
				coy -= radsin;

				tutorialarrow2.localPositionX = cox;
				tutorialarrow2.localPositionY = coy;
				tutorialarrow2.scale= new Vector2(coff, coff);
			}

		}

		// Step 4 demo: row 0 is cleared, then seven cells are filled starting at 0 or 1. ch flips
		// every 2/3 of a second, so the run of seven shifts by one square.
		if (Grid.comp.tutorialState == 4) {
			for (int i = 0; i < 8; i++) {
				Grid.comp.SetPuzzleSquareSprite (i, 0, 0, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			}
			
			// ch is the lowest bit of floor(1.5 × time), so it is 0 or 1.
			int ch = (int)(Time.time * 1.5f);
			ch &= 1;
			
			for (int i = 0; i < 7; i++) {
				Grid.comp.SetPuzzleSquareSprite (i + ch, 0, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
			}
			
		}
		
		
		// Step 5 demo: row 2 shows two pairs of squares. The first pair starts at ch, from 0 to 3.
		// The second starts at ch+3+ch2, with at least one gap square between the pairs.
		if (Grid.comp.tutorialState == 5) {
			for (int i = 0; i < 8; i++) {
				Grid.comp.SetPuzzleSquareSprite (i, 0, 0, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
				Grid.comp.SetPuzzleSquareSprite (i, 2, 0, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			}
			
			// ch is the low two bits of the whole seconds, so it cycles 0, 1, 2, 3.
			int ch = (int)Time.time;
			ch &= 3;
			
			for (int i = 0; i < 2; i++) {
				Grid.comp.SetPuzzleSquareSprite (i + ch, 2, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
			}
			// ch2 is the low two bits of half-second ticks, so it also cycles 0 to 3.
			int ch2 = (int)(Time.time * 2f);
			ch2 &= 3;
			
			// Pulls ch2 down so the second pair's first cell is at most 6, keeping the pair within
			// columns 0 to 7. For example, ch 3 and ch2 2 drop to ch2 0, giving cells 6 and 7.
			// Because ch is at most 3, ch2 never goes below 0.
			while (ch + ch2 + 3 > 6) {
				ch2--;
			}
			for (int i = 0; i < 2; i++) {
				Grid.comp.SetPuzzleSquareSprite (i + ch + 3 + ch2, 2, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
			}
			
		}


		// Step 6 fills row 1 with value 1 and clears row 2, every time TutorialUpdate runs.
		if (Grid.comp.tutorialState == 6) {
			for (int i = 0; i < 8; i++) {
				Grid.comp.SetPuzzleSquareSprite (i, 1, 1, Grid.comp.puzzlegridsize, true, Info.comp.whichcolourselected);
				Grid.comp.SetPuzzleSquareSprite (i, 2, 0, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			}
			
			
		}
		
		// During step 8, row 2 is cleared except columns 2 and 6, the two columns this step fills.
		if (Grid.comp.tutorialState == 8) {
			
			Grid.comp.SetPuzzleSquareSprite(0 , 2, 0, Grid.comp.puzzlegridsize, false , 	Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite(1 , 2, 0, Grid.comp.puzzlegridsize, false , 	Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite(3 , 2, 0, Grid.comp.puzzlegridsize, false , 	Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite(4 , 2, 0, Grid.comp.puzzlegridsize, false , 	Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite(5 , 2, 0, Grid.comp.puzzlegridsize, false , 	Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite(7, 2, 0, Grid.comp.puzzlegridsize, false , 	Info.comp.whichcolourselected);
		}

		// The sine is clamped to 0 or below, then shifted and scaled to a pulse from 0.875 to 1.
		float cohup = Mathf.Sin (Time.time * 8f);
		if (cohup >0) {
			cohup = 0;
		}

		cohup += 8;
		cohup /= 8;

		// Keeps the negative x scale set at creation, so the pulsing button still points forward.
		tutorialforward.scale = new Vector2(-cohup, cohup);

		// Step 11 pulses the X button at 0.7 of the pulse. Step 12 sets it back to a steady 0.7.
		if (Grid.comp.tutorialState == 11) {
			Info.comp.XButton.scale = new Vector2(cohup*0.7f, cohup*0.7f);
		}

		if (Grid.comp.tutorialState == 12) {
			Info.comp.XButton.scale = new Vector2(0.7f, 0.7f);
		}
		
		// Step 15 pulses both layers of the full button. Step 16 restores them to 0.7.
		if (Grid.comp.tutorialState == 15) {
			Info.comp.FullButton.scale = new Vector2(cohup*0.7f, cohup*0.7f);
			Info.comp.FullButtonFront.scale = new Vector2(cohup*0.7f, cohup*0.7f);
		}

		if (Grid.comp.tutorialState == 16) {
			Info.comp.FullButton.scale = new Vector2(0.7f, 0.7f);
			Info.comp.FullButtonFront.scale = new Vector2(0.7f, 0.7f);
		}

		
		// In step 19, black/white mode shows an arrow at the X button and pulses it. Colour mode
		// hides the arrow and keeps the button steady. This check runs every time TutorialUpdate
		// runs, after the switch, so it overrides that step's layout.
		if (Grid.comp.tutorialState == 19) {
			if (Info.comp.blackwhitemode) {
				tutorialarrow1.hidden = false;
				arrow1x = 10;
				arrow1y = -370;
				
				Info.comp.XButton.scale = new Vector2(cohup*0.7f, cohup*0.7f);

			} else {
				tutorialarrow1.hidden = true;
				Info.comp.XButton.scale = new Vector2(0.7f, 0.7f);
			}

		}

		// Step 24 draws row 6 clue squares with values 1 and 2 every time TutorialUpdate runs,
		// then chooses an arrow by mode.
		if (Grid.comp.tutorialState == 24) {
			
			
			
			Grid.comp.SetPuzzleSquareSprite (1, 6, 1, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite (2, 6, 1, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite (6, 6, 1, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite (7, 6, 1, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);

			Grid.comp.SetPuzzleSquareSprite (0, 6, 2, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite (3, 6, 2, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite (4, 6, 2, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			Grid.comp.SetPuzzleSquareSprite (5, 6, 2, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
			// Colour mode points at and pulses the full button, and black/white mode hides the
			// arrow. This is the mirror of step 19.
			if (!Info.comp.blackwhitemode) {
				tutorialarrow1.hidden = false;
				arrow1x = -110;
				arrow1y = -370;
				
				Info.comp.FullButton.scale = new Vector2(cohup*0.7f, cohup*0.7f);
				Info.comp.FullButtonFront.scale = new Vector2(cohup*0.7f, cohup*0.7f);

			} else {
				tutorialarrow1.hidden = true;

				Info.comp.FullButton.scale = new Vector2(0.7f, 0.7f);
				Info.comp.FullButtonFront.scale = new Vector2(0.7f, 0.7f);

			}

		}
		
	}
	
	
	
	
	/// <summary>
	/// Returns whether a clue touch is accepted during the tutorial. Only the row 6 clue at x −1 in
	/// step 23 is accepted. It advances the state and turns on black/white mode.
	/// </summary>
	public bool TutorialAllowTouchInClue(int x, int y) {
		
		// Every other state or clue position returns false.
		if (Grid.comp.tutorialState == 23) {
			if (y == 6) {
				if (x == -1) {
					Grid.comp.tutorialState ++;
					Grid.comp.tutorialStateChange = true;
					
					Info.comp.blackwhitemode = true; // swap over to black/ white board
					
					return true;
				}
			}
			
			
		}
		
		
		
		// Rejects every clue touch not matched above.
		return false;
		
	}
	
	
	/// <summary>
	/// Returns whether a grid touch at (x, y) is accepted during the tutorial, and advances the
	/// state when the touch completes that step's pattern. Touches outside the grid, at −1, in
	/// unlisted states or in the wrong colour mode return false.
	/// </summary>
	public bool TutorialAllowTouchInGrid(int x, int y) {
		
		// Bounds checks come first, so the array reads below stay inside the grid for both x and
		// y.
		if (x >= Grid.comp.puzzlegridsize) {
			return false;
		}
		if (y >= Grid.comp.puzzlegridsize) {
			return false;
		}
		if (x == -1) {
			return false;
		}
		if (y == -1) {
			return false;
		}
		
		
		
		// In step 7 (black/white mode), any empty cell in row 1 is accepted.
		if (Grid.comp.tutorialState == 7) {
			if (Info.comp.blackwhitemode) {
				if (y == 1) {
					// Only cells still at 0 are accepted, so a touch cannot clear a filled cell.
					// This also means the touched cell is not included in the counts below.
					if (Grid.comp.pixelsonoff [x + y * Grid.comp.puzzlegridsize] == 0) {
						
						// Counts row 1 cells already at 1. With seven counted, this touch is the
						// eighth.
						int counter = 0;
						
						for (int i = 0; i < 8; i++) {
							if (Grid.comp.pixelsonoff [i + y * Grid.comp.puzzlegridsize] == 1) {
								counter ++;
							}
						}
						
						// When this touch fills row 1, the state is set to 4 rather than
						// incremented, and the change flag makes TutorialUpdate redraw.
						if (counter == 7) {
							Grid.comp.tutorialState = 4;
							Grid.comp.tutorialStateChange = true;
						}
						
						
						return true;
					}
					
				}
				
			}
		}
		
		
		// Step 8 accepts empty cells in columns 2 and 6 only, in black/white mode.
		if (Grid.comp.tutorialState == 8) {
			if (Info.comp.blackwhitemode) { // only allow here in for now
				
				// The column 2 and column 6 branches run the same count over both columns, so
				// either column can be the last one finished.
				if (x == 2) {
					if (Grid.comp.pixelsonoff [x + y * Grid.comp.puzzlegridsize] == 0) {
						int counter = 0;
						for (int i2 = 0; i2 < 8; i2++) {
							if (Grid.comp.pixelsonoff [2 + i2 * Grid.comp.puzzlegridsize] == 1) {
								counter++;
							}
							if (Grid.comp.pixelsonoff [6 + i2 * Grid.comp.puzzlegridsize] == 1) {
								counter++;
							}
						}
						
						// The two columns hold 16 cells, so 15 already set means this touch
						// completes them.
						if (counter == 15) {
							Grid.comp.tutorialState += 1;
							Grid.comp.tutorialStateChange = true;
						}
						
						return true ;
					}
				}
				
				if (x == 6) {
					if (Grid.comp.pixelsonoff [x + y * Grid.comp.puzzlegridsize] == 0) {
						int counter = 0;
						for (int i2 = 0; i2 < 8; i2++) {
							if (Grid.comp.pixelsonoff [2 + i2 * Grid.comp.puzzlegridsize] == 1) {
								counter++;
							}
							if (Grid.comp.pixelsonoff [6 + i2 * Grid.comp.puzzlegridsize] == 1) {
								counter++;
							}
						}
						
						if (counter == 15) {
							Grid.comp.tutorialState += 1;
							Grid.comp.tutorialStateChange = true;
						}
						
						return true ;
					}
				}
				
			}
			
		}
		
		// Step 12 is in colour mode and counts column 0 cells at value 2 rather than 1.
		if (Grid.comp.tutorialState == 12) {
			if (!Info.comp.blackwhitemode) {
				
				if (x == 0) {
					if (Grid.comp.pixelsonoff [x + y * Grid.comp.puzzlegridsize] == 0) {
						
						int counter = 0;
						
						for (int i = 0; i < 8; i++) {
							if (Grid.comp.pixelsonoff [x + i * Grid.comp.puzzlegridsize] == 2) {
								counter ++;
							}
						}
						
						// Six already at 2 means this touch is the seventh, matching the seven
						// cells previewed for step 12.
						if (counter == 6) {
							Grid.comp.tutorialState += 1;
							Grid.comp.tutorialStateChange = true;
						}
						
						return true;
						
					}
				}
				
			}
		}


		// Step 16 accepts any empty cell in row 0, but counts only columns 1 to 7 at value 1.
		if (Grid.comp.tutorialState == 16) {
			if (Info.comp.blackwhitemode) {
				if (y == 0) {
					if (Grid.comp.pixelsonoff [x + y * Grid.comp.puzzlegridsize] == 0) {
						int counter = 0;
						
						for (int i = 1; i < 8; i++) {
							if (Grid.comp.pixelsonoff [i + y * Grid.comp.puzzlegridsize] == 1) {
								counter++;
							}
						}
						
						// Six set means this touch gives seven among the counted columns. If this
						// touch is at column 0, it is still accepted and still advances.
						if (counter == 6) {
							Grid.comp.tutorialState += 1;
							Grid.comp.tutorialStateChange = true;
						}
						
						
						return true ;
					}
				}
				
			}
			
		}
		
		// Step 17 accepts columns 1 and 5. The state check runs before the row limit below, so a
		// completing count can advance the state even when this touch is then refused.
		if (Grid.comp.tutorialState == 17) {
			if (Info.comp.blackwhitemode) { // only allow here for now
				if (x == 1 || x == 5) {
					if (Grid.comp.pixelsonoff [x + y * Grid.comp.puzzlegridsize] == 0) {
						
						int counter = 0;
						
						// Counts column 1 rows 0 to 6 (7 cells) and column 5 rows 0 to 5 (6
						// cells), 13 in all.
						for (int i = 0; i < 6+1; i++) {
							if (Grid.comp.pixelsonoff [1 + i * Grid.comp.puzzlegridsize] == 1) {
								counter ++;
							}
						}
						for (int i = 0; i < 5+1; i++) {
							if (Grid.comp.pixelsonoff [5 + i * Grid.comp.puzzlegridsize] == 1) {
								counter ++;
							}
						}
						
						// Twelve already set means only one counted cell remains.
						if (counter == 12) {
							Grid.comp.tutorialState += 1;
							Grid.comp.tutorialStateChange = true;
						}
						
						// Column 1 accepts rows below 7 and column 5 rows below 6. Lower rows
						// return false.
						if (x == 1) {
							// line 1:
							if (y < 2 + 5) {
								return true;
							}
						}
						if (x == 5) {
							// line 5:
							if (y < 1 + 5) {
								return true;
							}
						}
						return false;
						
					}
				}
			}
			
		}
		
		
		// Step 19 is in colour mode and accepts only the 17 cells of its pattern, which are listed
		// in the checks below.
		if (Grid.comp.tutorialState == 19) {
			if (!Info.comp.blackwhitemode) {
				// Collects whether (x, y) is one of the pattern cells, so a single emptiness check
				// follows.
				bool allowtouch = false;
				if (x == 1) {
					if (y == 7) {
						allowtouch = true;
					}
				}
				if (x == 3) {
					if (y > 1 && y < 2+3+1) {
						allowtouch = true;
					}
				}
				if (x == 4) {
					if (y > 1) {
						allowtouch = true;
					}
				}
				if (x == 5) {
					if (y > 5) {
						allowtouch = true;
					}
				}
				if (x == 7) {
					if (y > 1 && y < 2 + 4) {
						allowtouch = true;
					}
				}
				
				if (allowtouch) {
					if (Grid.comp.pixelsonoff [x + y * Grid.comp.puzzlegridsize] == 0) {
						
						int counter = 0;
						
						// Counts pattern cells already at value 2 over all five parts of the
						// shape.
						if (Grid.comp.pixelsonoff [1 + 7 * Grid.comp.puzzlegridsize] == 2) {
							counter++;
						}
						for (int i = 2; i < 2 + 4; i++) {
							if (Grid.comp.pixelsonoff [3 + i * Grid.comp.puzzlegridsize] == 2) {
								counter++;
							}
							if (Grid.comp.pixelsonoff [7 + i * Grid.comp.puzzlegridsize] == 2) {
								counter++;
							}
						}
						for (int i = 2; i < 8; i++) {
							if (Grid.comp.pixelsonoff [4 + i * Grid.comp.puzzlegridsize] == 2) {
								counter++;
							}
						}
						for (int i = 6; i < 8; i++) {
							if (Grid.comp.pixelsonoff [5 + i * Grid.comp.puzzlegridsize] == 2) {
								counter++;
							}
						}
						
						// With 16 of 17 already set, this touch completes the shape.
						if (counter == 16) {
							Grid.comp.tutorialState += 1;
							Grid.comp.tutorialStateChange = true;
						}
						
						
						return true ;
					}
				}
				
			}
			
		}
		
		
		// Step 24 accepts any empty cell in row 7 in black/white mode, but counts only columns 2,
		// 3, 6 and 7.
		if (Grid.comp.tutorialState == 24) {
			if (Info.comp.blackwhitemode) {
				if (y == 7) {
					if (Grid.comp.pixelsonoff [x + y * Grid.comp.puzzlegridsize] == 0) {
						int counter = 0;
						
						if (Grid.comp.pixelsonoff [2 + y * Grid.comp.puzzlegridsize] == 1) {
							counter++;
						}
						if (Grid.comp.pixelsonoff [3 + y * Grid.comp.puzzlegridsize] == 1) {
							counter++;
						}
						if (Grid.comp.pixelsonoff [6 + y * Grid.comp.puzzlegridsize] == 1) {
							counter++;
						}
						if (Grid.comp.pixelsonoff [7 + y * Grid.comp.puzzlegridsize] == 1) {
							counter++;
						}
						
						// Three of the four counted cells set means the touch advances to step 25.
						if (counter == 3) {
							Grid.comp.tutorialState++;
							Grid.comp.tutorialStateChange = true;
							
							// The tutorial-completion flag is set only for players who have not
							// yet beaten a puzzle.
							if (!PlayerProgress.HasPlayerBeatenFirstPuzzle()) {
								PlayerProgress.JustBeatTutorial = true;
							}
							
						}
						
						return true;
					}
					
				}
			}
			
		}
		
		
		// Every touch not accepted by a state block above is refused.
		return false;
		
	}
	
	
}
