/*
 * Runs the game's modal popups and the quest progress banner. processPopup is called once per
 * frame and moves the popup through a status machine: PRESTART, then START, then
 * WAITING_FOR_INPUT, with GOTO_MENU for moving between pages and DISMISS_POPUP for closing. New
 * popups come from a fixed ten-slot queue whose id, achievement, quest and quest-text arrays are
 * shifted together, so slot 0 always describes the next popup. The pages reached inside one popup
 * are kept in popupMenuArray, and popupMenuArrayIndex is the current depth. SetUpPopup hides every
 * widget and then lays out the page for popupID; some pages grant their reward or start an ad or
 * panel while they are being set up. The banner runs from a second ten-slot string queue, with a
 * timer that slides it in, holds it and slides it out.
 */
using UnityEngine;
using Supersonic;

public partial class Popup : MonoBehaviour
{
	/// <summary>
	/// Returns the instance stored by Awake, so it is null until Awake has run.
	/// </summary>
	public static Popup comp { get { return m_component; } }

	public Color textCol;

	/// <summary>
	/// Widget references for every page. SetUpPopup hides them all through TurnOffEverything, and
	/// each page then shows and fills only the ones it needs.
	/// </summary>
	public NuiButton ControlsAlternateButton;
	public NuiButton ControlsDefaultButton;
	public NuiButton backButton;
	public NuiButton buypackIAPlowerpanel;
	public NuiButton coinsButton;
	public NuiButton collectButton;
	public NuiButton doubleButton;
	public NuiButton faceBookButton;
	public NuiButton freetokensButton;
	public NuiButton gamecompleteButton;
	public NuiButton iosAchievement;
	public NuiButton offerbarcoinsButton;
	public NuiButton offerbartokensButton;
	public NuiButton page1Button;
	public NuiButton page2Button;
	public NuiButton playingtipsButton;
	public NuiButton popupBackTohome;
	public NuiButton popupBackTomap;
	public NuiButton popuphelpbutton;
	public NuiButton quest1background;
	public NuiButton quest2background;
	public NuiButton quest3background;
	public NuiButton rewardwatchadvertButton;
	public NuiButton specialoffercloseButton;
	public NuiButton specialofferlowerpanel;
	public NuiButton style1Button;
	public NuiButton style2Button;
	public NuiButton style3Button;
	public NuiButton style4Button;
	public NuiButton style5Button;
	public NuiButton style6Button;
	public NuiButton thumbsdown;
	public NuiButton thumbsup;
	public NuiButton tokensButton;
	public NuiButton twitterButton;
	public NuiButton watchadvertButton;
	public NuiButton watchadvertcoinsButton;
	public NuiButton xButton;

	public NuiContainer achievementsMenuItemContainer;
	public NuiContainer freetokensContainer;
	public NuiContainer popupContainer;
	public NuiContainer questMenuItemContainer;
	public NuiContainer questprogressContainer;
	public NuiContainer secretmessageMenuItemContainer;
	public NuiContainer statsMenuItemContainer;
	public NuiContainer trophyContainer;
	public NuiContainer volumeContainer;
	public NuiContainer watchadvertContainer;
	public NuiContainer watchadvertcoinsContainer;

	public NuiFlowingText ControlsAlternateButtonText;
	public NuiFlowingText ControlsDefaultButtonText;
	public NuiFlowingText coinsbuttonLabel;
	public NuiFlowingText collectButtonText;
	public NuiFlowingText doubleButtonText;
	public NuiFlowingText popupBackTohometext;
	public NuiFlowingText popupBackTomaptext;
	public NuiFlowingText popuptext1;
	public NuiFlowingText popuptext2;
	public NuiFlowingText popuptext3;
	public NuiFlowingText popuptext4;
	public NuiFlowingText popuptext5;
	public NuiFlowingText popuptext6;
	public NuiFlowingText popuptext7;
	public NuiFlowingText popuptext8;
	public NuiFlowingText quest1Label;
	public NuiFlowingText quest1Label2;
	public NuiFlowingText quest2Label;
	public NuiFlowingText quest2Label2;
	public NuiFlowingText quest3Label;
	public NuiFlowingText quest3Label2;
	public NuiFlowingText questprogresstext0;
	public NuiFlowingText questprogresstext1;
	public NuiFlowingText rewardwatchadvertText;
	public NuiFlowingText secretmessageLabel;
	public NuiFlowingText tokensbuttonLabel;
	public NuiFlowingText watchadvertText;
	public NuiFlowingText watchadvertcoinsplusone;
	public NuiFlowingText watchadvertplusone;

	public NuiMultiPicture ControlAlternateHand;
	public NuiMultiPicture ControlDefaultHand;
	public NuiMultiPicture TreasureChestPicture;
	public NuiMultiPicture specialofferbackground;

	public NuiPicture PauseIconMainMenu;
	public NuiPicture PauseIconMap;
	public NuiPicture PauseIconProgress;
	public NuiPicture PauseIconSettings;
	public NuiPicture PauseIconStore;
	public NuiPicture TreasureBoxBubble;
	public NuiPicture buypackIAPbackground;
	public NuiPicture buypackIAPhidenumber;
	public NuiPicture doubleButtonPicture;
	public NuiPicture faceBookButtonPicture;
	public NuiPicture freetokensNotThere;
	public NuiPicture gamecompletebackground;
	public NuiPicture gamecompletebackground2;
	public NuiPicture noadvertsPicture;
	public NuiPicture offerbarcoinsTag;
	public NuiPicture offerbartokensTag;
	public NuiPicture popupbackground;
	public NuiPicture popupbackgroundbottom;
	public NuiPicture popuphelpexclamation;
	public NuiPicture popupminibackground;
	public NuiPicture questprogressbackground;
	public NuiPicture ratethisappbackground;
	public NuiPicture ratethisappduck;
	public NuiPicture rewardwatchAdBarPicture;
	public NuiPicture specialbackground;
	public NuiPicture specialoffertag;
	public NuiPicture statsPanel;
	public NuiPicture storebanner;
	public NuiPicture storebannerboy;
	public NuiPicture storebannergirl;
	public NuiPicture styletick;
	public NuiPicture twitterButtonPicture;
	public NuiPicture watchadvertNotThere;
	public NuiPicture watchadvertcoinsNotThere;

	public NuiText ControlsHeading;
	public NuiText TreasureBoxBubbleText1;
	public NuiText TreasureBoxBubbleText2;
	public NuiText buypackIAPhidenumbertext;
	public NuiText faceBookButtonText;
	public NuiText freetokensText;
	public NuiText gamecompleteButtonText;
	public NuiText gamecompleteText1;
	public NuiText gamecompleteText2;
	public NuiText gamecompleteText3;
	public NuiText noadvertsText;
	public NuiText offerbarcoinsTagtext;
	public NuiText offerbarcoinstimetext;
	public NuiText offerbartokensTagtext;
	public NuiText offerbartokenstimetext;
	public NuiText page1ButtonText;
	public NuiText page2ButtonText;
	public NuiText popupTitle;
	public NuiText popuphelpbuttontext;
	public NuiText specialoffertagtext;
	public NuiText twitterButtonText;
	public NuiText watchadvertcoinsText;

	/// <summary>
	/// When set, DISMISS_POPUP clears this flag and calls GoBackToMap after all the popup state has
	/// been reset.
	/// </summary>
	public bool backToMapModeFlag;
	/// <summary>
	/// One-shot: SetUpPopup hides the back arrow for the next page it builds and then clears this
	/// flag.
	/// </summary>
	public bool disableBackButton;
	/// <summary>
	/// Stays true from the frame a queue entry is taken until DISMISS_POPUP. While it is false,
	/// processPopup only polls the queue and does not run the status machine.
	/// </summary>
	public bool doingPopup;
	/// <summary>
	/// True for the three seconds the quest progress banner is on screen.
	/// </summary>
	public bool doingQuestPopup;
	public bool fromstorebutton;
	/// <summary>
	/// Set on QUEST_BEATEN pages: true only when all three quests of the group are beaten and the
	/// group has not been rewarded yet.
	/// </summary>
	public bool gBeatenGroup;
	/// <summary>
	/// The last quest group whose completion was flagged for a reward. It starts at -1 so that
	/// group 0 can be flagged the first time.
	/// </summary>
	private int rewardedQuestGroup = -1;
	public bool includehelpbutton;
	public bool menuFromPopup;
	/// <summary>
	/// Copied into Example.comp.updateTimeFlag when the popup is dismissed and then cleared, so
	/// each popup decides whether the timer restarts.
	/// </summary>
	public bool restartTimerFlag;
	/// <summary>
	/// One-shot: SetUpPopup shows the rotating specialbackground for the next page and then clears
	/// this flag.
	/// </summary>
	public bool setSpecialBackgroundFlag;
	public bool tokensforad;

	/// <summary>
	/// When this is zero, the exclamation mark on the help button is hidden.
	/// </summary>
	public int UnreadhelpMessages;
	/// <summary>
	/// Reset to -1 each time a page is set up, so a press from the previous page does not carry
	/// over.
	/// </summary>
	public int buttonPress;
	public int disabledButtonsArrayIndex;
	public int facebookposttype;
	/// <summary>
	/// On SHOW_SECTION_REWARD, a value of 2 or more selects the replay token reward instead of the
	/// first-solve reward.
	/// </summary>
	public int oldpuzzlestate;
	public int whichCoinPack;
	public int whichSpecialPack;
	public int whichTokenPack;
	public int whichTrophySet;

	/// <summary>
	/// The page currently shown. It is taken from the queue on a new popup and from popupMenuArray
	/// on GOTO_MENU.
	/// </summary>
	public Popup.popupid popupID;

	public Popup.popupstatus popupStatus;

	public static int AdClickedStatus;
	/// <summary>
	/// The trophy index whose collection name titles the BUY_TROPHY page.
	/// </summary>
	public static int trophytobuy;
	// the quest beaten and its text, kept with each queued popup as QueueAPopup queues it
	public static int[] whichQuest = new int[10];
	public static string[] questInfo = new string[10];

	/// <summary>
	/// Copied from the queue head. Achievement pages build their text keys from it, so 0 gives
	/// "PCachievement1Mess" and "PCachievementtask1Mess".
	/// </summary>
	private int currentAchievement;
	/// <summary>
	/// Copied from the queue head. Integer division by 3 gives the quest group, so quest 8 belongs
	/// to group 2 (quests 6, 7 and 8).
	/// </summary>
	private int currentQuest;
	private string currentQuestInfo;
	/// <summary>
	/// Counts down from 3 seconds while the banner is shown. At zero or below, the next queued
	/// string can be taken.
	/// </summary>
	private float questprogressTimer;

	/// <summary>
	/// Stores the instance for comp and empties both ten-slot queues. It then makes the More Games
	/// panel's close event call LeaveMoreGames, which ignores the event unless a MORE_GAMES page is
	/// waiting.
	/// </summary>
	void Awake()
	{
		m_component = this;
		for (int i = 0; i < 10; i++)
		{
			Popup.popupQueue[i] = Popup.popupid.NONE;
			Popup.questprogressQueue[i] = "";
		}
		Common.MoreGames.onClose += () => comp.LeaveMoreGames();
	}

	// called once a frame by the game's state machine
	public void processPopup()
	{
		// The banner is advanced before the early return below, so it keeps moving whether or not
		// a popup is open.
		processQuestProgress();

		if (!doingPopup)
		{
			// take the next popup off the queue
			if (Popup.popupQueue[0] != Popup.popupid.NONE)
			{
				// Copies slot 0 into the current fields before the shift below overwrites it.
				doingPopup = true;
				popupStatus = Popup.popupstatus.PRESTART;
				popupID = Popup.popupQueue[0];
				currentAchievement = Popup.whichAchievement[0];
				currentQuest = Popup.whichQuest[0];
				currentQuestInfo = Popup.questInfo[0];
				// Shifts all four arrays by one in step so their entries stay matched. For
				// example, a queue of [A, B, NONE, …] becomes [B, NONE, …].
				for (int i = 1; i < 10; i++)
				{
					Popup.popupQueue[i - 1] = Popup.popupQueue[i];
					Popup.whichAchievement[i - 1] = Popup.whichAchievement[i];
					Popup.whichQuest[i - 1] = Popup.whichQuest[i];
					Popup.questInfo[i - 1] = Popup.questInfo[i];
				}
				// The freed last slot is marked empty so it is not taken again.
				Popup.popupQueue[9] = Popup.popupid.NONE;
				// The game timer is paused while a popup is up. DISMISS_POPUP restores it from
				// restartTimerFlag.
				Example.comp.updateTimeFlag = false;
			}
			// Returning here means the PRESTART sound plays on the next frame and the page is
			// built one frame after that.
			return;
		}

		switch (popupStatus)
		{
			// Plays the opening sound and moves on to START on the next frame.
			case Popup.popupstatus.PRESTART:
				Sfx.instance.Play("whoosh");
				popupStatus = Popup.popupstatus.START;
				break;

			// a new popup: it becomes the first entry of the menu list
			case Popup.popupstatus.START:
				// A new popup starts a new page history with itself at the root, so the back arrow
				// stays hidden on its first page.
				popupMenuArrayIndex = 0;
				Popup.popupMenuArray[0] = popupID;
				buttonPress = -1;
				// The buttons disabled here are re-enabled by restoreDisabledButtons in
				// DISMISS_POPUP, so the two must stay paired.
				DisableLotsOfButtons();
				FrontEnd.comp.frontendtouch.disabledRecursive = (Example.gameStatus == Example.GameStatus.Running_FrontEnd); // no taps through the popup onto the pack carousel, which only the front end shows
				Example.comp.updateTimeFlag = false;
				// The status is set before SetUpPopup because setup can overwrite it with
				// GOTO_MENU (after a failed ad or once store products are ready). Swapping these
				// lines would lose that redirect.
				popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
				SetUpPopup();
				break;

			// move to another page of the same popup
			case Popup.popupstatus.GOTO_MENU:
				// Handlers that move forward or back change popupMenuArrayIndex and popupMenuArray
				// and then set GOTO_MENU. The page is rebuilt here on the next frame.
				popupID = Popup.popupMenuArray[popupMenuArrayIndex];
				buttonPress = -1;
				// Set before SetUpPopup for the same reason as in START.
				popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
				SetUpPopup();
				break;

			// the buttons call the processPopupButtonPress / processXButtonPress / processBackButtonPress handlers
			case Popup.popupstatus.WAITING_FOR_INPUT:
				WaitForInput();
				break;

			case Popup.popupstatus.DISMISS_POPUP:
				// Undoes DisableLotsOfButtons from START.
				restoreDisabledButtons();
				if (Example.gameStatus == Example.GameStatus.Running_FrontEnd)
				{
					FrontEnd.comp.frontendtouch.disabledRecursive = false;
				}
				popupContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;
				doingPopup = false;
				// The next popup is only taken once doingPopup is false, and that path sets
				// PRESTART itself.
				popupStatus = Popup.popupstatus.START;
				popupMenuArrayIndex = 0;
				// Restores the timer according to what the closing page requested, then clears the
				// request for the next popup.
				Example.comp.updateTimeFlag = restartTimerFlag;
				restartTimerFlag = false;
				// Runs last, so the map switch happens with the popup already fully closed.
				if (backToMapModeFlag)
				{
					backToMapModeFlag = false;
					GoBackToMap();
				}
				break;
		}
	}

	/// <summary>
	/// Restores the top HUD and ends any tutorial. A gacha puzzle then plays its card-reward
	/// animation. Otherwise, if viewModeAim is 0, the game switches to map mode. If neither
	/// applies, only the HUD and tutorial are reset.
	/// </summary>
	private void GoBackToMap()
	{
		Info.comp.tophudonoffaim = 1;
		Grid.comp.doingTutorial = 0;
		if (FrontEnd.comp.gachaButtonPressed == 1)
		{
			// Hides the puzzle's duck and reveal button so they do not show over the card
			// animation.
			Grid.comp.PuzzleDuck.hidden = true;
			Info.comp.RevealButton.hiddenRecursive = true;
			// the solved card flies from the middle of the screen into its place in the collection
			FrontEnd.comp.PictureCrossArcadeButtonPressed(0.001f);
			FrontEnd.comp.SetUpgachacardrewardsprite();
		}
		else if (Grid.comp.viewModeAim == 0)
		{
			FrontEnd.comp.tutorialButtonPressed = 0;
			Grid.comp.SetMapMode();
		}
	}

	// quest progress banner at the top of the screen, one queued string at a time
	private void processQuestProgress()
	{
		// Traced positions: at timer 3 the offset is 200 (Y 640); at 2.75 it is 100 (Y 540); from
		// 2.5 down to 0.5 it is 0 (Y 440); at 0.25 it is 100; at 0 it is 200. The banner slides in
		// over 0.5 s, holds for 2 s and slides out over 0.5 s.
		if (questprogressTimer > 0)
		{
			questprogressTimer -= Time.deltaTime;
			float offset = 200f * Mathf.Clamp01((questprogressTimer - 2.5f) * 2f) + 200f * Mathf.Clamp01((0.5f - questprogressTimer) * 2f);
			questprogressContainer.localPositionY = 440f + offset;
			if (questprogressTimer <= 0)
			{
				questprogressContainer.hiddenRecursive = true;
				doingQuestPopup = false;
			}
			// Returning here means a new string is only taken on a frame after the timer has run
			// out.
			return;
		}

		// An empty or null slot 0 means the queue is empty. The queue shifts the same way as the
		// popup queue.
		if (!string.IsNullOrEmpty(Popup.questprogressQueue[0]))
		{
			questprogresstext1.text = Popup.questprogressQueue[0];
			for (int i = 1; i < 10; i++)
			{
				Popup.questprogressQueue[i - 1] = Popup.questprogressQueue[i];
			}
			Popup.questprogressQueue[9] = "";
			// Starts at 640, which matches the offset the formula gives at timer 3, so there is no
			// jump on the first frame.
			questprogressContainer.localPositionY = 640f;
			questprogressContainer.hiddenRecursive = false;
			questprogressTimer = 3f;
			doingQuestPopup = true;
		}
		else if (!questprogressContainer.hidden)
		{
			questprogressContainer.hiddenRecursive = true;
		}
	}

	private void WaitForInput()
	{
		// Turns the special background by 30 per second of frame time while it is visible.
		if (!specialbackground.hidden)
		{
			specialbackground.localRotation += Time.deltaTime * 30f;
		}

		switch (popupID)
		{
			case Popup.popupid.THEMED_SECTION_BEATEN:
				// the buttons come up once the solved picture has been shown
				if (popupButton[0].hidden && Grid.comp.puzzlecompletecontrol > 3.4f)
				{
					ShowPopupButton(0, TextHandler.GetString("continueMess"));
					faceBookButton.hiddenRecursive = false;
					twitterButton.hiddenRecursive = false;
				}
				break;
			case Popup.popupid.SHOWING_ADVERT:
				// Main.OnVideoAdPlayed gives the reward and sets the flag
				if (Example.comp.showingFlurryFullscreenCompletedFlag)
				{
					// Closes the advert page through the same path as the X button.
					processXButtonPress();
				}
				break;
			// The loading pages wait here, frame by frame, until the store's product list has
			// arrived.
			case Popup.popupid.PRE_STORE_COINS:
				GotoStoreWhenProductsReady(Popup.popupid.STORE_COINS);
				break;
			case Popup.popupid.PRE_STORE_TOKENS:
				GotoStoreWhenProductsReady(Popup.popupid.STORE_TOKENS);
				break;
			case Popup.popupid.PRE_STORE_SPECIALS:
				GotoStoreWhenProductsReady(Popup.popupid.STORE_SPECIALS);
				break;
			case Popup.popupid.PRE_STORE_BUY_A_PACK:
				GotoStoreWhenProductsReady(Popup.popupid.STORE_BUY_A_PACK);
				break;
		}
	}

	/// <summary>
	/// Replaces the current entry instead of pushing a new one, so back from the store skips the
	/// loading page. A null or empty product list leaves the page waiting.
	/// </summary>
	private void GotoStoreWhenProductsReady(Popup.popupid store)
	{
		if (Example.comp.allProducts != null && Example.comp.allProducts.Length > 0)
		{
			Popup.popupMenuArray[popupMenuArrayIndex] = store;
			popupStatus = Popup.popupstatus.GOTO_MENU;
		}
	}

	/// <summary>
	/// popupButton and popupLabel are parallel arrays indexed by button number.
	/// </summary>
	private void ShowPopupButton(int num, string text)
	{
		popupButton[num].hiddenRecursive = false;
		popupLabel[num].text = text;
	}

	private void ShowPopupText(NuiFlowingText label, string text)
	{
		label.hiddenRecursive = false;
		label.text = text;
	}

	/// <summary>
	/// Used by full-screen pages that draw their own artwork in place of the standard panel.
	/// </summary>
	private void HidePopupPanel()
	{
		popupbackground.hidden = true;
		popupbackgroundbottom.hidden = true;
		popuphelpbutton.hiddenRecursive = true;
		popupTitle.hidden = true;
	}

	/// <summary>
	/// Returns "" when the product list is null or the store's index is outside it, so labels stay
	/// blank until products load.
	/// </summary>
	private string GetProductPrice(string item)
	{
		int num = Exchange.comp.getProductNumInList(item);
		if (Example.comp.allProducts == null || num < 0 || num >= Example.comp.allProducts.Length)
		{
			return "";
		}
		return Example.comp.allProducts[num].formattedPrice;
	}

	/// <summary>
	/// Same lookup and empty-string fallback as GetProductPrice, but returns the product title.
	/// </summary>
	private string GetProductTitle(string item)
	{
		int num = Exchange.comp.getProductNumInList(item);
		if (Example.comp.allProducts == null || num < 0 || num >= Example.comp.allProducts.Length)
		{
			return "";
		}
		return Example.comp.allProducts[num].title;
	}

	/// <summary>
	/// Integer division gives one level per three quests. For example, 7 quests beaten gives 7/3+1
	/// = 3, which produces "3. " followed by the text of "PCstatuslevel3Mess".
	/// </summary>
	private string GetStatusLevelString()
	{
		int level = (PlayerProgress.GetNumberOfQuestsBeaten() / 3) + 1;
		return level + ". " + TextHandler.GetString("PCstatuslevel" + level + "Mess");
	}

	// lay out the page for popupID
	private void SetUpPopup()
	{
		popupContainer.hiddenRecursive = false;
		// Hides every widget, so each case below shows only what its page uses.
		TurnOffEverything();
		// Restores the default positions of these two texts, because the quest and achievement
		// pages move them.
		popuptext2.localPositionY = 80;
		popuptext3.localPositionY = 40;

		popupbackground.hidden = false;
		popupbackgroundbottom.hidden = false;
		popupTitle.hidden = false;
		// Cleared so that pages which set no title show none.
		popupTitle.text = "";
		popuphelpbutton.hiddenRecursive = !includehelpbutton;
		if (includehelpbutton)
		{
			popuphelpexclamation.hidden = (UnreadhelpMessages == 0);
		}
		// The back arrow shows only below the root page. At index 0, or when disableBackButton is
		// set, it is hidden.
		backButton.hiddenRecursive = (popupMenuArrayIndex < 1 || disableBackButton);
		disableBackButton = false;
		if (setSpecialBackgroundFlag)
		{
			setSpecialBackgroundFlag = false;
			specialbackground.hidden = false;
		}

		switch (popupID)
		{
			// The pause menu puts an icon at x 225 on each button's row. viewModeAim 0 adds the
			// back-to-map and home pair on the bottom row; any other value shows a main menu
			// button there instead.
			case Popup.popupid.MAIN_GAME_PAUSE:
				popupTitle.text = TextHandler.GetString("pauseMess");
				ShowPopupButton(0, TextHandler.GetString("storeMess"));
				popupButton[0].localPositionY = 190;
				PauseIconStore.hiddenRecursive = false;
				PauseIconStore.localPosition = new Vector2(225, popupButton[0].localPositionY);
				ShowPopupButton(1, TextHandler.GetString("progressMess"));
				popupButton[1].localPositionY = 70;
				PauseIconProgress.hiddenRecursive = false;
				PauseIconProgress.localPosition = new Vector2(225, popupButton[1].localPositionY);
				ShowPopupButton(8, TextHandler.GetString("settingsMess"));
				popupButton[8].localPosition = new Vector2(-175, -50);
				ShowPopupButton(5, TextHandler.GetString("moreMess"));
				popupButton[5].localPosition = new Vector2(175, -50);
				ShowPopupButton(6, TextHandler.GetString("moregamesmoreMess") + " " + TextHandler.GetString("moregamesgamesMess"));
				popupButton[6].localPosition = new Vector2(0, -170);
				if (Grid.comp.viewModeAim == 0)
				{
					popupBackTomap.hiddenRecursive = false;
					popupBackTomap.localPositionY = -290;
					popupBackTohome.hiddenRecursive = false;
					popupBackTohome.localPositionY = -290;
					PauseIconMap.hiddenRecursive = false;
					// The map icon follows the map button, 84 to its right.
					PauseIconMap.localPosition = new Vector2(popupBackTomap.localPositionX + 84, -290);
				}
				else
				{
					ShowPopupButton(3, TextHandler.GetString("MainMenuMess"));
					popupButton[3].localPositionY = -290;
					PauseIconMainMenu.hiddenRecursive = false;
					PauseIconMainMenu.localPosition = new Vector2(225, popupButton[3].localPositionY);
				}
				break;

			case Popup.popupid.TROPHY_WORD_FOUND:
				// Sets are groups of three trophies, so trophy 7 falls in set 2.
				whichTrophySet = PlayerProgress.GetLastTrophyFound() / 3;
				ShowTrophySet();
				ShowPopupText(popuptext1, TextHandler.GetString("PCtrophyfoundMess") + " +" + PlayerProgress.getRewardForTrophyWord() + " " + TextHandler.GetString("coinsMess"));
				ShowPopupButton(0, TextHandler.GetString("PCtrophiesMess"));
				popupButton[0].localPositionY = -300;
				break;

			// Uses whichTrophySet as it was left by the caller or by the previous page.
			case Popup.popupid.SHOW_TROPHY:
				ShowTrophySet();
				break;

			// Shows all 15 sets small, with their titles and without trophy backgrounds.
			case Popup.popupid.PROFILE_TROPHIES:
				popupTitle.text = TextHandler.GetString("PCtrophiesMess");
				trophyContainer.hiddenRecursive = false;
				setTrophyStartPosAndScale();
				setTrophySmall();
				for (int i = 0; i < 15; i++)
				{
					trophySet[i].Trophy1Background.hidden = true;
					trophySet[i].Trophy2Background.hidden = true;
					trophySet[i].Trophy3Background.hidden = true;
					trophySet[i].trophysetTitle.hidden = false;
				}
				break;

			case Popup.popupid.BUY_TROPHY:
				popupTitle.text = TextDataCreator.comp.GetTrophyCollectionName(Popup.trophytobuy);
				ShowPopupText(popuptext2, TextHandler.GetString("PCbuytrophyMess"));
				ShowPopupText(popuptext4, TextHandler.GetString("costMess") + " " + PlayerProgress.getcostpertrophy() + " " + TextHandler.GetString("coinsMess"));
				ShowPopupButton(1, TextHandler.GetString("okMess"));
				popupButton[1].localPositionY = -270;
				break;

			case Popup.popupid.QUEST_BEATEN:
				{
					int group = currentQuest / 3;
					// a group's reward comes once, even when two of its quests are beaten in the same frame
					gBeatenGroup = group != rewardedQuestGroup;
					for (int i = 0; i < 3; i++)
					{
						// The group counts as complete only when each of its three quests returns
						// 65535. One that does not clears the flag.
						if (PlayerProgress.GetHasPlayerBeatenQuests(group * 3 + i) != 65535)
						{
							gBeatenGroup = false;
						}
					}
					if (gBeatenGroup)
					{
						// Recording the group means a second QUEST_BEATEN from the same group does
						// not flag the reward again.
						rewardedQuestGroup = group;
					}
					popupTitle.text = TextHandler.GetString("PCquestbeatenMess");
					ShowPopupText(popuptext1, currentQuestInfo);
					ShowQuestBoxes(gBeatenGroup);
					ShowPopupButton(0, TextHandler.GetString("okMess"));
					popupButton[0].localPositionY = -300;
					// 1 marks a quest post for the share buttons; THEMED_SECTION_BEATEN uses 0.
					facebookposttype = 1;
					faceBookButton.hiddenRecursive = false;
					twitterButton.hiddenRecursive = false;
					faceBookButton.localPositionY = 160;
					twitterButton.localPositionY = 160;
					faceBookButtonText.text = "+" + ConfigHandler.GetInt("NumTokensForQuestFacebookPost");
					twitterButtonText.text = "+" + ConfigHandler.GetInt("NumTokensForQuestTweet");
				}
				break;

			case Popup.popupid.QUESTS_MENU:
				popupTitle.text = TextHandler.GetString("PCquestsMess");
				ShowPopupText(popuptext1, GetStatusLevelString());
				ShowQuestBoxes(false);
				break;

			// The coins are added while the page is being set up, so each setup of this page pays
			// once. Back and X are hidden, so only OK leaves.
			case Popup.popupid.SHOW_QUEST_REWARD:
				{
					int group = currentQuest / 3;
					backButton.hiddenRecursive = true;
					xButton.hiddenRecursive = true;
					PlayerProgress.IncreaseCoins(TextDataCreator.comp.getQuestReward(group));
					// Shows the amount PlayerProgress reports for its last coin reward rather than
					// the amount requested.
					ShowTreasureChest(PlayerProgress.getlastCoinsReward(), TextHandler.GetString("coinsMess"));
					popupTitle.text = TextHandler.GetString("rewardMess");
					ShowPopupButton(0, TextHandler.GetString("okMess"));
					popupButton[0].localPositionY = -330;
					Info.comp.UpDateVCText();
				}
				break;

			case Popup.popupid.THEMED_SECTION_BEATEN:
				// the solved picture animation of Grid.Update runs behind this popup
				HidePopupPanel();
				backButton.hiddenRecursive = true;
				xButton.hiddenRecursive = true;
				// Starts the completion animation only if it is not already running. WaitForInput
				// shows the buttons once it passes 3.4.
				if (Grid.comp.puzzlecompletecontrol <= 0)
				{
					Grid.comp.puzzlecompletecontrol = 0.01f;
				}
				popupButton[0].localPositionY = -330;
				facebookposttype = 0;
				faceBookButton.localPositionY = -200;
				twitterButton.localPositionY = -200;
				faceBookButtonText.text = "+" + ConfigHandler.GetInt("NumTokensForFacebookPost");
				twitterButtonText.text = "+" + ConfigHandler.GetInt("NumTokensForTweet");
				break;

			// Pays out during setup. A replay (oldpuzzlestate 2 or more) gives replay tokens; a
			// first gacha solve gives section-reward tokens; any other case gives section-reward
			// coins. A coin animation follows either way.
			case Popup.popupid.SHOW_SECTION_REWARD:
				{
					backButton.hiddenRecursive = true;
					xButton.hiddenRecursive = true;
					popupTitle.text = TextHandler.GetString("rewardMess");
					int puzzle = Grid.comp.validGrids[0];
					if (oldpuzzlestate >= 2 || FrontEnd.comp.gachaButtonPressed == 1)
					{
						int tokens = (oldpuzzlestate >= 2) ? Titles.comp.getReplayReward(puzzle) : TextDataCreator.comp.getSectionReward(puzzle);
						PlayerProgress.GiveTokens(tokens);
						// Uses the singular key for exactly one token. One coin animation is
						// generated for each token.
						ShowTreasureChest(tokens, TextHandler.GetString(tokens > 1 ? "tokensMess" : "tokenMess"));
						for (int i = 0; i < tokens; i++)
						{
							Tutorials.comp.GenerateACoin(0, 0, 1);
						}
					}
					else
					{
						PlayerProgress.IncreaseCoins(TextDataCreator.comp.getSectionReward(puzzle));
						ShowTreasureChest(PlayerProgress.getlastCoinsReward(), TextHandler.GetString("coinsMess"));
						Tutorials.comp.GenerateACoin(0, 0, 0);
					}
					// This check comes after ShowTreasureChest, which hides the ad bar. Reversing
					// the order would hide the bar again. The token count is stored in Main for
					// the ad's reward.
					int adtokens = PlayerProgress.GetRewardScreenRewardTokens();
					if (adtokens > 0 && Ads.instance.IsAVideoAdAvailable())
					{
						Main.rewardscreenrewardedadTokensToGive = adtokens;
						rewardwatchAdBarPicture.hiddenRecursive = false;
						rewardwatchadvertText.text = TextHandler.GetString("watchaddMess") + " +" + adtokens + " " + TextHandler.GetString(adtokens > 1 ? "tokensMess" : "tokenMess");
					}
					else
					{
						rewardwatchAdBarPicture.hiddenRecursive = true;
					}
					ShowPopupButton(0, TextHandler.GetString("continueMess"));
					popupButton[0].localPositionY = -330;
					Info.comp.UpDateVCText();
				}
				break;

			case Popup.popupid.PLACE_A_PIECE:
				popupTitle.text = TextHandler.GetString("PCplaceapieceMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PCplaceapiecedescMess"));
				ShowPopupText(popuptext5, TextHandler.GetString("costMess") + " " + PlayerProgress.getcostperreveal() + " " + TextHandler.GetString("coinsMess"));
				ShowPopupButton(0, TextHandler.GetString("okMess"));
				popupButton[0].localPositionY = -270;
				break;

			case Popup.popupid.NOT_ENOUGH_COINS:
				popupTitle.text = TextHandler.GetString("PCnotenoughcoinsMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PCnotenoughcoinsdescMess"));
				// Free gift coins are offered only while the gift flag is still 0.
				if (PlayerProgress.Getgivenfreecoinsflag() == 0)
				{
					ShowPopupButton(0, TextHandler.GetString("freeMess") + " " + PlayerProgress.getGiftCoins() + " " + TextHandler.GetString("coinsMess"));
				}
				else
				{
					ShowPopupButton(0, TextHandler.GetString("PCgetmorecoinsMess"));
				}
				popupButton[0].localPositionY = -130;
				ShowPopupButton(1, TextHandler.GetString("PCnothanksMess"));
				popupButton[1].localPositionY = -270;
				break;

			case Popup.popupid.NOT_ENOUGH_TOKENS:
				popupTitle.text = TextHandler.GetString("PCnotenoughtokensMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PCnotenoughtokensdescMess"));
				ShowPopupButton(0, TextHandler.GetString("PCgetmoretokensMess"));
				popupButton[0].localPositionY = -130;
				ShowPopupButton(1, TextHandler.GetString("PCnothanksMess"));
				popupButton[1].localPositionY = -270;
				break;

			case Popup.popupid.SECTION_LOCKED:
				{
					int cost = TextDataCreator.comp.getTokenCost(Grid.comp.validGrids[0]);
					popupTitle.text = TextHandler.GetString("PClockedMess");
					ShowPopupText(popuptext2, TextHandler.GetString("costMess") + " " + cost + " " + TextHandler.GetString(cost == 1 ? "tokenMess" : "tokensMess"));
					ShowPopupButton(1, TextHandler.GetString("PCunlockMess"));
					// Offers an ad when tokens are below both the cost and the regen cap, or when
					// tokens and cap are both zero. For example, cost 3, tokens 1 and cap 5 offers
					// the ad; cost 8, tokens 5 and cap 5 shows "no thanks".
					if ((PlayerProgress.GetTokens() < cost && PlayerProgress.GetTokens() < PlayerProgress.getMaxRegenTokens()) || (PlayerProgress.GetTokens() == 0 && PlayerProgress.getMaxRegenTokens() == 0))
					{
						ShowPopupButton(2, TextHandler.GetString("watchaddMess"));
					}
					else
					{
						ShowPopupButton(2, TextHandler.GetString("PCnothanksMess"));
					}
				}
				break;

			case Popup.popupid.STORE_MENU:
				popupTitle.text = TextHandler.GetString("storeMess");
				coinsButton.hiddenRecursive = false;
				tokensButton.hiddenRecursive = false;
				coinsbuttonLabel.text = TextHandler.GetString("coinsMess");
				tokensbuttonLabel.text = TextHandler.GetString("tokensMess");
				ShowPopupButton(2, TextHandler.GetString("PCspecialsMess"));
				popupButton[2].localPositionY = -330;
				ShowStoreOfferBar();
				break;

			// Four coin packs, plus the ad row at -340. When ad coins remain, the placeholder
			// picture is hidden and the button labelled; otherwise the button itself is hidden.
			case Popup.popupid.STORE_COINS:
				popupTitle.text = TextHandler.GetString("coinsMess");
				for (int i = 0; i < 4; i++)
				{
					ShowStoreBox(i, true, Exchange.comp.GetItemIDForCoinsPackNumber(i));
				}
				if (PlayerProgress.GetNoAdverts() == 0)
				{
					noadvertsPicture.hiddenRecursive = false;
				}
				watchadvertcoinsContainer.hiddenRecursive = false;
				watchadvertcoinsContainer.localPositionY = -340;
				if (PlayerProgress.GetNumFreeCoinsFromWatchingAd() > 0)
				{
					watchadvertcoinsNotThere.hidden = true;
					watchadvertcoinsText.text = TextHandler.GetString("watchaddMess");
				}
				else
				{
					watchadvertcoinsButton.hiddenRecursive = true;
				}
				break;

			// Three token packs, plus an ad row and a Tapjoy free-token row. Each row hides its
			// placeholder when its offer is available and hides its button when it is not.
			case Popup.popupid.STORE_TOKENS:
				popupTitle.text = TextHandler.GetString("tokensMess");
				for (int i = 0; i < 3; i++)
				{
					ShowStoreBox(i, false, Exchange.comp.GetItemIDForTokensPackNumber(i));
				}
				if (PlayerProgress.GetNoAdverts() == 0)
				{
					noadvertsPicture.hiddenRecursive = false;
				}
				watchadvertContainer.hiddenRecursive = false;
				if (PlayerProgress.GetNumFreeTokensFromWatchingAd() > 0)
				{
					watchadvertNotThere.hidden = true;
					watchadvertText.text = TextHandler.GetString("watchaddMess");
				}
				else
				{
					watchadvertButton.hiddenRecursive = true;
				}
				freetokensContainer.hiddenRecursive = false;
				if (PlayerProgress.GetTapjoyOn())
				{
					freetokensNotThere.hidden = true;
					freetokensText.text = TextHandler.GetString("freetokensTJMess");
				}
				else
				{
					freetokensButton.hiddenRecursive = true;
				}
				break;

			// Button 0 is the coin doubler, 1 is no-adverts and 2 is restore. Only the first two
			// get prices. An owned item is locked and its price label switches to texture 1 with
			// no text.
			case Popup.popupid.STORE_SPECIALS:
				popupTitle.text = TextHandler.GetString("PCspecialsMess");
				ShowPopupButton(0, TextHandler.GetString("PCcoindoublerMess"));
				ShowPopupButton(1, TextHandler.GetString("PCnoadvertsMess"));
				ShowPopupButton(2, TextHandler.GetString("PCrestoreMess"));
				for (int i = 0; i < 2; i++)
				{
					popupLabel2[i].text = GetProductPrice(Exchange.comp.GetItemIDForSpecialNumber(i));
					popupLabel2[i].localPositionY = -10;
				}
				if (PlayerProgress.GetCoinDoubler() == 1)
				{
					popupButton[0].locked = true;
					priceLabelPicture[0].hiddenRecursive = false;
					priceLabelPicture[0].textureIndex = 1;
					priceLabelPicture[0].localPositionY = popupButton[0].localPositionY;
					priceLabelText[0].text = "";
				}
				if (PlayerProgress.GetNoAdverts() == 1)
				{
					popupButton[1].locked = true;
					priceLabelPicture[1].hiddenRecursive = false;
					priceLabelPicture[1].textureIndex = 1;
					priceLabelPicture[1].localPositionY = popupButton[1].localPositionY;
					priceLabelText[1].text = "";
				}
				break;

			case Popup.popupid.SPECIALS_ADVERT:
				popupTitle.text = TextHandler.GetString("PCcoindoublerMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PCcoindoublerdescMess"));
				ShowPopupButton(0, TextHandler.GetString("okMess"));
				popupButton[0].localPositionY = -270;
				break;

			case Popup.popupid.PROFILE_MENU:
				popupTitle.text = TextHandler.GetString("progressMess");
				ShowPopupButton(0, TextHandler.GetString("PCquestsMess"));
				ShowPopupButton(1, TextHandler.GetString("PCtrophiesMess"));
				ShowPopupButton(2, TextHandler.GetString("PCachievementsMess"));
				ShowPopupButton(3, TextHandler.GetString("PCstatsMess"));
				ShowPopupButton(4, TextHandler.GetString("PCdailyrewardsMess"));
				for (int i = 0; i < 5; i++)
				{
					// Stacks the five buttons 110 apart, at Y 200, 90, -20, -130 and -240.
					popupButton[i].localPositionY = 200 - 110 * i;
				}
				break;

			case Popup.popupid.PROFILE_ACHIEVEMENTS:
				popupTitle.text = TextHandler.GetString("PCachievementsMess");
				achievementsMenuItemContainer.hiddenRecursive = false;
				// The style buttons share this container with SETTINGS_AUDIO, so they are hidden
				// here.
				style1Button.hiddenRecursive = true;
				style2Button.hiddenRecursive = true;
				style3Button.hiddenRecursive = true;
				style4Button.hiddenRecursive = true;
				style5Button.hiddenRecursive = true;
				style6Button.hiddenRecursive = true;
				for (int i = 0; i < 10; i++)
				{
					achievements[i].trophyPic.textureIndex = (PlayerProgress.GetAchievementWon(i) != 0) ? 1 : 0;
					achievements[i].textTitle.text = TextHandler.GetString("PCachievement" + (i + 1) + "Mess");
					achievements[i].textTask.text = TextHandler.GetString("PCachievementtask" + (i + 1) + "Mess");
				}
				// Trophy pictures 5 to 9 stay hidden on page 1. Page 1's button is hidden because
				// that page is already shown.
				for (int i = 5; i < 10; i++)
				{
					achievements[i].trophyPic.hiddenRecursive = true;
				}
				page1ButtonText.text = "1";
				page2ButtonText.text = "2";
				page1Button.hiddenRecursive = true;
				popuptext2.localPositionY = -285;
				ShowPopupText(popuptext2, TextHandler.GetString("pageMess") + " 1/2");
				break;

			case Popup.popupid.PROFILE_STATS:
				popupTitle.text = TextHandler.GetString("PCstatsMess");
				statsMenuItemContainer.hiddenRecursive = false;
				statsDataLabel[0].text = "" + PlayerProgress.GetTotalNumberofSectionsCompletedOverallPacks();
				statsDataLabel[1].text = "" + PlayerProgress.GetTotalNumberofColorSectionsCompleted();
				statsDataLabel[2].text = "" + PlayerProgress.GetNumberOfTrophiesOwned();
				statsDataLabel[3].text = "" + PlayerProgress.GetNumberOfQuestsBeaten();
				statsDataLabel[4].text = "" + PlayerProgress.GetTotalCoinsWon();
				statsDataLabel[5].text = "" + PlayerProgress.GetTotalCoinsSpent();
				statsDataLabel[6].text = "" + PlayerProgress.GetTotalDaysPlayed();
				statsDataLabel[7].text = GetStatusLevelString();
				statsDataLabel[8].text = PlayerProgress.getTimeString();
				// statsLabel 7 keeps its existing text, while statsDataLabel 7 shows the status
				// level string.
				for (int i = 0; i < 9; i++)
				{
					if (i != 7)
					{
						statsLabel[i].text = TextHandler.GetString("PCstats" + i + "Mess");
					}
				}
				break;

			case Popup.popupid.SETTINGS_MENU:
				popupTitle.text = TextHandler.GetString("settingsMess");
				ShowPopupButton(0, TextHandler.GetString("HelpMess"));
				ShowPopupButton(1, TextHandler.GetString("PCcreditsMess"));
				ShowPopupButton(2, TextHandler.GetString("PCnoticesMess"));
				break;

			case Popup.popupid.SETTINGS_AUDIO:
				{
					popupTitle.text = TextHandler.GetString("settingsMess");
					ControlsHeading.hiddenRecursive = false;
					SetControlModeColours();
					volumeContainer.hiddenRecursive = false;
					volume[0].slider.currentValue = Example.comp.musicVolume;
					// The bar's x scale equals the volume, so a volume of 0.5 draws it at half its
					// width.
					volume[0].slideBar.scale = new Vector2(Example.comp.musicVolume, 1.05f);
					volume[1].slider.currentValue = Example.comp.sfxVolume;
					volume[1].slideBar.scale = new Vector2(Example.comp.sfxVolume, 1.05f);
					// Only the container itself is shown (not recursively), so its achievement
					// entries stay hidden and only the style buttons made visible below appear.
					achievementsMenuItemContainer.hidden = false;
					style1Button.hiddenRecursive = false;
					style2Button.hiddenRecursive = false;
					style3Button.hiddenRecursive = false;
					style4Button.hiddenRecursive = false;
					style5Button.hiddenRecursive = false;
					style6Button.hiddenRecursive = false;
					int style = PlayerProgress.Getvisualstyle();
					// Places the tick on a three-column grid. For example, style 4 gives x = 1*100
					// = 100 and y = -100 (second row).
					styletick.localPositionX = (style % 3) * 100f;
					styletick.localPositionY = (style < 3) ? 0f : -100f;
					playingtipsButton.hiddenRecursive = false;
					popuptext1.hiddenRecursive = false;
					popuptext1.width = 300;
					popuptext1.localPosition = new Vector2(-150, -290);
					SetPlayingTipsButtonColourAndText();
				}
				break;

			// Both help pages always show the help button, whatever includehelpbutton says.
			case Popup.popupid.SETTINGS_HELP:
			case Popup.popupid.SETTINGS_HELP_AT_START:
				popupTitle.text = TextHandler.GetString("HelpMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PChelpMess"));
				popuphelpbutton.hiddenRecursive = false;
				popuphelpexclamation.hidden = (UnreadhelpMessages == 0);
				break;

			case Popup.popupid.SETTINGS_CREDITS:
				popupTitle.text = TextHandler.GetString("PCcreditsMess");
				secretmessageMenuItemContainer.hiddenRecursive = false;
				secretmessageLabel.text = TextHandler.GetString("PCcreditstextMess");
				break;

			case Popup.popupid.SETTINGS_NOTICES:
				popupTitle.text = TextHandler.GetString("PCnoticesMess");
				secretmessageMenuItemContainer.hiddenRecursive = false;
				secretmessageLabel.text = TextHandler.GetString("PCnoticestextMess");
				break;

			case Popup.popupid.ACHIEVEMENT_SPECIFICPUZZLE:
			case Popup.popupid.ACHIEVEMENT_ROTATED:
			case Popup.popupid.ACHIEVEMENT_X_PIECES_SOLVED:
			case Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
				popupTitle.text = TextHandler.GetString("PCachievementMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PCachievement" + (currentAchievement + 1) + "Mess"));
				ShowPopupText(popuptext4, TextHandler.GetString("PCachievementtask" + (currentAchievement + 1) + "Mess"));
				ShowPopupButton(0, TextHandler.GetString("PCachievementsMess"));
				popupButton[0].localPositionY = -270;
				break;

			case Popup.popupid.GIVE_DAILY_REWARDS:
				popupTitle.text = TextHandler.GetString("PCdailyrewardsMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PCdailyrewarddescMess"));
				collectButton.hiddenRecursive = false;
				doubleButton.hiddenRecursive = false;
				break;

			case Popup.popupid.DAILY_REWARDS:
				popupTitle.text = TextHandler.GetString("PCdailyrewardsMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PCdailyrewardinfoMess"));
				// Uses the singular key only for exactly one day.
				ShowPopupText(popuptext5, PlayerProgress.GetTotalDaysPlayed() + " " + TextHandler.GetString(PlayerProgress.GetTotalDaysPlayed() == 1 ? "dayMess" : "daysMess"));
				break;

			case Popup.popupid.PURCHASE_FAIL:
				ShowMessage("PCpurchasefailMess");
				break;
			case Popup.popupid.PURCHASE_CANCELLED:
				ShowMessage("PCpurchasecancelledMess");
				break;
			case Popup.popupid.PURCHASE_TOKENS_SUCCESS:
			case Popup.popupid.PURCHASE_COINS_SUCCESS:
			case Popup.popupid.PURCHASE_SPECIALS_SUCCESS:
			case Popup.popupid.PURCHASE_PACK_SUCCESS:
				ShowMessage("PCpurchasesuccessMess");
				break;
			case Popup.popupid.PURCHASE_RESTORE_SUCCESS:
				ShowMessage("PCrestoresuccessMess");
				break;
			case Popup.popupid.PURCHASE_RESTORE_FAIL:
				ShowMessage("PCrestorefailMess");
				break;

			// these wait for Example.OnPurchaseCompleted / OnRestoreCompleted to move on
			case Popup.popupid.PURCHASE_TOKENS_PROCESSING:
			case Popup.popupid.PURCHASE_COINS_PROCESSING:
			case Popup.popupid.PURCHASE_SPECIALS_PROCESSING:
			case Popup.popupid.PURCHASE_RESTORE_PROCESSING:
			case Popup.popupid.PURCHASE_PACK_PROCESSING:
				ShowMessage("PCprocessingMess");
				// The X is hidden so the page cannot be closed while the store is working.
				xButton.hiddenRecursive = true;
				break;

			case Popup.popupid.PRE_STORE_COINS:
			case Popup.popupid.PRE_STORE_TOKENS:
			case Popup.popupid.PRE_STORE_SPECIALS:
			case Popup.popupid.PRE_STORE_BUY_A_PACK:
				ShowMessage("PCprocessingMess");
				// Checks at once, so if products are already loaded the store page follows on the
				// next frame without waiting in the loading loop.
				WaitForInput();
				break;

			// Resets the completion flag polled by WaitForInput, suppresses banners and marks the
			// ad as rewarded. If the ad fails to start, this page is replaced with the ad error
			// page.
			case Popup.popupid.SHOWING_ADVERT:
				ShowMessage("PCshowingadvertMess");
				backButton.hiddenRecursive = true;
				Example.comp.showingFlurryFullscreenCompletedFlag = false;
				PlayerProgress.setsuppressbanners(1);
				Main.rewardthisad = true;
				Main.dailyrewardedad = false;
				if (!Ads.instance.ShowAVideoAd())
				{
					Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.FLURRY_ADS_ERROR;
					popupStatus = Popup.popupstatus.GOTO_MENU;
				}
				break;

			case Popup.popupid.FREE_TOKEN:
				ShowMessage("PCfreetokenMess");
				break;
			case Popup.popupid.SHOWING_CHARTBOOST:
				ShowMessage("PCshowingadvertMess");
				break;
			case Popup.popupid.USED_UP_FLURRY_ADS:
				ShowMessage("PCusedupadsMess");
				break;
			case Popup.popupid.FLURRY_ADS_NOT_AVAILABLE:
				ShowMessage("PCnoadsavailableMess");
				break;
			case Popup.popupid.FLURRY_ADS_ERROR:
				ShowMessage("PCadserrorMess");
				break;

			case Popup.popupid.MORE_GAMES:
				ShowMessage("moregamesgamesMess");
				xButton.hiddenRecursive = true;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_MORE_GAMES_CLICKED);
				PlayerProgress.setsuppressbanners(1);
				Common.MoreGames.ResetNotificationCount();
				// LeaveMoreGames can run from here because START and GOTO_MENU set
				// WAITING_FOR_INPUT before calling SetUpPopup.
				if (!Common.MoreGames.Show())
				{
					LeaveMoreGames();
				}
				break;

			// The panel index selects the artwork: 2 for the sale, 0 for coin offers and 1 for
			// token offers.
			case Popup.popupid.PROMOTE_THE_SALE:
				ShowSpecialOffer(2, TextHandler.GetString("saleMess"));
				break;
			case Popup.popupid.PROMOTE_SPECIALOFFER1:
			case Popup.popupid.PROMOTE_SPECIALOFFER2:
				ShowSpecialOffer(0, "+" + Exchange.comp.GetCoinsBonusPercentage() + "%");
				break;
			case Popup.popupid.PROMOTE_SPECIALOFFER3:
			case Popup.popupid.PROMOTE_SPECIALOFFER4:
			case Popup.popupid.NOT_ENOUGH_TOKENS_SPECIALOFFERRUNNING:
				ShowSpecialOffer(1, "+" + Exchange.comp.GetTokensBonusPercentage() + "%");
				break;

			case Popup.popupid.EVERYTHING_FOUND:
				HidePopupPanel();
				xButton.hiddenRecursive = true;
				gamecompletebackground.hiddenRecursive = false;
				gamecompleteButtonText.text = TextHandler.GetString("okMess");
				break;

			case Popup.popupid.MAIN_MENU_RETURN:
				popupTitle.text = TextHandler.GetString("MainMenuMess");
				ShowPopupText(popuptext2, TextHandler.GetString("PCmainmenureturnMess"));
				ShowPopupButton(1, TextHandler.GetString("PCyesMess"));
				ShowPopupButton(2, TextHandler.GetString("PCnoMess"));
				break;

			case Popup.popupid.RATE_THIS_APP:
				// Hides the panel like HidePopupPanel, but keeps the title visible.
				popupbackground.hidden = true;
				popupbackgroundbottom.hidden = true;
				popuphelpbutton.hiddenRecursive = true;
				ratethisappbackground.hiddenRecursive = false;
				popupTitle.text = TextHandler.GetString("ratethisappMess");
				ShowPopupText(popuptext3, TextHandler.GetString("PCratethisappdescMess"));
				break;

			case Popup.popupid.STORE_BUY_A_PACK:
				HidePopupPanel();
				buypackIAPbackground.hiddenRecursive = false;
				break;

			// the consent notice of Common.GDPR (its legal strings), answered here: button 0 continues, 1 opens the FAQ
			case Popup.popupid.SHOW_GDPR:
				{
					// Without a GDPR instance, or when it returns no strings, every text falls
					// back to the game's own keys. The strings are used as 0 for the title, 1 for
					// the body, 3 for the continue button and 2 for the FAQ button.
					string[] legal = (Common.GDPR.Instance != null) ? Common.GDPR.Instance.GetConsentStrings(Application.systemLanguage) : null;
					popupTitle.text = (legal != null) ? legal[0] : TextHandler.GetString("PCprivacyMess");
					ShowPopupText(popuptext2, (legal != null) ? legal[1] : TextHandler.GetString("PCgdprMess"));
					ShowPopupButton(0, (legal != null) ? legal[3] : TextHandler.GetString("okMess"));
					ShowPopupButton(1, (legal != null) ? legal[2] : TextHandler.GetString("PCprivacyMess"));
				}
				popupButton[0].localPositionY = -130;
				popupButton[1].localPositionY = -270;
				break;

			// Any id not listed gets a plain OK message.
			default:
				ShowMessage("okMess");
				break;
		}
	}

	// the MORE_GAMES page ends when its panel closes (or at once when the panel cannot show): back to the page it came from
	private void LeaveMoreGames()
	{
		// Ignores close events unless a MORE_GAMES page is open and waiting for input.
		if (!doingPopup || popupID != Popup.popupid.MORE_GAMES || popupStatus != Popup.popupstatus.WAITING_FOR_INPUT)
		{
			return;
		}
		if (popupMenuArrayIndex < 1)
		{
			// At the root the popup closes, and the timer restarts unless viewModeAim is 1. Deeper
			// down, the history steps back one page.
			restartTimerFlag = (Grid.comp.viewModeAim != 1f);
			popupStatus = Popup.popupstatus.DISMISS_POPUP;
		}
		else
		{
			popupMenuArrayIndex--;
			popupStatus = Popup.popupstatus.GOTO_MENU;
		}
	}

	// plain message page: closed by the X (or the back arrow)
	private void ShowMessage(string key)
	{
		ShowPopupText(popuptext2, TextHandler.GetString(key));
	}

	/// <summary>
	/// Shows the chest with the amount and unit. It also hides the ad bar, so callers that want the
	/// bar must decide after calling this.
	/// </summary>
	private void ShowTreasureChest(int amount, string what)
	{
		TreasureChestPicture.hiddenRecursive = false;
		TreasureChestPicture.textureIndex = 1;
		TreasureBoxBubbleText1.text = "" + amount;
		TreasureBoxBubbleText2.text = what;
		rewardwatchAdBarPicture.hiddenRecursive = true;
	}

	// the three trophies of whichTrophySet in the three circles; a circle buys a missing one
	private void ShowTrophySet()
	{
		popupTitle.text = TextDataCreator.comp.GetTrophyCollectionName(whichTrophySet * 3);
		trophyContainer.hiddenRecursive = false;
		setTrophyStartPosAndScale();
		// Only the chosen set's button stays visible. Its own graphic is then hidden
		// non-recursively, so its trophies still show over the three circles.
		for (int i = 0; i < 15; i++)
		{
			trophySet[i].button.hiddenRecursive = (i != whichTrophySet);
		}
		trophySet[whichTrophySet].button.hidden = true;
		trophySet[whichTrophySet].button.localPosition = new Vector2(0, 0);
		trophySet[whichTrophySet].trophy1.localPosition = circleButton[0].localPosition;
		trophySet[whichTrophySet].trophy2.localPosition = circleButton[1].localPosition;
		trophySet[whichTrophySet].trophy3.localPosition = circleButton[2].localPosition;
		setTrophyColours();
		for (int i = 0; i < 3; i++)
		{
			circleButton[i].hiddenRecursive = false;
			// A circle is disabled when the player owns its trophy. Set 2 checks trophies 6, 7 and
			// 8.
			circleButton[i].disabled = (PlayerProgress.GetDoesPlayerOwnTrophy(whichTrophySet * 3 + i) == 1);
		}
	}

	// quest boxes; tapping one offers to skip it (Popup2.processQuest*ButtonPress, processpage*ButtonPressed)
	private void ShowQuestBoxes(bool showlastgroup)
	{
		questMenuItemContainer.hiddenRecursive = false;
		quest1Label.text = Quests.comp.findNameofValidQuestforSlotNum(0, false, showlastgroup);
		quest2Label.text = Quests.comp.findNameofValidQuestforSlotNum(1, false, showlastgroup);
		quest3Label.text = Quests.comp.findNameofValidQuestforSlotNum(2, false, showlastgroup);
		quest1Label2.text = "";
		quest2Label2.text = "";
		quest3Label2.text = "";
		int group = Quests.comp.findFirstNonCompleteQuestGroup();
		// Group 19 is treated as no further group, as is showing the just-finished group. In
		// either case every box is locked and no reward line is shown.
		bool nomore = (group == 19 || showlastgroup);
		quest1background.locked = nomore || Quests.comp.hasPlayerBeatenQuestInSlot(0);
		quest2background.locked = nomore || Quests.comp.hasPlayerBeatenQuestInSlot(1);
		quest3background.locked = nomore || Quests.comp.hasPlayerBeatenQuestInSlot(2);
		if (!nomore)
		{
			ShowPopupText(popuptext3, TextHandler.GetString("rewardMess") + " " + TextDataCreator.comp.getQuestReward(group) + " " + TextHandler.GetString("coinsMess"));
			popuptext3.localPositionY = 120;
		}
		// The skip-quest question sits at -230, and the page buttons are relabelled as its yes and
		// no answers.
		popuptext2.text = GetSkipQuestString();
		popuptext2.localPositionY = -230;
		page1ButtonText.text = TextHandler.GetString("PCyesMess");
		page2ButtonText.text = TextHandler.GetString("PCnoMess");
	}

	/// <summary>
	/// Every per-box array is indexed by box number. The coin or token button is shown according to
	/// the flag.
	/// </summary>
	private void ShowStoreBox(int num, bool coins, string item)
	{
		storeboxbuttoncontainer[num].hiddenRecursive = false;
		coinstoreboxButton[num].hiddenRecursive = !coins;
		tokenstoreboxButton[num].hiddenRecursive = coins;
		strikethrough[num].hidden = true;
		strikethrough2[num].hidden = true;
		storeboxtitleText[num].text = GetProductTitle(item);
		// the amount, and during a sale or special offer the usual amount struck through above it
		int amount = coins ? Exchange.comp.GetCoinsForItemID(item) : Exchange.comp.GetTokensForItemID(item);
		int usual = Exchange.comp.GetBaseAmountForItemID(item);
		// The usual amount is shown struck through only when it differs. For example, amount 120
		// and usual 100 gives a struck "100" above "120 coins".
		storeboxline1Text[num].text = (amount != usual) ? "" + usual : "";
		strikethrough[num].hidden = (amount == usual);
		storeboxline2Text[num].text = amount + " " + TextHandler.GetString(coins ? "coinsMess" : "tokensMess");
		storebuybuttonText[num].text = GetProductPrice(item);
	}

	// offer bar above the coins and tokens buttons while a special offer runs
	private void ShowStoreOfferBar()
	{
		bool coinsoffer = Exchange.comp.AreCoinsOnSpecialOffer();
		bool tokensoffer = Exchange.comp.AreTokensOnSpecialOffer();
		if (!coinsoffer && !tokensoffer)
		{
			return;
		}
		storebanner.hiddenRecursive = false;
		offerbarcoinsButton.hiddenRecursive = !coinsoffer;
		offerbartokensButton.hiddenRecursive = !tokensoffer;
		// The time left is the offer's end stamp minus the current stamp. Both bars show the same
		// time.
		string timeleft = PlayerProgress.makeatimestring(PlayerProgress.SpecialOfferTimeStamp - PlayerProgress.GetTimeStamp());
		offerbarcoinsTagtext.text = "+" + Exchange.comp.GetCoinsBonusPercentage() + "%";
		offerbarcoinstimetext.text = timeleft;
		offerbartokensTagtext.text = "+" + Exchange.comp.GetTokensBonusPercentage() + "%";
		offerbartokenstimetext.text = timeleft;
		// Two bars sit side by side, coins at x 100 and tokens at -100. A single bar is centred.
		if (coinsoffer && tokensoffer)
		{
			offerbarcoinsButton.localPositionX = 100;
			offerbartokensButton.localPositionX = -100;
		}
		else
		{
			offerbarcoinsButton.localPositionX = 0;
			offerbartokensButton.localPositionX = 0;
		}
	}

	// special offer panel: 0 coins, 1 tokens, 2 both; the lower panel is button 0, its close button the X
	private void ShowSpecialOffer(int panel, string tag)
	{
		HidePopupPanel();
		// Hides the X here because the offer panel's own close button takes its place.
		xButton.hiddenRecursive = true;
		specialofferbackground.hiddenRecursive = false;
		specialofferbackground.textureIndex = panel;
		specialoffertagtext.text = tag;
	}
}
