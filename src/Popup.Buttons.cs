/*
 * Handles button presses on the shared popup and keeps its navigation state. popupMenuArray is a
 * static stack of popup ids, and popupMenuArrayIndex points at its top entry. A handler either
 * moves to another screen or closes the popup. To move, it bumps the index, writes the new id and
 * sets popupStatus to GOTO_MENU. To close, it sets popupStatus to DISMISS_POPUP and
 * restartTimerFlag. QueueAPopup stores pending popups in a static ten-slot queue, and
 * DisableLotsOfButtons shuts off the game's other controls and records codes in
 * disabledButtonsArray.
 */
using Prime31;
using Supersonic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public partial class Popup : MonoBehaviour
{
	/// <summary>
	/// Each handler index lines up with the popup buttons it drives, with up to ten buttons per
	/// popup.
	/// </summary>
	public NuiButton[] popupButton = new NuiButton[10];
	public NuiFlowingText[] popupLabel = new NuiFlowingText[10];
	public NuiFlowingText[] popupLabel2 = new NuiFlowingText[10];

	/// <summary>
	/// Three round buttons shared by the popup layouts.
	/// </summary>
	public NuiButton[] circleButton = new NuiButton[3];

	/// <summary>
	/// Price badges for up to five store entries, paired by index with priceLabelText.
	/// </summary>
	public NuiMultiPicture[] priceLabelPicture = new NuiMultiPicture[5];
	public NuiFlowingText[] priceLabelText = new NuiFlowingText[5];

	/// <summary>
	/// Sale badges, paired by index with saleLabelText in the same way as the price badges.
	/// </summary>
	public NuiMultiPicture[] saleLabelPicture = new NuiMultiPicture[5];
	public NuiFlowingText[] saleLabelText = new NuiFlowingText[5];

	/// <summary>
	/// Each of the four store boxes has a container, token and coin buttons, a buy picture and buy
	/// text at the same index.
	/// </summary>
	public NuiContainer[] storeboxbuttoncontainer = new NuiContainer[4];
	public NuiButton[] tokenstoreboxButton = new NuiButton[4];
	public NuiButton[] coinstoreboxButton = new NuiButton[4];
	public NuiPicture[] storebuybuttonPicture = new NuiPicture[4];
	public NuiFlowingText[] storebuybuttonText = new NuiFlowingText[4];

	public NuiFlowingText[] storeboxtitleText = new NuiFlowingText[4];
	public NuiFlowingText[] storeboxline1Text = new NuiFlowingText[4];
	public NuiFlowingText[] storeboxline2Text = new NuiFlowingText[4];

	/// <summary>
	/// Strike-through images for up to four store boxes, in two layers.
	/// </summary>
	public NuiPicture[] strikethrough = new NuiPicture[4];
	public NuiPicture[] strikethrough2 = new NuiPicture[4];

	/// <summary>
	/// Codes written by DisableLotsOfButtons, one per disabled control group, filled from index 0
	/// by disabledButtonsArrayIndex.
	/// </summary>
	public int[] disabledButtonsArray = new int[50];

	/// <summary>
	/// Stats screen rows, with label and value at the same index for nine rows.
	/// </summary>
	public NuiText[] statsLabel = new NuiText[9];
	public NuiText[] statsDataLabel = new NuiText[9];

	/// <summary>
	/// One entry per trophy set; seeIfSetSpecialBackgroundFlag treats each set as three consecutive
	/// trophy numbers.
	/// </summary>
	public Popup.TrophySet[] trophySet = new Popup.TrophySet[15];

	/// <summary>
	/// Two volume control groups.
	/// </summary>
	public Popup.volumeControls[] volume = new Popup.volumeControls[2];

	/// <summary>
	/// Default and alternate control-scheme squares, nine of each, matched by index.
	/// </summary>
	public NuiMultiPicture[] ControlDefaultSquare = new NuiMultiPicture[9];
	public NuiMultiPicture[] ControlAlternateSquare = new NuiMultiPicture[9];

	/// <summary>
	/// Ten achievement display rows.
	/// </summary>
	public Popup.achievement[] achievements = new Popup.achievement[10];

	public Color brown = new Color(0.43f, 0.26f, 0.09f, 2f);

	/// <summary>
	/// Pending popups, where a slot holding popupid.NONE counts as free; QueueAPopup fills the
	/// lowest free slot.
	/// </summary>
	public static Popup.popupid[] popupQueue = new Popup.popupid[10];
	/// <summary>
	/// Parallel to popupQueue: each slot stores the achievement number that was current when that
	/// popup was queued.
	/// </summary>
	public static int[] whichAchievement = new int[10];
	/// <summary>
	/// Quest progress text queue of ten slots, matched to the popup queue's size.
	/// </summary>
	public static string[] questprogressQueue = new string[10];
	private string[] restoreNameStringID = new string[8];
	private static Popup m_component = null;
	/// <summary>
	/// Top position in popupMenuArray; handlers increment it before writing a new screen and
	/// decrement it to go back one screen.
	/// </summary>
	public int popupMenuArrayIndex;
	/// <summary>
	/// Stack of screens the player has opened, where entries below the index are the screens to
	/// return to.
	/// </summary>
	public static Popup.popupid[] popupMenuArray = new Popup.popupid[20];

	public static int questtoskip = 0;

	/// <summary>
	/// Widgets for one trophy set: its button, its title and three trophy images, each with its own
	/// background.
	/// </summary>
	public struct TrophySet
	{
		public NuiButton button;
		public NuiText trophysetTitle;
		public NuiMultiPicture trophy1;
		public NuiMultiPicture trophy2;
		public NuiMultiPicture trophy3;
		public NuiPicture Trophy1Background;
		public NuiPicture Trophy2Background;
		public NuiPicture Trophy3Background;
	}

	/// <summary>
	/// Widgets for one achievement row: its trophy image, title and task text.
	/// </summary>
	public struct achievement
	{
		public NuiMultiPicture trophyPic;
		public NuiText textTitle;
		public NuiText textTask;
	}

	/// <summary>
	/// Handles the close button for every popup id in this switch; ids not listed do nothing apart
	/// from the sound and buttonPress.
	/// </summary>
	public void processXButtonPress()
	{
		Sfx.instance.Play("xbutton");
		// 255 marks the close button, apart from 0 and 1 set by the numbered button handlers.
		this.buttonPress = 255;
		switch (this.popupID) {
			case Popup.popupid.PROMOTE_THE_SALE:
			case Popup.popupid.PROMOTE_SPECIALOFFER1:
			case Popup.popupid.PROMOTE_SPECIALOFFER2:
			case Popup.popupid.PROMOTE_SPECIALOFFER3:
			case Popup.popupid.PROMOTE_SPECIALOFFER4:
			case Popup.popupid.NOT_ENOUGH_TOKENS_SPECIALOFFERRUNNING:
			case Popup.popupid.EVERYTHING_FOUND:
			case Popup.popupid.MAIN_GAME_PAUSE:
			case Popup.popupid.STORE_MENU:
			case Popup.popupid.STORE_COINS:
			case Popup.popupid.STORE_TOKENS:
			case Popup.popupid.STORE_SPECIALS:
			case Popup.popupid.SPECIALS_ADVERT:
			case Popup.popupid.QUESTS_MENU:
			case Popup.popupid.PROFILE_MENU:
			case Popup.popupid.PROFILE_TROPHIES:
			case Popup.popupid.PROFILE_ACHIEVEMENTS:
			case Popup.popupid.PROFILE_STATS:
			case Popup.popupid.SETTINGS_MENU:
			case Popup.popupid.SETTINGS_AUDIO:
			case Popup.popupid.SETTINGS_HELP:
			case Popup.popupid.SETTINGS_CREDITS:
			case Popup.popupid.SETTINGS_NOTICES:
			case Popup.popupid.SECTION_LOCKED:
			case Popup.popupid.ACHIEVEMENT_SPECIFICPUZZLE:
			case Popup.popupid.ACHIEVEMENT_ROTATED:
			case Popup.popupid.ACHIEVEMENT_X_PIECES_SOLVED:
			case Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
			case Popup.popupid.SHOW_TROPHY:
			case Popup.popupid.BUY_TROPHY:
			case Popup.popupid.GIVE_DAILY_REWARDS:
			case Popup.popupid.DAILY_REWARDS:
			case Popup.popupid.PURCHASE_FAIL:
			case Popup.popupid.PURCHASE_CANCELLED:
			case Popup.popupid.PURCHASE_TOKENS_SUCCESS:
			case Popup.popupid.PURCHASE_COINS_SUCCESS:
			case Popup.popupid.PURCHASE_SPECIALS_SUCCESS:
			case Popup.popupid.PURCHASE_RESTORE_SUCCESS:
			case Popup.popupid.PURCHASE_RESTORE_FAIL:
			case Popup.popupid.PRE_STORE_COINS:
			case Popup.popupid.PRE_STORE_TOKENS:
			case Popup.popupid.PRE_STORE_SPECIALS:
			case Popup.popupid.FREE_TOKEN:
			case Popup.popupid.SHOWING_CHARTBOOST:
			case Popup.popupid.USED_UP_FLURRY_ADS:
			case Popup.popupid.FLURRY_ADS_NOT_AVAILABLE:
			case Popup.popupid.FLURRY_ADS_ERROR:
			case Popup.popupid.MAIN_MENU_RETURN:
			case Popup.popupid.SETTINGS_HELP_AT_START:
			case Popup.popupid.STORE_BUY_A_PACK:
			case Popup.popupid.PRE_STORE_BUY_A_PACK:
			case Popup.popupid.PURCHASE_PACK_SUCCESS:
			case Popup.popupid.SHOW_GDPR:
				// The game timer is only asked to restart when the view is not fully in the mode
				// where viewModeAim equals 1.
				if (Grid.comp.viewModeAim == 1f) {
					this.restartTimerFlag = false;
				} else {
					this.restartTimerFlag = true;
				}
				// Volume settings are applied only when the audio settings popup closes.
				if (this.popupID == Popup.popupid.SETTINGS_AUDIO) {
					PlayerProgress.SetMusicAndSfxVolume();
				}
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				break;
			case Popup.popupid.RATE_THIS_APP:
				// Closing the rate prompt records the same no-more-prompt setting as its other two
				// buttons.
				PlayerProgress.SetNoMoreRateThisApp();
				if (Grid.comp.viewModeAim == 1f) {
					this.restartTimerFlag = false;
				} else {
					this.restartTimerFlag = true;
				}
				if (this.popupID == Popup.popupid.SETTINGS_AUDIO) {
					PlayerProgress.SetMusicAndSfxVolume();
				}
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				break;
			// Closing the advert screen pops one entry and shows the popup again, so the player
			// goes back to the previous screen rather than out of the popup.
			case Popup.popupid.SHOWING_ADVERT:
				this.popupMenuArrayIndex--;
				this.popupContainer.hiddenRecursive = false;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			// These popups always request a timer restart when closed, whatever the view mode.
			case Popup.popupid.TROPHY_WORD_FOUND:
			case Popup.popupid.QUEST_BEATEN:
			case Popup.popupid.PLACE_A_PIECE:
			case Popup.popupid.NOT_ENOUGH_COINS:
			case Popup.popupid.NOT_ENOUGH_TOKENS:
				this.restartTimerFlag = true;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				break;
		}
	}

	/// <summary>
	/// Opens the store review page through the Prime31 Android plugin.
	/// </summary>
	private void OpenReviewPage()
	{
		EtceteraAndroid.openReviewPageInPlayStore(false);
	}

	/// <summary>
	/// Handles the first button on each popup, and plays "select" unless the branch sets
	/// buttonSound to 2 for the close sound.
	/// </summary>
	public void processPopupButtonPress0()
	{
		int buttonSound = 1;
		this.buttonPress = 0;
		Popup.popupid popupid = this.popupID;
		switch (popupid) {
			case Popup.popupid.TROPHY_WORD_FOUND:
				// Trophies are grouped in threes, so trophy 7 gives set 2 (trophies 6 to 8).
				this.whichTrophySet = PlayerProgress.GetLastTrophyFound() / 3;
				// Two entries are pushed: the trophy list first, then the single-trophy view on
				// top, so going back from the trophy shows its list.
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.PROFILE_TROPHIES;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.SHOW_TROPHY;
				this.seeIfSetSpecialBackgroundFlag();
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.THEMED_SECTION_BEATEN:
				Grid.comp.doingTutorial = 0;
				Info.comp.tophudonoffaim = 1f;
				Grid.comp.puzzlecompletecontrol = 0f;
				FrontEnd.comp.solvedpuzzlepic.gameObject.SetActive(false);
				FrontEnd.comp.solvedpuzzlepicborder.gameObject.SetActive(false);
				// For state 2 and above, a grid with no replay reward goes straight back to the
				// map. Every other case shows the section reward screen first.
				if (this.oldpuzzlestate >= 2) {
					if (Titles.comp.getReplayReward(Grid.comp.validGrids[0]) == 0) {
						this.restartTimerFlag = true;
						this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
						buttonSound = 2;
						this.backToMapModeFlag = true;
					} else {
						this.popupMenuArrayIndex++;
						Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.SHOW_SECTION_REWARD;
						this.popupStatus = Popup.popupstatus.GOTO_MENU;
					}
				} else {
					this.popupMenuArrayIndex++;
					Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.SHOW_SECTION_REWARD;
					this.popupStatus = Popup.popupstatus.GOTO_MENU;
				}
				break;
			case Popup.popupid.QUEST_BEATEN:
				this.restartTimerFlag = true;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				// If a whole group was beaten, the reward screen is shown instead of closing, and
				// the timer restart is cancelled.
				if (this.gBeatenGroup) {
					this.restartTimerFlag = false;
					this.popupMenuArrayIndex++;
					Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.SHOW_QUEST_REWARD;
					this.popupStatus = Popup.popupstatus.GOTO_MENU;
				}
				break;
			case Popup.popupid.PLACE_A_PIECE:
				// Flashes all fifteen columns and rows blue, each with a count of 2, to point the
				// player at the board.
				for (int i = 0; i < 15; i++) {
					Grid.comp.flashcolscount[i] = 2f;
					Grid.comp.flashcolscolour[i] = Color.blue;
					Grid.comp.flashrowscount[i] = 2f;
					Grid.comp.flashrowscolour[i] = Color.blue;
				}
				this.restartTimerFlag = true;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				buttonSound = 2;
				break;
			case Popup.popupid.NOT_ENOUGH_COINS:
				// The first time only, the player gets the gift coins and the popup closes. After
				// the flag is set, every later press opens the coin store.
				if (PlayerProgress.Getgivenfreecoinsflag() == 0) {
					PlayerProgress.Setgivenfreecoinsflag();
					PlayerProgress.SetCoins(PlayerProgress.GetCoins() + PlayerProgress.getGiftCoins());
					this.restartTimerFlag = true;
					this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
					buttonSound = 2;
				} else {
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_COINS_OK_CLICKED);
					this.popupMenuArrayIndex++;
					Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_COINS;
					this.popupStatus = Popup.popupstatus.GOTO_MENU;
				}
				break;
			case Popup.popupid.NOT_ENOUGH_TOKENS:
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED);
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_TOKENS;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.RATE_THIS_APP:
				PlayerProgress.SetNoMoreRateThisApp();
				this.OpenReviewPage();
				this.restartTimerFlag = false;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				break;
			case Popup.popupid.PROMOTE_THE_SALE:
				// Each promotion clears fromstorebutton before pushing its store screen and
				// logging its own analytics event.
				this.fromstorebutton = false;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_MENU;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SALE_POPUP_CLICKED);
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.PROMOTE_SPECIALOFFER1:
				this.fromstorebutton = false;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_COINS;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER1_POPUP_CLICKED);
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.PROMOTE_SPECIALOFFER2:
				this.fromstorebutton = false;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_COINS;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER2_POPUP_CLICKED);
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.PROMOTE_SPECIALOFFER3:
				this.fromstorebutton = false;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_TOKENS;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER3_POPUP_CLICKED);
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.PROMOTE_SPECIALOFFER4:
				this.fromstorebutton = false;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_TOKENS;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER4_POPUP_CLICKED);
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.NOT_ENOUGH_TOKENS_SPECIALOFFERRUNNING:
				this.fromstorebutton = false;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_TOKENS;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NOT_ENOUGH_TOKENS_SPECIALOFFERRUNNING_CLICKED);
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.EVERYTHING_FOUND:
				this.restartTimerFlag = false;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				break;
			case Popup.popupid.SHOW_GDPR:
				PlayerProgress.setshowngdpr();
				this.restartTimerFlag = false;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				break;
			case Popup.popupid.MAIN_GAME_PAUSE:
				this.fromstorebutton = false;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_MENU;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.STORE_MENU:
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_COINS;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.STORE_SPECIALS:
				// Store screens pass the button number as the item index to their purchase
				// routine, and do not change popupStatus here.
				this.purchasingSpecials(0);
				break;
			case Popup.popupid.PROFILE_MENU:
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.QUESTS_MENU;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.SETTINGS_MENU:
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.SETTINGS_HELP;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.STORE_COINS:
				this.purchasingCoins(0);
				break;
			case Popup.popupid.STORE_TOKENS:
				this.purchasingTokens(0);
				break;
			case Popup.popupid.STORE_BUY_A_PACK:
				this.purchasingPack();
				break;
			// Any achievement popup opens the achievements list and sets disableBackButton first.
			case Popup.popupid.ACHIEVEMENT_SPECIFICPUZZLE:
			case Popup.popupid.ACHIEVEMENT_ROTATED:
			case Popup.popupid.ACHIEVEMENT_X_PIECES_SOLVED:
			case Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
				this.disableBackButton = true;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.PROFILE_ACHIEVEMENTS;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.SPECIALS_ADVERT:
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_BUY_COIN_DOUBLER_AD_CLICKED);
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_SPECIALS;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.SHOW_SECTION_REWARD:
				// Clears the solved-grid status before returning to map mode and turning off the
				// map sprites.
				PlayerProgress.SetSolvedGridStatus(false);
				this.restartTimerFlag = true;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				buttonSound = 2;
				this.backToMapModeFlag = true;
				Grid.comp.SwitchOffMapSprites();
				break;
			case Popup.popupid.SHOW_QUEST_REWARD:
				this.restartTimerFlag = true;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				buttonSound = 2;
				break;
		}
		// Only values 1 and 2 are assigned above, so exactly one sound plays per press.
		if (buttonSound == 1) {
			Sfx.instance.Play("select");
		}
		if (buttonSound == 2) {
			Sfx.instance.Play("xbutton");
		}
	}

	/// <summary>
	/// Handles the second button on each popup; ids not listed only set buttonPress and play
	/// "select".
	/// </summary>
	public void processPopupButtonPress1()
	{
		int buttonSound = 1;
		this.buttonPress = 1;
		Popup.popupid popupid = this.popupID;
		switch (popupid) {
			case Popup.popupid.RATE_THIS_APP:
				PlayerProgress.SetNoMoreRateThisApp();
				Popup2.comp.ShowFAQHelp();
				this.restartTimerFlag = false;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				break;
			// Shows the FAQ without changing popupStatus, so the consent popup stays open.
			case Popup.popupid.SHOW_GDPR:
				Popup2.comp.ShowFAQHelp();
				break;
			// Closes the popup right here instead of going through popupStatus. It resets the
			// popup to START and hides the game screen elements.
			case Popup.popupid.MAIN_MENU_RETURN:
				Music.instance.Stop();
				PlayerProgress.setsuppressbanners(1);
				FrontEnd.comp.fadeDir = 1f;
				FrontEnd.comp.fadeVal = 0f;
				Info.comp.MapOfferBarBanner.hiddenRecursive = true;
				Example.newGameStatus = 0;
				Grid.comp.MapFrame.hidden = true;
				Grid.comp.PuzzleDuck.hidden = true;
				Info.comp.RevealButton.hiddenRecursive = true;

				PlayerProgress.AdvancePromoOrSocial();

				Popup.comp.restoreDisabledButtons();
				Popup.comp.popupContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;
				Popup.comp.doingPopup = false;
				Popup.comp.popupStatus = Popup.popupstatus.START;
				// The pending timer flag goes to the game before it is cleared, so this order must
				// hold.
				Example.comp.updateTimeFlag = Popup.comp.restartTimerFlag;
				Popup.comp.restartTimerFlag = false;

				FrontEnd.comp.AWAvoidFlashOnReturnToMainMenu();
				// Hides all 210 card sprites and marks them unused, then hides the reward card and
				// the 180 colour clue sprites.
				for (int i = 0; i < 210; i++) {
					FrontEnd.comp.gachacardsprites[i].gameObject.SetActive(false);
					FrontEnd.comp.gachacardspriteused[i] = false;
				}
				FrontEnd.comp.gachacardrewardsprite.gameObject.SetActive(false);

				for (int i = 0; i < 180; i ++) {
					FrontEnd.comp.puzzleColourClueSprites[i].gameObject.SetActive(false);
				}
				break;
			case Popup.popupid.MAIN_GAME_PAUSE:
				// Shows the back button before opening the profile menu.
				this.backButton.hidden = false;
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.PROFILE_MENU;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.STORE_MENU:
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_TOKENS;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.PROFILE_MENU:
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.PROFILE_TROPHIES;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.SETTINGS_MENU:
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.SETTINGS_CREDITS;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
				break;
			case Popup.popupid.SECTION_LOCKED:
				// The cost comes from the first valid grid. With cost 5 and 8 tokens, the tokens
				// drop to 3 and the section opens, lesson 6 is marked, titles refresh and puzzle
				// mode starts.
				int validGrid2 = Grid.comp.validGrids[0];
				int tokenCost = TextDataCreator.comp.getTokenCost(validGrid2);
				if (tokenCost <= PlayerProgress.GetTokens()) {
					PlayerProgress.SetTokens(PlayerProgress.GetTokens() - tokenCost);
					PlayerProgress.OpenMiniPuzzle(validGrid2);
					Tutorials.lessonStatus[6] = 1;
					Titles.comp.updateGridTitles();
					this.restartTimerFlag = true;
					this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
					Grid.comp.SetPuzzleMode();
				} else {
					this.popupMenuArrayIndex++;
					// With too few tokens, a player at or above the regen cap (say 10 of 10) sees
					// the not-enough-tokens popup. A player below it (3 of 10) goes straight to
					// the token store.
					if (PlayerProgress.GetTokens() >= PlayerProgress.getMaxRegenTokens()) {
						Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.NOT_ENOUGH_TOKENS;
					} else {
						Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED);
						Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.STORE_TOKENS;
					}
					this.popupStatus = Popup.popupstatus.GOTO_MENU;
				}
				break;
			case Popup.popupid.STORE_COINS:
				this.purchasingCoins(1);
				break;
			case Popup.popupid.STORE_TOKENS:
				this.purchasingTokens(1);
				break;
			case Popup.popupid.STORE_SPECIALS:
				this.purchasingSpecials(1);
				break;
			case Popup.popupid.NOT_ENOUGH_COINS:
				this.restartTimerFlag = true;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				buttonSound = 2;
				break;
			case Popup.popupid.NOT_ENOUGH_TOKENS:
				this.restartTimerFlag = true;
				this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
				buttonSound = 2;
				break;
			case Popup.popupid.BUY_TROPHY:
				// A player who cannot afford the trophy is sent to the not-enough-coins popup, and
				// nothing is spent.
				if (PlayerProgress.GetCoins() < PlayerProgress.getcostpertrophy()) {
					this.popupMenuArrayIndex++;
					Popup.popupMenuArray[this.popupMenuArrayIndex] = Popup.popupid.NOT_ENOUGH_COINS;
					this.popupStatus = Popup.popupstatus.GOTO_MENU;
				} else {
					// On purchase, ownership is recorded and the stack goes back one screen.
					// popupID is set to that screen, and the back button is hidden once the index
					// falls below 1.
					PlayerProgress.SetPlayerOwnsTrophy(Popup.trophytobuy);
					this.popupMenuArrayIndex--;
					if (this.popupMenuArrayIndex < 1) {
						this.backButton.hiddenRecursive = true;
					}
					this.popupID = Popup.popupMenuArray[this.popupMenuArrayIndex];
					this.popupStatus = Popup.popupstatus.GOTO_MENU;
					// Coins are spent after navigation is set. The quest event and the full-set
					// check follow the purchase.
					PlayerProgress.SpendCoins(PlayerProgress.getcostpertrophy());
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_BOUGHT_TROPHY);
					Quests.comp.EventHappened(Quests.questType.FINDATROPHY);
					this.seeIfSetSpecialBackgroundFlag();
				}
				break;
		}
		if (buttonSound == 1) {
			Sfx.instance.Play("select");
		}
		if (buttonSound == 2) {
			Sfx.instance.Play("xbutton");
		}
	}

	/// <summary>
	/// Disables the top bar, counters, store and offer buttons, the six colour buttons, navigation,
	/// grid touch and card popup controls. It writes codes 0 to 3 from index 0, so
	/// disabledButtonsArrayIndex ends at 4.
	/// </summary>
	private void DisableLotsOfButtons()
	{
		this.disabledButtonsArrayIndex = 0;
		Info.comp.topTouchButtonsContainer.disabledRecursive = true;
		Info.comp.pauseButton.disabledRecursive = true;
		Info.comp.salepauseButton.disabledRecursive = true;
		Grid.comp.Coinsbackground.disabledRecursive = true;
		Grid.comp.Tokensbackground.disabledRecursive = true;
		Grid.comp.progressbackground.disabledRecursive = true;
		Info.comp.TrolleyButton.disabledRecursive = true;
		Info.comp.FreeTokensButton.disabledRecursive = true;
		Info.comp.BuyPackIAPButton.disabledRecursive = true;
		Info.comp.MapOfferBarcoinsButton.disabledRecursive = true;
		Info.comp.MapOfferBartokensButton.disabledRecursive = true;
		Info.comp.RevealButton.disabledRecursive = true;
		Info.comp.XButton.disabledRecursive = true;
		Info.comp.FullButton.disabledRecursive = true;
		for (int i = 0; i < 6; i++) {
			Info.comp.ColourButtons[i].disabledRecursive = true;
		}
		this.disabledButtonsArray[this.disabledButtonsArrayIndex] = 0;
		this.disabledButtonsArrayIndex++;
		Grid.comp.navButtonsContainer.disabledRecursive = true;
		this.disabledButtonsArray[this.disabledButtonsArrayIndex] = 1;
		this.disabledButtonsArrayIndex++;
		Grid.comp.gridContainer.disabledRecursive = true;
		Grid.comp.gridtouch.disabledRecursive = true;
		FrontEnd.comp.gachatouch.disabled = true;
		FrontEnd.comp.CardCollectionPopupBackButton.disabled = true;
		FrontEnd.comp.CardCollectionPopupOKButton.disabled = true;
		this.disabledButtonsArray[this.disabledButtonsArrayIndex] = 2;
		this.disabledButtonsArrayIndex++;
		this.disabledButtonsArray[this.disabledButtonsArrayIndex] = 3;
		this.disabledButtonsArrayIndex++;
	}

	/// <summary>
	/// Puts a popup in the lowest free slot of the ten-slot queue. If all ten are taken, the popup
	/// is dropped without notice. includehelpbutton is set before the search, whether a slot is
	/// found or not.
	/// </summary>
	public void QueueAPopup(Popup.popupid type, bool includehelp)
	{
		this.includehelpbutton = includehelp;
		bool popupQueued = false;
		for (int i = 0; i < 10; i++) {
			// The loop keeps running after a match, but popupQueued stops any later slot from
			// being written.
			if (!popupQueued && Popup.popupQueue[i] == Popup.popupid.NONE) {
				Popup.popupQueue[i] = type;
				// Takes a copy of the current achievement number, last beaten quest and quest info
				// string, stored at the same index as the popup.
				Popup.whichAchievement[i] = Achievements.comp.whichAchievement;
				Popup.whichQuest[i] = PlayerProgress.LastQuestBeaten;
				Popup.questInfo[i] = Quests.comp.GetQuestInfoString();
				popupQueued = true;
			}
		}
	}

	/// <summary>
	/// Checks the set that holds the last trophy found. For trophy 7 it checks trophies 6, 7 and 8.
	/// It sets the flag only when all three report 1 and never clears it here.
	/// </summary>
	public void seeIfSetSpecialBackgroundFlag()
	{
		int lastTrophyFound = PlayerProgress.GetLastTrophyFound();
		int trophySetIndex = lastTrophyFound / 3;
		int ownedTrophies = 0;
		for (int i = 0; i < 3; i++) {
			int playerOwnsTrophy = PlayerProgress.GetDoesPlayerOwnTrophy(trophySetIndex * 3 + i);
			if (playerOwnsTrophy == 1) {
				ownedTrophies++;
			}
		}
		if (ownedTrophies == 3) {
			this.setSpecialBackgroundFlag = true;
		}
	}

	/// <summary>
	/// Builds the skip message from the "skipMess" text, the per-quest cost, a space and the
	/// "coinsMess" text.
	/// </summary>
	private string GetSkipQuestString()
	{
		string str = TextHandler.GetString("skipMess");
		return str + PlayerProgress.getCostPerQuest() + " " + TextHandler.GetString("coinsMess");
	}

	/// <summary>
	/// Pays out one watched advert: in token mode it counts adverts toward a token, otherwise it
	/// gives a flat 250 coins.
	/// </summary>
	private void GivePlayerReward()
	{
		int advertsWatched;
		if (Popup.comp.tokensforad) {
			advertsWatched = PlayerProgress.GetAdvertsWatchedCount();
			advertsWatched++;
			// With 3 adverts needed and a stored count of 2, this watch makes 3: one token is
			// given, one free token allowance is used and the count resets to 0.
			if (advertsWatched == PlayerProgress.GetAdvertsNeededToGetAToken()) {
				PlayerProgress.GiveTokens(1);
				PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(PlayerProgress.GetNumFreeTokensFromWatchingAd() - 1);
				advertsWatched = 0;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);
			}
			// The count is saved whether or not a token was paid, so progress carries over between
			// adverts.
			PlayerProgress.SetAdvertsWatchedCount(advertsWatched);
		} else {
			// Coin mode pays on every advert and uses up one free-coin allowance each time.
			PlayerProgress.SetCoins(PlayerProgress.GetCoins() + 250);
			PlayerProgress.SetNumFreeCoinsLeftForWatchingAdverts(PlayerProgress.GetNumFreeCoinsFromWatchingAd() - 1);
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);
		}
	}

	/// <summary>
	/// Returns the static advert click status.
	/// </summary>
	public int GetAdClickedStatus()
	{
		return Popup.AdClickedStatus;
	}
}
