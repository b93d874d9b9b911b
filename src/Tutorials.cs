/*
 * Shows one hint box at a time through a small state machine and animates a fixed pool of coin and
 * token sprites that fly to their counters. CreateTutorial must run first: it builds the box
 * elements, clears the per-lesson arrays and creates the sprites. processTutorial is driven by the
 * game's state machine. While no hint is active it calls LookToSeeIfATutorialShouldBeStarted,
 * which advances the per-lesson timers and pushes ids into the ten-slot queue through
 * QueueATutorial, and then it takes the head of that queue. An active hint moves from PRESTART to
 * START to WAITING_FOR_INPUT, and the X button moves it to DISMISS_POPUP, which re-enables the
 * button groups that DisableLotsOfButtons recorded. Update runs the coin flights set up by
 * GenerateACoin every frame, whatever state the hint is in.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// This is a Tutorial Class that is used to handle the tutorial messages.
/// </summary>
public class Tutorials : MonoBehaviour
{
	/// <summary>
	/// Singleton set in Awake; comp returns null until that has run.
	/// </summary>
	static private Tutorials m_component = null;
	public static Tutorials comp { 
		get { return m_component;} 
	}

	// Nui Elements
	public NuiPicture tutorialbackground;
	public NuiContainer tutorialContainer; // the container for the tutorial
	/// <summary>
	/// Body text of the hint, created in CreateTutorial, so it and the other private elements are
	/// null until that call.
	/// </summary>
	private NuiFlowingText tutorialtext1; // the text that goes in the tutorial
	private NuiText tutorialTitle; // the text that goes in the tutorial
	private NuiButton xButton;

	// Variables
	public bool doingTutorial; // set to true while we are doing a tutorial
	/// <summary>
	/// Set to PRESTART when a hint is taken from the queue; DISMISS_POPUP is only entered from
	/// processXButtonPress and sends the state back to START.
	/// </summary>
	public tutorialstatus tutorialStatus; // the current state of the tutorial manager

	/// <summary>
	/// Set to -1 at PRESTART and START and to 255 by processXButtonPress; nothing in this class
	/// reads it back.
	/// </summary>
	public int buttonPress; // set when a button is pressed within the tutorial box itself
	public bool menuFromTutorial; // set when we come back from a menu that we've entered because of the tutorial
	public tutorialid tutorialID;  // ID of the current tutorial

	private const int TUTORIAL_BUTTON_Y = -50;

	// Tutorial hintss
	public static int[] lessonStatus = new int[20]; // >0 if we've done this tutorial, tells us how we've done it and allows a tutorial to gauge its situation
	/// <summary>
	/// Meaning differs per lesson: BUY_COINS keeps a repeat count capped at 3, OPENED_NEW_SECTIONS
	/// uses bit 2 as a shown flag, and PAUSE_BUTTON and PROGRESS_BUTTON keep extra seconds added to
	/// their thresholds.
	/// </summary>
	public static int[] lessonUserData = new int[20]; // time since the lesson came up OR any user data we might need 
	/// <summary>
	/// Most lessons count up toward a threshold; ONLY_LOCKED_SECTIONS1 counts down to zero instead.
	/// </summary>
	public static float[] lessonTimer = new float[20]; // a timer for the lessons, we fill it each session and just 

	/// <summary>
	/// FIFO of pending hints filled from slot 0 upward, with NONE marking free slots; slot 0 is
	/// always the next hint to show.
	/// </summary>
	public static tutorialid[] tutorialQueue = new tutorialid[10]; // the upcoming tutorials we want to display

	/// <summary>
	/// One flying sprite. state is 0 when the slot is free and 1 while flying; type 0 is a coin and
	/// 1 a token, and it also picks the texture; delay is waited out before timer starts counting
	/// up to timelength.
	/// </summary>
	public struct coinSprite
	{
		public float timer;
		public float timelength;
		public float delay;
		public int state;
		public int type;
		public float initialx;
		public float initialy;
		public NuiMultiPicture sprite;
	};
	/// <summary>
	/// coinSprite is a struct, so the code writes through coins[i].field; working on a copied
	/// element would leave the array unchanged.
	/// </summary>
	public static coinSprite[] coins = new coinSprite[10];

	public enum tutorialid
	{
		NONE,
		MAP_VIEW_NAVIGATION,
		PAUSE_BUTTON,
		PROGRESS_BUTTON,
		BUY_COINS,
		OPENED_NEW_SECTIONS,
		ONLY_LOCKED_SECTIONS1,
		ONLY_LOCKED_SECTIONS2,
		PROMOTE_ALTERNATE_CONTROLS,
		BUY_PUZZLE_FOR_TOKENS,
	};
	public enum tutorialstatus
	{
		PRESTART,
		START,
		WAITING_FOR_INPUT,
		DISMISS_POPUP,
	};

	/// <summary>
	/// Group ids recorded in disabledButtonsArray so that restoreDisabledButtons knows which groups
	/// to re-enable.
	/// </summary>
	public const int TOP_BUTTONS_DISABLED = 0;
	public const int NAV_BUTTONS_DISABLED = 1;
	public const int GRID_DISABLED = 2;
	/// <summary>
	/// DisableLotsOfButtons resets the index and writes exactly three entries, so only slots 0 to 2
	/// are ever used.
	/// </summary>
	public int[] disabledButtonsArray = new int[50];
	public int disabledButtonsArrayIndex;
	public bool restartTimerFlag;
	
	// Fields


	private float tutorialTimer = 0f;
	/// <summary>
	/// Zeroed in Start and CreateTutorial, and added to on each scan that passes the early checks.
	/// </summary>
	private float scanForTutorialTimer = 0f; // a timer, we only need to process the tutorial stuff every second or so, update is too often
	private Color textCol;
	private Color headingCol;


	/// <summary>
	/// Clearing the queue here makes slot 0 read NONE before the first scan, so no hint starts by
	/// mistake.
	/// </summary>
	void Awake()
	{
		m_component = this;
		for (int i = 0; i < 10; i++)
		{
			Tutorials.tutorialQueue[i] = Tutorials.tutorialid.NONE;
		}
	}

	void Start () 
	{
		scanForTutorialTimer = 0f;
	}
	
	/// <summary>
	/// Runs every frame, not only on tutorial ticks, so coins keep moving whether or not a hint is
	/// showing.
	/// </summary>
	void Update () 
	{
		ControlCoins();
	}

	// only call me from a Demo1PlayerStateMachine! it needs to be tied to the game's time update
	// we can't possibly pop up tutorial messages literally for every littlest increment of the gameplay state machine
	public void processTutorial()
	{
		// white colour the tutorial item text					
		Color col = Color.white;
		col.r = 0.5f;
		col.b = 0.5f;

		// work out if we want to do a tutorial
		if (!comp.doingTutorial)
		{
			// Scanning only happens while no hint is active, so lesson timers are frozen while one
			// is on screen and new ids wait in the queue.
			LookToSeeIfATutorialShouldBeStarted();
			if (tutorialQueue[0] != tutorialid.NONE)
			{
				comp.doingTutorial = true;
				comp.tutorialStatus = tutorialstatus.PRESTART;
				comp.tutorialID = tutorialQueue[0];

				// Places the box off to the right at x 600 so WAITING_FOR_INPUT can slide it in to
				// 60. The game timer is paused here and set again at DISMISS_POPUP from
				// restartTimerFlag.
				tutorialContainer.localPositionX = 600f;

				// pause the timer
				Example.comp.updateTimeFlag = false;
				
				// remove that tutorial from the queue and shift the other ones up
				for (int i = 1; i < 10; i++)
				{
					// Shift every entry up one slot, e.g. [A, B, NONE, …] becomes [B, NONE, …];
					// slot 9 is then cleared so the last entry is not left in two slots.
					tutorialQueue[i-1] = tutorialQueue[i];
				}
				tutorialQueue[9] = tutorialid.NONE;
			}
			// Returns right after taking a hint, so PRESTART only runs on the next call.
			return;
		}

		// are you doing a popup?
		if (Popup.comp.doingPopup)
		{
			// Another popup takes priority: the box is hidden and the state machine does not
			// advance, so the hint carries on from the same state once that popup closes.
			tutorialContainer.hiddenRecursive = true;
			return;
		}

		tutorialContainer.hiddenRecursive = false;


		// the tutorial machine
		switch (tutorialStatus)
		{
		// Locks the other buttons and plays the entry sound, then hands over to START on the next
		// call.
		case tutorialstatus.PRESTART:
			buttonPress = -1;
			disabledButtonsArrayIndex = 0;
			DisableLotsOfButtons();
			
			comp.tutorialStatus = tutorialstatus.START;
			Sfx.instance.Play("whoosh");
			break;
			
		// START runs once per hint: it resets the timer, sets the shared title and fills in the
		// body text for the current id.
		case tutorialstatus.START:
			tutorialTimer = 0f;

			tutorialContainer.hiddenRecursive = false;
			
			// setup
			disabledButtonsArrayIndex = 0;	// don't add to this list in the START case!  It gets put in PRESTART
			buttonPress = -1;
			tutorialStatus = tutorialstatus.WAITING_FOR_INPUT;
			
			// default the tutorial buttons off and not pressed
			tutorialTitle.hidden = false;
			// The title uses the same text key for every hint; only the body text changes.
			tutorialTitle.text = Supersonic.TextHandler.GetString("tutorialtext8Mess");

			// ...and the tutorial dialogue
			tutorialtext1.hiddenRecursive = true;
			Vector2 vec = new Vector2(0.5f, 0.5f);
			tutorialtext1.scale = vec;
			
			// Overwrites all three channels of cyan, giving the colour (0, 154/255, 158/255).
			Color mycol = Color.cyan;
			mycol.r = 0f;
			mycol.g = (154.0f / 255.0f);
			mycol.b = (158.0f / 255.0f);

			tutorialtext1.colour = mycol;
			tutorialtext1.localPositionY = 68;

			// fill in the right text for the scenario
			switch (tutorialID)
			{
			// Each case calls DisableLotsOfButtons again. That call resets the index, so the
			// recorded list stays at the same three groups and no group is restored twice.
			case tutorialid.MAP_VIEW_NAVIGATION: // map view left-right-up-down (moves popup off to hopefully see map)
				DisableLotsOfButtons();
				TurnOffEverything();
				tutorialtext1.hidden = false;
				tutorialtext1.text = Supersonic.TextHandler.GetString("PCtutorialtext6Mess");
				break;
			case tutorialid.PAUSE_BUTTON: // press pause button
				DisableLotsOfButtons();
				TurnOffEverything();
				tutorialtext1.hidden = false;
				tutorialtext1.text = Supersonic.TextHandler.GetString("tutorialtext13Mess");
				break;
			case tutorialid.PROGRESS_BUTTON: // press opposition popup button
				DisableLotsOfButtons();
				TurnOffEverything();
				tutorialtext1.hidden = false;
				tutorialtext1.text = Supersonic.TextHandler.GetString("tutorialtext14Mess");
				break;
			case tutorialid.BUY_COINS: // press buy more coins button
				DisableLotsOfButtons();
				TurnOffEverything();
				tutorialtext1.hidden = false;
				tutorialtext1.text = Supersonic.TextHandler.GetString("tutorialtext15Mess");
				break;
			case tutorialid.OPENED_NEW_SECTIONS: // you have opened some new puzzle packs
				DisableLotsOfButtons();
				TurnOffEverything();
				tutorialtext1.hidden = false;
				tutorialtext1.text = Supersonic.TextHandler.GetString("tutorialtext18Mess");
				break;
			case tutorialid.ONLY_LOCKED_SECTIONS1: // you have opened some new puzzle packs
				DisableLotsOfButtons();
				TurnOffEverything();
				tutorialtext1.hidden = false;
				tutorialtext1.text = Supersonic.TextHandler.GetString("tutorialtext19Mess");
				break;
			case tutorialid.ONLY_LOCKED_SECTIONS2: // you have opened some new puzzle packs
				DisableLotsOfButtons();
				TurnOffEverything();
				tutorialtext1.hidden = false;
				tutorialtext1.text = Supersonic.TextHandler.GetString("tutorialtext20Mess");
				break;
			case tutorialid.PROMOTE_ALTERNATE_CONTROLS:
				DisableLotsOfButtons();
				TurnOffEverything();
				tutorialtext1.hidden = false;
				tutorialtext1.text = Supersonic.TextHandler.GetString("PCalternaterecMess");
				
				// This text is shrunk to 0.45 and moved up to y 80 instead of the default 0.5 and
				// 68.
				vec = new Vector2(0.45f, 0.45f);
				tutorialtext1.scale = vec;
				tutorialtext1.localPositionY = 80;
				break;
			default:
				break;
			}
			break;
			
		case tutorialstatus.WAITING_FOR_INPUT:
			
			{
				// Counts how long the hint has been waiting; START resets it for each hint.
				tutorialTimer += Time.deltaTime;

				float destx = tutorialContainer.localPositionX;

				// Ease-in slide: each call moves a quarter of the remaining distance to 60, but at
				// least 2 units. From 600 the step is (600-60)/4 = 135, giving 465, and the next
				// step is 101.25. At 61 the step becomes 2, giving 59, which the clamp below turns
				// into 60.
				float divisor = (destx - 60f) / 4f;

				if (divisor < 2f)
				{
					divisor = 2f;
				}

				destx -= divisor;

				// Clamp so the minimum step never pushes the box past its resting x of 60.
				if (destx < 60f)
				{
					destx = 60f;
				}

				tutorialContainer.localPositionX = destx;

				// Flash flags are set again on every call while waiting; processXButtonPress
				// clears the ones that belong to the current id.
				switch (tutorialID)
				{
				case tutorialid.MAP_VIEW_NAVIGATION: // press map view left-right-up-down
					break;

				case tutorialid.PAUSE_BUTTON: // press pause button
					Info.flashPause = true;
					break;

				case tutorialid.PROGRESS_BUTTON: // press opposition popup button
					Grid.flashProgress = true;
					break;

				case tutorialid.BUY_COINS: // press buy more coins button
					Grid.flashVC = true;
					Grid.flashTokens = true;
					break;

				case tutorialid.OPENED_NEW_SECTIONS: // you have opened some new puzzle packs
					break;

				case tutorialid.ONLY_LOCKED_SECTIONS1: // start opening up popup
					Grid.flashTokens = true;
					break;

				case tutorialid.ONLY_LOCKED_SECTIONS2: // end opening up popup
					break;
				case tutorialid.PROMOTE_ALTERNATE_CONTROLS:
					Info.flashPause = true;
					break;
				}
			}
			break;

		// Re-enables the recorded button groups, hides the box and the fade background, and ends
		// the hint so the next call can scan again. The game timer is restored from
		// restartTimerFlag, which is then cleared.
		case tutorialstatus.DISMISS_POPUP:
			restoreDisabledButtons();
			
			tutorialContainer.hiddenRecursive = true;
			FrontEnd.comp.fadebackground.hidden = true;
			doingTutorial = false;
			
			// The next hint taken from the queue sets PRESTART anyway, so this value only matters
			// until then.
			tutorialStatus = tutorialstatus.START;
			
			Example.comp.updateTimeFlag = restartTimerFlag;
			restartTimerFlag = false;
			break;
		}
	}

	// Method to set the lesson timer to a number (so it can be instantly initiated next time the man gets into the game)
	public void SetALessonsTimer(tutorialid lesson, float num)
	{
		// Lets callers preload a lesson's timer. For count-up lessons, a value above the threshold
		// makes the next qualifying scan queue it at once; for MAP_VIEW_NAVIGATION with no
		// repeats, anything above 5 does. For ONLY_LOCKED_SECTIONS1, which counts down, a value of
		// 0 queues it on the next qualifying scan.
		lessonTimer[(int)lesson] = num;
	}

	/// <summary>
	/// Adds Time.deltaTime to the lesson timers on each call, so they only advance while
	/// processTutorial is called with no hint active. The early return below also freezes them
	/// during popups, while TTStatus is above zero and while the title box is shown.
	/// </summary>
	private void LookToSeeIfATutorialShouldBeStarted()
	{
		// not during a popup, or if the game is just starting up
		if (Popup.comp.doingPopup
		    || (Example.comp.TTStatus > 0)
		    || !Titles.comp.titleboxContainer.hidden)
		{
			return;
		}

		// Going to start seeing if we need to do a tutorial
		scanForTutorialTimer += Time.deltaTime;

		float testAgainst;

		// ******************* PLAYING A PUZZLE
		if ((Example.gameStatus == Example.GameStatus.Running_MiniGame)  && (Grid.comp.viewModeAim == 0))
		{
			// Out-of-coins hint, used while solving a puzzle (viewModeAim 0) when coins are below
			// the cost per bin.
			if (PlayerProgress.GetCoins() < PlayerProgress.getcostperbin())
			{
				if (lessonStatus[(int)tutorialid.BUY_COINS] == 0)
				{
					// if we are out of coins, or if there are less to open than there are underlying coins, or it's a really small grid?
					lessonTimer[(int)tutorialid.BUY_COINS] += Time.deltaTime;

					// timer is unique, based on how many times you've come across this problem
					testAgainst = 2.5f + lessonUserData[(int)tutorialid.BUY_COINS] * 600;

					// The threshold grows with the repeat count: 2.5 s, then 602.5 s, 1202.5 s and
					// at most 1802.5 s once the count is capped at 3. The player must also have
					// been idle for more than 5 s. Because lessonStatus is never set for this
					// lesson here, it can repeat.
					if ((lessonTimer[(int)tutorialid.BUY_COINS] > testAgainst) && (Grid.comp.TimeDoingNothing > 5))
					{
						QueueATutorial(tutorialid.BUY_COINS);
						lessonUserData[(int)tutorialid.BUY_COINS]++;

						// cap it
						if (lessonUserData[(int)tutorialid.BUY_COINS] > 3)
						{
							lessonUserData[(int)tutorialid.BUY_COINS] = 3; // ensure it's exactly the cap
						}
						lessonTimer[(int)tutorialid.BUY_COINS] = 0;
					}
				}
			}
			else
			{
				// if we've got coins, reset the userData to zero so this has to happen AGAIN and count again
				lessonUserData[(int)tutorialid.BUY_COINS] = 0;
			}

			// Shown at most once: on grids of size 12 or more, and only while the stored player
			// flag is 0. Setting both lessonStatus and the stored flag keeps it from returning in
			// later sessions too.
			if ((lessonStatus[(int)tutorialid.PROMOTE_ALTERNATE_CONTROLS] == 0) && (Grid.comp.puzzlegridsize >= 12) && (PlayerProgress.Getpromotedalternatecontrolsflag() == 0))
			{
				QueueATutorial(tutorialid.PROMOTE_ALTERNATE_CONTROLS);
				lessonStatus[(int)tutorialid.PROMOTE_ALTERNATE_CONTROLS] = 1;
				PlayerProgress.Setpromotedalternatecontrolsflag();
			}
		}

		// ******************* IN THE MAP
		if ((Example.gameStatus == Example.GameStatus.Running_FrontEnd)
		    || ((Example.gameStatus == Example.GameStatus.Running_MiniGame) && (Grid.comp.viewModeAim == 1) ))
		{
			// find if we have just completed the tutorial
			if (lessonStatus[(int)tutorialid.OPENED_NEW_SECTIONS] == 0)
			{
				// JustBeatTutorial is cleared even when bit 2 is already set, so each completion
				// is used up by a single check.
				if (    (FrontEnd.comp.whichpuzzlepack == 0) 
				     && (PlayerProgress.HasPlayerBeatenFirstPuzzle()) 
				     && (PlayerProgress.JustBeatTutorial == true))
				{
					PlayerProgress.JustBeatTutorial = false;
					// Bit 2 of lessonUserData marks this hint as shown until CreateTutorial clears
					// the arrays.
					if ((lessonUserData[(int)tutorialid.OPENED_NEW_SECTIONS] & 2) == 0)
					{
						QueueATutorial(tutorialid.OPENED_NEW_SECTIONS);
						lessonUserData[(int)tutorialid.OPENED_NEW_SECTIONS] = lessonUserData[(int)tutorialid.OPENED_NEW_SECTIONS] | 2;
						lessonTimer[(int)tutorialid.OPENED_NEW_SECTIONS] = 0;

						// Opens puzzles next to the first one on a board indexed y*20 + x. With
						// the first puzzle at x 5, y 3 (index 65): a value of 2 or 3 opens 66 and
						// 64, 4 or more also opens 45 and 85, and 8 or more adds the diagonals 86,
						// 44, 84 and 46.
						int amountOpen = Supersonic.ConfigHandler.GetInt ("InitialOpenedPuzzles");
						
						if (amountOpen >= 2)
						{
							PlayerProgress.OpenMiniPuzzle((PlayerProgress.firstpuzzleY * 20) + PlayerProgress.firstpuzzleX + 1);
							PlayerProgress.OpenMiniPuzzle((PlayerProgress.firstpuzzleY * 20) + PlayerProgress.firstpuzzleX - 1);
						}
						
						if (amountOpen >= 4)
						{
							PlayerProgress.OpenMiniPuzzle(((PlayerProgress.firstpuzzleY - 1) * 20) + PlayerProgress.firstpuzzleX);
							PlayerProgress.OpenMiniPuzzle(((PlayerProgress.firstpuzzleY + 1) * 20) + PlayerProgress.firstpuzzleX);
						}
						
						if (amountOpen >= 8)
						{
							PlayerProgress.OpenMiniPuzzle(((PlayerProgress.firstpuzzleY + 1) * 20) + PlayerProgress.firstpuzzleX + 1);
							PlayerProgress.OpenMiniPuzzle(((PlayerProgress.firstpuzzleY - 1) * 20) + PlayerProgress.firstpuzzleX - 1);
							PlayerProgress.OpenMiniPuzzle(((PlayerProgress.firstpuzzleY + 1) * 20) + PlayerProgress.firstpuzzleX - 1);
							PlayerProgress.OpenMiniPuzzle(((PlayerProgress.firstpuzzleY - 1) * 20) + PlayerProgress.firstpuzzleX + 1);
						}

						// Drops all scheduled local notifications and sets up the standard ones
						// again now that the puzzles have been opened.
						LocalNotifications.instance.CancelAll();
						PlayerProgress.SetupStandardLocalNotifications();
					}
				}
			}

			// Find the 'oooh you've only got locked packs left' tutorial
			// Don't show it if there are any puzzles of the selected difficulty that you've previously bought
			if (Grid.comp.FindHasPreviouslyBoughtThisPack() == false)
			{
				// When the lesson first qualifies, userData is set to 1 and the countdown to 1 s,
				// so the hint appears about a second later. After each showing the countdown
				// restarts at 20 s, so it repeats every 20 s of scan time while only locked packs
				// remain.
				if ((lessonStatus[(int)tutorialid.ONLY_LOCKED_SECTIONS1] == 0) && (PlayerProgress.OnlyLockedSectionsAvailable() == true))
				{
					if (lessonUserData[(int)tutorialid.ONLY_LOCKED_SECTIONS1] == 0)
					{
						lessonUserData[(int)tutorialid.ONLY_LOCKED_SECTIONS1] = 1;
						lessonTimer[(int)tutorialid.ONLY_LOCKED_SECTIONS1] = 1;
					}

					if (lessonTimer[(int)tutorialid.ONLY_LOCKED_SECTIONS1]  > 0)
					{
						lessonTimer[(int)tutorialid.ONLY_LOCKED_SECTIONS1] -= Time.deltaTime;
						// Clamp at zero so the else branch below queues the hint on the next pass.
						if (lessonTimer[(int)tutorialid.ONLY_LOCKED_SECTIONS1] < 0)
						{
							lessonTimer[(int)tutorialid.ONLY_LOCKED_SECTIONS1] = 0;
						}
					}
					else
					{
						QueueATutorial(tutorialid.ONLY_LOCKED_SECTIONS1);
						lessonTimer[(int)tutorialid.ONLY_LOCKED_SECTIONS1] = 20;
					}
				}
			}

			// just sitting in the frontend?
			if (lessonStatus[(int)tutorialid.MAP_VIEW_NAVIGATION] == 0)
			{
				// if there is only one screen of pics, we may have to scroll sideways, but that doesn't matter!
				lessonTimer[(int)tutorialid.MAP_VIEW_NAVIGATION] += Time.deltaTime;
				
				// timer is unique, based on how many times you've come across this problem
				testAgainst = 5f + lessonUserData[(int)tutorialid.MAP_VIEW_NAVIGATION] * 15f;
				
				// Fires after 5 s the first time. After that userData is 1, so each repeat needs
				// 20 s; lessonStatus is never set here, so it keeps repeating.
				if (lessonTimer[(int)tutorialid.MAP_VIEW_NAVIGATION] > testAgainst )
				{
					QueueATutorial(tutorialid.MAP_VIEW_NAVIGATION);
					lessonUserData[(int)tutorialid.MAP_VIEW_NAVIGATION] = 1; // timesDone
					lessonTimer[(int)tutorialid.MAP_VIEW_NAVIGATION] = 0;
				}
			}
		}	

		// ******************* IN A PACK, or ON THE MAP
       
		// playing any puzzle, standard, wide, mini, or daily
		if (Example.gameStatus != Example.GameStatus.Running_LegalStuff
		    && (PlayerProgress.Gettouchedpausebutton() == false)
		    && (lessonStatus[(int)tutorialid.PAUSE_BUTTON] == 0))
		{
			// if we've paused, stop counting and remove the tutorial
			lessonTimer[(int)tutorialid.PAUSE_BUTTON] += Time.deltaTime;

				// timer is unique, based on how many times you've come across this problem
				testAgainst = 218 + lessonUserData[(int)tutorialid.PAUSE_BUTTON];
				
				// First shown after 218 s of scan time with more than 10 s idle. The extra 500 s
				// makes each repeat wait 718 s, until the player has touched the pause button.
				if ((lessonTimer[(int)tutorialid.PAUSE_BUTTON] > testAgainst) && (Grid.comp.TimeDoingNothing > 10))
				{
					QueueATutorial(tutorialid.PAUSE_BUTTON);
					lessonUserData[(int)tutorialid.PAUSE_BUTTON] = 500;
					lessonTimer[(int)tutorialid.PAUSE_BUTTON] = 0;
				}
		}

		// playing any puzzle, standard, wide, mini, or daily
		if (Example.gameStatus != Example.GameStatus.Running_LegalStuff 
		    && (PlayerProgress.Gettouchedprogressbutton() == false)
		    && (FrontEnd.comp.gachaButtonPressed == 0)
		    && (lessonStatus[(int)tutorialid.PROGRESS_BUTTON] == 0))
		{
			// Same pattern as the pause hint, but it also stops once the gacha button has been
			// pressed.
			lessonTimer[(int)tutorialid.PROGRESS_BUTTON] += Time.deltaTime;

				// timer is unique, based on how many times you've come across this problem
				testAgainst = 348 + lessonUserData[(int)tutorialid.PROGRESS_BUTTON];

				// First threshold 348 s, then 948 s after the extra 600 s is added; more than 10 s
				// of idle time is also required.
				if ((lessonTimer[(int)tutorialid.PROGRESS_BUTTON] > testAgainst) && (Grid.comp.TimeDoingNothing > 10))
				{
					QueueATutorial(tutorialid.PROGRESS_BUTTON);
					lessonUserData[(int)tutorialid.PROGRESS_BUTTON] = 600;
					lessonTimer[(int)tutorialid.PROGRESS_BUTTON ] = 0;
				}
		}
	}

	/// <summary>
	/// Shows the X button and hides the whole body text; every caller then sets
	/// tutorialtext1.hidden to false before giving it text.
	/// </summary>
	private void TurnOffEverything()
	{
		xButton.hiddenRecursive = false;
		tutorialtext1.hiddenRecursive = true;
	}
		
	/// <summary>
	/// Re-enables each recorded group in the order it was recorded. The index is not reset here;
	/// the next DisableLotsOfButtons call resets it.
	/// </summary>
	public void restoreDisabledButtons()
	{
		// go through the ones we have disabled, and restore the touchblocker
		for (int i = 0; i < disabledButtonsArrayIndex; i++)
		{
			int which = disabledButtonsArray[i];
			switch (which)
			{
			case TOP_BUTTONS_DISABLED:
				Info.comp.topTouchButtonsContainer.disabledRecursive = false;
				Info.comp.pauseButton.disabledRecursive = false; // just in case
				Info.comp.salepauseButton.disabledRecursive = false; // just in case
				Grid.comp.Coinsbackground.disabledRecursive = false;
				Grid.comp.Tokensbackground.disabledRecursive = false;
				Grid.comp.progressbackground.disabledRecursive = false;
				Info.comp.TrolleyButton.disabledRecursive = false;
				Info.comp.FreeTokensButton.disabledRecursive = false;
				Info.comp.BuyPackIAPButton.disabledRecursive = false;
				Info.comp.MapOfferBarcoinsButton.disabledRecursive = false;
				Info.comp.MapOfferBartokensButton.disabledRecursive = false;

				Info.comp.RevealButton.disabledRecursive = false;
				Info.comp.XButton.disabledRecursive = false;
				Info.comp.FullButton.disabledRecursive = false;
				for (int j = 0; j < 6; j++)
				{
					Info.comp.ColourButtons[j].disabledRecursive = false;
				}
				break;

			case NAV_BUTTONS_DISABLED:

				Grid.comp.navButtonsContainer.disabledRecursive = false;

				// The nav container is enabled again, but unless the ResetAvailable setting is 1
				// the reset button is hidden and disabled again, so it does not reappear with the
				// rest.
				if (Supersonic.ConfigHandler.GetInt("ResetAvailable") != 1)
				{
					Grid.comp.resetButton.hiddenRecursive = Grid.comp.resetButton.disabled = true;
				}

				break;
				
			case GRID_DISABLED:
				Grid.comp.gridContainer.disabledRecursive = false;
				Grid.comp.gridtouch.disabledRecursive = false;
				break;
			}
		}
	}

	// Create popup message box container
	public void CreateTutorial(NuiRoot root)
	{
		// Clear the 3 second timer
		scanForTutorialTimer = 0;
		// Setup default state for tutorial tips and timers
		for (int i = 0; i < 20; i++)
		{
			// Every lesson goes back to never shown, with zero timers and no repeat counts,
			// whenever the box is created.
			lessonStatus[i] = 0;
			lessonUserData[i] = 0;
			lessonTimer[i] = 0;
		}

		// RGB for Coins and Tokens on swatch counter
		Grid.SetupColourSwatches();
	
		textCol = Grid.popuptextcol;
		headingCol = Grid.popuptextcol;

		// The container is created at x 60, the same resting x the slide in WAITING_FOR_INPUT aims
		// for.
		tutorialContainer = NuiContainer.Create("tutorialContainer", new Vector2(60, -110));
		tutorialContainer.parent = root;
		int backid = 5;
		float textscale = 0.475f;
		tutorialtext1 = NuiFlowingText.Create("tutorialtext1", Example.comp.popupFontRenderer, new Vector2(0, 28), 460, "", textscale, textCol, backid);
		tutorialtext1.parent = tutorialContainer;
		tutorialtext1.lineSpacingScale = 0.80f;
		
		// Create the background 
		tutorialbackground = NuiPicture.Create("tutorialfadebackground", Example.comp.popupBlendRenderer, new Vector2(0, 0), "Box_Information_Bn.png", backid);
		tutorialbackground.parent = tutorialContainer;

		// The title
		tutorialTitle = NuiText.Create("tutorialTitle", Example.comp.popupFontRenderer, new Vector2(0, 148), Supersonic.TextHandler.GetString("tutorialtext8Mess"), 0.6f, headingCol, 4);
		tutorialTitle.parent = tutorialContainer;

		// The X button
		xButton = NuiButton.Create("tutorialxbutton", Example.comp.popupBlendRenderer, new Vector2(215, 140), "Button_Close_An.png", "Button_Close_Ap.png", 4);
		xButton.parent = tutorialContainer;
		// The handler only changes state; the box actually closes on the next processTutorial
		// call, in DISMISS_POPUP.
		xButton.onTouchEnded +=
			delegate(NuiButton nui, CustomTouch touch)
		{
			processXButtonPress();
			
			Sfx.instance.Play("xbutton");
		};

		// Starts hidden. START is set here, but the first hint taken from the queue switches it to
		// PRESTART.
		tutorialContainer.hiddenRecursive = true;
		tutorialStatus = tutorialstatus.START;

		// Tutorial coin/token sprites 
		string[] myArray;
		// Texture index 0 is the coin and 1 the token, matching coinSprite.type and the counter
		// each type flies to.
		myArray = new string[2];
		myArray[0] = "Icon_Coin_An.png";
		myArray[1] = "Icon_Token_An.png";
		// set up our coin sprites outside our container (because it's always hidden)
		for (int i = 0; i < 10; i++)
		{
			coins[i].state = 0;
			coins[i].type = 0;
			// The index is added to each name so the ten sprites get distinct names.
			coins[i].sprite = NuiMultiPicture.Create("coinsprite" + i.ToString(), Example.comp.popupBlendRenderer, new Vector2(0, 0), myArray, 4);
			coins[i].sprite.parent = root;
			coins[i].sprite.hidden = true;
		}		
	}

	/// <summary>
	/// Sets the state to DISMISS_POPUP for every id and clears the flash flags of the current one.
	/// In map view (viewModeAim 1) the game timer stays paused after closing; otherwise it
	/// restarts.
	/// </summary>
	public void processXButtonPress()
	{
		buttonPress = 255;
		
		if (Grid.comp.viewModeAim == 1)
		{
			restartTimerFlag = false;
		}
		else
		{
			restartTimerFlag = true;
		}
		
		switch (tutorialID)
		{
		case tutorialid.MAP_VIEW_NAVIGATION:

			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;

		case tutorialid.PAUSE_BUTTON: 
			Info.flashPause = false;
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;

		case tutorialid.PROGRESS_BUTTON: 
			Grid.flashProgress = false;
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
			
		case tutorialid.BUY_COINS: 
			Grid.flashVC = false;
			Grid.flashTokens = false;
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;

		case tutorialid.OPENED_NEW_SECTIONS: 
			// same default for this is fine
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;

		case tutorialid.ONLY_LOCKED_SECTIONS1: 
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			// Chains the second locked-packs hint, which is queued now and shown once this one has
			// closed.
			QueueATutorial(tutorialid.ONLY_LOCKED_SECTIONS2);
			lessonUserData[(int)tutorialid.ONLY_LOCKED_SECTIONS2] = 1; // timesDone
			lessonTimer[(int)tutorialid.ONLY_LOCKED_SECTIONS2] = 0;
			Grid.flashTokens = false;
			break;
			
		case tutorialid.ONLY_LOCKED_SECTIONS2: 
			// same default for this is fine
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
		case tutorialid.PROMOTE_ALTERNATE_CONTROLS:
			Info.flashPause = false;
			tutorialStatus = tutorialstatus.DISMISS_POPUP;
			break;
		}
	}

	private void DisableLotsOfButtons()
	{
		// Resets the index so that each call records exactly three group ids in slots 0 to 2.
		disabledButtonsArrayIndex = 0;

		Info.comp.topTouchButtonsContainer.disabledRecursive = true;
		Info.comp.pauseButton.disabledRecursive = true; // just in case
		Info.comp.salepauseButton.disabledRecursive = true; // just in case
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
		for (int i = 0; i < 6; i++)
		{
			Info.comp.ColourButtons[i].disabledRecursive = true;
		}

		// add the button Ids to the disable list so they can be restored later on in restoreDisabledButtons
		disabledButtonsArray[disabledButtonsArrayIndex] = TOP_BUTTONS_DISABLED;
		disabledButtonsArrayIndex++;
		
		Grid.comp.navButtonsContainer.disabledRecursive = true;

		disabledButtonsArray[disabledButtonsArrayIndex] = NAV_BUTTONS_DISABLED;
		disabledButtonsArrayIndex++;
		
		Grid.comp.gridContainer.disabledRecursive = true;
		Grid.comp.gridtouch.disabledRecursive = true;
		
		disabledButtonsArray[disabledButtonsArrayIndex] = GRID_DISABLED;
		disabledButtonsArrayIndex++;
	}
	
	// a method that adds a tutorial to the queue
	public void QueueATutorial(tutorialid type)
	{
		// Nothing is queued while hints are off, but the caller's timers and userData updates
		// still run.
		if (!PlayerProgress.Gethintson() )
		{
			return;
		}

		bool done = false;
		int i = 0;
		// Writes the id into the first NONE slot. The same id can be queued more than once, and
		// each copy is shown in turn.
		while (!done)
		{
			if (tutorialQueue[i] == tutorialid.NONE)
			{
				tutorialQueue[i] = type;
				done = true;
			}
			i++;
		}
	}
	
	/// <summary>
	/// Uses the first free slot. Its start delay is the slot index divided by 15, so slot 0 starts
	/// at once and slot 3 after 0.2 s. If all ten slots are busy, the request is dropped.
	/// </summary>
	public void GenerateACoin(float x, float y, int type)
	{
		// find an available coin placeholder, then set its initial timer, initial position
		
		for (int i = 0; i < 10; i++) 
		{
			if (coins[i].state == 0)
			{
				int whichCoin;
				whichCoin = i;
				
				float tempdelay = whichCoin;
				tempdelay /= 15f; // delay by a fraction - separate the coins a little bit
				
				coins[i].state = 1;
				coins[i].type = type;
				coins[i].timer = 0f;
				coins[i].timelength = 0.6f;
				coins[i].delay = tempdelay; // separate them a little
				
				coins[i].initialx = x;
				coins[i].initialy = y;
				coins[i].sprite.textureIndex = type;
				break;
			}
		}
	}
	
	/// <summary>
	/// For each active sprite, t = timer/timelength goes from 0 to about 1. Scale grows from 1 to
	/// 1.75, x and y move linearly from the start point to the counter, and 150*sin(3.14*t) is
	/// added to y to make an arc. At t 0.5 the scale is 1.375, the sprite is halfway along and
	/// nearly 150 units above the line.
	/// </summary>
	private void ControlCoins()
	{
		// a fixed amount of coin sprites that are constantly in memory
		for (int i = 0; i < 10; i++) 
		{
			if (coins[i].state != 0)
			{
				// not time to start yet? just continue
				
				if (coins[i].delay > 0)
				{
					coins[i].delay -= Time.deltaTime;
					coins[i].sprite.scale = new Vector2(1f,1f);
					continue;
				}
				coins[i].sprite.hidden = false;
				float timerfromzerotoone = (coins[i].timer / coins[i].timelength);
				// scale
				Vector2 scale = new Vector2(1f + (timerfromzerotoone * 0.75f), 1f + (timerfromzerotoone * 0.75f));
				coins[i].sprite.scale = scale;
				// position
				// lerp
				float currentinitialx = coins[i].initialx;
				float currentinitialy = coins[i].initialy;
				
				float targetx = Grid.comp.Coinsbackground.localPositionX;
				// Tokens head for the token counter's x, but both types use the coin counter's y.
				if (coins[i].type == 1)
				{
					targetx = Grid.comp.Tokensbackground.localPositionX;
				}
				
				float targety = Grid.comp.Coinsbackground.localPositionY;
				
				// difference thing for testing
				float xdiff = targetx - coins[i].initialx;
				float ydiff = targety - coins[i].initialy;
				xdiff = xdiff * timerfromzerotoone;
				ydiff = ydiff * timerfromzerotoone;
				// calculate sinusoidal offset
				float tempTT = timerfromzerotoone;
				tempTT = Mathf.Sin(tempTT * 3.14f);
				tempTT *= 150;
				coins[i].sprite.localPositionX = currentinitialx + xdiff;
				coins[i].sprite.localPositionY = currentinitialy + ydiff + tempTT;
				
				// done
				coins[i].timer += Time.deltaTime;
				
				// The timer can slightly overshoot timelength, so t can go just past 1 on the
				// final frame. The slot is then freed, hidden and set back to scale 1 for reuse.
				if (coins[i].timer > coins[i].timelength)
				{
					coins[i].sprite.scale = new Vector2(1f,1f);
					coins[i].state = 0;
					coins[i].sprite.hidden = true;
				}
			}
		}		
	}
}
