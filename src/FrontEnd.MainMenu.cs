/*
 * Builds the front-end menu: a horizontal strip of puzzle-pack pictures with a navigation bar
 * under it, a locked-pack popup, a card-collection screen of 18 gacha machines with a confirm
 * popup, a pool of hidden card sprites and a fade overlay. Two touch areas share the fields
 * initialtouchpos, originaltouchpos, firsttouchtime, madepresseddecision and touchingscroll. They
 * move the strip or the collection by each frame's finger delta, and treat more than 10 units of
 * travel from the touch start as a drag that cancels the press. On release, the chosen pack or
 * machine sets xscroll or yscroll and calls its own handler. The THEMEPARKANDBEACH and PARISON
 * flags shift the x positions of the later packs, and the same offsets must be used in the release
 * handler and where the pictures are placed. The card-collection part is created hidden with its
 * touch area disabled.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Supersonic;
using System.Text;


public partial class FrontEnd: MonoBehaviour 
{
	/// <summary>
	/// Creates the whole hierarchy in one pass. The touch delegates attached near the top read
	/// fields such as tutorialPicture and CardGachaMachines that are only assigned further down.
	/// This works because a delegate reads those fields when a touch arrives, after this method has
	/// finished, and not when it is attached. fontRenderer is used only for the pack labels. The
	/// card titles and popup texts use Example.comp.fontRenderer instead.
	/// </summary>
	public void CreateMainMenu(NuiControlRenderer fontRenderer, NuiRoot root)
    {
	    // mainmenuContainer parents everything built here except fadebackground, which hangs
	    // straight off root. Hiding or moving this container therefore affects the whole menu but
	    // not the fade overlay.
	    mainmenuContainer = NuiContainer.Create("mainmenuContainer", new Vector2(0.0f, 0.0f));
		mainmenuContainer.parent = root;

		// Holds only the pack pictures, so they form their own subtree. The navigation bar, touch
		// area and popups are direct children of mainmenuContainer, outside this group.
		mainmenuIconsContainer = NuiContainer.Create("mainmenuIconsContainer", new Vector2(0.0f, 0.0f));
		mainmenuIconsContainer.parent = mainmenuContainer;

		// frontendlayer is the draw layer passed to each Create call, and it is reassigned many
		// times below. It is 7 for the locked popup, 9 for the navigation bar and tutorial
		// picture, 8 for labels and badges (with pack pictures at 8+1), and 15 or 10 in the card
		// collection.
		int frontendlayer = 7;

		// Shared vertical base for the touch area and the pack pictures. The navigation pieces are
		// placed at fixed offsets below it: the bars at -60-254 = -314, the line at -338 and the
		// position pane at -290.
		float mainmenuyco = -60.0f;
		

		// The saved map scroll is only restored once the first puzzle is beaten. Before that the
		// strip starts at 0, which is the value the tutorial branch of the release handler also
		// uses.
		xscroll = 0.0f;
		if(PlayerProgress.HasPlayerBeatenFirstPuzzle())
		{
			xscroll = PlayerProgress.Getmapscroll();
		}
		// returnxco keeps a copy of the starting scroll value.
		returnxco = xscroll;



		// One 800 by 400 touch area centred on the pack row takes every touch on the strip.
		// Individual packs are not buttons; which pack was hit is decided later through
		// MakePressedDecision and buttontouchnum.
		frontendtouch = NuiTouchArea.Create ("frontendtouch", Example.comp.mainBlendRenderer, new Vector2(0.0f, mainmenuyco), new Vector2(800.0f, 400.0f));
		frontendtouch.parent = mainmenuContainer;



		// Start of a touch on the strip. The raw touch position is scaled component-wise by the
		// camera's orthographic half-height and half-height times aspect. For example, with
		// orthographicSize 300 and aspect 1.5 the scale is (450, 300), so a touch at (0.5, -0.2)
		// becomes (225, -60).
		frontendtouch.onTouchBegan += delegate(NuiTouchArea area, CustomTouch touch)
		{

			
			float heightYPixels = Example.comp.referenceCamera.orthographicSize;
			float widthXPixels = heightYPixels * Example.comp.referenceCamera.aspect;
			
			Vector2 toUse = new Vector2(widthXPixels, heightYPixels);
			
			Vector2 tmp = Vector2.Scale(touch.position, toUse);
			
			// initialtouchpos is overwritten on every move so that deltas are per step.
			// originaltouchpos stays at the start so the drag threshold measures total travel.
			initialtouchpos = tmp;


			originaltouchpos = tmp;
			// Zeroing xscrollspeed at touch start makes a new touch stop any remaining scroll
			// speed from the previous gesture.
			xscrollspeed = 0.0f;
			touchingscroll = true;

			// Touch start time, which onTouchNotMoved compares against its 0.05 second hold delay.
			firsttouchtime = Time.time;

			// Cleared for each new touch. onTouchMoved sets it to true when a drag cancels the
			// press.
			madepresseddecision = false;




		};


		// Drag on the strip. xscroll moves by the horizontal change since the previous event, and
		// xscrollspeed keeps that last change. For example, a move from x 100 to x 112 adds 12 to
		// xscroll and sets the speed to 12. Vertical finger movement is ignored here.
		frontendtouch.onTouchMoved += delegate(NuiTouchArea area, CustomTouch touch)
		{
			
			float heightYPixels = Example.comp.referenceCamera.orthographicSize;
			float widthXPixels = heightYPixels * Example.comp.referenceCamera.aspect;
			
			Vector2 toUse = new Vector2(widthXPixels, heightYPixels);
			
			Vector2 tmp = Vector2.Scale(touch.position, toUse);

			xscroll = xscroll + tmp.x - initialtouchpos.x;
			xscrollspeed = tmp.x - initialtouchpos.x;


			touchingscroll = true;

			// This must come after the delta is taken. If it came before, the delta would always
			// be zero; if it were dropped, each step would re-add the whole distance from the
			// first point.
			initialtouchpos = tmp;

			// Total horizontal travel from the touch start beyond 10 units either way counts as a
			// drag. For example, a touch from x 200 to x 188 gives 12 and cancels; a touch from
			// 200 to 195 does not.
			if(originaltouchpos.x - tmp.x > 10.0f ||
			   originaltouchpos.x - tmp.x < -10.0f)
			{
				// Every pack picture is reset to white, which clears any press tint, because a
				// drag must not leave a pack looking pressed.
				tutorialPicture.colour = summerPicture.colour = winterPicture.colour = afterdarkPicture.colour = petstorePicture.colour
					= restaurantPicture.colour = homesweethomePicture.colour = wildanimalsPicture.colour = themeparkPicture.colour
						= onthebeachPicture.colour = newyorkPicture.colour = parisPicture.colour = gachaPicture.colour = maingamePicture.colour = Color.white;

				// With buttontouchnum at NONE, none of the dispatch branches in onTouchEnded
				// match, so releasing after a drag opens nothing.
				buttontouchnum = FrontendButtonTouched.NONE;
				madepresseddecision = true;
			}




		};
		
		// Finger held still. Speed is zeroed so nothing carries on after the finger stops. A press
		// is only decided once more than 0.05 seconds have passed since the touch began, so a
		// quick swipe that pauses for a frame right at the start is not taken as a tap. The call
		// repeats on every not-moved event past that point.
		frontendtouch.onTouchNotMoved += delegate(NuiTouchArea area, CustomTouch touch)
		{
			
			xscrollspeed = 0.0f;

			if(Time.time-firsttouchtime>0.05f)
			{
				MakePressedDecision();
			}

		};
		
		// Release on the strip. Tints are cleared and MakePressedDecision runs once more, so a tap
		// shorter than the 0.05 second hold still gets a decision. The chosen pack is then
		// handled. Each branch sets xscroll to minus that pack's PictureXco (tutorial 0, main
		// -400, summer -800, up to wild animals -2800) before calling the pack's handler.
		frontendtouch.onTouchEnded += delegate(NuiTouchArea area, CustomTouch touch)
		{
			touchingscroll = false;

			tutorialPicture.colour = summerPicture.colour = winterPicture.colour = afterdarkPicture.colour = petstorePicture.colour
				= restaurantPicture.colour = homesweethomePicture.colour = wildanimalsPicture.colour = themeparkPicture.colour
					= onthebeachPicture.colour = newyorkPicture.colour = parisPicture.colour = gachaPicture.colour = maingamePicture.colour = Color.white;


			MakePressedDecision();

		
			if(buttontouchnum == FrontendButtonTouched.TUTORIALPUZZLE)
			{
				xscroll = 400.0f*-0.0f;
				TutorialPuzzleButtonPressed();
			}

			if(buttontouchnum == FrontendButtonTouched.MAINPUZZLE)
			{
				xscroll = 400.0f*-1.0f;
				MainPuzzleButtonPressed();
			}
			if(buttontouchnum == FrontendButtonTouched.SUMMERPUZZLE)
			{
				xscroll = 400.0f*-2.0f;
				SummerPuzzleButtonPressed();
			}
			if(buttontouchnum == FrontendButtonTouched.WINTERPUZZLE)
			{
				xscroll = 400.0f*-3.0f;
				WinterPuzzleButtonPressed();
			}
			if(buttontouchnum == FrontendButtonTouched.PETSTOREPUZZLE)
			{
				xscroll = 400.0f*-4.0f;
				PetStorePuzzleButtonPressed();
			}
			if(buttontouchnum == FrontendButtonTouched.RESTAURANTPUZZLE)
			{
				xscroll = 400.0f*-5.0f;
				RestaurantPuzzleButtonPressed();
			}
			if(buttontouchnum == FrontendButtonTouched.HOMESWEETHOMEPUZZLE)
			{
				xscroll = 400.0f*-6.0f;
				HomeSweetHomePuzzleButtonPressed();
			}
			if(buttontouchnum == FrontendButtonTouched.WILDANIMALSPUZZLE)
			{
				xscroll = 400.0f*-7.0f;
				WildAnimalsPuzzleButtonPressed();
			}




			// worldxpos repeats the same offsets as worldxposafterdark further down, so the after
			// dark and gacha scroll targets equal minus their picture positions. It ends at 1600
			// when THEMEPARKANDBEACH is 1 and at 800 otherwise.
			float worldxpos = 0.0f;


			//theme park
			if(THEMEPARKANDBEACH == 1)
			{
				// The theme park, beach, New York and Paris buttons are only handled when
				// THEMEPARKANDBEACH is 1. With the flag off, those buttontouchnum values fall
				// through with no action.
				worldxpos += 800.0f;
				if(buttontouchnum == FrontendButtonTouched.THEMEPARKPUZZLE)
				{
					xscroll = 400.0f*-8.0f;
					ThemeParkPuzzleButtonPressed();
				}
				if(buttontouchnum == FrontendButtonTouched.ONTHEBEACHPUZZLE)
				{
					xscroll = 400.0f*-9.0f;
					OnTheBeachPuzzleButtonPressed();
				}


				//new york
				if(buttontouchnum == FrontendButtonTouched.NEWYORKPUZZLE)
				{
					// Slot 11 rather than 10: New York's target is -4400, matching
					// newyorkPictureXco of 400 * 11, and Paris follows at -4800.
					xscroll = 400.0f*-11.0f;
					NewYorkPuzzleButtonPressed();
				}

				//paris
				if(buttontouchnum == FrontendButtonTouched.PARISPUZZLE)
				{
					xscroll = 400.0f*-12.0f;
					ParisPuzzleButtonPressed();
				}

			}



			// Both PARISON branches add the same 400, so this total does not depend on PARISON.
			// PARISON only changes the gacha target further down.
			worldxpos += 400.0f;

			//after dark
			if(PARISON == 1)
			{
				//paris

				worldxpos += 400.0f;
			}
			else
			{
				worldxpos += 400.0f;
			}


			if(buttontouchnum == FrontendButtonTouched.AFTERDARKPUZZLE)
			{
				// With THEMEPARKANDBEACH on: -3200 - 1600 + 800 = -4000, which matches
				// afterdarkPictureXco of 4000. With it off: -3200 - 800 + 800 = -3200, which
				// matches 3200.
				xscroll = (400.0f*-8.0f - worldxpos + 2.0f * 400.0f);
				AfterDarkPuzzleButtonPressed();
			}

			//arcade
			if(buttontouchnum == FrontendButtonTouched.GACHAPUZZLE)
			{
				// Example with both flags on: -3600 - 1600 = -5200, equal to minus
				// gachaPictureXco. With PARISON off, 400 is added back to give -4800, because the
				// picture side also drops 400 in that case.
				xscroll = (400.0f*-9.0f - worldxpos);
				if(PARISON != 1)
				{
					xscroll += 400.0f;
				}

				// Finds the collection to show: one past the highest of sections 0 to 16 whose
				// beaten value is 1, or 0 if none is. For example, with sections 0, 1 and 3 beaten
				// it gives 4. The result is at most 17, so it stays inside the 18 entries of
				// CardBackgroundYcos.
				int collectiontogoto = 0;
				for(int i = 0;i<17;i++)
				{

					if(PlayerProgress.GetGachaSectionsBeaten(i) == 1)
					{
						collectiontogoto = i+1;
					}

				}

				{

				// The vertical scroll target is minus the collection's background y, less 80. The
				// first collection gets 120 more. For example, collection 0 (y 104) gives -184 +
				// 120 = -64, and collection 2 (y -824) gives 744. yscroll is set to the same value
				// as the aim, so both start equal before the arcade handler runs.
				yscrollaim = -(CardBackgroundYcos[collectiontogoto]+80);

					if(collectiontogoto == 0)
				{
					yscrollaim += 120;
				}

					yscroll = yscrollaim;
				PictureCrossArcadeButtonPressed(0f);
				}
			}

		};


		// An aborted touch only releases the scroll and clears tints. It makes no decision and
		// dispatches nothing, so no pack opens.
		frontendtouch.onTouchAborted += delegate(NuiTouchArea area, CustomTouch touch)
		{
			touchingscroll = false;


			tutorialPicture.colour = summerPicture.colour = winterPicture.colour = afterdarkPicture.colour = petstorePicture.colour
				= restaurantPicture.colour = homesweethomePicture.colour = wildanimalsPicture.colour = themeparkPicture.colour
					= onthebeachPicture.colour = newyorkPicture.colour = parisPicture.colour = gachaPicture.colour = maingamePicture.colour = Color.white;



		};






		// A full-popup button: tapping anywhere on it closes it. It is created on layer 7 at y -50
		// and is hidden at the end of this block.
		LockedPopup = NuiButton.Create("LockedPopup", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, -50.0f), "Locked Popup Box.png", "Locked Popup Box.png", "Locked Popup Box.png", frontendlayer);
		LockedPopup.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		LockedPopup.parent = mainmenuContainer;

		// Only the red, green and blue values are overwritten, so the colour keeps cyan's alpha of
		// 1. It is the tint while the popup is held down.
		Color grey = Color.cyan;
		grey.r = 201.0f/255.0f;
		grey.g = 226.0f/255.0f;
		grey.b = 236.0f/255.0f;
		LockedPopup.downColour = grey;

		LockedPopup.onTouchEnded += delegate (NuiButton a, CustomTouch b)
		{			
			
			// Closing the popup turns frontendtouch back on and hides the popup together with its
			// text, padlock and progress bar children.
			frontendtouch.disabled = false;
			LockedPopup.hiddenRecursive = true;

		};


		Color colour = Color.white;
		colour.r = 124.0f/255.0f;
		colour.g = 162.0f/255.0f;
		colour.b = 177.0f/255.0f;

		// Empty text 460 wide; the message is filled in later. Its line spacing is reduced to
		// 0.775 of normal.
		LockedPopupText = NuiFlowingText.Create("LockedPopupText", Example.comp.trophyFontRenderer, new Vector2(60.0f, 40.0f+(32.0f*0.5f)), 460.0f, "", 0.45f, colour, frontendlayer);
		LockedPopupText.lineSpacingScale = 0.775f;
		LockedPopupText.parent = LockedPopup;

		

		// The padlock sits at the popup's left. The progress bar is a child of the padlock, not
		// the popup, so it moves and hides with the padlock.
		LockedPopupPadlock = NuiPicture.Create("LockedPopupPadlock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-224.0f, 12.0f), "Animated Lock 01.png", frontendlayer);
		LockedPopupPadlock.scale = new Vector2(3.0f, 3.0f);
		LockedPopupPadlock.parent = LockedPopup;

		LockedPopupPadlockprogress = NuiPicture.Create("LockedPopupPadlockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		LockedPopupPadlockprogress.scale = new Vector2(3.0f, 3.0f);
		LockedPopupPadlockprogress.parent = LockedPopupPadlock;

		LockedPopup.hiddenRecursive = true;






		// Layer 9 for the navigation bar, the tutorial picture and its badge.
		frontendlayer = 9;
	

		// Each pack sequence has 13 entries: animation frames 01 to 12 at indices 0 to 11 and a
		// Locked frame at index 12. Every pack picture below uses one of these arrays.
		string[] homesweethomeSequence = new string[]{
			"Animated Home Sweet Home 01.png",
			"Animated Home Sweet Home 02.png",
			"Animated Home Sweet Home 03.png",
			"Animated Home Sweet Home 04.png",
			"Animated Home Sweet Home 05.png",
			"Animated Home Sweet Home 06.png",
			"Animated Home Sweet Home 07.png",
			"Animated Home Sweet Home 08.png",
			"Animated Home Sweet Home 09.png",
			"Animated Home Sweet Home 10.png",
			"Animated Home Sweet Home 11.png",
			"Animated Home Sweet Home 12.png",
			"Animated Home Sweet Home Locked.png"
		};

		string[] wildanimalspicture = new string[]{
			"Animated Wild Animals 01.png",
			"Animated Wild Animals 02.png",
			"Animated Wild Animals 03.png",
			"Animated Wild Animals 04.png",
			"Animated Wild Animals 05.png",
			"Animated Wild Animals 06.png",
			"Animated Wild Animals 07.png",
			"Animated Wild Animals 08.png",
			"Animated Wild Animals 09.png",
			"Animated Wild Animals 10.png",
			"Animated Wild Animals 11.png",
			"Animated Wild Animals 12.png",
			"Animated Wild Animals Locked.png"
		};

		string[] themepark = new string[]{
			"Animated Theme Park 01.png",
			"Animated Theme Park 02.png",
			"Animated Theme Park 03.png",
			"Animated Theme Park 04.png",
			"Animated Theme Park 05.png",
			"Animated Theme Park 06.png",
			"Animated Theme Park 07.png",
			"Animated Theme Park 08.png",
			"Animated Theme Park 09.png",
			"Animated Theme Park 10.png",
			"Animated Theme Park 11.png",
			"Animated Theme Park 12.png",
			"Animated Theme Park Locked.png"
		};

		string[] onthebeach = new string[]{
			"Animated On the Beach 01.png",
			"Animated On the Beach 02.png",
			"Animated On the Beach 03.png",
			"Animated On the Beach 04.png",
			"Animated On the Beach 05.png",
			"Animated On the Beach 06.png",
			"Animated On the Beach 07.png",
			"Animated On the Beach 08.png",
			"Animated On the Beach 09.png",
			"Animated On the Beach 10.png",
			"Animated On the Beach 11.png",
			"Animated On the Beach 12.png",
			"Animated On the Beach Locked.png"
		};

		string[] NewYork = new string[]{
				"Animated New York 01.png",
				"Animated New York 02.png",
				"Animated New York 03.png",
				"Animated New York 04.png",
				"Animated New York 05.png",
				"Animated New York 06.png",
				"Animated New York 07.png",
				"Animated New York 08.png",
				"Animated New York 09.png",
				"Animated New York 10.png",
				"Animated New York 11.png",
				"Animated New York 12.png",
				"Animated New York Locked.png"
			};

		string[] Paris = new string[]{
				"Animated Paris 01.png",
				"Animated Paris 02.png",
				"Animated Paris 03.png",
				"Animated Paris 04.png",
				"Animated Paris 05.png",
				"Animated Paris 06.png",
				"Animated Paris 07.png",
				"Animated Paris 08.png",
				"Animated Paris 09.png",
				"Animated Paris 10.png",
				"Animated Paris 11.png",
				"Animated Paris 12.png",
				"Animated Paris Locked.png"
			};

		string[] allthepuzzles = new string[]{
			"Animated Biggest 01.png",
			"Animated Biggest 02.png",
			"Animated Biggest 03.png",
			"Animated Biggest 04.png",
			"Animated Biggest 05.png",
			"Animated Biggest 06.png",
			"Animated Biggest 07.png",
			"Animated Biggest 08.png",
			"Animated Biggest 09.png",
			"Animated Biggest 10.png",
			"Animated Biggest 11.png",
			"Animated Biggest 12.png",
			"Animated Biggest Locked.png"
		};

		string[] allthepuzzlesafterdark = new string[]{
			"Animated Biggest Night 01.png",
			"Animated Biggest Night 02.png",
			"Animated Biggest Night 03.png",
			"Animated Biggest Night 04.png",
			"Animated Biggest Night 05.png",
			"Animated Biggest Night 06.png",
			"Animated Biggest Night 07.png",
			"Animated Biggest Night 08.png",
			"Animated Biggest Night 09.png",
			"Animated Biggest Night 10.png",
			"Animated Biggest Night 11.png",
			"Animated Biggest Night 12.png",
			"Animated Biggest Night Locked.png"
		};

		string[] petstore = new string[]{
				"Animated Pet Store 01.png",
				"Animated Pet Store 02.png",
				"Animated Pet Store 03.png",
				"Animated Pet Store 04.png",
				"Animated Pet Store 05.png",
				"Animated Pet Store 06.png",
				"Animated Pet Store 07.png",
				"Animated Pet Store 08.png",
				"Animated Pet Store 09.png",
				"Animated Pet Store 10.png",
				"Animated Pet Store 11.png",
				"Animated Pet Store 12.png",
				"Animated Pet Store Locked.png"
			};
		
		string[] restaurant = new string[]{
				"Animated Restaurant 01.png",
				"Animated Restaurant 02.png",
				"Animated Restaurant 03.png",
				"Animated Restaurant 04.png",
				"Animated Restaurant 05.png",
				"Animated Restaurant 06.png",
				"Animated Restaurant 07.png",
				"Animated Restaurant 08.png",
				"Animated Restaurant 09.png",
				"Animated Restaurant 10.png",
				"Animated Restaurant 11.png",
				"Animated Restaurant 12.png",
				"Animated Restaurant Locked.png"
			};

		string[] animatedsampleholderSummer = new string[]{
			"Animated Summer 01.png",
			"Animated Summer 02.png",
			"Animated Summer 03.png",
			"Animated Summer 04.png",
			"Animated Summer 05.png",
			"Animated Summer 06.png",
			"Animated Summer 07.png",
			"Animated Summer 08.png",
			"Animated Summer 09.png",
			"Animated Summer 10.png",
			"Animated Summer 11.png",
			"Animated Summer 12.png",
			"Animated Summer Locked.png"
		};


		string[] animatedsampleholderWinter = new string[]{
			"Animated Winter 01.png",
			"Animated Winter 02.png",
			"Animated Winter 03.png",
			"Animated Winter 04.png",
			"Animated Winter 05.png",
			"Animated Winter 06.png",
			"Animated Winter 07.png",
			"Animated Winter 08.png",
			"Animated Winter 09.png",
			"Animated Winter 10.png",
			"Animated Winter 11.png",
			"Animated Winter 12.png",
			"Animated Winter Locked.png"
		};

		string[] animatedsampleholderTutorial = new string[]{
			"Animated Tutorial 01.png",
			"Animated Tutorial 02.png",
			"Animated Tutorial 03.png",
			"Animated Tutorial 04.png",
			"Animated Tutorial 05.png",
			"Animated Tutorial 06.png",
			"Animated Tutorial 07.png",
			"Animated Tutorial 08.png",
			"Animated Tutorial 09.png",
			"Animated Tutorial 10.png",
			"Animated Tutorial 11.png",
			"Animated Tutorial 12.png",
			"Animated Tutorial Locked.png"
		};


		string[] animatedsampleholderarcade = new string[]{
			"Animated Gacha 01.png",
			"Animated Gacha 02.png",
			"Animated Gacha 03.png",
			"Animated Gacha 04.png",
			"Animated Gacha 05.png",
			"Animated Gacha 06.png",
			"Animated Gacha 07.png",
			"Animated Gacha 08.png",
			"Animated Gacha 09.png",
			"Animated Gacha 10.png",
			"Animated Gacha 11.png",
			"Animated Gacha 12.png",
			"Animated Gacha Locked.png"
		};


		string[] animatedsampleholderNew = new string[]{
			"Animated New 01.png",
			"Animated New 02.png",
			"Animated New 03.png",
			"Animated New 04.png",
			"Animated New 05.png",
			"Animated New 06.png",
			"Animated New 07.png",
			"Animated New 08.png",
			"Animated New 09.png",
			"Animated New 10.png",
			"Animated New 11.png",
			"Animated New 12.png",
			"Animated New Locked.png"
		};
		
		string[] animatedsampleholderLock = new string[]{
			"Animated Lock 01.png",
			"Animated Lock 02.png",
			"Animated Lock 03.png",
			"Animated Lock 04.png",
			"Animated Lock 05.png",
			"Animated Lock 06.png",
			"Animated Lock 07.png",
			"Animated Lock 08.png",
			"Animated Lock 09.png",
			"Animated Lock 10.png",
			"Animated Lock 11.png",
			"Animated Lock 12.png",
			"Animated Lock Locked.png"
		};




		// Digit frames, where index n shows digit n. The progress counters and pack digit pictures
		// select a digit by setting textureIndex to it.
		string[] animatedsampleholder = new string[]{
				"ProgressNumber 0.png",
				"ProgressNumber 1.png",
				"ProgressNumber 2.png",
				"ProgressNumber 3.png",
				"ProgressNumber 4.png",
				"ProgressNumber 5.png",
				"ProgressNumber 6.png",
				"ProgressNumber 7.png",
				"ProgressNumber 8.png",
				"ProgressNumber 9.png"
		};




		// The bar's state by index, in file-name order: 0 locked, 1 new, 2 in progress, 3
		// complete. Every navigation bar uses the same four frames.
		string[] navigationbar = new string[]{
			"NavagationBar Locked.png",
			"NavagationBar New.png",
			"NavagationBar InProgress.png",
			"NavagationBar Complete.png"
		};

		// Two versions of the line under the bars. Index 1 is chosen when PARISON is 1, the layout
		// that has one more slot.
		string[] navigationline = new string[]{
			"NavagationBar 01.png",
			"NavagationBar 02.png"
		};

		NavigationLine = NuiMultiPicture.Create("NavigationLine", Example.comp.frontendBlendRenderer, new Vector2(0.0f, mainmenuyco-(254.0f+24.0f)*1.0f), navigationline, frontendlayer);
		NavigationLine.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationLine.parent = mainmenuContainer;

		if(PARISON == 1)
		{
			NavigationLine.textureIndex = 1;
		}

		NavigationPane = NuiPicture.Create("NavigationPane", Example.comp.frontendBlendRenderer, new Vector2(0.0f, mainmenuyco-(254.0f-24.0f)*1.0f), "NavagationBar Position.png", frontendlayer);
		NavigationPane.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationPane.parent = mainmenuContainer;

		// paddingx is the spacing between bars and xcotut is the slot count from the centre. Each
		// bar sits at x = -paddingx * xcotut, and xcotut drops by 1 per bar, so bars run left to
		// right.
		float paddingx = 50.0f;
		float xcotut = 4.5f;

		if(THEMEPARKANDBEACH == 1)
		{
			paddingx = 45.0f;
			xcotut = 5.5f;
		}

		// This overrides both branches above, so THEMEPARKANDBEACH changes only paddingx: 45 / 1.4
		// ≈ 32.14 when set and 50 / 1.4 ≈ 35.71 when not.
		xcotut = 6.0f;

		paddingx = paddingx/ 1.4f;
		
		if(PARISON == 1)
		{
			//Add an extra icon spacing for the extra parisian puzzle
			xcotut = 6.5f;
		}


		// With both flags on, paddingx ≈ 32.14 and xcotut 6.5 put the tutorial bar at about
		// -208.9. The bars then step 32.14 to the right: biggest at 5.5, summer at 4.5, and so on.
		NavigationBartutorial = NuiMultiPicture.Create("NavigationBartutorial", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBartutorial.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBartutorial.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBarbiggest = NuiMultiPicture.Create("NavigationBarbiggest", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarbiggest.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarbiggest.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBarsummer = NuiMultiPicture.Create("NavigationBarsummer", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarsummer.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarsummer.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBarwinter = NuiMultiPicture.Create("NavigationBarwinter", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarwinter.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarwinter.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBarpetstore = NuiMultiPicture.Create("NavigationBarpetstore", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarpetstore.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarpetstore.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBarrestaurant = NuiMultiPicture.Create("NavigationBarrestaurant", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarrestaurant.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarrestaurant.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBarhomesweethome = NuiMultiPicture.Create("NavigationBarhomesweethome", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarhomesweethome.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarhomesweethome.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBarwildanimals = NuiMultiPicture.Create("NavigationBarwildanimals", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarwildanimals.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarwildanimals.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBarthemepark = NuiMultiPicture.Create("NavigationBarthemepark", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarthemepark.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarthemepark.parent = mainmenuContainer;

		xcotut += -1.0f;

		NavigationBaronthebeach = NuiMultiPicture.Create("Navigationonthebeach", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBaronthebeach.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBaronthebeach.parent = mainmenuContainer;

		// With THEMEPARKANDBEACH on, this leaves slot -3.5 empty between the beach bar (-2.5) and
		// New York (-4.5). The after dark bar is placed back into that slot further down, which
		// matches afterdarkPicture sitting between the beach and New York pictures on the strip.
		xcotut += -1.0f;
		
		

		// With the flag off, xcotut goes back up by two slots. New York then takes the beach bar's
		// x (-2.5) and Paris takes -3.5.
		if(THEMEPARKANDBEACH != 1)
		{
			//If the theme park and beach have not been unlocked, add two extra paddings to the theme park and beach indicators
			xcotut += 2.0f;
		}

		


		xcotut += -1.0f;

		NavigationBarnewyork = NuiMultiPicture.Create("NavigationBarnewyork", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarnewyork.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarnewyork.parent = mainmenuContainer;

		xcotut += -1.0f;
		
		
		NavigationBarparis = NuiMultiPicture.Create("NavigationBarparis", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarparis.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarparis.parent = mainmenuContainer;

		xcotut += -1.0f;
		

		// After Paris, xcotut is moved 3 slots back. With both flags on this gives -6.5 + 3 =
		// -3.5, the gap left after the beach bar.
		xcotut += 3.0f;

		NavigationBarafterdark = NuiMultiPicture.Create("NavigationBarafterdark", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBarafterdark.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBarafterdark.parent = mainmenuContainer;

		// Two steps past after dark, plus one more when PARISON is 1. With both flags on, gacha
		// lands at -6.5, about +208.9, which mirrors the tutorial bar. With PARISON off it lands
		// at -5.5, the same x as the Paris bar.
		xcotut += -1.0f;
		xcotut += -1.0f;
		
		if(PARISON == 1)
		{
			xcotut += -1.0f;
		}	
		
		
		NavigationBargacha = NuiMultiPicture.Create("NavigationBargacha", Example.comp.frontendBlendRenderer, new Vector2(-paddingx*(xcotut*1.0f), mainmenuyco-254.0f*1.0f), navigationbar, frontendlayer);
		NavigationBargacha.scale = new Vector2(1.0f*0.5f, 1.0f*0.5f);
		NavigationBargacha.parent = mainmenuContainer;
		







		// The PictureXco values, 400 per slot, are stored for the scrolling logic and are not
		// applied here. Every pack picture is created at x 0 and only y uses mainmenuyco. The
		// release handler scrolls to minus these values.
		tutorialPictureXco = 400.0f*0.0f;
		tutorialPicture = NuiMultiPicture.Create("tutorialPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), animatedsampleholderTutorial, frontendlayer);
		tutorialPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		tutorialPicture.parent = mainmenuIconsContainer;

		// The complete badge sits at y -156 under the picture. Labels are at -184 and progress
		// digits at -164, so the three stack without overlapping.
		tutorialComplete = NuiPicture.Create("tutorialComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		tutorialComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		tutorialComplete.parent = tutorialPicture;



		frontendlayer = 8;//the languages have different padding, and therefore need to be rendered to the front
		float fontsize = 0.45f;
		
		Color fontcolour;



		
		// A custom green for the tutorial label, built from black: red 0, green 154/255, blue
		// 101/255.
		fontcolour = Color.black;
		fontcolour.g = 154.0f/255.0f;
		fontcolour.b = 101.0f/255.0f;
		
			
		tutorialLabel = NuiText.Create("tutorialLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("tutorialMess"), fontsize, fontcolour, frontendlayer);
		tutorialLabel.parent = tutorialPicture;



		// The tutorial has only a ones digit, at x -16. Packs with three digits use x -40, -28 and
		// -16, 12 units apart. Summer and winter use two digits at -30 and -18.
		tutorialProgression1s = NuiMultiPicture.Create("tutorialProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		tutorialProgression1s.parent = tutorialPicture;
		tutorialProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);




		maingamePictureXco = 400.0f;
		// frontendlayer is 8 from here on, so pack pictures go on layer 9, one above their own
		// badges, labels and digits on 8.
		maingamePicture = NuiMultiPicture.Create("maingamePicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), allthepuzzles, frontendlayer+1);
		maingamePicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		maingamePicture.parent = mainmenuIconsContainer;

		maingameComplete = NuiPicture.Create("maingameComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		maingameComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		maingameComplete.parent = maingamePicture;

		// The New and Lock badges share the same offset (140, 130) on the pack picture. Both are
		// created for every pack from main game onward.
		maingameNew = NuiMultiPicture.Create("maingameNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		maingameNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		maingameNew.parent = maingamePicture;

		maingameLock = NuiMultiPicture.Create("maingameLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		maingameLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		maingameLock.parent = maingamePicture;


		frontendlayer = 8;
		fontsize = 0.45f;

		mainMenuLabel = NuiText.Create("mainmenulabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCBiggestPackMess"), fontsize, Color.red, frontendlayer);
		mainMenuLabel.parent = maingamePicture;
		mainMenuLabel.text = TextHandler.GetString("PCBiggestPackMess");



		// Counters are split into one picture per decimal place, each showing one digit frame. A
		// count of 127, for example, needs 1, 2 and 7 in the hundreds, tens and ones pictures.
		mainmenuProgression100s = NuiMultiPicture.Create("mainmenuProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		mainmenuProgression100s.parent = maingamePicture;
		mainmenuProgression10s = NuiMultiPicture.Create("mainmenuProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		mainmenuProgression10s.parent = maingamePicture;
		mainmenuProgression1s = NuiMultiPicture.Create("mainmenuProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		mainmenuProgression1s.parent = maingamePicture;

		mainmenuProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		mainmenuProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		mainmenuProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);

		summerPictureXco = 400.0f*2.0f;
		summerPicture = NuiMultiPicture.Create("summerPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), animatedsampleholderSummer, frontendlayer+1);
		summerPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		summerPicture.parent = mainmenuIconsContainer;

		summerComplete = NuiPicture.Create("summerComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		summerComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		summerComplete.parent = summerPicture;

		summerNew = NuiMultiPicture.Create("summerNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		summerNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		summerNew.parent = summerPicture;

		summerLock = NuiMultiPicture.Create("summerLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		summerLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		summerLock.parent = summerPicture;


		frontendlayer = 8;
		fontsize = 0.45f;


		summerLabel = NuiText.Create("summerLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCSummerPackMess"), fontsize, Color.white, frontendlayer);
		summerLabel.parent = summerPicture;


		summerProgression10s = NuiMultiPicture.Create("summerProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-15.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		summerProgression10s.parent = summerPicture;
		summerProgression1s = NuiMultiPicture.Create("summerProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-9.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		summerProgression1s.parent = summerPicture;
		
		summerProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		summerProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		
		winterPictureXco = 400.0f*3.0f;
		winterPicture = NuiMultiPicture.Create("winterPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), animatedsampleholderWinter, frontendlayer+1);
		winterPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		winterPicture.parent = mainmenuIconsContainer;

		winterComplete = NuiPicture.Create("winterComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		winterComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		winterComplete.parent = winterPicture;

		winterNew = NuiMultiPicture.Create("winterNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		winterNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		winterNew.parent = winterPicture;

		winterLock = NuiMultiPicture.Create("winterLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		winterLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		winterLock.parent = winterPicture;


		frontendlayer = 8;
		fontsize = 0.45f;


		winterLabel = NuiText.Create("winterLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCWinterPackMess"), fontsize, Color.cyan, frontendlayer);
		winterLabel.parent = winterPicture;


		winterProgression10s = NuiMultiPicture.Create("winterProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-15.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		winterProgression10s.parent = winterPicture;
		winterProgression1s = NuiMultiPicture.Create("winterProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-9.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		winterProgression1s.parent = winterPicture;
		
		winterProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		winterProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);


		petstorePictureXco = 400.0f*4.0f;
		petstorePicture = NuiMultiPicture.Create("petstorePicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), petstore, frontendlayer+1);
		petstorePicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		petstorePicture.parent = mainmenuIconsContainer;

		petstoreComplete = NuiPicture.Create("petstoreComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		petstoreComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		petstoreComplete.parent = petstorePicture;

		petstoreNew = NuiMultiPicture.Create("petstoreNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		petstoreNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		petstoreNew.parent = petstorePicture;

		petstoreLock = NuiMultiPicture.Create("petstoreLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		petstoreLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		petstoreLock.parent = petstorePicture;

		// From the pet store onward each pack also gets a progress bar. It is parented to the
		// pack's Lock badge, not the picture, so it moves and hides with the lock.
		petstorelockprogress = NuiPicture.Create("petstorelockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		petstorelockprogress.scale = new Vector2(3.0f, 3.0f);
		petstorelockprogress.parent = petstoreLock;


		frontendlayer = 8;
		fontsize = 0.45f;
		

		petstoreLabel = NuiText.Create("petstoreLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCPetStorePackMess"), fontsize, Color.green, frontendlayer);
		petstoreLabel.parent = petstorePicture;
		
		
		petstoreProgression100s = NuiMultiPicture.Create("petstoreProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		petstoreProgression100s.parent = petstorePicture;
		petstoreProgression10s = NuiMultiPicture.Create("petstoreProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		petstoreProgression10s.parent = petstorePicture;
		petstoreProgression1s = NuiMultiPicture.Create("petstoreProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		petstoreProgression1s.parent = petstorePicture;
		
		petstoreProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		petstoreProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		petstoreProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);



		restaurantPictureXco = 400.0f*5.0f;
		restaurantPicture = NuiMultiPicture.Create("restaurantPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), restaurant, frontendlayer+1);
		restaurantPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		restaurantPicture.parent = mainmenuIconsContainer;

		restaurantComplete = NuiPicture.Create("restaurantComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		restaurantComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		restaurantComplete.parent = restaurantPicture;

		restaurantNew = NuiMultiPicture.Create("restaurantNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		restaurantNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		restaurantNew.parent = restaurantPicture;

		restaurantLock = NuiMultiPicture.Create("restaurantLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		restaurantLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		restaurantLock.parent = restaurantPicture;

		restaurantlockprogress = NuiPicture.Create("restaurantlockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		restaurantlockprogress.scale = new Vector2(3.0f, 3.0f);
		restaurantlockprogress.parent = restaurantLock;


		frontendlayer = 8;
		fontsize = 0.45f;
		

		restaurantLabel = NuiText.Create("restaurantLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCRestaurantPackMess"), fontsize, Color.white, frontendlayer);
		restaurantLabel.parent = restaurantPicture;
	
		
		restaurantProgression100s = NuiMultiPicture.Create("restaurantProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		restaurantProgression100s.parent = restaurantPicture;
		restaurantProgression10s = NuiMultiPicture.Create("restaurantProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		restaurantProgression10s.parent = restaurantPicture;
		restaurantProgression1s = NuiMultiPicture.Create("restaurantProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		restaurantProgression1s.parent = restaurantPicture;
		
		restaurantProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		restaurantProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		restaurantProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		
		homesweethomePictureXco = 400.0f*6.0f;
		homesweethomePicture = NuiMultiPicture.Create("homesweethomePicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), homesweethomeSequence, frontendlayer+1);
		homesweethomePicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		homesweethomePicture.parent = mainmenuIconsContainer;

		homesweethomeComplete = NuiPicture.Create("homesweethomeComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		homesweethomeComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		homesweethomeComplete.parent = homesweethomePicture;

		homesweethomeNew = NuiMultiPicture.Create("homesweethomeNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		homesweethomeNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		homesweethomeNew.parent = homesweethomePicture;

		homesweethomeLock = NuiMultiPicture.Create("homesweethomeLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		homesweethomeLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		homesweethomeLock.parent = homesweethomePicture;

		homesweethomelockprogress = NuiPicture.Create("homesweethomelockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		homesweethomelockprogress.scale = new Vector2(3.0f, 3.0f);
		homesweethomelockprogress.parent = homesweethomeLock;


		frontendlayer = 8;
		fontsize = 0.45f;
		

		homesweethomeLabel = NuiText.Create("homesweethomeLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCHomeSweetHomePackMess"), fontsize, Color.white, frontendlayer);
		homesweethomeLabel.parent = homesweethomePicture;
		
		
		homesweethomeProgression100s = NuiMultiPicture.Create("homesweethomeProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		homesweethomeProgression100s.parent = homesweethomePicture;
		homesweethomeProgression10s = NuiMultiPicture.Create("homesweethomeProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		homesweethomeProgression10s.parent = homesweethomePicture;
		homesweethomeProgression1s = NuiMultiPicture.Create("homesweethomeProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		homesweethomeProgression1s.parent = homesweethomePicture;
		
		homesweethomeProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		homesweethomeProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		homesweethomeProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		
		wildanimalsPictureXco = 400.0f*7.0f;
		wildanimalsPicture = NuiMultiPicture.Create("wildanimalsPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), wildanimalspicture, frontendlayer+1);
		wildanimalsPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		wildanimalsPicture.parent = mainmenuIconsContainer;

		wildanimalsComplete = NuiPicture.Create("wildanimalsComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		wildanimalsComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		wildanimalsComplete.parent = wildanimalsPicture;

		wildanimalsNew = NuiMultiPicture.Create("wildanimalsNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		wildanimalsNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		wildanimalsNew.parent = wildanimalsPicture;

		wildanimalsLock = NuiMultiPicture.Create("wildanimalsLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		wildanimalsLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		wildanimalsLock.parent = wildanimalsPicture;

		wildanimalslockprogress = NuiPicture.Create("wildanimalslockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		wildanimalslockprogress.scale = new Vector2(3.0f, 3.0f);
		wildanimalslockprogress.parent = wildanimalsLock;


		frontendlayer = 8;
		fontsize = 0.45f;
		

		wildanimalsLabel = NuiText.Create("wildanimalsLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCWildAnimalsPackMess"), fontsize, Color.white, frontendlayer);
		wildanimalsLabel.parent = wildanimalsPicture;
		
		
		wildanimalsProgression100s = NuiMultiPicture.Create("wildanimalsProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		wildanimalsProgression100s.parent = wildanimalsPicture;
		wildanimalsProgression10s = NuiMultiPicture.Create("wildanimalsProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		wildanimalsProgression10s.parent = wildanimalsPicture;
		wildanimalsProgression1s = NuiMultiPicture.Create("wildanimalsProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		wildanimalsProgression1s.parent = wildanimalsPicture;
		
		wildanimalsProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		wildanimalsProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		wildanimalsProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);



		themeparkPictureXco = 400.0f*8.0f;
		themeparkPicture = NuiMultiPicture.Create("themeparkPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), themepark, frontendlayer+1);
		themeparkPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		themeparkPicture.parent = mainmenuIconsContainer;

		themeparkComplete = NuiPicture.Create("themeparkComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		themeparkComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		themeparkComplete.parent = themeparkPicture;

		themeparkNew = NuiMultiPicture.Create("themeparkNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		themeparkNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		themeparkNew.parent = themeparkPicture;

		themeparkLock = NuiMultiPicture.Create("themeparkLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		themeparkLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		themeparkLock.parent = themeparkPicture;

		themeparklockprogress = NuiPicture.Create("themeparklockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		themeparklockprogress.scale = new Vector2(3.0f, 3.0f);
		themeparklockprogress.parent = themeparkLock;


		frontendlayer = 8;
		fontsize = 0.45f;
		

		themeparkLabel = NuiText.Create("themeparkLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCThemeParkPackMess"), fontsize, Color.white, frontendlayer);
		themeparkLabel.parent = themeparkPicture;
		
		
		themeparkProgression100s = NuiMultiPicture.Create("themeparkProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		themeparkProgression100s.parent = themeparkPicture;
		themeparkProgression10s = NuiMultiPicture.Create("themeparkProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		themeparkProgression10s.parent = themeparkPicture;
		themeparkProgression1s = NuiMultiPicture.Create("themeparkProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		themeparkProgression1s.parent = themeparkPicture;
		
		themeparkProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		themeparkProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		themeparkProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		
		onthebeachPictureXco = 400.0f*9.0f;
		onthebeachPicture = NuiMultiPicture.Create("onthebeachPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), onthebeach, frontendlayer+1);
		onthebeachPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		onthebeachPicture.parent = mainmenuIconsContainer;

		onthebeachComplete = NuiPicture.Create("onthebeachComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		onthebeachComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		onthebeachComplete.parent = onthebeachPicture;

		onthebeachNew = NuiMultiPicture.Create("onthebeachNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		onthebeachNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		onthebeachNew.parent = onthebeachPicture;

		onthebeachLock = NuiMultiPicture.Create("onthebeachLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		onthebeachLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		onthebeachLock.parent = onthebeachPicture;

		onthebeachlockprogress = NuiPicture.Create("onthebeachlockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		onthebeachlockprogress.scale = new Vector2(3.0f, 3.0f);
		onthebeachlockprogress.parent = onthebeachLock;


		frontendlayer = 8;
		fontsize = 0.45f;
		

		onthebeachLabel = NuiText.Create("onthebeachLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCOntheBeachPackMess"), fontsize, Color.white, frontendlayer);
		onthebeachLabel.parent = onthebeachPicture;
		
		
		onthebeachProgression100s = NuiMultiPicture.Create("onthebeachProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		onthebeachProgression100s.parent = onthebeachPicture;
		onthebeachProgression10s = NuiMultiPicture.Create("onthebeachProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		onthebeachProgression10s.parent = onthebeachPicture;
		onthebeachProgression1s = NuiMultiPicture.Create("onthebeachProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		onthebeachProgression1s.parent = onthebeachPicture;
		
		onthebeachProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		onthebeachProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		onthebeachProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);


		// New York uses slot 11 on the strip, leaving 4000 free between the beach (3600) and New
		// York (4400). With THEMEPARKANDBEACH on, after dark takes that free slot.
		newyorkPictureXco = 400.0f*11.0f;
		newyorkPicture = NuiMultiPicture.Create("newyorkPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), NewYork, frontendlayer+1);
		newyorkPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		newyorkPicture.parent = mainmenuIconsContainer;

		newyorkComplete = NuiPicture.Create("newyorkComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		newyorkComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		newyorkComplete.parent = newyorkPicture;

		newyorkNew = NuiMultiPicture.Create("newyorkNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		newyorkNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		newyorkNew.parent = newyorkPicture;

		newyorkLock = NuiMultiPicture.Create("newyorkLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		newyorkLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		newyorkLock.parent = newyorkPicture;

		newyorklockprogress = NuiPicture.Create("newyorklockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		newyorklockprogress.scale = new Vector2(3.0f, 3.0f);
		newyorklockprogress.parent = newyorkLock;


		frontendlayer = 8;
		fontsize = 0.45f;

		newyorkLabel = NuiText.Create("newyorkLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCNewYorkPackMess"), fontsize, Color.white, frontendlayer);
		newyorkLabel.parent = newyorkPicture;
		
		
		newyorkProgression100s = NuiMultiPicture.Create("newyorkProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		newyorkProgression100s.parent = newyorkPicture;
		newyorkProgression10s = NuiMultiPicture.Create("newyorkProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		newyorkProgression10s.parent = newyorkPicture;
		newyorkProgression1s = NuiMultiPicture.Create("newyorkProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		newyorkProgression1s.parent = newyorkPicture;
		
		newyorkProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		newyorkProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		newyorkProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);


		parisPictureXco = 400.0f*12.0f;
		parisPicture = NuiMultiPicture.Create("parisPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), Paris, frontendlayer+1);
		parisPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		parisPicture.parent = mainmenuIconsContainer;

		parisComplete = NuiPicture.Create("parisComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		parisComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		parisComplete.parent = parisPicture;

		parisNew = NuiMultiPicture.Create("parisNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		parisNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		parisNew.parent = parisPicture;

		parisLock = NuiMultiPicture.Create("parisLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		parisLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		parisLock.parent = parisPicture;

		parislockprogress = NuiPicture.Create("parislockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		parislockprogress.scale = new Vector2(3.0f, 3.0f);
		parislockprogress.parent = parisLock;


		frontendlayer = 8;
		fontsize = 0.45f;

		parisLabel = NuiText.Create("parisLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCParisPackMess"), fontsize, Color.white, frontendlayer);
		parisLabel.parent = parisPicture;
		
		
		parisProgression100s = NuiMultiPicture.Create("parisProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		parisProgression100s.parent = parisPicture;
		parisProgression10s = NuiMultiPicture.Create("parisProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		parisProgression10s.parent = parisPicture;
		parisProgression1s = NuiMultiPicture.Create("parisProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		parisProgression1s.parent = parisPicture;
		
		parisProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		parisProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		parisProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);

		// Offsets for the packs after Paris. Example with both flags on: 800 + 400 = 1200, so
		// afterdarkPictureXco = 3600 + 1200 - 800 = 4000. With THEMEPARKANDBEACH off it is 400,
		// which gives 3200, the theme park slot. Both PARISON branches add the same 400.
		float worldxposafterdark = 0.0f;

		if(THEMEPARKANDBEACH == 1)
		{
			//theme park and the beach have been unlocked
			worldxposafterdark = worldxposafterdark + 2.0f*400.0f;
		}

		if(PARISON == 1)
		{
			worldxposafterdark = worldxposafterdark + 400.0f;
		}
		else
		{
			worldxposafterdark = worldxposafterdark + 400.0f;
		}


		afterdarkPictureXco = 400.0f*9.0f + worldxposafterdark - 2.0f*400.0f;
		afterdarkPicture = NuiMultiPicture.Create("afterdarkPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), allthepuzzlesafterdark, frontendlayer+1);
		afterdarkPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		afterdarkPicture.parent = mainmenuIconsContainer;

		afterdarkComplete = NuiPicture.Create("afterdarkComplete", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, +(-135.0f-21.0f)), "Progress Complete.png", frontendlayer);
		afterdarkComplete.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		afterdarkComplete.parent = afterdarkPicture;

		afterdarkNew = NuiMultiPicture.Create("afterdarkNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		afterdarkNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		afterdarkNew.parent = afterdarkPicture;

		afterdarkLock = NuiMultiPicture.Create("afterdarkLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		afterdarkLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		afterdarkLock.parent = afterdarkPicture;

		afterdarklockprogress = NuiPicture.Create("afterdarklockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		afterdarklockprogress.scale = new Vector2(3.0f, 3.0f);
		afterdarklockprogress.parent = afterdarkLock;


		frontendlayer = 8;
		fontsize = 0.45f;


		// After dark and gacha labels are drawn in blue. The other pack labels use white, green,
		// cyan or red.
		afterdarkLabel = NuiText.Create("afterdarkLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCAfterDarkMess"), fontsize, Color.blue, frontendlayer);
		afterdarkLabel.parent = afterdarkPicture;
		
		
		afterdarkProgression100s = NuiMultiPicture.Create("afterdarkProgression100s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-20.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		afterdarkProgression100s.parent = afterdarkPicture;
		afterdarkProgression10s = NuiMultiPicture.Create("afterdarkProgression10s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-14.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		afterdarkProgression10s.parent = afterdarkPicture;
		afterdarkProgression1s = NuiMultiPicture.Create("afterdarkProgression1s", Example.comp.frontendPackPicsBlendRenderer, new Vector2(-8.0f*2.0f, -15.0f*2.0f+(+(-113.0f-21.0f))), animatedsampleholder, frontendlayer);
		afterdarkProgression1s.parent = afterdarkPicture;
		
		afterdarkProgression100s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		afterdarkProgression10s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		afterdarkProgression1s.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);




		// Gacha follows after dark directly unless PARISON is 1. Example with THEMEPARKANDBEACH
		// on: 1200 - 400 = 800 gives gachaPictureXco 4800; with PARISON on it stays 1200, giving
		// 5200. These are the values the release handler negates.
		if(PARISON != 1)
		{
			worldxposafterdark = worldxposafterdark - 400.0f;
		}
		
		gachaPictureXco = 400.0f*10.0f + worldxposafterdark;
		// The gacha picture is on layer 8, not 9, and has no complete badge or progress digits,
		// only the New, Lock and progress bar children.
		gachaPicture = NuiMultiPicture.Create("gachaPicture", Example.comp.frontendPackPicsBlendRenderer, new Vector2(0.0f, mainmenuyco), animatedsampleholderarcade, frontendlayer);
		gachaPicture.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		gachaPicture.parent = mainmenuIconsContainer;

		gachaNew = NuiMultiPicture.Create("gachaNew", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderNew, frontendlayer);
		gachaNew.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		gachaNew.parent = gachaPicture;

		gachaLock = NuiMultiPicture.Create("gachaLock", Example.comp.frontendPackPicsBlendRenderer, new Vector2(70.0f*2.0f, 65.0f*2.0f), animatedsampleholderLock, frontendlayer);
		gachaLock.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		gachaLock.parent = gachaPicture;

		gachalockprogress = NuiPicture.Create("gachalockprogress", Example.comp.frontendPackPicsBlendRenderer, new Vector2(1.0f, -57.0f), "Lock Progress Bar.png", frontendlayer);
		gachalockprogress.scale = new Vector2(3.0f, 3.0f);
		gachalockprogress.parent = gachaLock;



		frontendlayer = 8;
		fontsize = 0.45f;
	

		gachaLabel = NuiText.Create("gachaLabel", fontRenderer, new Vector2(0.0f, +(-163.0f-21.0f)), TextHandler.GetString("PCArcadeMess"), fontsize, Color.blue, frontendlayer);
		gachaLabel.parent = gachaPicture;







		//FOR CARD COLLECTION


		frontendlayer = 15;


		//nuicontainer
		CardCollectionContainer = NuiContainer.Create("CardCollectionContainer", new Vector2(0.0f, 0.0f));
		// Everything in the card-collection screen hangs under this container. That lets the last
		// step of this section hide the whole screen with one hiddenRecursive call.
		CardCollectionContainer.parent = mainmenuContainer;
		
		
		// A taller 800 by 1000 area centred at y -150 for the vertical collection list. It shares
		// the touch bookkeeping fields with frontendtouch, which works because only one of the two
		// areas is meant to be enabled at a time.
		gachatouch = NuiTouchArea.Create ("gachatouch", Example.comp.mainBlendRenderer, new Vector2(0.0f, -150.0f), new Vector2(800.0f, 1000.0f));
		gachatouch.parent = CardCollectionContainer;

		yscroll = 0.0f;
		
		// gachapressed gates all four gachatouch handlers. While the confirm popup is open,
		// touches on the list do nothing. The popup's X and OK buttons set it back to false.
		gachapressed = false;

		// Same start-of-touch bookkeeping as the strip, but it resets yscrollspeed instead of
		// xscrollspeed.
		gachatouch.onTouchBegan += delegate(NuiTouchArea area, CustomTouch touch)
		{

			if(gachapressed == false)
			{
				
				float heightYPixels = Example.comp.referenceCamera.orthographicSize;
				float widthXPixels = heightYPixels * Example.comp.referenceCamera.aspect;
				
				Vector2 toUse = new Vector2(widthXPixels, heightYPixels);
				
				Vector2 tmp = Vector2.Scale(touch.position, toUse);
				
				initialtouchpos = tmp;


				originaltouchpos = tmp;
				yscrollspeed = 0.0f;
				touchingscroll = true;

				firsttouchtime = Time.time;

				madepresseddecision = false;




			}


		};


		// Vertical version of the strip's drag. yscroll moves by each step's change in y, and more
		// than 10 units of total vertical travel cancels the press. Cancelling sets
		// gachabuttontouchnum to -1 and untints all 18 machines.
		gachatouch.onTouchMoved += delegate(NuiTouchArea area, CustomTouch touch)
		{

			if(gachapressed == false)
			{

				float heightYPixels = Example.comp.referenceCamera.orthographicSize;
				float widthXPixels = heightYPixels * Example.comp.referenceCamera.aspect;
				
				Vector2 toUse = new Vector2(widthXPixels, heightYPixels);
				
				Vector2 tmp = Vector2.Scale(touch.position, toUse);

				yscroll = yscroll + tmp.y - initialtouchpos.y;
				yscrollspeed = tmp.y - initialtouchpos.y;


				touchingscroll = true;

				initialtouchpos = tmp;




				//If moved, nothing is pressed
				if(originaltouchpos.y - tmp.y > 10.0f ||
				   originaltouchpos.y - tmp.y < -10.0f)
				{
					gachabuttontouchnum = -1;

					madepresseddecision = true;

					for(int i = 0;i<18;i++)
					{
						CardGachaMachines[i].colour = Color.white;
					}

				}

			}
			

		};
		
		// As on the strip, a still finger zeroes the speed. After a 0.05 second hold it asks
		// MakeGachaPressedDecision to pick a machine.
		gachatouch.onTouchNotMoved += delegate(NuiTouchArea area, CustomTouch touch)
		{

			if(gachapressed == false)
			{

				yscrollspeed = 0.0f;

				if(Time.time-firsttouchtime>0.05f)
				{
					MakeGachaPressedDecision();
				}

			}


		};
		
		// On release, a final decision is made and the tints are cleared. If a machine index 0 to
		// 17 was chosen, the confirm popup opens for that collection and scrolls to it the same
		// way the arcade branch on the strip does.
		gachatouch.onTouchEnded += delegate(NuiTouchArea area, CustomTouch touch)
		{
			if(gachapressed == false)
			{

				touchingscroll = false;

				MakeGachaPressedDecision();



				for(int i = 0;i<18;i++)
				{
					CardGachaMachines[i].colour = Color.white;
				}

				if(gachabuttontouchnum != -1)
				{	

					Sfx.instance.Play("select");
					
					// Set before anything else so that further touches on the list are ignored
					// while the popup is up.
					gachapressed = true;

					// The popup normally sits at y -100. The first collection gets y 20 and a
					// scroll target 120 higher, the same +120 the strip handler adds for
					// collection 0.
					CardCollectionPopup.localPositionY = -100.0f;
					
					yscrollaim = -(CardBackgroundYcos[gachabuttontouchnum]+80);
					
					if(gachabuttontouchnum == 0)
					{
						yscrollaim += 120;
						CardCollectionPopup.localPositionY = 20.0f;
					}
					
					yscrollspeed = 0.0f;




					CardCollectionPopup.hiddenRecursive = false;
					
					// The popup starts at x 700, away from its created x of 104, and
					// CardCollectionPopuponcontrol is set to 1 with it.
					CardCollectionPopup.localPositionX = 700.0f;
					
					CardCollectionPopuponcontrol = 1.0f;
					
					comp.CardCollectionPopupBackButton.disabled = false;
					comp.CardCollectionPopupOKButton.disabled = false;

					// The price for this machine, a space, then the localised tokens message.
					CardCollectionPopupText.text = PlayerProgress.GetGachaPrice(gachabuttontouchnum)+" "+TextHandler.GetString("PCTokensToPlayMess");


					// Range of card indices in the chosen collection: first is the sum of the set
					// sizes before it, and last is first plus this set's size, one past the last
					// card. For example, with set sizes 10, 12 and 8 and collection 2, first = 22
					// and last = 30.
					firstcardinthiscollection = 0;
					lastcardinthiscollection = 0;

					for(int i = 0;i<gachabuttontouchnum;i++)
					{
						firstcardinthiscollection += numberofcardsperset[i];
					}
					//Get start and finish of this collection


					lastcardinthiscollection = firstcardinthiscollection+numberofcardsperset[gachabuttontouchnum];

				}
			}
		};


		// Aborting only releases the scroll, and only when no popup is open.
		gachatouch.onTouchAborted += delegate(NuiTouchArea area, CustomTouch touch)
		{


			if(gachapressed == false)
			{

				touchingscroll = false;

			}
		};




		// Layer 15 for the collection backgrounds, titles, machines and cost digits. The overall
		// background uses 14 so it stays behind them.
		int cardcollection21layer = 15;


		BackgroundCardCollection = NuiPicture.Create("BackgroundCardCollection", Example.comp.frontendBlendRenderer, new Vector2(0.0f, 168.0f*3.0f), "Background Card Collection.png", (cardcollection21layer - 1));
		BackgroundCardCollection.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		BackgroundCardCollection.parent = CardCollectionContainer;


		//temp array
		string[] gachamachinesequence;

		// Frame layout that the OK handler indexes into: 0 to 11 idle, 12 to 23 pressed, 24 to 35
		// gold idle (starting with its frame 12), 36 to 47 gold pressed, 48 locked.
		gachamachinesequence = new string[]{
			//Gacha Machine
			"Animated Gacha Machine Idle 01.png",
			"Animated Gacha Machine Idle 02.png",
			"Animated Gacha Machine Idle 03.png",
			"Animated Gacha Machine Idle 04.png",
			"Animated Gacha Machine Idle 05.png",
			"Animated Gacha Machine Idle 06.png",
			"Animated Gacha Machine Idle 07.png",
			"Animated Gacha Machine Idle 08.png",
			"Animated Gacha Machine Idle 09.png",
			"Animated Gacha Machine Idle 10.png",
			"Animated Gacha Machine Idle 11.png",
			"Animated Gacha Machine Idle 12.png",
			"Animated Gacha Machine Pressed 01.png",
			"Animated Gacha Machine Pressed 02.png",
			"Animated Gacha Machine Pressed 03.png",
			"Animated Gacha Machine Pressed 04.png",
			"Animated Gacha Machine Pressed 05.png",
			"Animated Gacha Machine Pressed 06.png",
			"Animated Gacha Machine Pressed 07.png",
			"Animated Gacha Machine Pressed 08.png",
			"Animated Gacha Machine Pressed 09.png",
			"Animated Gacha Machine Pressed 10.png",
			"Animated Gacha Machine Pressed 11.png",
			"Animated Gacha Machine Pressed 12.png",
			"Animated Gacha Machine Gold Idle 12.png",
			"Animated Gacha Machine Gold Idle 01.png",
			"Animated Gacha Machine Gold Idle 02.png",
			"Animated Gacha Machine Gold Idle 03.png",
			"Animated Gacha Machine Gold Idle 04.png",
			"Animated Gacha Machine Gold Idle 05.png",
			"Animated Gacha Machine Gold Idle 06.png",
			"Animated Gacha Machine Gold Idle 07.png",
			"Animated Gacha Machine Gold Idle 08.png",
			"Animated Gacha Machine Gold Idle 09.png",
			"Animated Gacha Machine Gold Idle 10.png",
			"Animated Gacha Machine Gold Idle 11.png",
			"Animated Gacha Machine Gold Pressed 01.png",
			"Animated Gacha Machine Gold Pressed 02.png",
			"Animated Gacha Machine Gold Pressed 03.png",
			"Animated Gacha Machine Gold Pressed 04.png",
			"Animated Gacha Machine Gold Pressed 05.png",
			"Animated Gacha Machine Gold Pressed 06.png",
			"Animated Gacha Machine Gold Pressed 07.png",
			"Animated Gacha Machine Gold Pressed 08.png",
			"Animated Gacha Machine Gold Pressed 09.png",
			"Animated Gacha Machine Gold Pressed 10.png",
			"Animated Gacha Machine Gold Pressed 11.png",
			"Animated Gacha Machine Gold Pressed 12.png",
			"Animated Gacha Machine Locked.png"
		};

		string[] numbersequence = new string[]{"Gacha Number 0.png",
			"Gacha Number 1.png",
			"Gacha Number 2.png",
			"Gacha Number 3.png",
			"Gacha Number 4.png",
			"Gacha Number 5.png",
			"Gacha Number 6.png",
			"Gacha Number 7.png",
			"Gacha Number 8.png",
			"Gacha Number 9.png"};


		// Eighteen unlocked backgrounds at indices 0 to 17, then the locked versions in the same
		// order at 18 to 35. Collection i's locked image is therefore at i + 18. Creation picks
		// index i, the unlocked one.
		string[] cardcollections = new string[]{
			"Card Collection Wild Animals.png",
			"Card Collection On The Farm.png",
			"Card Collection Bugs!.png",
			"Card Collection Pets.png",
			"Card Collection Plants and Flowers.png",
			"Card Collection Music.png",
			"Card Collection Marine Life.png",
			"Card Collection In the Garden.png",
			"Card Collection Fruit.png",
			"Card Collection Winter Holiday.png",
			"Card Collection Sport.png",
			"Card Collection Transport.png",
			"Card Collection Play.png",
			"Card Collection Drinks.png",
			"Card Collection Clothes.png",
			"Card Collection Food.png",
			"Card Collection Birds.png",
			"Card Collection Home Sweet Home!.png",
			"Card Collection Wild Animals Locked.png",
			"Card Collection On The Farm Locked.png",
			"Card Collection Bugs! Locked.png",
			"Card Collection Pets Locked.png",
			"Card Collection Plants and Flowers Locked.png",
			"Card Collection Music Locked.png",
			"Card Collection Marine Life Locked.png",
			"Card Collection In the Garden Locked.png",
			"Card Collection Fruit Locked.png",
			"Card Collection Winter Holiday Locked.png",
			"Card Collection Sport Locked.png",
			"Card Collection Transport Locked.png",
			"Card Collection Play Locked.png",
			"Card Collection Drinks Locked.png",
			"Card Collection Clothes Locked.png",
			"Card Collection Food Locked.png",
			"Card Collection Birds Locked.png",
			"Card Collection Home Sweet Home! Locked.png"};
		
		// y of each collection's background in the container, one entry per collection, going
		// downward. It is copied into CardBackgroundYcos, which the scroll targets are computed
		// from.
		int [] yco = new int[]{104,-380,-824,-1310,-1796,-2118,-2480,-3046,-3570,-3932,-4498,-5064,-5630,-6196,-6600,-7166,-7692,-8218};
		
		// Localisation keys for the 18 collection titles. titleyco gives each title's y inside its
		// background, in the same order.
		string [] cardtitle = new string[]{"PCCardWildAnimalsMess","PCCardOnTheFarmMess","PCCardBugsMess","PCCardPetsMess","PCCardPlantsandFlowersMess",
			"PCCardMusicMess","PCCardMarineLifeMess","PCCardIntheGardenMess","PCCardFruitMess","PCCardWinterHolidayMess",
			"PCCardSportMess","PCCardTransportMess","PCCardPlayMess","PCCardDrinksMess","PCCardClothesMess",
			"PCCardFoodMess","PCCardBirdsMess","PCCardHomeSweetHomeMess"
		};
		
		
		int [] titleyco = new int[]{186,265,150,302,150,
			150,189,340,150,189,
			340,189,340,189,189,
			350,150,350
		};
		
		
		
		
		
		
		
		
		
		
		
		Color fontColourMine = Color.white;


			
		// Per-collection arrays, all with 18 entries, one for each collection built in the loop
		// below.
		CardGachaMachinesAnimDelay = new float[18];
		
		CardBackgroundYcos = new int[18];
		
		CardSetIsOnScreen = new bool[18];
		
		
		CardBackgrounds = new NuiMultiPicture[18];
		CardTitlesText = new NuiText[18];
		CardTitlesShadowText = new NuiText[18];
		CardGachaMachines = new NuiMultiPicture[18];
		CardTokens = new NuiPicture[18];
		CardTokensCost10s = new NuiMultiPicture[18];
		CardTokensCost1s = new NuiMultiPicture[18];




		// 42 * 5 = 210 slots, exactly the 30 rows of 7 sprites filled by the loop further down at
		// index jj + kk * 7. cardusesthisgachacardsprite is sized separately at 600.
		gachacardsprites = new SuSprite[42*5];
		gachacardspriteused = new bool[42*5];
		cardusesthisgachacardsprite = new int[600];




		
		for(int i = 0;i<18;i++)
		{
			
			// A random start delay per machine: an integer from 0 to 200 divided by 100, so at
			// most 2 seconds.
			CardGachaMachinesAnimDelay[i] = TextDataCreator.GetIntRandomRange(0, 200)/100.0f;
			
			// shadcols holds three components per collection. Collection i reads entries i*3 to
			// i*3+2, each scaled from 0..255 to 0..1, as its title shadow colour.
			fontColourMine.r = shadcols[i*3+0]/255.0f;
			fontColourMine.g = shadcols[i*3+1]/255.0f;
			fontColourMine.b = shadcols[i*3+2]/255.0f;
			
			
			
			
			CardBackgroundYcos[i] = yco[i];
			
			
			CardBackgrounds[i] = NuiMultiPicture.Create("CardBackgrounds"+i, Example.comp.frontendBlendRenderer, new Vector2(0.0f, yco[i]), cardcollections, cardcollection21layer);
			CardBackgrounds[i].textureIndex = i;
			CardBackgrounds[i].scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
			CardBackgrounds[i].parent = CardCollectionContainer;
			
			
			// The shadow is the same title text offset by (4, -4). It is parented to the title
			// below so it moves and hides with it.
			CardTitlesShadowText[i] = NuiText.Create("CardTitlesShadowText"+i, Example.comp.fontRenderer, new Vector2(4.0f, -4.0f), TextHandler.GetString(cardtitle[i]), 0.6f, fontColourMine, cardcollection21layer);
			CardTitlesText[i] = NuiText.Create("CardTitlesText"+i, Example.comp.fontRenderer, new Vector2(116.0f, titleyco[i]), TextHandler.GetString(cardtitle[i]), 0.6f, Color.white, cardcollection21layer);//title needs to appear above previous background
			
			
			CardTitlesText[i].parent = CardBackgrounds[i];
			CardTitlesShadowText[i].parent = CardTitlesText[i];
			
			
			// The machine sits at x -212 on its background. The token picture is at (-24, 110) on
			// the machine, and the tens and ones cost digits are at x 36 and 58 on the token, so
			// each cost shows as two digit frames.
			CardGachaMachines[i] = NuiMultiPicture.Create("CardGachaMachines"+i, Example.comp.frontendBlendRenderer, new Vector2(-212.0f, 0.0f), gachamachinesequence, cardcollection21layer);
			CardGachaMachines[i].scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
			CardGachaMachines[i].parent = CardBackgrounds[i];
			
			
			CardTokens[i] = NuiPicture.Create("CardTokens"+i, Example.comp.frontendBlendRenderer, new Vector2(-24.0f, 110.0f), "Gacha Token.png", cardcollection21layer);
			CardTokens[i].scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
			CardTokens[i].parent = CardGachaMachines[i];
			
			
			CardTokensCost10s[i] = NuiMultiPicture.Create("CardTokensCost10s"+i, Example.comp.frontendBlendRenderer, new Vector2(36.0f, 0.0f), numbersequence, cardcollection21layer);
			CardTokensCost10s[i].scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
			CardTokensCost10s[i].parent = CardTokens[i];
			
			CardTokensCost1s[i] = NuiMultiPicture.Create("CardTokensCost1s"+i, Example.comp.frontendBlendRenderer, new Vector2(28.0f+30.0f, 0.0f), numbersequence, cardcollection21layer);
			CardTokensCost1s[i].scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
			CardTokensCost1s[i].parent = CardTokens[i];

		}



		string[] animatedcapsuleCardCollection = new string[]{
			"Animated Capsule 01.png",
			"Animated Capsule 02.png",
			"Animated Capsule 03.png",
			"Animated Capsule 04.png",
			"Animated Capsule 05.png",
			"Animated Capsule 06.png",
			"Animated Capsule 07.png",
			"Animated Capsule 08.png",
			"Animated Capsule 09.png",
			"Animated Capsule 10.png",
			"Animated Capsule 11.png",
			"Animated Capsule 12.png"
		};
		
		// The capsule animation sits on layer 10, below the collection items on 15.
		frontendlayer = 10;
		
		
		animatedcapsule = NuiMultiPicture.Create("CardCollectionContainer", Example.comp.frontendBlendRenderer, new Vector2(-182.0f, -160.0f), animatedcapsuleCardCollection, frontendlayer);
		animatedcapsule.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		animatedcapsule.parent = CardCollectionContainer;



		frontendlayer = 8;

		CardCollectionPopup = NuiPicture.Create("CardCollectionPopup", Example.comp.frontendBlendRenderer, new Vector2(104.0f, -100.0f), "Card Collection Popup.png", frontendlayer);
		CardCollectionPopup.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		CardCollectionPopup.parent = CardCollectionContainer;
		
		
		// Message text 350 wide at y 84 on the popup. German and Italian raise it to y 100.
		CardCollectionPopupText = NuiFlowingText.Create("CardCollectionPopupText", Example.comp.fontRenderer, new Vector2(15.0f, 28.0f*3.0f), 350.0f, "", 0.55f, Color.white, frontendlayer);
		CardCollectionPopupText.lineSpacingScale = 0.7f;

		if(Example.GetLanguageEnum() == Example.lang.GERMAN)
		{
			CardCollectionPopupText.localPositionY = 100.0f;
		}
		
		if(Example.GetLanguageEnum() == Example.lang.ITALIAN)
		{
			CardCollectionPopupText.localPositionY = 100.0f;
		}

		
		CardCollectionPopupText.parent = CardCollectionPopup;
		
		// The X button in the popup's top right. Its press tint is grey.
		CardCollectionPopupBackButton = NuiButton.Create("CardCollectionPopupBackButton", Example.comp.frontendBlendRenderer, new Vector2(210.0f, 100.0f), "Card Collection X.png", frontendlayer);
		CardCollectionPopupBackButton.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		CardCollectionPopupBackButton.downColour = Color.grey;
		CardCollectionPopupBackButton.parent = CardCollectionPopup;


		// X closes the popup and allows touches on the list again. It does not disable the popup
		// buttons that were enabled when the popup opened.
		CardCollectionPopupBackButton.onTouchEnded += delegate (NuiButton a, CustomTouch b)
		{
			
			CardCollectionPopup.hiddenRecursive = true;
			
			gachapressed = false;
		};
		
		
		CardCollectionPopupOKButton = NuiButton.Create("CardCollectionPopupOKButton", Example.comp.frontendBlendRenderer, new Vector2(15.0f, -48.0f), "Card Collection Button Ok.png", frontendlayer);
		CardCollectionPopupOKButton.scale = new Vector2(3.0f*1.0f, 3.0f*1.0f);
		CardCollectionPopupOKButton.downColour = Color.grey;
		CardCollectionPopupOKButton.parent = CardCollectionPopup;
		
		CardCollectionPopupOkButtonText = NuiText.Create("CardCollectionPopupOkButtonText", Example.comp.fontRenderer, new Vector2(0.0f, 30.0f), TextHandler.GetString("okMess"), 0.6f, Color.white, frontendlayer);
		CardCollectionPopupOkButtonText.parent = CardCollectionPopupOKButton;
		
		// OK closes the popup, plays the select sound and sets gachaButtonPressed to 1. It then
		// takes one of three paths. If puzzle 0's status is 1, it continues through
		// ContinueWithGachaPuzzleButtonPressed. Otherwise, with enough tokens it starts the
		// machine; without enough it starts the not-enough-tokens popup.
		CardCollectionPopupOKButton.onTouchEnded += delegate (NuiButton a, CustomTouch b)
		{

			CardCollectionPopup.hiddenRecursive = true;
			
			gachapressed = false;
			
			Sfx.instance.Play("select");

			gachaButtonPressed = 1;

			

			if(PlayerProgress.GetStatusOfThisPuzzle(0) == 1)
			{
				ContinueWithGachaPuzzleButtonPressed();
			}
			else
			{


			if(PlayerProgress.GetTokens() >= PlayerProgress.GetGachaPrice(gachabuttontouchnum))
			{
				// Frame 12 is the first pressed frame. A collection whose section is beaten uses
				// 36, the first gold pressed frame.
				CardGachaMachines[gachabuttontouchnum].textureIndex = 12;

				if(PlayerProgress.GetGachaSectionsBeaten(gachabuttontouchnum) == 1)
				{
					CardGachaMachines[gachabuttontouchnum].textureIndex = 36;
				}
				
				// The list stops taking touches while the capsule plays. A small non-zero
				// gachacapsuleanimation marks the capsule animation as started.
				gachatouch.disabled = true;
				
				gachacapsuleanimation = 0.001f;
				
				
				Sfx.instance.Play("notification");
			}
			else
			{
				
				
				
				// The not-enough-tokens popup is requested by setting its flag, status and id on
				// the shared Popup instance.
				Popup.comp.doingPopup = true;
				
				Popup.comp.popupStatus = Popup.popupstatus.START;
				
				Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_TOKENS;
				
			}
			}


		};
		
		

		// The collection screen starts hidden and untouchable, so the strip's frontendtouch is the
		// only active touch area after this method.
		CardCollectionContainer.hiddenRecursive = true;
		gachatouch.disabled = true;
		
		
		










		// The card sprites are attached under the same parent as the main atlas sprite to clone.
		Transform parentopredratule2 = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;

		float spritesizetouse = 45.0f;

		TextureAtlas atlas = Example.comp.lisamosaicBlendRenderer.textureAtlas;
		
		Vector2 gottenUV1 = Vector2.zero;
		
		Vector2 gottenUV2 = Vector2.one;

		// Builds 30 rows of 7 hidden card sprites, each 45 units square. x runs from -58.5 to
		// 301.5 in steps of 60, and y from 130 down in steps of 81, all at z 10.
		for(int kk = 0;kk<6*5;kk++)
		{
			for(int jj = 0;jj<7;jj++)
			{


		    SuSprite sprite = Instantiate(SpriteExample.instance.GachaSpriteToClone);

				sprite.name = "gc"+(jj+kk*7);
		    sprite.transform.parent = parentopredratule2;

		    sprite.transform.localPosition = new Vector3(-58.5f+60.0f*jj, 130.0f-81.0f*kk, 10.0f);

		    sprite.size = new Vector2(spritesizetouse, spritesizetouse);
				
				//most recent
				Grid.comp.validGrids[0] = 0;
				
				// Turns a grid number v into a texture name: letter 'A' + v mod 20 and number v /
				// 20 + 1. For example, v = 43 gives 'D' and 3, "D3.png". validGrids[0] is set to 0
				// just before, so every sprite here gets "A1.png".
				var kkkaa = Grid.comp.validGrids[0]/20;
				
				char aa = (char)(Grid.comp.validGrids[0]-kkkaa*20+65);
				
				kkkaa += 1;
				
				string currentScreenshotName = aa+""+kkkaa+".png";

				TextureAtlas.SubTexture spq = atlas.GetSubTexture(currentScreenshotName);

				// If the atlas has no such name, "A1.png" is used instead.
				if(spq == null)
				{
					spq = atlas.GetSubTexture("A1.png");
				}


				Toolbox.Try.CatchNullReferenceException<TextureAtlas.SubTexture>("13", spq, true);

				// The sprite shows only the sub-texture's region of the atlas, from its uvMin to
				// uvMax.
				gottenUV1 = spq.uvMin;

				gottenUV2 = spq.uvMax;


				
				sprite.minUV = gottenUV1;
				sprite.maxUV = gottenUV2;

				// Sprites start inactive and are stored row-major at index jj + kk * 7, covering 0
				// to 209 once each.
				sprite.gameObject.SetActive(false);


				gachacardsprites[jj+kk*7] = sprite;


			}
			
		}




					//create a reward sprite with the travelling animation through the slot



		SuSprite sprite3 = Instantiate(SpriteExample.instance.GachaSpriteToClone);
		
		// A single large 500 by 500 reward sprite at (0, -100). Its z of 9 is one less than the
		// card grid's 10.
		sprite3.name = "gcreward";
		sprite3.transform.parent = parentopredratule2;
		
		sprite3.transform.localPosition = new Vector3(0.0f, -100.0f, 9.0f);


		
		spritesizetouse = 500.0f;


		
		sprite3.size = new Vector2(spritesizetouse, spritesizetouse);
		
		//most recent

					var kkkaa2 = 0;
					
					// Same naming as in the loop with the value 0, giving "A1.png". This lookup
					// has no fallback if the name is missing.
					char aa2 = (char)(0-kkkaa2*20+65);
					
					kkkaa2 += 1;
					
					string currentScreenshotName2 = aa2+""+kkkaa2+".png";

					atlas = Example.comp.lisamosaicBlendRenderer.textureAtlas;
					
					TextureAtlas.SubTexture spqw = atlas.GetSubTexture(currentScreenshotName2);

					
					gottenUV1 = spqw.uvMin;
					
					gottenUV2 = spqw.uvMax;
					
					
					
					sprite3.minUV = gottenUV1;
					sprite3.maxUV = gottenUV2;



		// The reward sprite also starts inactive and is kept in gachacardrewardsprite.
		sprite3.gameObject.SetActive(false);
		
		gachacardrewardsprite = sprite3;










		Color gray1 = Color.gray;
		gray1.a = 0.7f;
		
		Color gray2 = Color.gray;
		gray2.a = 0.5f;


		Grid.SetupColourSwatches();


		// Called after every menu piece exists.
		setStartMenuItemsHidden(false);


		// A blue whose alpha is 0, so the overlay is fully transparent at first.
		Color cc = Color.blue;
		cc.a = 0.0f;
	
		// The fade overlay is parented to root, not mainmenuContainer, so hiding the menu does not
		// hide it. It starts hidden and transparent.
		fadebackground = NuiPicture.Create("mainmenubackground", Example.comp.fadeBlendRenderer, new Vector2(0.0f, 0.0f), null, 1.0f);
		fadebackground.parent = root;
		fadebackground.size = new Vector2(1200.0f, 1200.0f);//Will overlap the mainmenu starbackground
		fadebackground.colour = cc;
		fadebackground.hidden = true;



	}
}
