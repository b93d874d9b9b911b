/*
 * Runs both the puzzle grid screen and the puzzle map of a row-and-column clue picture game, as
 * one Unity component reached through the static comp property. CreateGrid builds the sprites, HUD
 * buttons and the grid touch area, whose delegates turn touches into cell fills, clue reveals,
 * cursor moves or map taps. Cell edits land in pixelsonoff and pixelscolours through
 * SetPuzzleSquareSprite, which re-checks the touched row and column against the parsed clue arrays
 * and calls for the win once every line matches. A map tap picks a puzzle through gridX and gridY,
 * SetPuzzleMode charges for and opens it, and setPuzzleModeIconTextures lays out the cells and
 * parses the clue text. Update runs every frame, while DealWithToggleViewMode and ScrollAroundGrid
 * step by Time.deltaTime and so expect one call per frame to animate view changes, zoom and
 * panning.
 */
using System;
using UnityEngine;

#region Library file lines.
using Supersonic;
#endregion

#region Library file lines.
using Prime31;
#endregion
 
/// <summary>
/// One instance is expected: Awake stores it in m_component, and nearly every method, including the
/// static SetupColourSwatches, reaches shared state through Grid.comp rather than through this.
/// </summary>
public class Grid : MonoBehaviour {

    #region Puzzle control values.
    /// <summary>
    /// Set by FindAffordablePuzzle when the highlighted puzzle is to be offered through a video ad.
    /// PulseAffordable then uses the video icon variant (+10), and SetPuzzleMode opens that puzzle
    /// at zero token cost.
    /// </summary>
    public bool flashvideopuzzle = false;
    /// <summary>
    /// Map index of the locked puzzle to pulse, or -1 for none. FindAffordablePuzzle chooses it
    /// again on every return to the map.
    /// </summary>
    public int highlightaffordablepuzzle;
    /// <summary>
    /// -1 means there is no offer. ChooseDailyVIPRewardPuzzle fills it in, and SetPuzzleMode resets
    /// it to -1 once the free pick is opened.
    /// </summary>
    public int VIPDailyFreePuzzleNumber; //The daily VIP release puzzle available to grab for free.
    /// <summary>
    /// PulseDailyVIPOffer only pulses while the current pack equals this one, so a pick made in one
    /// pack does not flash in another.
    /// </summary>
    public int VIPDailyFreePuzzlePack; //The pack of VIP puzzles the daily free release puzzle is in.
    /// <summary>
    /// ChooseDailyVIPRewardPuzzle only goes on while this is true and clears it at once, so each
    /// grant yields at most one pick.
    /// </summary>
    public bool AllowDailyVIPPick = false; //This is set to false is they've picked their 12 hour free puzzle to stop 
    //dodging the timer.
    public int NextFrameTurnOnMap = 0;
    /// <summary>
    /// In mode 1 a touch moves a cursor rectangle instead of painting cells directly; see the
    /// onTouchMoved and onTouchEnded handlers in CreateGrid.
    /// </summary>
    public int controlmode = 0; //0 default 1 = new control mode
    public int controlmode1subcontrol = 0; //Control mode running. Usually 0. 1 if finger
    //hovering over an anchor point. (Which appears in the bottom left of the grid when you choose control option
    //mode 1 in the settings screen.
    public int cursorX = 0; //The cursor in Mode 1.
    /// <summary>
    /// cursorX/cursorY and cursorX2/cursorY2 are opposite corners of the mode 1 selection in cell
    /// units, clamped by the move handler to 0..puzzlegridsize-1. Without an anchor the two corners
    /// are equal.
    /// </summary>
    public int cursorY = 0;
    public int cursorX2 = 0; //These are replaced by the cursors of the cursor coming out of the anchor point.
    public int cursorY2 = 0;
    /// <summary>
    /// The old* copies hold the rectangle that was drawn last, so ControlMode1DrawCursor can
    /// repaint exactly those cells before it tints the new ones.
    /// </summary>
    public int oldcontrolmode1subcontrol = 0; //Circuit breaker to redraw when things change.
    public int oldcursorX = 0;
    public int oldcursorY = 0;
    public int oldcursorX2 = 0;
    public int oldcursorY2 = 0;
    /// <summary>
    /// Seconds of hold, added to in onTouchNotMoved and onTouchMoved and reset to 0 when a touch
    /// begins. It is set to -99999 once the finger changes cell, so the 0.5 s anchor threshold
    /// cannot be reached later in the same touch.
    /// </summary>
    public float holdtouchcount = 0; //How long they've been holding finger on the same square.
    /// <summary>
    /// Becomes 1 once the finger has changed cell or the anchor has popped. onTouchEnded treats a
    /// touch that ends with 0 as a tap and jumps the cursor to the touched cell.
    /// </summary>
    public int ismoving = 0; //Have they moved around the grid while holding.
    /// <summary>
    /// Seconds into the completion animation, 0 when idle. Update only advances it while it is
    /// above 0, and setPuzzleModeIconTextures resets it to 0.
    /// </summary>
    public float puzzlecompletecontrol = 0;
    /// <summary>
    /// 1 while the first-puzzle tutorial runs. It makes touches ask Titles whether a cell or clue
    /// may be used, turns off mode 1 cursor handling, and makes row clue reveals free.
    /// </summary>
    public int doingTutorial = 0;
    public int tutorialState = 0;
    public bool tutorialStateChange = false;
    /// <summary>
    /// Step counter for the map reveal animation of lastpuzzlesolved.
    /// SetMapModeIconTextureForReveal advances it by one per call, up to 127.
    /// </summary>
    public int revealprogressspritestatus;
    /// <summary>
    /// Map index whose reveal animation plays, or -1 once that animation has finished.
    /// </summary>
    public int lastpuzzlesolved;
    /// <summary>
    /// When true, the next arrival on the map skips the interstitial ad once, and the flag then
    /// clears itself.
    /// </summary>
    public bool suppressChartboostThisTime = false;
    #endregion

    /// <summary>
    /// Large picture behind the map, with one texture per entry in the name list in CreateGrid. Its
    /// scale and position follow the map zoom and pan.
    /// </summary>
    public NuiMultiPicture gridbackground;

    bool donesolvedflag = false; //We've done the victory resolution stuff.

    #region Puzzle structure values.
    public const int GRIDTILESIZE = 9; //The 4 tile grids are 9x9.
    /// <summary>
    /// Cells per side of the open puzzle, read from TextDataCreator.getpuzzlesize. Every cell index
    /// is i + j * puzzlegridsize, and several methods clamp this value to 15.
    /// </summary>
    public int puzzlegridsize; //This is the size of the puzzle. Loaded in
    /// <summary>
    /// Parent of all clue labels, so SetgridContainerHiddenRecursive shows or hides them together.
    /// </summary>
    public NuiContainer gridContainer;

    /// <summary>
    /// One row label and one column label per line; 15 is the largest grid.
    /// </summary>
    public NuiText[] acrosscluetext = new NuiText[15];
    public NuiFlowingText[] downcluetext = new NuiFlowingText[15];
    /// <summary>
    /// Eight run lengths per line, stored at line*8+slot and parsed from clue text in
    /// setPuzzleModeIconTextures. Slots without a run stay 0, which is what the solve checks
    /// compare a missing run against.
    /// </summary>
    public int[] acrosscluesnums = new int[8 * 15]; //These are the columns of clues number-only.
    public int[] downcluesnums = new int[8 * 15]; //These are the rows of clues number-only.
    /// <summary>
    /// In packs 11 and 12 this holds the colour index of each run, at the same line*8+slot position
    /// as its length.
    /// </summary>
    public int[] acrosscluecolours = new int[8 * 15]; //These are the columns of clues colour-only. Filled with zeros,
    //unless we're in the later packs.
    public int[] downcluecolours = new int[8 * 15]; //These are the rows of clues colour-only. Filled with zeros, 
    //unless we're in the later packs.
    public NuiText[] acrosscluecolourtext = new NuiText[6 * 15]; //These are the colours numbers in the down clues.
    /// <summary>
    /// Six number labels per line at line*6+slot, drawn over the coloured clue boxes in packs 11
    /// and 12.
    /// </summary>
    public NuiText[] downcluecolourtext = new NuiText[6 * 15]; //These are the colours numbers in the across clues.

    /// <summary>
    /// 1 while the line currently matches its clue. SetPuzzleSquareSprite compares the old and new
    /// values so it only plays a sound or flashes on a change, and the puzzle counts as won when
    /// every row and column holds 1.
    /// </summary>
    public int[] acrosssolved = new int[15];
    public int[] downsolved = new int[15];

    /// <summary>
    /// validGrids[0] is the map index of the selected puzzle, with -1 meaning none.
    /// updateValidGrids derives it from gridX and gridY.
    /// </summary>
    public int[] validGrids = new int[1];

    /// <summary>
    /// Cell state of the open puzzle in row-major order: 0 empty, 1 filled, 2 marked empty. Only
    /// state 1 counts towards a run when clues are checked.
    /// </summary>
    public int[] pixelsonoff = new int[15 * 15];
    /// <summary>
    /// Colour index of each filled cell in packs 11 and 12, and -1 otherwise. SetPuzzleSquareSprite
    /// keeps it in step with pixelsonoff.
    /// </summary>
    public int[] pixelscolours = new int[15 * 15];

    /// <summary>
    /// Seconds of header flash left per row, started at 1 and run down by flashanyactiveheadings,
    /// which blends the header towards flashrowscolour.
    /// </summary>
    public float[] flashrowscount = new float[15];
    public Color[] flashrowscolour = new Color[15];
    public float[] flashcolscount = new float[15];
    public Color[] flashcolscolour = new Color[15];

    public Vector2 currenttouchpos = new Vector2();
    public float firsttouchtime = 0;
    public float firstreleasetime = 0;
    public float lockxd = 0;
    public float lockyd = 0;
    #endregion

    #region Navspace Buttons
    public NuiContainer navButtonsContainer;

    /// <summary>
    /// Invisible touch area over the grid and the map. All cell, clue and map input arrives through
    /// the delegates attached to it in CreateGrid.
    /// </summary>
    public NuiTouchArea gridtouch;
    public NuiButton resetButton;
    #endregion

    /// <summary>
    /// SetMapMode and SetPuzzleMode both reset this to false.
    /// </summary>
    public bool solvedsequencestarted = false;

    #region Congrats screen stuff.
    public NuiButton likethisbutton;
    public NuiText likethistrythese;
    public NuiText moretext;
    public NuiPicture moregamesexclamation;

    public float logoanim = 0;

    public NuiMultiPicture background;
    public NuiPicture logotextback;
    public NuiPicture logo;
    public NuiPicture logotext;
    public NuiPicture backgroundgradient;

    public NuiButton logoValterix;
    public NuiButton logoFacebook;
    public NuiText like;
    public NuiText fbplus;
    public NuiButton logoTwitter;
    public NuiText follow;
    public NuiText twplus;
    #endregion

    #region Play Stuff.
    public NuiPicture MapFrame;
    public NuiPicture PuzzleDuck;
    public NuiPicture HudBar;
    public NuiPicture HudBarBack;
    public NuiButton Coinsbackground;
    public NuiPicture CoinsPlus;
    public NuiButton Tokensbackground;
    public NuiPicture TokensPlus;
    public NuiButton progressbackground;
    public NuiPicture tokenTip;
    public NuiText tokenTipLabel;
    /// <summary>
    /// Only true after a map zoom-in has finished in DealWithToggleViewMode, and false again as
    /// soon as the map zooms out. Update positions the token tip over the selected locked puzzle
    /// only while it is set.
    /// </summary>
    public bool toolTokenFlag = false;
    #endregion

    #region Map mode zoom stuff.
    /// <summary>
    /// Map position of the selected puzzle in units of 9 per puzzle. gridX / 9 is the column and
    /// gridY / 9 the row read by updateValidGrids and ActuallySetPuzzleMode.
    /// </summary>
    public float gridX = 0;
    public float gridY = 0;
    public float m_xStep;
    public float m_yStep;
    private float m_gridXco;
    private float m_gridYco;
    public float m_gridScale;
    /// <summary>
    /// The float viewMode fields use these values: 0 is the puzzle grid and 1 is the map.
    /// </summary>
    public enum ViewMode { puzzle = 0, map = 1 }
    /// <summary>
    /// The view mode is a float so it can be compared with viewModeAim. DealWithToggleViewMode
    /// brings viewMode to the aim and raises viewModeChangedFlag when they meet.
    /// </summary>
    public float oldviewMode = 0.0f;
    public float viewMode = 0.0f;
    public float viewModeAim = 0.0f;
    /// <summary>
    /// Map zoom from 0 (whole map) to 1 (zoomed onto a puzzle), eased towards mapzoomModeAim at 3
    /// per second. ScrollAroundGrid turns it into a scale of 1 + 1.5 * mapzoomMode.
    /// </summary>
    public float mapzoomMode = 0;
    public float mapzoomModeAim = 0;
    /// <summary>
    /// Seconds until the map zooms back out. It only counts down while the title box is hidden, and
    /// dragging the map sets it back to 5.
    /// </summary>
    public float mapzoomModeTimer = 0;
    /// <summary>
    /// Pan of the zoomed map, which chases the *Aim values. Drags move the aims, and
    /// calcidealmapzoomModeXandYoffset re-centres them on the selected puzzle while the zoom
    /// changes.
    /// </summary>
    public float mapzoomModeXoffset = 0;
    public float mapzoomModeYoffset = 0;
    public float mapzoomModeXoffsetAim = 0;
    public float mapzoomModeYoffsetAim = 0;
    #endregion
    /// <summary>
    /// True for the call in which the view settles, and after AdjustVisualStyle. On such calls
    /// ScrollAroundGrid recolours the map icons instead of positioning them.
    /// </summary>
    public bool viewModeChangedFlag = false;

    /// <summary>
    /// onTouchMoved and onTouchEnded only pan the map or pick a puzzle when the touch also began in
    /// map view.
    /// </summary>
    private float modeWhenBegun = 0; //What was the mode when they started drawing on the pixel grid. We can only tell
    //from this in mode 0 and mode 1.
    private bool lastviewmodenotone; //A circuit-breaker.

    #region Touch control variables.
    /// <summary>
    /// Static, so every handler shares it. touchpos is set when a touch begins and only moves while
    /// panning the map; onTouchEnded compares it with initialtouchpos to tell a tap from a drag.
    /// </summary>
    public static Vector2 touchpos = new Vector2();
    public static Vector2 initialtouchpos = new Vector2();
    /// <summary>
    /// Axis lock for mode 0 painting: 0 undecided, 1 vertical within one column, 2 horizontal
    /// within one row.
    /// </summary>
    public static int initialmovedir = 0;
    /// <summary>
    /// Cell first touched. Mode 1 moves it along with the finger, so each step is measured from the
    /// previous cell.
    /// </summary>
    public static int initialbestx = 0;
    public static int initialbesty = 0;
    /// <summary>
    /// 1 after the touch began on an empty cell and 0 after it cleared one. Dragging only repeats
    /// that action.
    /// </summary>
    public static int initialpixelonoff = 0;
    /// <summary>
    /// The cell the drag sound last played for, so the sound plays once per new cell.
    /// </summary>
    public static int lasttouchedx = 0;
    public static int lasttouchedy = 0;
    #endregion

    public bool currentlytouching;

    #region Alignment amounts.
    /// <summary>
    /// Vertical HUD adjustment computed in CreateGrid from the screen shape; worked numbers are
    /// given there.
    /// </summary>
    public float HUDBoxOffset;
    /// <summary>
    /// How far ScrollAroundGrid moves the grid camera rect and gridtouch down. Every touch handler
    /// adds it back to the touch y, so hit tests line up with the shifted sprites.
    /// </summary>
    public float GridBoxOffset;
    /// <summary>
    /// Unshifted y of gridtouch, kept so ScrollAroundGrid can reapply the offset without it adding
    /// up over calls.
    /// </summary>
    public float GridTouchBaseY;
    #endregion

    /// <summary>
    /// Reset to 0 whenever a grid touch begins.
    /// </summary>
    public float TimeDoingNothing = 0;

    /// <summary>
    /// Set by DealWithRateThisApp when it queues the rating popup. While it is set, the
    /// interstitial ad on reaching the map is skipped.
    /// </summary>
    public static bool rateThisAppFlag = false;
    /// <summary>
    /// The palette is static so other components can read it. SetupColourSwatches fills it in, and
    /// the colours keep their default values until it runs.
    /// </summary>
    public static Color wronganswercol;
    public static Color entercol;
    public static Color entercoldown;
    public static Color entercoltext;
    public static Color entercoltextcontrast;
    public static Color greyedpuzzle;
    public static Color whitesquares;
    public static Color whitesquares2;
    public static Color hudboxcolup;
    public static Color hudboxcoldown;
    public static Color hudboxcolselected;
    public static Color hudtextcol;
    public static Color cluetextcol;
    public static Color iconscol;
    public static Color popupbuttoncolup;
    public static Color popupbuttoncoldown;
    public static Color popuptextcol;
    public static Color popuptextcol2;
    public static Color questpopupcol;
    public static Color gridbackgroundcolour;
    public static Color gridbackgroundcolour2;
    public static Color maplockedcol;
    public static Color mapopenedcol;

    public NuiButton googleSignIn;
    public NuiButton googleAchievements;

    private static Grid m_component = null;

    /// <summary>
    /// Relative luminance above which shouldTextBeBlack picks black text over a clue box colour.
    /// </summary>
    private const float blackTextThreshold = 0.35f;

    /// <summary>
    /// Returns the instance stored by Awake. It is null before Awake has run, so static callers
    /// such as SetupColourSwatches depend on Awake running first.
    /// </summary>
    public static Grid comp {
        get { return m_component; }
    }

    void Awake() {
        m_component = this;
    }

    /// <summary>
    /// SetupColourSwatches writes Grid.comp.background.textureIndex, so Createbackground has to
    /// have created background before this Start runs. CreateGrid sets the colours again later.
    /// </summary>
    void Start() {
        SetupColourSwatches();
    }

    /// <summary>
    /// Fills the static palette for the stored visual style. The style picks the background
    /// texture, and the colour branches then go by whichset as reassigned below it. Whatever branch
    /// runs, the lines after the branches override the popup text colours, the popup button alpha
    /// and both grid background colours.
    /// </summary>
    public static void SetupColourSwatches() {
        int whichset = PlayerProgress.Getvisualstyle();

        // textureIndex picks one of the six background images that Createbackground passed to
        // NuiMultiPicture.
        Grid.comp.background.textureIndex = whichset;

        whichset = 0;
        maplockedcol = Color.white;
        mapopenedcol = Color.white;
        // almostgreen is (1, 0.9, 0.7) and almostgrey is (0.85, 0.95, 1), both opaque; they feed
        // entercoldown and whitesquares2.
        Color almostgreen = Color.white;
        almostgreen.g = 0.9f;
        almostgreen.b = 0.7f;
        Color almostgrey = Color.white;
        almostgrey.b = 1.0f;
        almostgrey.g = 0.95f;
        almostgrey.r = 0.85f;
        wronganswercol = Color.red;
        hudboxcolselected = Color.black;
        hudboxcolselected.a = 0.7f;
        entercoltext.r = 0.15f;
        entercoltext.g = 0.15f;
        entercoltext.b = 0.15f;
        entercoltext.a = 1;
        if (whichset == 0) {
            // Channels are written as 0-255 values over 255; for example, 195/255 ≈ 0.765.
            entercol.r = 254f / 255f; //Lemon Ice on dazzling vizualization tool.
            entercol.g = 195f / 255f;
            entercol.b = 67f / 255f;
            entercol.a = 1f;
            // entercoldown is first set to 90% of entercol, e.g. 254/255 * 0.9 ≈ 0.896 for red,
            // and the line after then replaces it with almostgreen, which is the value that
            // remains.
            entercoldown.r = entercol.r * 0.9f;
            entercoldown.g = entercol.g * 0.9f;
            entercoldown.b = entercol.b * 0.9f;
            entercoldown.a = 1f;
            entercoldown = almostgreen;

            entercoltextcontrast.r = 0;
            entercoltextcontrast.g = 0;
            entercoltextcontrast.b = 0;
            entercoltextcontrast.a = 1.0f;

            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            whitesquares2 = almostgrey;
            hudboxcolup = Color.black;
            hudboxcoldown = Color.black;
            hudboxcoldown.a = 0.4f;
            hudtextcol = Color.white;
            cluetextcol = Color.black;
            iconscol = Color.white;
            popupbuttoncolup = Color.white;
            popupbuttoncolup.a = 0.3f;
            popupbuttoncoldown = Color.white;
            popupbuttoncoldown.a = 0.2f;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0;
        }
        if (whichset == 1) {
            entercol.r = 255f / 255f; //Shell Pink on dazzling vizualization tool.
            entercol.g = 220f / 255f;
            entercol.b = 160f / 255f;
            entercol.a = 1f;
            entercoldown.r = entercol.r * 0.9f;
            entercoldown.g = entercol.g * 0.9f;
            entercoldown.b = entercol.b * 0.9f;
            entercoldown.a = 1f;
            entercoldown = almostgreen;

            entercoltextcontrast.r = 0;
            entercoltextcontrast.g = 0;
            entercoltextcontrast.b = 0;
            entercoltextcontrast.a = 1.0f;

            greyedpuzzle = (new Color(192f / 255f, 192f / 255f, 192f / 255f, 1));
            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            whitesquares2 = almostgrey;
            hudboxcolup = Color.white;
            hudboxcoldown = Color.gray;
            Color c1 = new Color(36f / 255f, 0f / 255f, 56f / 255f);
            hudtextcol = c1;
            cluetextcol = c1;
            iconscol = c1;
            popupbuttoncolup = Color.white;
            popupbuttoncolup.a = 0.4f;
            popupbuttoncoldown = Color.white;
            popupbuttoncoldown.a = 0.3f;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0.5f;
        }
        if (whichset == 2) {
            //Smokey
            entercol.r = 208f / 255f; //Georgian Taupe on dazzling vizualization tool.
            entercol.g = 192f / 255f;
            entercol.b = 176f / 255f;
            entercol.a = 1;
            entercoldown.r = entercol.r * 0.9f;
            entercoldown.g = entercol.g * 0.9f;
            entercoldown.b = entercol.b * 0.9f;
            entercoldown.a = 1;
            entercoldown = almostgreen;

            entercoltextcontrast.r = 0;
            entercoltextcontrast.g = 0;
            entercoltextcontrast.b = 0;
            entercoltextcontrast.a = 1.0f;

            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            whitesquares2 = almostgrey;
            Color c1 = Color.black;
            c1.r = 0.2f;
            c1.g = 0.1f;
            c1.b = 0.05f;
            hudboxcolup = Color.black;
            hudboxcolup.a = 0.1f;
            hudboxcoldown = Color.black;
            hudboxcoldown.a = 0.05f;
            hudtextcol = c1;
            cluetextcol = c1;
            iconscol = c1;
            popupbuttoncolup = Color.white;
            popupbuttoncolup.a = 0.4f;
            popupbuttoncoldown = Color.white;
            popupbuttoncoldown.a = 0.3f;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0.7f;
            maplockedcol = Color.grey;
            mapopenedcol = Color.white;
        }
        if (whichset == 3) {
            //Mello
            entercol.r = 255f / 255f; //Lemon Ice on dazzling vizualization tool.
            entercol.g = 214f / 255f;
            entercol.b = 74f / 255f;
            entercol.a = 1f;
            entercoldown.r = entercol.r * 0.9f;
            entercoldown.g = entercol.g * 0.9f;
            entercoldown.b = entercol.b * 0.9f;
            entercoldown.a = 1f;
            entercoldown = almostgreen;

            entercoltextcontrast.r = 0;
            entercoltextcontrast.g = 0;
            entercoltextcontrast.b = 0;
            entercoltextcontrast.a = 1.0f;

            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            whitesquares2 = almostgrey;
            hudboxcolup = Color.white;
            hudboxcoldown = Color.gray;
            Color c1 = new Color(36f / 255f, 0f / 255f, 56f / 255f);
            hudtextcol = c1;
            cluetextcol = Color.white;
            iconscol = c1;
            popupbuttoncolup = Color.white;
            popupbuttoncolup.a = 0.4f;
            popupbuttoncoldown = Color.white;
            popupbuttoncoldown.a = 0.3f;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0;
        }
        if (whichset == 4) {
            //CoPink
            entercol.r = 255f / 255f; //Shell Pink on dazzling vizualization tool.
            entercol.g = 220f / 255f;
            entercol.b = 160f / 255f;
            entercol.a = 1f;
            entercoldown.r = entercol.r * 0.9f;
            entercoldown.g = entercol.g * 0.9f;
            entercoldown.b = entercol.b * 0.9f;
            entercoldown.a = 1f;
            entercoldown = almostgreen;

            entercoltextcontrast.r = 0;
            entercoltextcontrast.g = 0;
            entercoltextcontrast.b = 0;
            entercoltextcontrast.a = 1.0f;

            greyedpuzzle = (new Color(192f / 255f, 192f / 255f, 192f / 255f, 1));
            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            whitesquares2 = almostgrey;
            hudboxcolup = Color.white;
            hudboxcoldown = Color.gray;
            Color c1 = new Color(36f / 255f, 0f / 255f, 56f / 255f);
            hudtextcol = c1;
            cluetextcol = Color.white;
            iconscol = c1;
            popupbuttoncolup = Color.white;
            popupbuttoncolup.a = 0.4f;
            popupbuttoncoldown = Color.white;
            popupbuttoncoldown.a = 0.3f;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0.5f;
        }
        // These assignments follow every branch and so hold for every style: white popup text with
        // dark grey (0.3) as the second text colour, opaque popup buttons, an opaque white grid
        // background and a 45% white second background.
        Color almostblack = Color.grey;
        almostblack.r = almostblack.g = almostblack.b = 0.3f;
        popuptextcol = Color.white;
        popuptextcol2 = almostblack;
        popupbuttoncolup.a = 1.0f;
        gridbackgroundcolour = Color.white;
        gridbackgroundcolour.a = 1.0f;
        gridbackgroundcolour2 = Color.white;
        gridbackgroundcolour2.a = 0.45f;
    }

    /// <summary>
    /// Applies the palette to live widgets after a style change. Setting viewModeChangedFlag makes
    /// the next ScrollAroundGrid recolour the map icons. In puzzle view, setPuzzleModeIconTextures
    /// rebuilds the cells and clues so they pick up the new colours.
    /// </summary>
    public void AdjustVisualStyle() {
        Color headingcol = Grid.comp.GetheadingsColour();
        Color boxcol = Grid.comp.GetBoxesColour();
        viewModeChangedFlag = true;

        gridbackground.colour = gridbackgroundcolour;

        Popup.comp.questprogressbackground.colour = questpopupcol;

        like.colour = twplus.colour = follow.colour = fbplus.colour = Color.white;

        Color bgcolour = Color.white;
        bgcolour.r = 70f / 255f;
        bgcolour.g = 93f / 255f;
        bgcolour.b = 10f / 255f;

        Info.comp.progressText.colour = hudtextcol;
        Titles.comp.puzzleTitle.label.colour = cluetextcol;

        // Only in puzzle view with a puzzle selected. The size is read again first because
        // setPuzzleModeIconTextures lays out cells from it.
        if (viewMode == 0) {
            if (validGrids[0] != -1) {
                puzzlegridsize = TextDataCreator.comp.getpuzzlesize(validGrids[0]);
                setPuzzleModeIconTextures(puzzlegridsize);
            }
        }

        Titles.comp.tutorialboxbackground.colour = headingcol;
        Titles.comp.tutorialforward.upColour = boxcol;
        Titles.comp.tutorialforward.downColour = headingcol;

        // The tick marks the active tool: beside the X button when blackwhitemode is off and
        // beside the Full button when it is on. It is shown in both cases.
        if (!Info.comp.blackwhitemode) {
            Info.comp.HUDtick.localPositionX = Info.comp.XButton.localPositionX + 20;
            Info.comp.HUDtick.hiddenRecursive = false;
        } else {
            Info.comp.HUDtick.localPositionX = Info.comp.FullButton.localPositionX + 20;
            Info.comp.HUDtick.hiddenRecursive = false;
        }
    }

    public static bool flashVC = false;
    public static bool flashProgress = false;
    public static bool flashTokens = false;

    /// <summary>
    /// Per-frame work: the tutorial update, the token tip, HUD button flashing, header flashes, the
    /// completion animation and, in mode 1, the cursor redraw. View and zoom transitions are not
    /// advanced here.
    /// </summary>
    void Update() {
        Titles.comp.TutorialUpdate();

        #region Tip Stuff.
        // The tip only tracks the selected puzzle when that puzzle is locked, a zoom-in has
        // finished (toolTokenFlag) and no popup is open; otherwise it is hidden.
        if (toolTokenFlag) {
            if (PlayerProgress.IsThisPuzzleLocked(Grid.comp.validGrids[0]) && !Popup.comp.doingPopup) {
                tokenTip.hiddenRecursive = false;
                tokenTip.hiddenRecursive = true;

                float px = FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].transform.localPosition.x;
                float py = FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].transform.localPosition.y;
                tokenTip.localPositionX = px;
                // The tip sits 22 units below the icon, or 97 above it for icons in the lower half
                // (y < 0). Icons outside -375..370 have scrolled past the shown map band, so the
                // tip hides.
                tokenTip.localPositionY = py - 22.0f;
                if (py < 0) {
                    tokenTip.localPositionY = py + 97.0f;
                }
                if (py < -375 || py > 370) {
                    tokenTip.hiddenRecursive = true;
                }
            } else {
                tokenTip.hiddenRecursive = true;
            }
        } else {
            tokenTip.hiddenRecursive = true;
        }
        #endregion

        Color flashcolour = Color.white;

        // Triangle wave shared by the HUD flashes. Time.time*32 is masked to 0..31 and folded to
        // 0..15..0, then mapped to a grey of 0.33..0.955 with a one-second period. At 0.25 s the
        // counter is 8, giving 8/24 + 0.33 ≈ 0.663.
        int counter = (int)(Time.time * 32);
        counter &= 31;
        if (counter > 15) {
            counter = 31 - counter;
        }
        float value = counter;
        value /= 24;
        value += 0.33f;
        flashcolour.r = value;
        flashcolour.g = value;
        flashcolour.b = value;

        if (flashVC) {
            Coinsbackground.upColour = flashcolour;
            Tokensbackground.upColour = flashcolour;
        } else {
            Coinsbackground.upColour = Color.white;
            Tokensbackground.upColour = Color.white;
        }
        if (flashProgress) {
            progressbackground.upColour = flashcolour;
        } else {
            progressbackground.upColour = Color.white;
        }
        // This is checked after flashVC, so this flag alone decides the tokens button colour, and
        // flashVC only ends up flashing the coins button.
        if (flashTokens) {
            Tokensbackground.upColour = flashcolour;
        } else {
            Tokensbackground.upColour = Color.white;
        }

        // Advances any header flash started by a clue reveal or by a line becoming satisfied or
        // unsatisfied.
        flashanyactiveheadings();

        // Completion timeline in seconds: from 0 to 0.5 the grid slides by up to (-82.4, 160);
        // from 2 the solved picture fades in over a third of a second; from 3 to 3.333 the picture
        // shrinks to three quarters as a border fades in, the grid settles 34 units lower and the
        // title slides from 594 down to 294.
        if (puzzlecompletecontrol > 0) {
            puzzlecompletecontrol += Time.deltaTime;
            Grid.comp.PuzzleDuck.hidden = true;
            Info.comp.RevealButton.hiddenRecursive = true;
            // 0.666667 / aspect is 1 on a 2:3 screen and larger on narrower ones, e.g. 1.185 at
            // 9:16. Above 1 the picture is enlarged by 26/25.
            float orthosizescalefactor = 0.666667f / Example.comp.referenceCamera.aspect;
            Info.comp.bottomhudonoffaim = 0;
            float foat;
            foat = puzzlecompletecontrol;
            if (foat > 0.5f)
                foat = 0.5f;
            // foat rises from 0 to 1 over the first half second. At 0.25 s it is 0.5, so the grid
            // sits at (-41.2, 80).
            foat *= 2;
            SwitchOffClues(Grid.comp.puzzlegridsize);
            Grid.comp.setPuzzleSpriteCoords(Grid.comp.puzzlegridsize, -82.4125f * foat, 160 * foat,
                orthosizescalefactor);
            float hsize;
            // 19 * 26.025 = 494.475, the same full-grid width used for cell layout, so the picture
            // exactly covers the grid before the 26/25 adjustment.
            hsize = 19 * 26.025f;
            if (orthosizescalefactor > 1)
                hsize = hsize * 26f / 25f;
            FrontEnd.comp.solvedpuzzlepic.size = new Vector2(hsize, hsize);
            if (puzzlecompletecontrol > 2) {
                FrontEnd.comp.solvedpuzzlepic.gameObject.SetActive(true);
                foat = puzzlecompletecontrol - 2;
                foat *= 3;
                if (foat > 1f) foat = 1;
                Color col = Color.white;
                col.a = foat;
                FrontEnd.comp.solvedpuzzlepic.color = col;
                FrontEnd.comp.solvedpuzzlepic.UpdateMeshColors();
                if (puzzlecompletecontrol > 3) {
                    // This is about 1 at t = 3 and reaches 0 at t = 3.333. Border alpha
                    // 0.5*(1-foat) then goes from 0 to 0.5 and the size factor (foat+3)/4 from 1
                    // to 0.75; at t ≈ 3.167 foat is 0.5, alpha 0.25 and the size factor 0.875.
                    foat = 3.333f - puzzlecompletecontrol;
                    foat *= 3;
                    if (foat < 0) foat = 0;
                    FrontEnd.comp.solvedpuzzlepicborder.gameObject.SetActive(true);
                    col = Color.black;
                    col.a = 0.5f * (1.0f - foat);
                    FrontEnd.comp.solvedpuzzlepicborder.color = col;
                    FrontEnd.comp.solvedpuzzlepicborder.UpdateMeshColors();
                    foat += 3;
                    foat /= 4;
                    hsize = 19 * 26.025f * foat;
                    if (orthosizescalefactor > 1)
                        hsize = hsize * 26f / 25f;
                    FrontEnd.comp.solvedpuzzlepic.size = new Vector2(hsize, hsize);
                    FrontEnd.comp.solvedpuzzlepicborder.size = new Vector2(hsize * 1.15f, hsize * 1.15f);

                    foat = puzzlecompletecontrol - 3;
                    foat *= 3;
                    if (foat > 1f) foat = 1;
                    Grid.comp.setPuzzleSpriteCoords(Grid.comp.puzzlegridsize, -82.4125f, 160 - 34 * foat,
                        orthosizescalefactor);
                    Titles.comp.puzzleTitle.label.localPositionY = 294 + ((1 - foat) * 300);
                    Titles.comp.SetupTitleOfPuzzle();
                    // All 225 cell sprites are switched off on every frame of this phase, leaving
                    // the solved picture and its border.
                    for (int i = 0; i < 15 * 15; i++) {
                        FrontEnd.comp.puzzleMapIconSprites[i].gameObject.SetActive(false);
                    }
                }
            }

            FrontEnd.comp.solvedpuzzlepic.UpdateMesh();
            FrontEnd.comp.solvedpuzzlepicborder.UpdateMesh();
        } else {
            // Outside the sequence the puzzle title is kept at y 800.
            Titles.comp.puzzleTitle.label.localPositionY = 800;
        }

        // The mode 1 cursor is redrawn every frame while the view is in or heading to puzzle mode,
        // except during the tutorial, which keeps direct painting.
        if (viewModeAim == 0 && controlmode == 1) {
            if (doingTutorial == 0) {
                ControlMode1DrawCursor();
            }
        }
    }

    /// <summary>
    /// Repaints the mode 1 selection. First the rectangle drawn last time goes back to white, or to
    /// each cell's own colour in packs 11 and 12. Then the rectangle between the current corners is
    /// tinted, towards cyan when anchored and towards green otherwise, and the current corners are
    /// saved as the old ones. Only colours change; cell UVs stay as SetPuzzleSquareSprite left
    /// them.
    /// </summary>
    public void ControlMode1DrawCursor() {
        Color whitecol = Color.white;
        Color[] col = new Color[6];
        // Packs 11 and 12 colour their filled cells, so the six puzzle colours are fetched once
        // here to restore or tint them.
        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
        {
            for (int i = 0; i < 6; i++) {
                col[i] = TextDataCreator.comp.GetColourInPuzzle(Grid.comp.validGrids[0], i);
            }
        }
        {
            //draw all
            whitecol = Color.white;
            int mx = oldcursorX;
            int mx2 = oldcursorX2;
            // The corners may be in any order, so each axis is sorted into min and max before the
            // inclusive loops; X corners 5 and 2 cover columns 2..5.
            if (mx > mx2) {
                mx = oldcursorX2;
                mx2 = oldcursorX;
            }
            int my = oldcursorY;
            int my2 = oldcursorY2;
            if (my > my2) {
                my = oldcursorY2;
                my2 = oldcursorY;
            }
            for (int i = mx; i < mx2 + 1; i++) {
                for (int j = my; j < my2 + 1; j++) {
                    int psize = Grid.comp.puzzlegridsize;
                    int pixelnum = i + (j * psize);
                    SuSprite s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
                    {
                        s.color = whitecol;
                        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
                        {
                            // -1 marks a cell without a colour, which stays white.
                            int ci = pixelscolours[pixelnum];
                            if (ci != -1) {
                                s.color = col[ci];
                            }
                        }
                    }
                    s.UpdateMeshColors();
                }
            }

            mx = cursorX;
            mx2 = cursorX2;
            if (mx > mx2) {
                mx = cursorX2;
                mx2 = cursorX;
            }
            my = cursorY;
            my2 = cursorY2;
            if (my > my2) {
                my = cursorY2;
                my2 = cursorY;
            }
            for (int i = mx; i < mx2 + 1; i++) {
                for (int j = my; j < my2 + 1; j++) {
                    int psize = Grid.comp.puzzlegridsize;
                    int pixelnum = i + (j * psize);
                    SuSprite s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
                    if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
                    {
                        // The anchored tint pulls towards cyan: red is kept at 30%, and green and
                        // blue are blended 70% towards 1, so pure red (1,0,0) becomes (0.3, 0.7,
                        // 0.7).
                        if (controlmode1subcontrol == 1) {
                            {
                                //darken it
                                int ci = pixelscolours[pixelnum];
                                if (ci != -1) {
                                    Color c = col[ci];
                                    c.r *= 0.3f;
                                    c.g = c.g * 0.3f + 0.7f;
                                    c.b = c.b * 0.3f + 0.7f;
                                    s.color = c;
                                } else {
                                    s.color = Color.cyan;
                                }
                            }
                        } else {
                            {
                                //lighten it
                                int ci = pixelscolours[pixelnum];
                                // The unanchored tint pulls towards green: red and blue are kept
                                // at 70%, and green is blended 30% towards 1, so pure red becomes
                                // (0.7, 0.3, 0).
                                if (ci != -1) {
                                    Color c = col[ci];
                                    c.r *= 0.7f;
                                    c.g = c.g * 0.7f + 0.3f;
                                    c.b = c.b * 0.7f;
                                    s.color = c;
                                } else {
                                    s.color = Color.green;
                                }
                            }
                        }
                    } else {
                        if (controlmode1subcontrol == 1) {
                            s.color = Color.cyan;
                        } else {
                            s.color = Color.green;
                        }
                    }
                    s.UpdateMeshColors();
                }
            }
            // Saving the corners here is what lets the next call repaint exactly this rectangle.
            oldcontrolmode1subcontrol = controlmode1subcontrol;
            oldcursorX = cursorX;
            oldcursorY = cursorY;
            oldcursorX2 = cursorX2;
            oldcursorY2 = cursorY2;
        }
    }

    /// <summary>
    /// Sets the colour of every cell of the open grid to white, which removes any mode 1 cursor
    /// tint; textures are not touched.
    /// </summary>
    public void ControlMode0RemoveCursor() {
        Color whitecol = Color.white;
        whitecol = Color.white;
        int mx = oldcursorX;
        int mx2 = oldcursorX2;
        if (mx > mx2) {
            mx = oldcursorX2;
            mx2 = oldcursorX;
        }
        int my = oldcursorY;
        int my2 = oldcursorY2;
        if (my > my2) {
            my = oldcursorY2;
            my2 = oldcursorY;
        }
        for (int i = 0; i < puzzlegridsize; i++) {
            for (int j = 0; j < puzzlegridsize; j++) {
                int psize = Grid.comp.puzzlegridsize;
                int pixelnum = i + (j * psize);
                SuSprite s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
                s.color = whitecol;
                s.UpdateMeshColors();
            }
        }
    }

    /// <summary>
    /// Creates the full-screen background with one texture per visual style. It also clears the
    /// daily VIP pick, so no pick is made until AllowDailyVIPPick is set to true again.
    /// </summary>
    public void Createbackground(NuiRoot root) {
        VIPDailyFreePuzzleNumber = -1;
        AllowDailyVIPPick = false;
        float baseoffset = 15;
        string[] bn = { "Background_Ds.png", "Background_As.png", "Background_Bs.png", "Background_Cs.png",
            "Background_Es.png", "Background_Fs.png"};
        background = NuiMultiPicture.Create("background", Example.comp.backgroundSolidRenderer,
            new Vector2(0, 0), bn, baseoffset);
        background.parent = root;
        background.textureIndex = 0;
        background.scale = new Vector2(2, 2);
    }


    /// <summary>
    /// Builds everything the screen uses: the palette, the map picture, the grid touch area with
    /// its four handlers, the reset and social buttons, logos, the HUD bar and currency buttons,
    /// and 15 row and 15 column clue labels plus 90 colour number labels per axis. It starts in
    /// puzzle view at zoom 0 on the first puzzle.
    /// </summary>
    public void CreateGrid(Camera referenceCamera, NuiRoot root, NuiControlRenderer fontRenderer) {
        SetupColourSwatches();
        Example.comp.updateTimeFlag = true;
        {
            validGrids[0] = 0;
            oldviewMode = 0;
            viewMode = oldviewMode;
            viewModeAim = 0;
            mapzoomMode = 0;
            mapzoomModeAim = 0;
            mapzoomModeTimer = 0;
            // gridX and gridY count 9 per map cell, so a first puzzle at column 2, row 1 is stored
            // as (18, 9).
            this.gridX = PlayerProgress.firstpuzzleX * 9;
            this.gridY = PlayerProgress.firstpuzzleY * 9;

            float posx = 0;
            float posy = 400;
            float width = 1;
            float height = 51;
            float base_offset = 10;

            // xmini = ymini = 51*13/20 = 33.15, used for the map drag limits in onTouchMoved.
            float xmini = 51f * 13f / 20f;
            float ymini = 51f * 13f / 20f;
            //draw the grid
            m_xStep = height;
            m_yStep = height;
            gridContainer = NuiContainer.Create("gridContainer", new Vector2(0, 0));
            gridContainer.parent = root;
            #region Draw the replacement backgrounds.
            base_offset = 10;
            string[] bn7 = { "BigImage.png", "SummerBigImage.png", "WinterBigImage.png", "PixelPictureAfterDark_n.png",
                "Pet Store 05.png", "Restaurant 01.png", "Home Sweet Home  01.png", "Wild Animals  01.png",
                "Theme Park  01.png", "On The Beach  01.png", "New York 01.png", "Paris 01.png"};
            // The texture list holds twelve pictures. The sprite is parented to
            // puzzleBackgroundContainer, which is hidden further down until the map shows it.
            gridbackground = NuiMultiPicture.Create("gridbackground", Example.comp.lisamosaicBlendRenderer,
                new Vector2(0, 0), bn7, base_offset);
            gridbackground.scale = new Vector2(5.907540f, 5.907540f);
            gridbackground.parent = FrontEnd.comp.puzzleBackgroundContainer;
            gridbackground.colour = gridbackgroundcolour;
            #endregion

            // Half the camera's visible width in world units, so the touch area spans the whole
            // screen width.
            float halfwidth = referenceCamera.orthographicSize * referenceCamera.aspect;



            // On screens narrower than 2:3 the row height is rescaled by the real aspect over the
            // camera aspect; for example, 0.6 against 0.6667 gives 53 * 0.9 = 47.7.
            if (Example.comp.realAspectRatio < 0.6666f) //Narrow Amazon 840
            {
                height = 53 * Example.comp.realAspectRatio / referenceCamera.aspect;
            }

            posy = 40;

            float twi = halfwidth * 2;
            // The touch area is 13 rows tall, 663 units at the default row height of 51.
            float thi = height * 13;


            //This is the touch area for clicking in the grid.
            gridtouch = NuiTouchArea.Create("gridtouch", Example.comp.mainBlendRenderer,
                new Vector2(posx, posy), new Vector2(twi, thi));
            gridtouch.parent = root;
            gridtouch.hiddenRecursive = true;
            GridTouchBaseY = posy;

            #region Gridtouch handlers
            // Converts the touch to grid space and, in puzzle view, finds the touched column and
            // row. A cell hit paints the cell or, in mode 1, starts a cursor gesture. A touch left
            // of the grid on a row, or above it on a column, reveals that line for coins.
            gridtouch.onTouchBegan += delegate (NuiTouchArea area, CustomTouch touch) {
                PlayerProgress.setsuppressbanners(0);
                float w2 = referenceCamera.orthographicSize;
                float w1 = w2 * referenceCamera.aspect;

                Vector2 w = new Vector2(w1, w2);

                // The touch position is scaled by the camera's half width and half height, moved
                // down by 2% of the height and up by GridBoxOffset, undoing the shift
                // ScrollAroundGrid applied to the grid camera. The move and end handlers use the
                // same conversion, so all three agree.
                Vector2 scaledpos = Vector2.Scale(touch.position, w);
                scaledpos.y -= w2 * 0.02f;
                scaledpos.y += GridBoxOffset;


                TimeDoingNothing = 0;

                initialtouchpos = scaledpos;
                touchpos = scaledpos;
                modeWhenBegun = viewMode;
                firsttouchtime = Time.time;

                if (viewMode == 0) {
                    initialmovedir = 0;
                    int bestx = -1;
                    int besty = -1;
                    {
                        // Columns are found from the first row of sprites: a hit lies in (x-d,
                        // x+d], with d half the scaled sprite width. If nothing matches, bestx
                        // stays -1, meaning the touch is outside the grid horizontally.
                        for (int i = 0; i < puzzlegridsize; i++) {
                            float d = FrontEnd.comp.puzzleMapIconSprites[i].size.x / 2 *
                                FrontEnd.comp.puzzleMapIconSprites[i].transform.localScale.x;
                            if (scaledpos.x > FrontEnd.comp.puzzleMapIconSprites[i].transform.localPosition.x - d &&
                                scaledpos.x <= FrontEnd.comp.puzzleMapIconSprites[i].transform.localPosition.x + d) {
                                bestx = i;
                            }
                        }
                        // Rows are found from the first sprite of each row, testing y in [y,
                        // y+2d), one sprite height upward from its position. A later row
                        // overwrites an earlier match.
                        for (int i = 0; i < puzzlegridsize; i++) {
                            float d = FrontEnd.comp.puzzleMapIconSprites[i * puzzlegridsize].size.y / 2 *
                                FrontEnd.comp.puzzleMapIconSprites[i * puzzlegridsize].transform.localScale.y;
                            if (scaledpos.y < FrontEnd.comp.puzzleMapIconSprites[i * puzzlegridsize].
                                transform.localPosition.y + d * 2 &&
                                scaledpos.y >= FrontEnd.comp.puzzleMapIconSprites[i * puzzlegridsize].
                                transform.localPosition.y) {
                                besty = i;
                            }
                        }
                        bool safe = true;
                        if (doingTutorial == 1) {
                            safe = Titles.comp.TutorialAllowTouchInGrid(bestx, besty);
                        }
                        if (safe && bestx != -1 && besty != -1) {
                            Sfx.instance.PlayWithPitchAndVolume("selectletter", 1f, 1f);
                            lasttouchedx = bestx;
                            lasttouchedy = besty;
                            initialbestx = bestx;
                            initialbesty = besty;
                            if (controlmode == 1 && doingTutorial == 0) {
                                holdtouchcount = 0;
                                ismoving = 0;
                            } else {
                                // The first cell decides the drag action. An empty cell gets onoff
                                // 1, which fills it with the chosen colour when blackwhitemode is
                                // on and marks it otherwise; a filled cell is only cleared with
                                // blackwhitemode on, and a marked cell only with it off.
                                // initialpixelonoff records which of these happened.
                                if (pixelsonoff[bestx + (besty * puzzlegridsize)] == 0) {
                                    initialpixelonoff = 1;
                                    Grid.comp.SetPuzzleSquareSprite(bestx, besty, 1, Grid.comp.puzzlegridsize, false,
                                        Info.comp.whichcolourselected);
                                } else if (pixelsonoff[bestx + (besty * puzzlegridsize)] == 1) {
                                    if (Info.comp.blackwhitemode) {
                                        initialpixelonoff = 0;
                                        Grid.comp.SetPuzzleSquareSprite(bestx, besty, 0, Grid.comp.puzzlegridsize, false,
                                            Info.comp.whichcolourselected);
                                    }
                                } else if (pixelsonoff[bestx + (besty * puzzlegridsize)] == 2) {
                                    if (!Info.comp.blackwhitemode) {
                                        initialpixelonoff = 0;
                                        Grid.comp.SetPuzzleSquareSprite(bestx, besty, 0, Grid.comp.puzzlegridsize, false,
                                            Info.comp.whichcolourselected);
                                    }
                                }
                            }
                        }
                        // The tutorial gets a separate check for clue touches.
                        safe = true;
                        if (doingTutorial == 1) {
                            safe = Titles.comp.TutorialAllowTouchInClue(bestx, besty);
                        }
                        // A row clue touch has no column hit but a row hit, with x inside the
                        // first row header sprite (index 225 + puzzlegridsize), from its left edge
                        // to a quarter width right of its centre.
                        if (safe && bestx == -1 && besty != -1) {
                            int uvnum = 225 + puzzlegridsize;
                            float d = FrontEnd.comp.puzzleMapIconSprites[uvnum].size.x / 2 *
                                FrontEnd.comp.puzzleMapIconSprites[uvnum].transform.localScale.x;
                            if (scaledpos.x >
                                (FrontEnd.comp.puzzleMapIconSprites[uvnum].transform.localPosition.x - d) &&
                                scaledpos.x <=
                                (FrontEnd.comp.puzzleMapIconSprites[uvnum].transform.localPosition.x + d / 2)) {
                                //Did they touch an active clue to reveal a row.
                                if (doingTutorial == 0) {
                                    // The very first clue touch only shows the PLACE_A_PIECE popup
                                    // and records that it was shown; reveals work from the next
                                    // touch on.
                                    if (PlayerProgress.getShowHintPopup() == 0) {
                                        Sfx.instance.Play("select");
                                        Popup.comp.QueueAPopup(Popup.popupid.PLACE_A_PIECE, true);
                                        PlayerProgress.setShowHintPopup();
                                    } else {
                                        // A row that already matches the solution is applied again
                                        // for free with a green flash. Otherwise the reveal costs
                                        // getcostperreveal coins, flashes blue and reports a
                                        // hint-use quest event, or queues NOT_ENOUGH_COINS when
                                        // coins are short.
                                        if (HasRowBeenSolved(besty)) {
                                            flashrowscount[besty] = 1;
                                            flashrowscolour[besty] = Color.green;
                                            SolveARow(besty);
                                        } else {
                                            if (PlayerProgress.GetCoins() >= PlayerProgress.getcostperreveal()) {
                                                flashrowscount[besty] = 1;
                                                flashrowscolour[besty] = Color.blue;
                                                PlayerProgress.SpendCoins(PlayerProgress.getcostperreveal());
                                                Quests.comp.EventHappened(Quests.questType.USEAHINT);
                                                SolveARow(besty);
                                                Sfx.instance.Play("select");
                                            } else {
                                                Popup.comp.QueueAPopup(Popup.popupid.NOT_ENOUGH_COINS, true);
                                            }
                                        }
                                    }
                                } else {
                                    // In the tutorial the row is filled from the solution at no
                                    // cost. blackwhitemode is forced on so that solution cells
                                    // become state 1 rather than marks, and is restored
                                    // afterwards.
                                    flashrowscount[besty] = 1;
                                    flashrowscolour[besty] = Color.blue;
                                    bool s = Info.comp.blackwhitemode;
                                    Info.comp.blackwhitemode = true;
                                    for (int k = 0; k < Grid.comp.puzzlegridsize; k++) {
                                        if (TextDataCreator.comp.getPixelStatusOnAPuzzle(Grid.comp.validGrids[0], k, besty)) {
                                            Grid.comp.SetPuzzleSquareSprite(k, besty, 1, Grid.comp.puzzlegridsize, false,
                                                Info.comp.whichcolourselected);
                                        } else {
                                            Grid.comp.SetPuzzleSquareSprite(k, besty, 2, Grid.comp.puzzlegridsize, false,
                                                Info.comp.whichcolourselected);
                                        }
                                    }
                                    Sfx.instance.Play("select");
                                    Info.comp.blackwhitemode = s;
                                }
                            }
                        }
                        // A column clue touch has a column hit but no row hit, with y inside
                        // header sprite 225, from its position up to half its height above.
                        if (safe && bestx != -1 && besty == -1) {
                            int d2 = 225;
                            float d = FrontEnd.comp.puzzleMapIconSprites[d2].size.y / 2 *
                                FrontEnd.comp.puzzleMapIconSprites[d2].transform.localScale.y;
                            if (scaledpos.y >
                                (FrontEnd.comp.puzzleMapIconSprites[d2].transform.localPosition.y) &&
                                scaledpos.y <=
                                (FrontEnd.comp.puzzleMapIconSprites[d2].transform.localPosition.y + d)) {
                                // Same rules as the row reveal: the first use explains, an already
                                // correct column is applied again free with a green flash, and
                                // otherwise coins are spent or NOT_ENOUGH_COINS is queued. This
                                // branch has no separate tutorial case, so the
                                // TutorialAllowTouchInClue check is the only tutorial control
                                // here.
                                if (PlayerProgress.getShowHintPopup() == 0) {
                                    Sfx.instance.Play("select");
                                    Popup.comp.QueueAPopup(Popup.popupid.PLACE_A_PIECE, true);
                                    PlayerProgress.setShowHintPopup();
                                    return;
                                }
                                //Did they touch an active clue to reveal a column.
                                if (HasColBeenSolved(bestx)) {
                                    flashcolscount[bestx] = 1;
                                    flashcolscolour[bestx] = Color.green;
                                    SolveAColumn(bestx);
                                    return;
                                }
                                if (PlayerProgress.GetCoins() >= PlayerProgress.getcostperreveal()) {
                                    flashcolscount[bestx] = 1;
                                    flashcolscolour[bestx] = Color.blue;
                                    PlayerProgress.SpendCoins(PlayerProgress.getcostperreveal());
                                    Quests.comp.EventHappened(Quests.questType.USEAHINT);
                                    SolveAColumn(bestx);
                                    Sfx.instance.Play("select");
                                    return;
                                } else {
                                    Popup.comp.QueueAPopup(Popup.popupid.NOT_ENOUGH_COINS, true);
                                }
                            }
                        }
                    }
                }


            }; //Grid touch on began closer.
            // Counts a stationary hold in mode 1. After half a second the anchor pops, so later
            // moves stretch the selection from the current cursor. ismoving is set so that the
            // release is not read as a tap.
            gridtouch.onTouchNotMoved += delegate (NuiTouchArea area, CustomTouch touch) {
                if (viewMode == 0 && controlmode == 1) {
                    holdtouchcount += Time.deltaTime;
                    if (controlmode1subcontrol == 0 && holdtouchcount > 0.5f) {
                        controlmode1subcontrol = 1;
                        ismoving = 1; //We've managed to hold for 0.5 secs so dont say they've not moved later to release the
                        //anchor.
                        Info.comp.anchoronoff = true;
                        comp.controlmode1subcontrol = 1;
                        Info.comp.AnchorButton.hidden = true;
                        Info.comp.AnchorButtonPinned.hiddenRecursive = false; //flags as on.
                    }
                }
            }; //Grid touch not moved closer.


            // Recomputes the cell under the finger on each move. Mode 1 moves the cursor relative
            // to the finger, mode 0 paints along one locked line, and in map view a drag that
            // began on the map pans the zoomed map of packs 0 and 3.
            gridtouch.onTouchMoved += delegate (NuiTouchArea area, CustomTouch touch) {
                {
                    float w2 = referenceCamera.orthographicSize;
                    float w1 = w2 * referenceCamera.aspect;

                    Vector2 w = new Vector2(w1, w2);
                    Vector2 scaledpos = Vector2.Scale(touch.position, w);
                    scaledpos.y -= w2 * 0.02f;
                    scaledpos.y += GridBoxOffset;

                    if (viewMode == 0) {
                        int bestx = -1;
                        int besty = -1;
                        for (int i = 0; i < puzzlegridsize; i++) {
                            float d = FrontEnd.comp.puzzleMapIconSprites[i].size.x / 2 *
                                FrontEnd.comp.puzzleMapIconSprites[i].transform.localScale.x;
                            if (scaledpos.x > FrontEnd.comp.puzzleMapIconSprites[i].transform.localPosition.x - d &&
                                scaledpos.x <= FrontEnd.comp.puzzleMapIconSprites[i].transform.localPosition.x + d) {
                                bestx = i;
                            }
                        }
                        for (int i = 0; i < puzzlegridsize; i++) {
                            float d = FrontEnd.comp.puzzleMapIconSprites[i * puzzlegridsize].size.y / 2 *
                                FrontEnd.comp.puzzleMapIconSprites[i * puzzlegridsize].transform.localScale.y;
                            if (scaledpos.y < FrontEnd.comp.puzzleMapIconSprites[i * puzzlegridsize].transform.localPosition.y +
                                d * 2 &&
                                scaledpos.y >= FrontEnd.comp.puzzleMapIconSprites[i * puzzlegridsize].transform.localPosition.y) {
                                besty = i;
                            }
                        }
                        // The tutorial always uses the direct painting branch below.
                        if (controlmode == 1 && doingTutorial == 0) {
                            //New control mode Mode 1.
                            if (bestx != -1 && besty != -1) {
                                // dx and dy are the step since the last cell seen, after which
                                // initialbestx and initialbesty follow the finger. The cursor
                                // moves by -dx, so a finger stepping one column right moves the
                                // cursor one column right, wherever on the grid the finger is.
                                int dx = initialbestx - bestx;
                                if (dx != 0) {
                                    initialbestx = bestx;
                                }
                                int dy = initialbesty - besty;
                                if (dy != 0) {
                                    initialbesty = besty;
                                }

                                holdtouchcount += Time.deltaTime;
                                if (controlmode1subcontrol == 0) {
                                    //Checking for hold to pop the anchor.
                                    if (dx == 0 && dy == 0) {
                                        if (holdtouchcount > 0.5f) {
                                            controlmode1subcontrol = 1;
                                            ismoving = 1; //We've managed to hold for 0.5 secs so dont say they've not moved later to release the
                                            //anchor.
                                            Info.comp.anchoronoff = true;
                                            comp.controlmode1subcontrol = 1;
                                            Info.comp.AnchorButton.hidden = true;
                                            Info.comp.AnchorButtonPinned.hiddenRecursive = false; //flags as on.
                                        }
                                    } else {
                                        // Any change of cell before the half second is up makes
                                        // the hold count hugely negative, so this touch can no
                                        // longer pop the anchor.
                                        holdtouchcount = -99999;
                                    }
                                }

                                // Without an anchor both corners move together and stay equal.
                                // With one, only the second corner moves, growing a rectangle from
                                // the anchored first corner. Both corners are clamped to
                                // 0..puzzlegridsize-1.
                                if (controlmode1subcontrol == 0) {
                                    if (dx != 0) {
                                        ismoving = 1;
                                    }
                                    if (dy != 0) {
                                        ismoving = 1;
                                    }
                                    cursorX -= dx;
                                    if (cursorX < 0) {
                                        cursorX = 0;
                                    }
                                    if (cursorX >= puzzlegridsize) {
                                        cursorX = puzzlegridsize - 1;
                                    }
                                    cursorY -= dy;
                                    if (cursorY < 0) {
                                        cursorY = 0;
                                    }
                                    if (cursorY >= puzzlegridsize) {
                                        cursorY = puzzlegridsize - 1;
                                    }
                                    cursorX2 = cursorX;
                                    cursorY2 = cursorY;
                                } else {
                                    cursorX2 -= dx;
                                    if (cursorX2 < 0) {
                                        cursorX2 = 0;
                                    }
                                    if (cursorX2 >= puzzlegridsize) {
                                        cursorX2 = puzzlegridsize - 1;
                                    }
                                    cursorY2 -= dy;
                                    if (cursorY2 < 0) {
                                        cursorY2 = 0;
                                    }
                                    if (cursorY2 >= puzzlegridsize) {
                                        cursorY2 = puzzlegridsize - 1;
                                    }
                                }
                            }
                        } else {
                            // Mode 0, and any mode during the tutorial, paints cells directly.
                            bool safe = true;
                            if (doingTutorial == 1) {
                                safe = Titles.comp.TutorialAllowTouchInGrid(bestx, besty);
                            }
                            if (safe && bestx != -1 && besty != -1) {
                                // The first step off the starting cell locks the axis: the same
                                // column gives vertical (1), the same row horizontal (2). A
                                // diagonal first step leaves it at 0, and nothing is painted until
                                // a straight step happens.
                                if (initialmovedir == 0) {
                                    if (initialbestx == bestx && initialbesty != besty) {
                                        initialmovedir = 1;
                                    }
                                    if (initialbestx != bestx && initialbesty == besty) {
                                        initialmovedir = 2;
                                    }
                                }
                                if ((initialmovedir == 1 && initialbestx == bestx) ||
                                    (initialmovedir == 2 && initialbesty == besty)) {
                                    if (bestx != lasttouchedx || besty != lasttouchedy) {
                                        // Pitch grows with distance from the start cell as 1 +
                                        // cells/100, and volume is 0.05 + pitch/20. Five cells
                                        // away gives pitch 1.05 and volume 0.1025.
                                        float sfxvol = 1;
                                        if (initialmovedir == 2) {
                                            sfxvol = (float)(initialbestx - bestx) / 100;
                                            if (sfxvol < 0) {
                                                sfxvol = -sfxvol;
                                            }
                                            sfxvol++;
                                        }
                                        if (initialmovedir == 1) {
                                            sfxvol = (float)(initialbesty - besty) / 100;
                                            if (sfxvol < 0) {
                                                sfxvol = -sfxvol;
                                            }
                                            sfxvol++;
                                        }
                                        float sfxvol2 = 0.05f + (sfxvol / 20f);
                                        Sfx.instance.PlayWithPitchAndVolume("selectletter", sfxvol, sfxvol2);
                                        lasttouchedx = bestx;
                                        lasttouchedy = besty;
                                    }
                                    // Dragging only repeats the first cell's action. After
                                    // starting on an empty cell it applies onoff 1 to empty cells;
                                    // after a clear it clears filled cells when blackwhitemode is
                                    // on and marked cells when it is off, leaving every other cell
                                    // alone.
                                    if ((pixelsonoff[bestx + (besty * puzzlegridsize)] == 0) && (initialpixelonoff == 1)) {
                                        Grid.comp.SetPuzzleSquareSprite(bestx, besty, 1, Grid.comp.puzzlegridsize, false,
                                            Info.comp.whichcolourselected);
                                    }
                                    if ((pixelsonoff[bestx + (besty * puzzlegridsize)] == 1) &&
                                        (initialpixelonoff == 0) && Info.comp.blackwhitemode) {
                                        Grid.comp.SetPuzzleSquareSprite(bestx, besty, 0, Grid.comp.puzzlegridsize, false,
                                            Info.comp.whichcolourselected);
                                    }
                                    if ((pixelsonoff[bestx + (besty * puzzlegridsize)] == 2) &&
                                        (initialpixelonoff == 0) && !Info.comp.blackwhitemode) {
                                        Grid.comp.SetPuzzleSquareSprite(bestx, besty, 0, Grid.comp.puzzlegridsize, false,
                                            Info.comp.whichcolourselected);
                                    }
                                }
                            }
                        }
                    }


                    // Map panning only happens in packs 0 and 3, for drags that began in map view,
                    // outside the title box area, within the y band -300..370, and while zoomed in
                    // outside any tutorial.
                    if (viewMode == 1 && modeWhenBegun == 1) {
                        if ((FrontEnd.comp.whichpuzzlepack == 0) || (FrontEnd.comp.whichpuzzlepack == 3)) {
                            //main pack only
                            bool safe = true;
                            if (Titles.comp.titleboxContainer.hidden == false) //Is the title box up.
                            {
                                // Title box test: the point is inside when it lies from 240 left
                                // to 260 right of the box origin, and from 100 below to 266 above
                                // it.
                                float dx = Titles.comp.titleboxContainer.localPositionX - touchpos.x;
                                float dy = Titles.comp.titleboxContainer.localPositionY - touchpos.y;
                                if ((dx > -260) && (dx < 240)) {
                                    if ((dy > -266) && (dy < 100)) {
                                        safe = false;
                                    }
                                }
                            }

                            if (touchpos.y > -300 && touchpos.y < 370) {
                                if (safe && !Tutorials.comp.doingTutorial && mapzoomMode == 1) {
                                    //do this before setting touchpos to scaledpos.
                                    float difx = scaledpos.x - touchpos.x;
                                    // The delta is taken against touchpos before touchpos is
                                    // updated, so each move pans by the finger's travel since the
                                    // previous move.
                                    float dify = scaledpos.y - touchpos.y;
                                    mapzoomModeXoffsetAim += difx;
                                    mapzoomModeYoffsetAim += dify;
                                    // The aims are clamped: X between -33.15*20*1.5 = -994.5 and
                                    // 8, and Y between -8 and 994.5. Resetting the timer to 5
                                    // keeps the zoom in while the player drags.
                                    if (mapzoomModeXoffsetAim > 8) mapzoomModeXoffsetAim = 8;
                                    if (mapzoomModeYoffsetAim < -8) mapzoomModeYoffsetAim = -8;
                                    if (mapzoomModeXoffsetAim < (-xmini * 20 * 1.5f)) mapzoomModeXoffsetAim = -xmini * 20 * 1.5f;
                                    if (mapzoomModeYoffsetAim > (ymini * 20 * 1.5f)) mapzoomModeYoffsetAim = ymini * 20 * 1.5f;
                                    touchpos = scaledpos;
                                    mapzoomModeTimer = 5;
                                }
                            }
                        }
                    }
                }
            }; //Swipe detect closer.


            // Finishes a gesture. In puzzle view, mode 1 turns the touch into a cursor jump or an
            // anchor release. In map view a short tap selects the puzzle under the finger, zooms
            // to it and opens the title box.
            gridtouch.onTouchEnded += delegate (NuiTouchArea area, CustomTouch touch) {
                {
                    if (viewMode == 0) {
                        if (controlmode == 1 && doingTutorial == 0) {
                            if (controlmode1subcontrol == 0) {
                                // A touch with no anchor that never changed cell was a tap, so
                                // both corners jump to the tapped cell.
                                if (ismoving == 0) {
                                    cursorX = cursorX2 = initialbestx;
                                    cursorY = cursorY2 = initialbesty;
                                }
                            } else {
                                // With the anchor up, a release after less than 0.1 s of counted
                                // hold drops the anchor, jumps the cursor to the touched cell and
                                // swaps the anchor buttons back.
                                if (holdtouchcount < 0.1f) {
                                    controlmode1subcontrol = 0;
                                    cursorX = cursorX2 = initialbestx;
                                    cursorY = cursorY2 = initialbesty;
                                    Info.comp.anchoronoff = false;
                                    Info.comp.AnchorButton.hidden = false;
                                    Info.comp.AnchorButtonPinned.hiddenRecursive = true;
                                }
                            }
                        }
                    }
                    if (viewMode == 1) {
                        // Map taps are ignored while gachaButtonPressed is 1.
                        if (FrontEnd.comp.gachaButtonPressed == 1) return;
                        bool safe = true;
                        // Taps within a quarter second of the title box being dismissed are
                        // ignored, which keeps the tap that dismissed the box from also selecting
                        // a puzzle.
                        float dz = Time.time - Titles.comp.titleboxdismissedtime;
                        if ((dz >= 0) && (dz < 0.25f)) {
                            safe = false;
                        }
                        if (Titles.comp.titleboxContainer.hidden == false) //Is the title box up.
                        {
                            float dx = Titles.comp.titleboxContainer.localPositionX - touchpos.x;
                            float dy = Titles.comp.titleboxContainer.localPositionY - touchpos.y;
                            if ((dx > -260) && (dx < 240)) {
                                if ((dy > -266) && (dy < 100)) {
                                    safe = false;
                                }
                            }
                        }
                        if (safe && !Tutorials.comp.doingTutorial) {
                            //main pack only
                            if (viewMode == 1 && modeWhenBegun == 1) {
                                float dx = touchpos.x - initialtouchpos.x;
                                float dy = touchpos.y - initialtouchpos.y;
                                // Travel of under 10 units on each axis counts as a tap.
                                if (dx < 10 && dx > -10 && dy < 10 && dy > -10) {
                                    Sfx.instance.Play("selectletter");
                                    int bestx = -1;
                                    int besty = -1;
                                    float w2 = referenceCamera.orthographicSize;
                                    float w1 = w2 * referenceCamera.aspect;
                                    // On screens narrower than 2:3 the vertical scale is stretched
                                    // by the camera aspect over the real aspect.
                                    if (Example.comp.realAspectRatio < 0.6666f) //Narrow Amazon 840
                                    {
                                        w2 = w2 * referenceCamera.aspect / Example.comp.realAspectRatio;
                                    }
                                    Vector2 w = new Vector2(w1, w2);
                                    Vector2 scaledpos = Vector2.Scale(touch.position, w);
                                    scaledpos.y -= w2 * 0.02f;
                                    scaledpos.y += GridBoxOffset;
                                    // Map width in puzzles per pack: 20 for packs 0 and 3, 15 for
                                    // 11 and 12, 10 for 4, 5 and 7 to 10, and 8 for the rest. The
                                    // map hit tests read that many sprites per row.
                                    int bitmapsize = 20; //for now. This might get changed in the future for the generic packs.
                                    {
                                        if ((FrontEnd.comp.whichpuzzlepack != 0) && (FrontEnd.comp.whichpuzzlepack != 3))
                                            bitmapsize = 8;
                                        if ((FrontEnd.comp.whichpuzzlepack == 4) || (FrontEnd.comp.whichpuzzlepack == 5))
                                            bitmapsize = 10;
                                        if ((FrontEnd.comp.whichpuzzlepack == 7) || (FrontEnd.comp.whichpuzzlepack == 8))
                                            bitmapsize = 10;
                                        if ((FrontEnd.comp.whichpuzzlepack == 9) || (FrontEnd.comp.whichpuzzlepack == 10))
                                            bitmapsize = 10;
                                        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12))
                                            bitmapsize = 15;
                                    }
                                    for (int i = 0; i < bitmapsize; i++) {
                                        float d = FrontEnd.comp.puzzleMapIconSprites[i].size.x / 2 *
                                            FrontEnd.comp.puzzleMapIconSprites[i].transform.localScale.x;
                                        if (scaledpos.x > FrontEnd.comp.puzzleMapIconSprites[i].transform.localPosition.x - d &&
                                            scaledpos.x <=
                                            FrontEnd.comp.puzzleMapIconSprites[i].transform.localPosition.x + d) {
                                            bestx = i;
                                        }
                                    }
                                    for (int i = 0; i < bitmapsize; i++) {
                                        float d = FrontEnd.comp.puzzleMapIconSprites[i * bitmapsize].size.y / 2 *
                                            FrontEnd.comp.puzzleMapIconSprites[i * bitmapsize].transform.localScale.y;
                                        if (scaledpos.y < FrontEnd.comp.puzzleMapIconSprites[i * bitmapsize].
                                            transform.localPosition.y + d * 2 &&
                                            scaledpos.y >= FrontEnd.comp.puzzleMapIconSprites[i * bitmapsize].
                                            transform.localPosition.y) {
                                            besty = i;
                                        }
                                    }
                                    // Taps outside the y band -300..370 are treated as missing the
                                    // map.
                                    if (touchpos.y < -300 || touchpos.y > 370)
                                        besty = -1;
                                    if (bestx != -1 && besty != -1) {
                                        bool puzzlechange = false;
                                        // A cell different from the stored selection means the
                                        // puzzle changed, comparing at 9 units per cell as
                                        // elsewhere.
                                        if ((bestx * 9) != gridX) {
                                            puzzlechange = true;
                                        }
                                        if ((besty * 9) != gridY) {
                                            puzzlechange = true;
                                        }
                                        doingTutorial = 0;
                                        // Until the first puzzle is beaten in pack 0, any tap
                                        // forces the tutorial on the first puzzle, with the zoom
                                        // already set to full.
                                        if (!PlayerProgress.HasPlayerBeatenFirstPuzzle() &&
                                            (FrontEnd.comp.whichpuzzlepack == 0)) {
                                            doingTutorial = 1;
                                            tutorialState = 1;
                                            tutorialStateChange = true;
                                            bestx = PlayerProgress.firstpuzzleX;
                                            besty = PlayerProgress.firstpuzzleY;
                                            puzzlechange = false;
                                            mapzoomMode = 1; //Force in zoom mode.
                                        }
                                        // Both coordinates become the tapped cell times 9, as
                                        // updateValidGrids expects.
                                        gridX = bestx * 9;
                                        gridY = besty * 9;
                                        // Zooming, refreshing the selection and opening the title
                                        // box only happen for a new puzzle or when not yet fully
                                        // zoomed; tapping the current puzzle while zoomed does
                                        // nothing more.
                                        if (puzzlechange || (mapzoomMode != 1)) {
                                            mapzoomModeAim = 1;
                                            mapzoomModeTimer = 2;
                                            // updateValidGrids has to run before the token cost is
                                            // read, because it sets validGrids[0] from the new
                                            // gridX and gridY.
                                            updateValidGrids();
                                            SetMapModeIconTextures();
                                            Titles.comp.updateGridTitles();

                                            int whichpuzzle = Grid.comp.validGrids[0];
                                            int tokencost = TextDataCreator.comp.getTokenCost(whichpuzzle);
                                            // The label uses the plural text for costs above 1,
                                            // e.g. "3 " followed by tokensMess.
                                            String tokenstring = "" + tokencost + " ";
                                            if (tokencost > 1) {
                                                tokenstring += TextHandler.GetString("tokensMess");
                                            } else {
                                                tokenstring += TextHandler.GetString("tokenMess");
                                            }
                                            tokenTipLabel.text = tokenstring;

                                            Tutorials.lessonTimer[(int)Tutorials.tutorialid.BUY_PUZZLE_FOR_TOKENS] = -30;

                                            // The tip goes to the side and half opposite the tap:
                                            // a tap right of centre puts it at x -60, and a tap in
                                            // the lower half puts it at y 120.
                                            float tipPosX = 60.0f;
                                            float tipPosY = -190.0f;
                                            if (touchpos.x > 0) {
                                                tipPosX = -60.0f;
                                            }
                                            if (touchpos.y < 0) {
                                                tipPosY = 120.0f;
                                            }

                                            #region Popup Offer Stuff

                                            // ptype tells the title box the puzzle's state: 0
                                            // locked, 1 for status 0, 2 for status 2 with
                                            // timed-challenge pricing, and 3 for any other status.
                                            // The offer bar only shows when that price is above
                                            // 50.
                                            bool canofferpopupbar = false;
                                            int ptype = 0;
                                            if (!PlayerProgress.IsThisPuzzleLocked(Grid.comp.validGrids[0])) {
                                                if (PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]) == 2) {
                                                    //is it available to purchase via the bundle
                                                    ptype = 2;
                                                    tokencost = PlayerProgress.getcostpertimedchallenge();
                                                    if (tokencost > 50) canofferpopupbar = true;
                                                } else if (PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]) ==
                                                    0) {
                                                    //new for normal puzzle
                                                    ptype = 1;
                                                    tokencost = 0;
                                                } else {
                                                    ptype = 3;
                                                    tokencost = 0;
                                                }
                                            }
                                            #endregion
                                            Titles.comp.SwitchOnTitleBox(ptype, TextDataCreator.comp.getDefaultNumPieces(validGrids[0]),
                                                tokencost, canofferpopupbar,
                                                tipPosX, tipPosY);
                                            //Did they tap on a puzzle that wasn't current
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }; //on touch ended
            #endregion


            // The map picture container stays hidden until DealWithToggleViewMode turns it on.
            FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = true;

            Color invisibleCol;
            invisibleCol.r = 1;
            invisibleCol.g = 1;
            invisibleCol.b = 1;
            invisibleCol.a = 1;

            tokenTip = NuiPicture.Create("tokentipbutton", Example.comp.popupBlendRenderer, new Vector2(0, 0),
                              "Button_Menu_An.png", 0);
            tokenTip.scale = new Vector2(0.2f, 0.35f);

            tokenTipLabel = NuiText.Create("tokentiplabel", Example.comp.popupFontRenderer,
                new Vector2(0, 20.0f), "1 Token", 0.375f, Color.black, 0);
            tokenTipLabel.parent = tokenTip;
            tokenTip.parent = root;

            navButtonsContainer = NuiContainer.Create("navButtonsContainer", new Vector2(0, 0));
            navButtonsContainer.parent = root;

            //reset button
            base_offset = 8;
            posx = -300;
            posy = -490;
            // Debug button: it redoes the A/B choice, reloads config, re-initialises and saves
            // player progress, then calls Debug.Break, which pauses play in the Unity editor. It
            // is hidden and disabled unless the config value ResetAvailable is 1.
            resetButton = NuiButton.Create("resetbutton", Example.comp.mainBlendRenderer,
                new Vector2(posx, posy), "Button_Menu_An.png",
                "Button_Menu_An.png", base_offset);
            resetButton.scale = new Vector2(0.2f, 0.35f);
            resetButton.parent = navButtonsContainer;
            resetButton.onTouchEnded += delegate (NuiButton a, CustomTouch b) {

                PlayerProgress.ChooseAorB();
                Example.comp.ReloadConfig();

                PlayerProgress.InitialisePlayerProgress();
                PlayerProgress.SetToSaveEverything();
                PlayerProgress.SaveProgress();

                Debug.Break();
            };
            if (ConfigHandler.GetInt("ResetAvailable") != 1) {
                resetButton.hiddenRecursive = true;
                resetButton.disabled = true;
            }
            base_offset = 7;
            float fsm = 0.4f;
            NuiText ResetLabel = NuiText.Create("resetlabel", fontRenderer, new Vector2(0, 22),
                "Reset", fsm, Color.black, base_offset);
            ResetLabel.parent = resetButton;

            // A pinch in map view while zoomed in zooms out at once by zeroing the timer and the
            // zoom aim.
            Touch_gestures.comp.Pinched += delegate (System.Object touch) {
                if (viewModeAim != 0) {
                    if (mapzoomMode == 1) {
                        mapzoomModeTimer = 0;
                        mapzoomModeAim = 0;
                    }
                }
            };

            navButtonsContainer.hiddenRecursive = true;

            fsm = 0.4f;
            base_offset = 11;
            logoanim = TextDataCreator.GetIntRandomRange(40, 55);

            logotextback = NuiPicture.Create("logotextback", Example.comp.alternateBlendRenderer, new Vector2(0, 750),
                "Logo Text Back.png", base_offset);
            logotextback.parent = root;
            logo = NuiPicture.Create("wbpclogo", Example.comp.alternateBlendRenderer, new Vector2(0, 750),
                "Logo Duck.png", base_offset);
            logo.parent = root;
            logotext = NuiPicture.Create("wbpclogotext", Example.comp.alternateBlendRenderer, new Vector2(0, 750),
                "Logo Text.png", base_offset);
            logotext.parent = root;


            logoValterix = NuiButton.Create("valterixlogo", Example.comp.mainBlendRenderer, new Vector2(240, -1520),
                "WBWS_LogoValterix_An.png",
                "WBWS_LogoValterix_An.png",
                "WBWS_LogoValterix_An.png", base_offset);
            logoValterix.parent = root;
            // Opens a fixed web page in the system browser.
            logoValterix.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                Application.OpenURL("https://www.publisher.example/");
            };

            googleSignIn = NuiButton.Create("googlesignin", Example.comp.mainBlendRenderer, new Vector2(220, 350),
                "Icon_Android_A.png",
                "Icon_Android_A.png",
                "Icon_Android_A.png", base_offset);
            googleSignIn.parent = root;
            googleSignIn.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                // Starts Play Games sign-in through PlayGameServices; the button below opens the
                // achievements list.
                PlayGameServices.authenticate();
            };


            googleAchievements = NuiButton.Create("googleachievements", Example.comp.mainBlendRenderer, new Vector2(220, 370),
                "Icon_AndroidController_An.png",
                "Icon_AndroidController_An.png",
                "Icon_AndroidController_An.png", base_offset);
            googleAchievements.parent = root;
            googleAchievements.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                PlayGameServices.showAchievements();
            };



            likethistrythese = NuiText.Create("likethistrythese", Example.comp.popupFontRenderer,
                new Vector2(0, 0), TextHandler.GetString("moregamesgamesMess"), 0.375f, Color.white, 0);
            likethistrythese.parent = root;

            //like this in other games banner

            moretext = NuiText.Create("moretext", Example.comp.popupFontRenderer,
                new Vector2(0, 104), TextHandler.GetString("moregamesmoreMess"), 0.375f, Color.white, 0);
            moretext.parent = likethistrythese;

            likethisbutton = NuiButton.Create("likethistrythesebutton", Example.comp.frontendBlendRenderer,
                new Vector2(0, 34), "Button MoreGames.png",
                "Button MoreGames.png", base_offset);
            likethisbutton.parent = likethistrythese;
            likethisbutton.scale = new Vector2(0.5f, 0.5f);
            likethisbutton.downColour = Color.grey;

            // Logs an analytics event, suppresses banners, clears the more-games badge count,
            // hides the exclamation mark and shows the more-games list.
            likethisbutton.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_MORE_GAMES_CLICKED);
                PlayerProgress.setsuppressbanners(1);
                Common.MoreGames.ResetNotificationCount();
                moregamesexclamation.hidden = true;
                Common.MoreGames.Show();
            };

            moregamesexclamation = NuiPicture.Create("moregamesexclamation", Example.comp.popupBlendRenderer,
                new Vector2(60, 60), "Button_Exclamation.png", base_offset - 1);
            moregamesexclamation.scale = new Vector2(0.65f, 0.65f);
            moregamesexclamation.parent = likethisbutton;

            Color talvanixGrey = Color.gray;
            talvanixGrey.b = 1;

            NuiPicture fbback = NuiPicture.Create("fbback", Example.comp.mainBlendRenderer,
                new Vector2(0, 0), "WBWS_LogoValterix_An.png", base_offset + 1);
            like = NuiText.Create("likeus", Example.comp.popupFontRenderer,
                new Vector2(0, 70), TextHandler.GetString("likeusMess"), 0.4f, Color.white, 0);
            // German text is narrowed to fit the button.
            if (Example.GetLanguageEnum() == Example.lang.GERMAN) {
                like.scale = new Vector2(0.35f, 0.4f);
            }
            NuiPicture fbtoken = NuiPicture.Create("fbtoken", Example.comp.popupBlendRenderer,
                new Vector2(20, -48), "Icon_Token_An.png", base_offset);
            fbtoken.scale = new Vector2(0.75f, 0.75f);
            fbplus = NuiText.Create("fbplus", Example.comp.popupFontRenderer, new Vector2(-25f, -28f), "+5", 0.4f, Color.white, 0);


            logoFacebook = NuiButton.Create("fblogo", Example.comp.frontendBlendRenderer, new Vector2(210, -1920),
                "Button Facebook.png", "Button_Facebook_Bn.png",
                base_offset);
            logoFacebook.scale = new Vector2(0.5f, 0.5f);
            logoFacebook.downColour = talvanixGrey;
            logoFacebook.parent = root;
            // Each social button opens its localised link, records the follow in PlayerProgress,
            // hides itself, grants 5 tokens at once and logs an analytics event.
            logoFacebook.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                Application.OpenURL(TextHandler.GetString("facebookfollowURLMess"));
                PlayerProgress.Setlikedonfacebook(1);
                logoFacebook.hiddenRecursive = true;
                PlayerProgress.SetTokens(PlayerProgress.GetTokens() + 5);
                Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_FACEBOOK_LIKE);
            };
            fbback.parent = logoFacebook;
            like.parent = logoFacebook;
            fbtoken.parent = logoFacebook;
            fbplus.parent = logoFacebook;


            NuiPicture twback = NuiPicture.Create("twitterback", Example.comp.mainBlendRenderer,
                new Vector2(0, 0), "WBWS_LogoValterix_An.png", base_offset + 1);
            follow = NuiText.Create("followus", Example.comp.popupFontRenderer,
                new Vector2(0, 70), TextHandler.GetString("followusMess"), 0.4f, Color.white, 0);
            // French and Russian text is narrowed to fit.
            if (Example.GetLanguageEnum() == Example.lang.FRENCH) {
                follow.scale = new Vector2(0.325f, 0.4f);
            }
            if (Example.GetLanguageEnum() == Example.lang.RUSSIAN) {
                follow.scale = new Vector2(0.325f, 0.4f);
            }
            NuiPicture tktoken = NuiPicture.Create("fbtoken", Example.comp.popupBlendRenderer,
                new Vector2(20, -48), "Icon_Token_An.png", base_offset);
            tktoken.scale = new Vector2(0.75f, 0.75f);
            twplus = NuiText.Create("fbplus", Example.comp.popupFontRenderer, new Vector2(-25f, -28f), "+5", 0.4f, Color.white, 0);


            logoTwitter = NuiButton.Create("twitterlogo", Example.comp.frontendBlendRenderer, new Vector2(210, -1920),
                "Button Twitter.png", "Button Twitter.png",
                base_offset);
            logoTwitter.scale = new Vector2(0.5f, 0.5f);
            logoTwitter.downColour = talvanixGrey;
            logoTwitter.parent = root;
            logoTwitter.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                Application.OpenURL(TextHandler.GetString("followtwitterMess"));
                PlayerProgress.Setfollowedontwitter(1);
                logoTwitter.hiddenRecursive = true;
                PlayerProgress.SetTokens(PlayerProgress.GetTokens() + 5);
                Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TWITTER_FOLLOW);
            };
            twback.parent = logoTwitter;
            follow.parent = logoTwitter;
            tktoken.parent = logoTwitter;
            twplus.parent = logoTwitter;

            // invisibleCol is now transparent black, so the two 1.5-scaled back images under the
            // social buttons are not drawn visibly.
            invisibleCol.r = 0;
            invisibleCol.g = 0;
            invisibleCol.b = 0;
            invisibleCol.a = 0;
            twback.colour = invisibleCol;
            twback.scale = new Vector2(1.5f, 1.5f);
            fbback.colour = invisibleCol;
            fbback.scale = new Vector2(1.5f, 1.5f);


            // Above a scale factor of 1 the offset is -180*(1-f), e.g. 36 at f = 1.2. Otherwise it
            // is -100*(1 - real/camera aspect) - 18, which is -18 when the two aspects match.
            if (Example.comp.orthosizescalefactor > 1.00001f)
            {
                HUDBoxOffset = -180.0f * (1.0f - Example.comp.orthosizescalefactor);
            } else {
                HUDBoxOffset = -100.0f * (1.0f - Example.comp.realAspectRatio / Example.comp.referenceCamera.aspect);
                HUDBoxOffset -= 18.0f;
            }
            float huddoffset = 10;
            float pduckoffset = 200;
            // mapzoom = 0.666667 / aspect is 1 at 2:3. The duck is lifted by (mapzoom-0.888)*160,
            // or, above 1.01, by the compressed value 1 + (mapzoom-1)/7 minus 0.888, times 140. At
            // 9:16 mapzoom is 1.185, compressed to 1.026, giving 200 + 0.138*140 ≈ 219.
            float mapzoom = 0.666667f / Example.comp.referenceCamera.aspect;
            float pucky = mapzoom;
            if (pucky > 1.01f) {
                pucky = (pucky - 1.0f) / 7.0f + 1.0f;
                pucky -= 0.888f;
                pduckoffset += pucky * 140;
            } else {
                pucky -= 0.888f;
                pduckoffset += pucky * 160;
            }
            PuzzleDuck = NuiPicture.Create("PuzzleDuck", Example.comp.mainBlendRenderer, new Vector2(-244, pduckoffset),
                "Puzzle_Duck_An.png", huddoffset);
            PuzzleDuck.parent = root;
            PuzzleDuck.hidden = true;
            backgroundgradient = NuiPicture.Create("backgroundgradient", Example.comp.mainBlendRenderer,
                new Vector2(0, -300), "Background TitleScreen Gradient.png", huddoffset + 2);
            backgroundgradient.parent = root;
            backgroundgradient.scale = new Vector2(65, 1.4f);


            huddoffset = 10;
            float frameoffset = -44;
            pucky = mapzoom;
            // For the map frame at 2:3 (mapzoom in 0.99..1.0001), frameoffset is -44 + 0.112*160 -
            // 18 ≈ -44.1 and the scale 8 + 0.112*0.75 ≈ 8.08. Taller screens use the compressed
            // value with a factor of 140 and a scale slope of 0.8.
            float scalefactor = 8 + ((mapzoom - 0.888f) * 0.75f);
            if (pucky > 1.01f) {
                pucky = (pucky - 1.0f) / 7.0f + 1.0f;
                pucky -= 0.888f;
                frameoffset += pucky * 140;
                scalefactor = 8.1f + ((mapzoom - 0.888f) * 0.8f);
            } else if (pucky > 0.99f && pucky < 1.0001f) {
                pucky -= 0.888f;
                frameoffset += pucky * 160;
                frameoffset -= 18.0f;
            } else {
                pucky -= 0.888f;
                frameoffset += pucky * 160;
            }
            MapFrame = NuiPicture.Create("MapFrame", Example.comp.mainSolidRenderer, new Vector2(0, frameoffset),
                "whitebox.png", huddoffset);
            MapFrame.scale = new Vector2(scalefactor, scalefactor);
            MapFrame.parent = root;
            Grid.comp.MapFrame.hidden = true;

            huddoffset = 10;
            // HudBarBack is parented to HudBar a few lines later, so the two move together.
            HudBarBack = NuiPicture.Create("HudBarBack", Example.comp.mainBlendRenderer, new Vector2(0, -18),
                "HUD Back Bar.png", huddoffset + 1);
            HudBarBack.scale = new Vector2(50, 1);

            HudBar = NuiPicture.Create("HudBar", Example.comp.mainBlendRenderer, new Vector2(0, -32),
                "Hud_Bar_An.png", huddoffset);
            HudBar.parent = root;
            HudBarBack.parent = HudBar;

            huddoffset = 0;
            progressbackground = NuiButton.Create("progressbox", Example.comp.mainBlendRenderer, new Vector2(94, 475),
                "Hud_Progress_An.png", "Hud_Progress_Ap.png",
                "Hud_Progress_An.png", huddoffset);
            progressbackground.parent = root;
            // Each HUD button queues its popup, closes the puzzle select box and plays the select
            // sound; the progress button also marks itself as touched and delays its lesson.
            progressbackground.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                PlayerProgress.Settouchedprogressbutton();
                Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PROGRESS_BUTTON, -120);
                Popup.comp.QueueAPopup(Popup.popupid.PROFILE_MENU, true);
                Titles.comp.dismissPuzzleSelectBox();
                Sfx.instance.Play("select");
            };
            Tokensbackground = NuiButton.Create("Tokensbackground", Example.comp.mainBlendRenderer, new Vector2(-84, 475),
                "Hud_Tokens_An.png", "Hud_Tokens_Ap.png",
                "Hud_Tokens_An.png", huddoffset);
            Tokensbackground.parent = root;
            Tokensbackground.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                Popup.comp.QueueAPopup(Popup.popupid.STORE_TOKENS, true);
                Titles.comp.dismissPuzzleSelectBox();
                Sfx.instance.Play("select");
                Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKEN_HUD_ICON_CLICKED);
            };



            TokensPlus = NuiPicture.Create("TokensPlus", Example.comp.mainBlendRenderer, new Vector2(-24, 24),
                "Icon_Plus_An.png", huddoffset);
            TokensPlus.parent = Tokensbackground;


            Coinsbackground = NuiButton.Create("Coinsbackground", Example.comp.mainBlendRenderer, new Vector2(-252, 495),
                "Hud_Coins_An.png", "Hud_Coins_Ap.png",
                "Hud_Coins_An.png", huddoffset);
            Coinsbackground.parent = root;
            Coinsbackground.onTouchEnded += delegate (NuiButton a, CustomTouch b) {
                Popup.comp.QueueAPopup(Popup.popupid.STORE_COINS, true);
                Titles.comp.dismissPuzzleSelectBox();
                Sfx.instance.Play("select");
                Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COIN_HUD_ICON_CLICKED);
            };
            CoinsPlus = NuiPicture.Create("CoinsPlus", Example.comp.mainBlendRenderer, new Vector2(-24, 24),
                "Icon_Plus_An.png", huddoffset);
            CoinsPlus.parent = Coinsbackground;


            // Row labels are right-anchored at x -180 and spaced 494.475/15 = 32.965 apart down
            // from y 170; setPuzzleModeIconTextures moves them for the real grid size.
            for (int i = 0; i < 15; i++) {
                acrosscluetext[i] = NuiText.Create("acrosscluetext" + i, Example.comp.gridFontRenderer, new Vector2(0, 0),
                    "", 0.35f, entercoltext, 0);

                acrosscluetext[i].localPositionX = -180.0f;
                acrosscluetext[i].localPositionY = 170.0f - (494.475f / 15.0f * i);
                acrosscluetext[i].scale = new Vector2(0.35f, 0.325f);
                acrosscluetext[i].horizontalAnchor = Nui.HorizontalAnchor.Right;
                acrosscluetext[i].text = "" + (i + 1);
                acrosscluetext[i].parent = gridContainer;
            }
            // Column labels wrap at a width of 20 and sit 32.965 apart from x -150.
            for (int i = 0; i < 15; i++) {
                downcluetext[i] = NuiFlowingText.Create("downcluetext" + i, Example.comp.gridFontRenderer, new Vector2(0, 0),
                    20, "", 0.35f, entercoltext, 0);
                downcluetext[i].localPositionX = -150 + (494.475f / 15.0f * i);
                downcluetext[i].localPositionY = 210;
                downcluetext[i].scale = new Vector2(0.35f, 0.325f);
                downcluetext[i].lineSpacingScale = 0.775f;
                downcluetext[i].alignment = Nui.Alignment.Centered;
                downcluetext[i].text = "" + (i + 1);
                downcluetext[i].parent = gridContainer;
            }
            // Six hidden number labels per line and axis, indexed line*6+slot, for the coloured
            // clue boxes of packs 11 and 12.
            for (int i = 0; i < 15; i++) {
                for (int j = 0; j < 6; j++) {
                    acrosscluecolourtext[i * 6 + j] = NuiText.Create("acrosscluecolourtext" + (i * 6) + j,
                        Example.comp.gridFontRenderer, new Vector2(0, 0),
                        "", 0.35f, Color.white, 0);
                    acrosscluecolourtext[i * 6 + j].horizontalAnchor = Nui.HorizontalAnchor.Centre;
                    acrosscluecolourtext[i * 6 + j].parent = gridContainer;
                    acrosscluecolourtext[i * 6 + j].hiddenRecursive = true;
                    downcluecolourtext[i * 6 + j] = NuiText.Create("downcluecolourtext" + (i * 6) + j,
                        Example.comp.gridFontRenderer, new Vector2(0, 0),
                        "", 0.35f, Color.white, 0);
                    downcluecolourtext[i * 6 + j].horizontalAnchor = Nui.HorizontalAnchor.Centre;
                    downcluecolourtext[i * 6 + j].parent = gridContainer;
                    downcluecolourtext[i * 6 + j].hiddenRecursive = true;
                }
            }
        }
    }

    /// <summary>
    /// Leaves the puzzle for the map. It saves the scroll, picks the puzzle to highlight, hides the
    /// puzzle sprites and clues, stops all header flashes, and sets viewModeAim to 1 for
    /// DealWithToggleViewMode to act on. It also chooses the normal or sale pause button and snaps
    /// gridX and gridY to whole map cells.
    /// </summary>
    public void SetMapMode() {
        AndroidQuit.mapMode = true;

        #region This is my fix for on PAUSE to reset the puzzle mode.
        PlayerProgress.Setmapxscroll((int)-FrontEnd.comp.xscroll);
        #endregion

        // This runs on every return to the map, so the highlight and the video offer are decided
        // again each time.
        FindAffordablePuzzle();

        NextFrameTurnOnMap = 0; //Save single frame pop.
        SwitchOffMapSprites();
        SwitchOffClues(Grid.comp.puzzlegridsize);

        //We've come here from the puzzle screen. Animate spritey stuff setting menu state.
        Sfx.instance.Play("zoom");

        for (int i = 0; i < 15; i++) {
            flashrowscount[i] = 0;
            flashcolscount[i] = 0;
        }

        solvedsequencestarted = false;
        Info.comp.bottomhudonoffaim = 0;
        Example.comp.TTStatus = 0;
        Info.comp.UpDateProgressText();

        viewModeAim = 1;
        Info.comp.tophudonoffaim = 1;
        Example.comp.updateTimeFlag = false;
        // The top HUD buttons are locked except for the two pause buttons.
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = false;
        Info.comp.salepauseButton.lockedRecursive = false;

        // The sale pause button replaces the normal one while coins or tokens are on sale or on
        // special offer.
        bool useoldmethod = false;
        if (Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale()) {
            useoldmethod = true;
        }
        if (Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer()) {
            useoldmethod = true;
        }
        if (useoldmethod)
        {
            Info.comp.pauseButton.hiddenRecursive = true;
            Info.comp.salepauseButton.hiddenRecursive = false;
        } 
        else
        {
            Info.comp.pauseButton.hiddenRecursive = false;
            Info.comp.salepauseButton.hiddenRecursive = true;
        }
        // Truncates back to a multiple of 9, e.g. 50.3 becomes 45, so updateValidGrids reads a
        // whole cell.
        gridX = (int)(gridX / 9) * 9;
        gridY = (int)(gridY / 9) * 9;
        Titles.comp.updateGridTitles();
    }


    /// <summary>
    /// Checks a column against its clue, not the solution. It reads runs of state 1 cells from top
    /// to bottom into li (lengths) and ci (colours), then requires li[0..7] to equal the eight clue
    /// slots and no ninth run to exist. Cells 1,1,0,1 give runs 2 and 1, matching a clue of 2,1
    /// with the other slots 0. In packs 11 and 12 a colour change starts a new run, and each run's
    /// colour must match its clue colour.
    /// </summary>
    private bool IsColLegallySolved(int col) {
        int[] li = new int[16];
        int[] ci = new int[16];
        // ci starts at -1 in the checked slots, so the colour test skips any slot that received no
        // run.
        for (int i = 0; i < 8; i++) {
            li[i] = 0;
            ci[i] = -1;
        }
        // on is the length of the run being read, -1 between runs; ciw is that run's colour.
        int on = -1;
        int ciw = -1;
        int ml = 0;
        int ci2 = 0;
        while (ml < puzzlegridsize) {
            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
            {
                if (pixelsonoff[col + (ml * puzzlegridsize)] == 1) {
                    if (on == -1) {
                        on = 1;
                        ciw = pixelscolours[col + (ml * puzzlegridsize)];
                    } else if (pixelscolours[col + (ml * puzzlegridsize)] == ciw) {
                        // The same colour extends the run; the else below closes the run on a
                        // colour change and starts a new one of length 1.
                        on++;
                    } else {
                        li[ci2] = on;
                        ci[ci2] = ciw;
                        on = 1;
                        ciw = pixelscolours[col + (ml * puzzlegridsize)];
                        ci2++;
                    }
                    ml++;
                } else {
                    // Any cell not in state 1, marked cells included, ends the current run.
                    if (on == -1) {
                        ml++;
                    } else {
                        li[ci2] = on;
                        ci[ci2] = ciw;
                        on = -1;
                        ciw = -1;
                        ml++;
                        ci2++;
                    }
                }
            } else {
                if (pixelsonoff[col + (ml * puzzlegridsize)] == 1) {
                    if (on == -1) {
                        on = 1;
                    } else {
                        on++;
                    }
                    ml++;
                } else {
                    if (on == -1) {
                        ml++;
                    } else {
                        li[ci2] = on;
                        on = -1;
                        ml++;
                        ci2++;
                    }
                }
            }
        }
        bool solved = true;
        // A run that reaches the last cell is closed here.
        if (on != -1) {
            li[ci2] = on;
            ci[ci2] = ciw;
        }
        for (int i = 0; i < 8; i++) {
            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
            {
                if (li[i] != downcluesnums[(col * 8) + i]) solved = false;
                if ((ci[i] != downcluecolours[(col * 8) + i]) && (ci[i] != -1)) solved = false;
            } else {
                if (li[i] != downcluesnums[(col * 8) + i]) solved = false;
            }
        }
        // A ninth run can never match eight clue slots, so it fails the line.
        if (li[8] != 0) solved = false;
        return solved;
    }

    /// <summary>
    /// Same run check as IsColLegallySolved, reading the row from left to right and comparing with
    /// acrosscluesnums and acrosscluecolours.
    /// </summary>
    private bool IsRowLegallySolved(int row) {
        int[] li = new int[16];
        int[] ci = new int[16];
        for (int i = 0; i < 8; i++) {
            li[i] = 0;
            ci[i] = -1;
        }
        int on = -1;
        int ciw = -1;
        int ml = 0;
        int ci2 = 0;
        while (ml < puzzlegridsize) {
            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
            {
                if (pixelsonoff[ml + (row * puzzlegridsize)] == 1) {
                    if (on == -1) {
                        on = 1;
                        ciw = pixelscolours[ml + (row * puzzlegridsize)];
                    } else if (pixelscolours[ml + (row * puzzlegridsize)] == ciw) {
                        on++;
                    } else {
                        li[ci2] = on;
                        ci[ci2] = ciw;
                        on = 1;
                        ciw = pixelscolours[ml + (row * puzzlegridsize)];
                        ci2++;
                    }
                    ml++;
                } else {
                    if (on == -1) {
                        ml++;
                    } else {
                        li[ci2] = on;
                        ci[ci2] = ciw;
                        on = -1;
                        ciw = -1;
                        ml++;
                        ci2++;
                    }
                }
            } else {
                if (pixelsonoff[ml + (row * puzzlegridsize)] == 1) {
                    if (on == -1) {
                        on = 1;
                    } else {
                        on++;
                    }
                    ml++;
                } else {
                    if (on == -1) {
                        ml++;
                    } else {
                        li[ci2] = on;
                        on = -1;
                        ml++;
                        ci2++;
                    }
                }
            }
        }
        bool solved = true;
        if (on != -1) {
            li[ci2] = on;
            ci[ci2] = ciw;
        }
        for (int i = 0; i < 8; i++) {
            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
            {
                if (li[i] != acrosscluesnums[(row * 8) + i]) solved = false;
                if ((ci[i] != acrosscluecolours[(row * 8) + i]) && (ci[i] != -1)) solved = false;
            } else {
                if (li[i] != acrosscluesnums[(row * 8) + i]) solved = false;
            }
        }
        if (li[8] != 0) solved = false;
        return solved;
    }
    /// <summary>
    /// Compares a row with the puzzle's stored solution rather than with the clues, so a different
    /// arrangement that still fits the clues returns false. In packs 11 and 12
    /// getPixelColourOnAPuzzle gives colour+1, or 0 for empty, and a filled cell must also carry
    /// colour du-1. In other packs only filled against not filled matters, and marked cells count
    /// as empty.
    /// </summary>
    private bool HasRowBeenSolved(int row) {
        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
        {
            for (int i = 0; i < Grid.comp.puzzlegridsize; i++) {
                int j = i + ((row * Grid.comp.puzzlegridsize));
                int du = TextDataCreator.comp.getPixelColourOnAPuzzle(Grid.comp.validGrids[0], i, row);
                if (du > 0) {
                    if (pixelsonoff[j] != 1) {
                        return false;
                    }
                    if (pixelscolours[j] != (du - 1)) {
                        return false;
                    }
                } else {
                    if (pixelsonoff[j] == 1) return false;
                }
            }
            return true;
        } else {
            for (int i = 0; i < Grid.comp.puzzlegridsize; i++) {
                int j = i + ((row * Grid.comp.puzzlegridsize));
                if (TextDataCreator.comp.getPixelStatusOnAPuzzle(Grid.comp.validGrids[0], i, row)) {
                    if (pixelsonoff[j] != 1) return false;
                } else {
                    if (pixelsonoff[j] == 1) return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Column version of HasRowBeenSolved, applying the same rules cell by cell from top to bottom.
    /// </summary>
    private bool HasColBeenSolved(int col) {
        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
        {
            for (int i = 0; i < Grid.comp.puzzlegridsize; i++) {
                int j = col + ((i * Grid.comp.puzzlegridsize));
                int du = TextDataCreator.comp.getPixelColourOnAPuzzle(Grid.comp.validGrids[0], col, i);
                if (du > 0) {
                    if (pixelsonoff[j] != 1) {
                        return false;
                    }
                    if (pixelscolours[j] != (du - 1)) {
                        return false;
                    }
                } else {
                    if (pixelsonoff[j] == 1) return false;
                }
            }
            return true;
        } else {
            for (int i = 0; i < Grid.comp.puzzlegridsize; i++) {
                int j = col + ((i * Grid.comp.puzzlegridsize));
                if (TextDataCreator.comp.getPixelStatusOnAPuzzle(Grid.comp.validGrids[0], col, i)) {
                    if (pixelsonoff[j] != 1) return false;
                } else {
                    if (pixelsonoff[j] == 1) return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Only hides the answer tiles through Titles.
    /// </summary>
    public void SetGridFullView() {
        Titles.comp.SwitchOffAnswerTiles();
    }

    /// <summary>
    /// Opens validGrids[0] in puzzle view. It resets the cursor, the flashes and all 225 cells,
    /// restores saved progress, then either enters straight away or charges for a locked or status
    /// 2 puzzle. Tokens are the normal charge; the daily VIP pick and the video offer are free; a
    /// status 2 puzzle with a token cost above 50 is paid in coins. If the player cannot pay, the
    /// map stays up with a NOT_ENOUGH_TOKENS or NOT_ENOUGH_COINS popup.
    /// </summary>
    public void SetPuzzleMode() {
        AndroidQuit.mapMode = false;

        // The notification request is made once, after the first puzzle has been beaten.
        if (PlayerProgress.GetAskedAboutNotifications() == 0 && PlayerProgress.HasPlayerBeatenFirstPuzzle()) {
            LocalNotifications.instance.RegisterForNotifications();
            PlayerProgress.SetAskedAboutNotifications();
        }

        PuzzleDuck.hidden = false;
        Info.comp.RevealButton.hiddenRecursive = false;
        Grid.comp.MapFrame.hidden = true;
        controlmode1subcontrol = 0;
        cursorX = 0;
        cursorY = 0;
        cursorX2 = 0;
        cursorY2 = 0;
        oldcontrolmode1subcontrol = 0;
        oldcursorX = 0;
        oldcursorY = 0;
        oldcursorX2 = 0;
        oldcursorY2 = 0;

        for (int i = 0; i < 15; i++) {
            flashrowscount[i] = 0;
            flashcolscount[i] = 0;
        }

        solvedsequencestarted = false;

        puzzlegridsize = TextDataCreator.comp.getpuzzlesize(Grid.comp.validGrids[0]);
        // Cells are cleared before RestorePuzzleFromSaveData, so any cell the restore leaves
        // untouched starts empty.
        for (int i = 0; i < (15 * 15); i++) {
            pixelsonoff[i] = 0;
            pixelscolours[i] = -1;
        }

        // The gacha path enters without any charge; it clears the pause lock flags of puzzle 0
        // when that puzzle's status is 0.
        if (FrontEnd.comp.gachaButtonPressed == 1) {
            Titles.comp.SetupTitleOfPuzzle();
            if (PlayerProgress.GetStatusOfThisPuzzle(0) == 0) {
                PlayerProgress.ClearPauseLockedFlags(0);
            }
            PlayerProgress.RestorePuzzleFromSaveData(Grid.comp.validGrids[0]);
            MakeThePuzzle(Grid.comp.validGrids[0]);
            ActuallySetPuzzleMode();
            return;
        }

        //apply progress to the puzzle.

        PlayerProgress.RestorePuzzleFromSaveData(Grid.comp.validGrids[0]);
        Titles.comp.SetupTitleOfPuzzle();

        {
            bool regflag = false;
            // regflag marks puzzles that have to be paid for: locked ones and any puzzle with
            // status 2.
            if (Grid.comp.validGrids[0] > -1) {
                regflag = PlayerProgress.IsThisPuzzleLocked(Grid.comp.validGrids[0]);
                if (PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]) == 2) {
                    regflag = true;
                }
            }
            if (regflag == true) //make it active and reduce token count
            {
                Example.comp.updateTimeFlag = false;
                int whichpuzzle = Grid.comp.validGrids[0];

                //Make sure all locked flags are removed
                PlayerProgress.ClearPauseLockedFlags(whichpuzzle);

                int tokencost = TextDataCreator.comp.getTokenCost(whichpuzzle);

                //But wait. If this puzzle has been paid for by a completed puzzle bundle, there's no token charge.
                bool processTokenCoinCharge = true;
                // Status 2 with a token cost above 50 takes the coin path below instead of tokens.
                if (PlayerProgress.GetStatusOfThisPuzzle(whichpuzzle) == 2 &&
                    tokencost > 50) {
                    processTokenCoinCharge = false;
                }

                // The daily VIP pick is free and is used up here: the number goes back to -1 and
                // further picks are blocked.
                if (Titles.comp.freeVIPpuzzle) {
                    processTokenCoinCharge = true;
                    tokencost = 0;
                    Grid.comp.VIPDailyFreePuzzleNumber = -1;
                    Grid.comp.AllowDailyVIPPick = false; //block them from dodging the timer.
                }
                // The video-highlighted puzzle is also free. A video ad plays first when one is
                // available, with banners suppressed and both reward flags cleared.
                if ((Grid.comp.highlightaffordablepuzzle == Grid.comp.validGrids[0]) && (Grid.comp.flashvideopuzzle)) {
                    int enforcetokens = 0;
                    if (Ads.instance.IsAVideoAdAvailable()) {
                        enforcetokens = 1;
                    }
                    if (enforcetokens == 1) {
                        Example.comp.advertTime = 2.0f;
                        Example.comp.showingFlurryFullscreenCompletedFlag = false; //we're showing another advert.
                        PlayerProgress.setsuppressbanners(1);
                        Main.rewardthisad = false;
                        Main.dailyrewardedad = false;
                        Ads.instance.ShowAVideoAd();
                    }
                    processTokenCoinCharge = true;
                    tokencost = 0;
                }
                if (processTokenCoinCharge) {
                    // On success, tokens are deducted, the puzzle opens, lesson 6 is marked,
                    // titles are refreshed, the timer resumes and the view switches. The session
                    // open count then feeds FindAffordablePuzzle's video rule.
                    if (tokencost <= PlayerProgress.GetTokens()) {
                        PlayerProgress.SetTokens(PlayerProgress.GetTokens() - tokencost);
                        PlayerProgress.OpenMiniPuzzle(whichpuzzle);
                        Tutorials.lessonStatus[6] = 1;
                        Titles.comp.updateGridTitles();
                        Example.comp.updateTimeFlag = true;
                        MakeThePuzzle(Grid.comp.validGrids[0]);
                        ActuallySetPuzzleMode();
                        PlayerProgress.numpuzzlesopenthissession++;
                    } else {
                        // With too few tokens, the map frame returns, a popup starts (the special
                        // offer variant when tokens are on offer), and the map icons are redrawn
                        // with the selected icon made visible again.
                        Grid.comp.MapFrame.hidden = false;
                        Popup.comp.doingPopup = true;
                        Popup.comp.popupStatus = Popup.popupstatus.START;
                        Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_TOKENS;
                        if (Exchange.comp.AreTokensOnSpecialOffer()) {
                            Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_TOKENS_SPECIALOFFERRUNNING;
                        }

                        SetMapModeIconTextures();
                        FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
                    }
                } else {
                    // Coin path: an entry through the tutorial button opens without charge;
                    // otherwise tokencost is paid in coins.
                    if (FrontEnd.comp.tutorialButtonPressed == 1) {
                        PlayerProgress.OpenMiniPuzzle(whichpuzzle);
                        Tutorials.lessonStatus[6] = 1;
                        Titles.comp.updateGridTitles();
                        Example.comp.updateTimeFlag = true;
                        MakeThePuzzle(Grid.comp.validGrids[0]);
                        ActuallySetPuzzleMode();
                    } else if (tokencost <= PlayerProgress.GetCoins()) {
                        PlayerProgress.SetCoins(PlayerProgress.GetCoins() - tokencost);
                        PlayerProgress.OpenMiniPuzzle(whichpuzzle);
                        Tutorials.lessonStatus[6] = 1;
                        Titles.comp.updateGridTitles();
                        Example.comp.updateTimeFlag = true;
                        MakeThePuzzle(Grid.comp.validGrids[0]);
                        ActuallySetPuzzleMode();
                    } else {
                        Popup.comp.doingPopup = true;
                        Popup.comp.popupStatus = Popup.popupstatus.START;
                        Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_COINS;
                        SetMapModeIconTextures();
                        FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
                    }
                }
            } else {
                MakeThePuzzle(Grid.comp.validGrids[0]);
                ActuallySetPuzzleMode();
            }
        }
    }

    /// <summary>
    /// Prepares the HUD for a newly opened puzzle: the top HUD is aimed off, blackwhitemode is
    /// switched on with colour 0 and its tick beside the Full button, and in packs 11 and 12 the
    /// Full button gives way to one colour button per puzzle colour. It does not build cell
    /// sprites; setPuzzleModeIconTextures does that when the view settles.
    /// </summary>
    public void MakeThePuzzle(int puzzlenum) {
        Info.comp.tophudonoffaim = 0;
        Info.comp.blackwhitemode = true;
        Info.comp.whichcolourselected = 0;
        Info.comp.XButton.hidden = false;
        Info.comp.FullButton.hiddenRecursive = false;
        Info.comp.HUDtick.localPositionX = Info.comp.FullButton.localPositionX + 20;
        Info.comp.HUDtick.hiddenRecursive = false;
        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
        {
            Info.comp.FullButton.hiddenRecursive = true;
            int numcolours = TextDataCreator.comp.GetNumberOfColoursInPuzzle(Grid.comp.validGrids[0]);
            for (int i = 0; i < numcolours; i++) {
                Info.comp.ColourButtons[i].hiddenRecursive = false;
                Color c = TextDataCreator.comp.GetColourInPuzzle(Grid.comp.validGrids[0], i);
                // Each colour button shows its puzzle colour when up and the same colour at half
                // alpha when pressed.
                Info.comp.ColourButtons[i].upColour = c;
                c.a = 0.5f;
                Info.comp.ColourButtons[i].downColour = c;
            }
        }
        Info.comp.MapOfferBarBanner.hiddenRecursive = true;
        Info.comp.RevealButton.hiddenRecursive = false;
        // In mode 1 outside the tutorial, the pinned anchor button is shown.
        if ((doingTutorial == 0) && (controlmode == 1)) {
            Info.comp.AnchorButtonPinned.hiddenRecursive = false;
        }
    }

    /// <summary>
    /// Starts the switch to puzzle view by aiming viewMode at 0. It unlocks the top HUD, shows the
    /// normal pause button, points the save slot at this puzzle and advances its status: 0 becomes
    /// 1, 2 becomes 3, and other values stay.
    /// </summary>
    public void ActuallySetPuzzleMode() {
        //We've come here from the title screen. Animate spritey stuff setting menu state.
        Sfx.instance.Play("zoom");
        viewModeAim = 0;
        Example.comp.showingcompletepackIAP = false;
        Example.gameStatus = 1;
        Info.comp.topTouchButtonsContainer.lockedRecursive = false;
        Info.comp.pauseButton.lockedRecursive = false;
        Info.comp.salepauseButton.lockedRecursive = false;
        Info.comp.pauseButton.hiddenRecursive = false;
        Info.comp.salepauseButton.hiddenRecursive = true;
        Example.comp.updateTimeFlag = true;
        PlayerProgress.whichgridtosave = Grid.comp.validGrids[0];

        int i = PlayerProgress.GetStatusOfThisPuzzle(PlayerProgress.whichgridtosave);
        int j = i;

        if (i == 2) j = 3;

        if (i == 0) {
            j = 1;
        }
        // The status is written by map cell; gridX 45 and gridY 18 give cell (5, 2).
        PlayerProgress.UpdateStatusOfThisPuzzle((int)Grid.comp.gridX / 9, (int)Grid.comp.gridY / 9, j);
    }


    /// <summary>
    /// Chooses the free daily VIP puzzle for the current pack: the cheapest locked puzzle that
    /// costs more than the player's tokens. It clears the old choice first and only runs while
    /// AllowDailyVIPPick is set, clearing that at once. Nothing is offered while only starter
    /// puzzles are open, while some locked puzzle is already affordable, or when the pack is
    /// bought. With 8 tokens and locked costs of 12 and 20, the 12-token puzzle is picked.
    /// </summary>
    public void ChooseDailyVIPRewardPuzzle() {
        VIPDailyFreePuzzleNumber = -1;
        if (AllowDailyVIPPick == false)
            return; //defend against repeats
        AllowDailyVIPPick = false;
        VIPDailyFreePuzzlePack = FrontEnd.comp.whichpuzzlepack;
        if (PlayerProgress.SeeIfOnlyInitialPuzzlesOpen()) {
            return;
        }

        int mt = PlayerProgress.GetTokens();
        int end;
        // end is the pack's puzzle count: 400, 64, 225 or 100.
        if ((FrontEnd.comp.whichpuzzlepack == 0) || (FrontEnd.comp.whichpuzzlepack == 3)) {
            end = 400;
        } else if ((FrontEnd.comp.whichpuzzlepack == 1) || (FrontEnd.comp.whichpuzzlepack == 2)) {
            end = 64;
        } else {
            end = 100;
            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12))
                //New York or Paris
            {
                end = 225;
            }
        }
        //Find lowest puzzle and also the next larger one.
        int low = 10000;
        int dw = -1;
        int dwp2 = 10000;
        for (int i = 0; i < end; i++) {
            if (PlayerProgress.IsThisPuzzleLocked(i)) {
                int tc = TextDataCreator.comp.getInitialTokenCost(i);
                if (tc <= low) {
                    low = tc;
                }
                // tc < dwp2 keeps the first of several equally cheap puzzles that cost more than
                // the player's tokens.
                if (tc > mt) {
                    if (tc < dwp2) {
                        dw = i;
                        dwp2 = tc;
                    }
                }
            }
        }
        // If the cheapest locked puzzle is affordable, no free pick is offered.
        if (mt >= low) return; //Overhang protection.
        //Then choose anything that costs more than their max possible tokens - 
        if (FindHasBeenBought() == 1) {
            return;
        }
        VIPDailyFreePuzzleNumber = dw;
    }

    /// <summary>
    /// Chooses highlightaffordablepuzzle and whether to flash it as a video offer. With at least 12
    /// tokens it scans every puzzle from a random start, wrapping round, and keeps the last locked
    /// puzzle costing 12 or less that it meets. Otherwise, or if there is none, it takes the
    /// cheapest locked puzzle, with ties going to the higher index. It may then set
    /// flashvideopuzzle, which a bought pack always cancels.
    /// </summary>
    public void FindAffordablePuzzle() {
        highlightaffordablepuzzle = -1;
        flashvideopuzzle = false;
        if (PlayerProgress.SeeIfOnlyInitialPuzzlesOpen()) {
            return;
        }

        int mt = PlayerProgress.GetTokens();
        int end;
        if ((FrontEnd.comp.whichpuzzlepack == 0) ||
            (FrontEnd.comp.whichpuzzlepack == 3) //After Dark
            ) {
            end = 400;
        } else if ((FrontEnd.comp.whichpuzzlepack == 1) ||
                   (FrontEnd.comp.whichpuzzlepack == 2) //Seasonal 1 and 2
            ) {
            end = 64;
        } else {
            end = 100;
            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) {
                //New York or Paris
                end = 225;
            }
        }

        if (mt >= 12) //you need at least 12 tokens for a puzzle to be affordable
        {
            // The start index is random and the scan wraps; with end 100 and start 97 the scan
            // visits 97, 98, 99, 0, 1 and so on.
            int indexstart = TextDataCreator.GetIntRandomRange(0, end - 1);
            for (int i = 0; i < end; i++) {
                if (PlayerProgress.IsThisPuzzleLocked(indexstart)) {
                    if (TextDataCreator.comp.getInitialTokenCost(indexstart) <= 12) //Free Bundle only covers these puzzles
                    {
                        highlightaffordablepuzzle = indexstart;
                    }
                }
                indexstart++;
                if (indexstart >= end)
                    indexstart = 0;
            }
        }
        if (highlightaffordablepuzzle == -1) {
            //Find lowest puzzle.
            int low = 10000;
            int dw = -1;
            for (int i = 0; i < end; i++) {
                if (PlayerProgress.IsThisPuzzleLocked(i)) {
                    int tc = TextDataCreator.comp.getInitialTokenCost(i);
                    if (tc <= low) {
                        dw = i;
                        low = tc;
                    }
                }
            }
            highlightaffordablepuzzle = dw;
        }



        //Override if they have not bought anything and have less than 20 tokens to fund the video ad.

        if (PlayerProgress.Getallowwatchadtounlockpuzzlefeature() == 1) {
            #region Spotty Fix for P31
            // Video rule one, for players with no purchases and at most 15 tokens. When the
            // session opened or beaten count is 1, 5 or 9, the counters are rewritten and the
            // offer flashes if a free-token ad reward exists and an ad is ready. With opened at 5
            // the beaten count becomes 6; otherwise beaten goes up by one and opened copies it.
            if (PlayerProgress.GetlifetimeIAPvalue() == 0
                && PlayerProgress.GetTokens() <= 15) {
                int numpuzzlesopen = PlayerProgress.numpuzzlesopenthissession;
                int numpuzzlesbeaten = PlayerProgress.numpuzzlesbeatenthissession;
                if ((numpuzzlesopen == 1) || (numpuzzlesopen == 5) || (numpuzzlesopen == 9) ||
                    (numpuzzlesbeaten == 1) || (numpuzzlesbeaten == 5) || (numpuzzlesbeaten == 9)) {
                    if ((numpuzzlesopen == 1) || (numpuzzlesopen == 5) || (numpuzzlesopen == 9)) {
                        PlayerProgress.numpuzzlesbeatenthissession = PlayerProgress.numpuzzlesopenthissession + 1;
                    } else {
                        PlayerProgress.numpuzzlesbeatenthissession++;
                        PlayerProgress.numpuzzlesopenthissession = PlayerProgress.numpuzzlesbeatenthissession;
                    }
                    if (PlayerProgress.GetNumFreeTokensFromWatchingAd() > 0) {
                        if (Ads.instance.IsAVideoAdAvailable()) {
                            flashvideopuzzle = true;
                        }
                    }
                }
            }
            #endregion

            // Video rule two, after tokens have regenerated. If every puzzle has status 0 or 2 and
            // the cheapest locked one costs more than the player holds, the flag is used up and
            // the offer flashes if an ad is ready. Holding more than the regeneration cap clears
            // the flag.
            if (!flashvideopuzzle) {
                if (PlayerProgress.GetTokens() > PlayerProgress.getMaxRegenTokens()) {
                    PlayerProgress.regeneratedtokensmaybeallowvideo = false;
                }
                if (PlayerProgress.regeneratedtokensmaybeallowvideo == true) {
                    bool flag = true;
                    for (int i = 0; i < end; i++) {
                        if ((PlayerProgress.GetStatusOfThisPuzzle(i) != 0) &&
                            (PlayerProgress.GetStatusOfThisPuzzle(i) != 2)) {
                            flag = false;
                        }
                    }
                    if (flag) {
                        int low = 10000;
                        for (int i = 0; i < end; i++) {
                            if (PlayerProgress.IsThisPuzzleLocked(i)) {
                                int tc = TextDataCreator.comp.getInitialTokenCost(i);
                                if (tc <= low) {
                                    low = tc;
                                }
                            }
                        }
                        if (low > PlayerProgress.GetTokens()) {
                            PlayerProgress.regeneratedtokensmaybeallowvideo = false;
                            if (Ads.instance.IsAVideoAdAvailable()) {
                                flashvideopuzzle = true;
                            }
                        }
                    }
                }
            }
        }

        if (FindHasBeenBought() == 1) {
            flashvideopuzzle = false;
        }
    }

    /// <summary>
    /// Blinks the highlighted map icon at 1 Hz in map view. For half a second it shows the
    /// highlight icon 71 + 2*difficulty (+10 for the video offer), and for the next half second the
    /// locked icon 61 + 2*difficulty (+30 when the pack is bought). It does nothing while a daily
    /// VIP offer exists, or for the selected puzzle, whose icon ScrollAroundGrid animates instead.
    /// </summary>
    public void PulseAffordable() {
        if (highlightaffordablepuzzle == -1) return; //Nothing to pulse like that.
        if (VIPDailyFreePuzzleNumber != -1) return; //We're selecting a daily vip puzzle. Dont show anything high VIP.
        if (viewMode != 1) return;
        if (viewModeAim != 1) return;
        if (highlightaffordablepuzzle == (Grid.comp.validGrids[0])) return; //Dont do it for the current one.

        int bw = FindHasBeenBought();

        SuSprite s = FrontEnd.comp.puzzleMapIconSprites[highlightaffordablepuzzle];
        int counter = (int)(Time.time * 2) & 1;
        int puzzleicon;
        {
            // Difficulty 0 to 4 selects every second icon; difficulty 2 gives 75 and 65.
            int pd = TextDataCreator.comp.getDifficulty(Grid.comp.highlightaffordablepuzzle);
            if (counter == 0) {
                puzzleicon = 71;
                if (pd == 1) puzzleicon = 73;
                if (pd == 2) puzzleicon = 75;
                if (pd == 3) puzzleicon = 77;
                if (pd == 4) puzzleicon = 79;
                if (Grid.comp.flashvideopuzzle) puzzleicon += 10;
            } else {
                puzzleicon = 61;
                if (pd == 1) puzzleicon = 63;
                if (pd == 2) puzzleicon = 65;
                if (pd == 3) puzzleicon = 67;
                if (pd == 4) puzzleicon = 69;
                if (bw == 1) puzzleicon += 30;
            }
        }
        s.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[puzzleicon];
        s.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[puzzleicon];
        s.UpdateMeshUVs();
    }
    /// <summary>
    /// Blinks the daily VIP puzzle icon between 72 + 2*difficulty and the locked icon 61 +
    /// 2*difficulty, only in the pack where the pick was made and never on the selected puzzle.
    /// </summary>
    public void PulseDailyVIPOffer() {
        if (VIPDailyFreePuzzleNumber == -1)
            return; //We've not got a daily puzzle offer/
        if (viewMode != 1) return;
        if (viewModeAim != 1) return;
        if (VIPDailyFreePuzzleNumber == (Grid.comp.validGrids[0]))
            return; //Dont do it for the currently highlighted one.
        if (VIPDailyFreePuzzlePack != FrontEnd.comp.whichpuzzlepack)
            return; //Dont do it if they fire off puzzle mode.

        SuSprite s = FrontEnd.comp.puzzleMapIconSprites[VIPDailyFreePuzzleNumber];
        int counter = (int)(Time.time * 2) & 1;
        int puzzleicon;
        {
            int pd = TextDataCreator.comp.getDifficulty(VIPDailyFreePuzzleNumber);
            if (counter == 0) {
                puzzleicon = 72;
                if (pd == 1) puzzleicon = 74;
                if (pd == 2) puzzleicon = 76;
                if (pd == 3) puzzleicon = 78;
                if (pd == 4) puzzleicon = 80;
            } else {
                puzzleicon = 61;
                if (pd == 1) puzzleicon = 63;
                if (pd == 2) puzzleicon = 65;
                if (pd == 3) puzzleicon = 67;
                if (pd == 4) puzzleicon = 69;
            }
        }
        s.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[puzzleicon];
        s.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[puzzleicon];
        s.UpdateMeshUVs();
    }

    /// <summary>
    /// Places the grid camera and, in map view, lays out the map. On calls where viewMode is not 1
    /// or the view has just changed, each map branch recolours every icon by lock state and status.
    /// On other calls it positions all icons and the background picture for the current zoom and
    /// pan. In every branch the selected puzzle's icon blinks while the title box shows.
    /// </summary>
    public void ScrollAroundGrid(NuiControlRenderer fontRenderer) {
        {
            // GridBoxOffset is 66, plus 18 when the scale factor is at most 1 and minus 10 above
            // 1.44, so 84 on a 2:3 screen. The camera rect moves down by offset/1024 and gridtouch
            // by the offset itself.
            GridBoxOffset = 66.0f;
            if (Example.comp.orthosizescalefactor <= 1.00001f) {
                GridBoxOffset += 18.0f;
            }
            if (Example.comp.orthosizescalefactor > 1.44f) {
                #region EVIL
                //Galaxy note 10.1 sits awkwardly with the clues not squashed enough out of the top.
                //I move the rect up to obscure it. And then move the gridtouch up to compensate.
                #endregion

                GridBoxOffset -= 10.0f;
            }

            Rect r = Example.comp.BaseGridRect;
            r.y -= GridBoxOffset / 1024;
            (Example.comp.gridFontRenderer.renderingCamera).GetComponent<Camera>().rect = r;
            gridtouch.localPositionY = GridTouchBaseY - GridBoxOffset;
        }
        float mag = 0.675f;
        {
            Color darkgreen = Color.white;
            darkgreen.r = 0.875f * mag;
            darkgreen.g = 1.000f * mag;
            darkgreen.b = 1.000f * mag;
            Color lightgreen = Color.white;
            lightgreen.r = 0.875f * mag;
            lightgreen.g = 1.000f * mag;
            lightgreen.b = 0.875f * mag;
            Color darkyellow = Color.white;
            darkyellow.r = 1.000f * mag;
            darkyellow.g = 1.000f * mag;
            darkyellow.b = 0.875f * mag;
            Color lightyellow = Color.white;
            lightyellow.r = 1.000f * mag;
            lightyellow.g = 0.875f * mag;
            lightyellow.b = 0.875f * mag;
            Color lightred = Color.white;
            lightred.r = 1.0f * mag;
            lightred.g = 0.75f * mag;
            lightred.b = 0.75f * mag;

            // Only while the view is in or heading to the map.
            if (viewModeAim != 0) {
                if ((FrontEnd.comp.whichpuzzlepack == 0) || (FrontEnd.comp.whichpuzzlepack == 3)) {
                    Transform t = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
                    t.localScale = new Vector3(1, 1, 1);
                    t.localPosition = new Vector3(0, 0, 0);
                    Color hg = maplockedcol;
                    hg.a = viewMode;
                    Color ihgana = mapopenedcol;
                    ihgana.a = viewMode;
                    // mapzoom runs from 1 to 2.5 with mapzoomMode, and each map cell is
                    // 32.965*mapzoom wide, about 82.4 when fully zoomed. The origin shifts by
                    // 16.48 per unit of zoom, plus the pan.
                    float mapzoom = 1.0f + mapzoomMode * 1.5f;
                    float bgg = mapzoom * 32.965f;
                    float offsetx = -314 + 16.4825f * mapzoomMode;
                    offsetx += mapzoomModeXoffset;
                    float offsety = 319.035f - 16.4825f * mapzoomMode;
                    offsety += mapzoomModeYoffset;
                    SetMapModeIconTextureForReveal(lastpuzzlesolved);
                    Vector3 bagy = new Vector3(mapzoom, mapzoom, mapzoom);
                    Vector3 gix = new Vector3(offsetx, offsety, 0);
                    // Icons are drawn at 92% of a cell, leaving gaps between them.
                    bagy *= 0.92f;

                    if ((viewMode != 1) || (viewModeChangedFlag)) {
                        //Setup colours and stuff
                        Color grey = Color.white;
                        if (PlayerProgress.SeeIfOnlyInitialPuzzlesOpen()) {
                            grey = Color.grey;
                        }
                        for (int i = 0; i < 20 * 20; i++) {
                            SuSprite s = FrontEnd.comp.puzzleMapIconSprites[i];
                            int simpstatus = 0;
                            // Status+1 is remapped so that status 0 gives 1, 1 gives 2, 2 gives 4
                            // and 3 gives 2. Values 1 and 2 use mapopenedcol faded by viewMode;
                            // locked puzzles are grey only while just the starter puzzles are
                            // open, and anything else is white.
                            if (PlayerProgress.IsThisPuzzleLocked(i) == false) {
                                simpstatus = PlayerProgress.GetStatusOfThisPuzzle(i) + 1;
                                if (simpstatus == 4) {
                                    simpstatus = 2;
                                }
                                if (simpstatus == 3) {
                                    simpstatus = 4;
                                }
                            }
                            if (simpstatus == 2 || simpstatus == 1) {
                                //Winning or complete
                                s.color = ihgana;
                            } else {
                                //Locked or cancelled
                                if (PlayerProgress.IsThisPuzzleLocked(i)) {
                                    s.color = grey;
                                } else {
                                    s.color = Color.white;
                                }
                            }
                            s.UpdateMeshColors();
                        }
                    } else {
                        int i = 0;
                        //Setup coordinates of the 400 sprites
                        while (i < 20 * 20) {
                            gix.x = offsetx;
                            for (int j = 0; j < 20; j++) {
                                Component c = FrontEnd.comp.puzzleMapIconSprites[j + i];
                                c.transform.localPosition = gix;
                                c.transform.localScale = bagy;
                                gix.x += bgg;
                            }
                            gix.y -= bgg;
                            i += 20;
                        }
                        // 0.64*0.57528*6.84615 ≈ 2.5206, the same base scale
                        // DealWithToggleViewMode sets. The picture is centred 9.5 cells in from
                        // the first icon, which is the middle of a 20-cell row.
                        float durr = mapzoom * 0.64f * 0.57528f * 6.84615f;
                        // Seasonal packs 1 and 2 stretch the picture by 260/256.
                        if ((FrontEnd.comp.whichpuzzlepack == 1) || (FrontEnd.comp.whichpuzzlepack == 2)) {
                            //Summer or Winter packs
                            durr = durr * 260.0f / 256.0f;
                        }
                        gridbackground.scale = new Vector2(durr, durr);
                        gridbackground.localPositionX = offsetx + (bgg * 19.0f / 2);
                        gridbackground.localPositionY = offsety - (bgg * 19.0f / 2);
                    }

                    //Alter the icon of the chosen puzzle.
                    int whichtime = (int)(Time.time * 4);
                    // Time.time*4 masked to one bit flips every quarter second, so the selected
                    // icon blinks at 2 Hz. While it blinks it shows icon 5, or 62 + 2*difficulty
                    // for status 1 or 3.
                    whichtime &= 1;
                    int indexofsprite = Grid.comp.validGrids[0];
                    if ((Titles.comp.titleboxContainer.hidden == false) && (Grid.comp.validGrids[0] != -1)) {
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].gameObject.SetActive((whichtime == 1)
                            ? true
                            : false);

                        int puzzleicon = 5;
                        int tempi = PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]);
                        if ((tempi == 1) || (tempi == 3)) {
                            int pd = TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]);
                            puzzleicon = 62;
                            if (pd == 1) puzzleicon = 64;
                            if (pd == 2) puzzleicon = 66;
                            if (pd == 3) puzzleicon = 68;
                            if (pd == 4) puzzleicon = 70;
                        }

                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].minUV =
                            FrontEnd.comp.puzzleMapIconSpritesminUV[(puzzleicon)];
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].maxUV =
                            FrontEnd.comp.puzzleMapIconSpritesmaxUV[(puzzleicon)];
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].UpdateMeshUVs();
                    }
                } else if ((FrontEnd.comp.whichpuzzlepack == 1) || (FrontEnd.comp.whichpuzzlepack == 2)) {
                    // Packs 1 and 2 use an 8 by 8 map at fixed zoom. Each icon spans 2.5 main-map
                    // cells, so icons sit 82.4 apart, shifted 24 right and 26 down.
                    Transform t = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
                    t.localScale = new Vector3(1, 1, 1);
                    t.localPosition = new Vector3(0, 0, 0);
                    Color hg = maplockedcol;
                    hg.a = viewMode;
                    Color ihgana = mapopenedcol;
                    ihgana.a = viewMode;
                    float mapzoom = 1.0f + 0.0f * 1.5f;
                    float bgg = mapzoom * 32.965f;
                    float offsetx = -314;
                    offsetx += mapzoomModeXoffset;
                    float offsety = 319.035f;
                    offsety += mapzoomModeYoffset;
                    SetMapModeIconTextureForReveal(lastpuzzlesolved);
                    Vector3 bagy = new Vector3(mapzoom * 20.0f / 8.0f, mapzoom * 20.0f / 8.0f, mapzoom * 20.0f / 8.0f);
                    Vector3 gix = new Vector3(offsetx, offsety, 0);
                    bagy *= 0.92f;

                    if ((viewMode != 1) || (viewModeChangedFlag)) {
                        //Setup colours and stuff
                        Color grey = Color.white;
                        if (PlayerProgress.SeeIfOnlyInitialPuzzlesOpen()) {
                            grey = Color.grey;
                        }
                        for (int i = 0; i < 8 * 8; i++) {
                            SuSprite s = FrontEnd.comp.puzzleMapIconSprites[i];
                            int simpstatus = 0;
                            if (PlayerProgress.IsThisPuzzleLocked(i) == false) {
                                simpstatus = PlayerProgress.GetStatusOfThisPuzzle(i) + 1;
                                if (simpstatus == 4) {
                                    simpstatus = 2;
                                }
                                if (simpstatus == 3) {
                                    simpstatus = 4;
                                }
                            }
                            if (simpstatus == 2 || simpstatus == 1) {
                                //Winning or complete
                                s.color = ihgana;
                            } else {
                                //Locked or cancelled
                                if (PlayerProgress.IsThisPuzzleLocked(i)) {
                                    s.color = grey;
                                } else {
                                    s.color = Color.white;
                                }
                            }
                            s.UpdateMeshColors();
                        }
                    } else {
                        gix.y -= 26;
                        int i = 0;
                        //Setup coordinates of the 64 sprites
                        while (i < 8 * 8) {
                            gix.x = offsetx + 24;
                            for (int j = 0; j < 8; j++) {
                                Component c = FrontEnd.comp.puzzleMapIconSprites[j + i];
                                c.transform.localPosition = gix;
                                c.transform.localScale = bagy;
                                gix.x += bgg * 20.0f / 8;
                            }
                            gix.y -= bgg * 20.0f / 8;
                            i += 8;
                        }
                        float durr = mapzoom * 0.64f * 0.57528f * 6.84615f;
                        durr = durr * 260.0f / 256.0f;
                        gridbackground.scale = new Vector2(durr, durr);
                        gridbackground.localPositionX = offsetx + (bgg * 19.0f / 2);
                        gridbackground.localPositionY = offsety - (bgg * 19.0f / 2);
                    }

                    //Alter the icon of the chosen puzzle.
                    int whichtime = (int)(Time.time * 4);
                    whichtime &= 1;
                    int indexofsprite = Grid.comp.validGrids[0];
                    if ((Titles.comp.titleboxContainer.hidden == false) && (Grid.comp.validGrids[0] != -1)) {
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].gameObject.SetActive((whichtime == 1)
                            ? true
                            : false);

                        int puzzleicon = 5;
                        int tempi = PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]);
                        if ((tempi == 1) || (tempi == 3)) {
                            int pd = TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]);
                            puzzleicon = 62;
                            if (pd == 1) puzzleicon = 64;
                            if (pd == 2) puzzleicon = 66;
                            if (pd == 3) puzzleicon = 68;
                            if (pd == 4) puzzleicon = 70;
                        }

                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].minUV =
                            FrontEnd.comp.puzzleMapIconSpritesminUV[(puzzleicon)];
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].maxUV =
                            FrontEnd.comp.puzzleMapIconSpritesmaxUV[(puzzleicon)];
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].UpdateMeshUVs();
                    }
                } else if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) {
                    // Packs 11 and 12 use a 15 by 15 map, with icons 32.965*20/15 ≈ 43.95 apart,
                    // shifted 8 right and 4 down.
                    Transform t = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
                    t.localScale = new Vector3(1, 1, 1);
                    t.localPosition = new Vector3(0, 0, 0);
                    Color hg = maplockedcol;
                    hg.a = viewMode;
                    Color ihgana = mapopenedcol;
                    ihgana.a = viewMode;
                    float mapzoom = 1.0f + 0.0f * 1.5f;
                    float bgg = mapzoom * 32.965f;
                    float offsetx = -314;
                    offsetx += mapzoomModeXoffset;
                    float offsety = 319.035f;
                    offsety += mapzoomModeYoffset;
                    SetMapModeIconTextureForReveal(lastpuzzlesolved);
                    Vector3 bagy = new Vector3(mapzoom * 20.0f / 15.0f, mapzoom * 20.0f / 15.0f, mapzoom * 20.0f / 15.0f);
                    Vector3 gix = new Vector3(offsetx, offsety, 0);
                    bagy *= 0.92f;

                    if ((viewMode != 1) || (viewModeChangedFlag)) {
                        //Setup colours and stuff
                        Color grey = Color.white;
                        if (PlayerProgress.SeeIfOnlyInitialPuzzlesOpen()) {
                            grey = Color.grey;
                        }
                        for (int i = 0; i < 15 * 15; i++) {
                            SuSprite s = FrontEnd.comp.puzzleMapIconSprites[i];
                            int simpstatus = 0;
                            if (PlayerProgress.IsThisPuzzleLocked(i) == false) {
                                simpstatus = PlayerProgress.GetStatusOfThisPuzzle(i) + 1;
                                if (simpstatus == 4) {
                                    simpstatus = 2;
                                }
                                if (simpstatus == 3) {
                                    simpstatus = 4;
                                }
                            }
                            if (simpstatus == 2 || simpstatus == 1) {
                                //Winning or complete
                                s.color = ihgana;
                            } else {
                                //Locked or cancelled
                                if (PlayerProgress.IsThisPuzzleLocked(i)) {
                                    s.color = grey;
                                } else {
                                    s.color = Color.white;
                                }
                            }
                            s.UpdateMeshColors();
                        }
                    } else {
                        gix.y -= 4;
                        int i = 0;
                        //Setup coordinates of the 225 sprites
                        while (i < 15 * 15) {
                            gix.x = offsetx + 8;
                            for (int j = 0; j < 15; j++) {
                                Component c = FrontEnd.comp.puzzleMapIconSprites[j + i];
                                c.transform.localPosition = gix;
                                c.transform.localScale = bagy;
                                gix.x += bgg * 20.0f / 15;
                            }
                            gix.y -= bgg * 20.0f / 15;
                            i += 15;
                        }
                        float durr = mapzoom * 0.64f * 0.57528f * 6.84615f;
                        gridbackground.scale = new Vector2(durr, durr);
                        gridbackground.localPositionX = offsetx + (bgg * 19.0f / 2);
                        gridbackground.localPositionY = offsety - (bgg * 19.0f / 2);
                    }

                    //Alter the icon of the chosen puzzle.
                    int whichtime = (int)(Time.time * 4);
                    whichtime &= 1;
                    int indexofsprite = Grid.comp.validGrids[0];
                    if ((Titles.comp.titleboxContainer.hidden == false) && (Grid.comp.validGrids[0] != -1)) {
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].gameObject.SetActive((whichtime == 1)
                            ? true
                            : false);

                        int puzzleicon = 5;
                        int tempi = PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]);
                        if ((tempi == 1) || (tempi == 3)) {
                            int pd = TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]);
                            puzzleicon = 62;
                            if (pd == 1) puzzleicon = 64;
                            if (pd == 2) puzzleicon = 66;
                            if (pd == 3) puzzleicon = 68;
                            if (pd == 4) puzzleicon = 70;
                        }

                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].minUV =
                            FrontEnd.comp.puzzleMapIconSpritesminUV[(puzzleicon)];
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].maxUV =
                            FrontEnd.comp.puzzleMapIconSpritesmaxUV[(puzzleicon)];
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].UpdateMeshUVs();
                    }
                } else {
                    // All other packs use a 10 by 10 map, with icons 65.93 apart, shifted 18 right
                    // and 14 down.
                    Transform t = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
                    t.localScale = new Vector3(1, 1, 1);
                    t.localPosition = new Vector3(0, 0, 0);
                    Color hg = maplockedcol;
                    hg.a = viewMode;
                    Color ihgana = mapopenedcol;
                    ihgana.a = viewMode;
                    float mapzoom = 1.0f + 0.0f * 1.5f;
                    float bgg = mapzoom * 32.965f;
                    float offsetx = -314;
                    offsetx += mapzoomModeXoffset;
                    float offsety = 319.035f;
                    offsety += mapzoomModeYoffset;
                    SetMapModeIconTextureForReveal(lastpuzzlesolved);
                    Vector3 bagy = new Vector3(mapzoom * 20.0f / 10.0f, mapzoom * 20.0f / 10.0f, mapzoom * 20.0f / 10.0f);
                    Vector3 gix = new Vector3(offsetx, offsety, 0);
                    bagy *= 0.92f;

                    if ((viewMode != 1) || (viewModeChangedFlag)) {
                        {
                            //Setup colours and stuff
                            Color grey = Color.white;
                            if (PlayerProgress.SeeIfOnlyInitialPuzzlesOpen()) {
                                grey = Color.grey;
                            }
                            for (int i = 0; i < 10 * 10; i++) {
                                SuSprite s = FrontEnd.comp.puzzleMapIconSprites[i];
                                int simpstatus = 0;
                                if (PlayerProgress.IsThisPuzzleLocked(i) == false) {
                                    simpstatus = PlayerProgress.GetStatusOfThisPuzzle(i) + 1;
                                    if (simpstatus == 4) {
                                        simpstatus = 2;
                                    }
                                    if (simpstatus == 3) {
                                        simpstatus = 4;
                                    }
                                }
                                if (simpstatus == 2 || simpstatus == 1) {
                                    //Winning or complete
                                    s.color = ihgana;
                                } else {
                                    //Locked or cancelled
                                    if (PlayerProgress.IsThisPuzzleLocked(i)) {
                                        s.color = grey;
                                    } else {
                                        s.color = Color.white;
                                    }
                                }
                                s.UpdateMeshColors();
                            }
                        }
                    } else {
                        {
                            int i = 0;
                            gix.y -= 14;
                            //Setup coordinates of the 100 sprites
                            while (i < 10 * 10) {
                                gix.x = offsetx + 18;
                                for (int j = 0; j < 10; j++) {
                                    Component c = FrontEnd.comp.puzzleMapIconSprites[j + i];
                                    c.transform.localPosition = gix;
                                    c.transform.localScale = bagy;
                                    gix.x += bgg * 20.0f / 10;
                                }
                                gix.y -= bgg * 20.0f / 10;
                                i += 10;
                            }
                            float durr = mapzoom * 0.64f * 0.57528f * 6.84615f;
                            gridbackground.scale = new Vector2(durr, durr);
                            gridbackground.localPositionX = offsetx + (bgg * 19.0f / 2);
                            gridbackground.localPositionY = offsety - (bgg * 19.0f / 2);
                        }
                    }
                    //Alter the icon of the chosen puzzle.
                    int whichtime = (int)(Time.time * 4);
                    whichtime &= 1;
                    int indexofsprite = Grid.comp.validGrids[0];
                    if ((Titles.comp.titleboxContainer.hidden == false) && (Grid.comp.validGrids[0] != -1)) {
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].gameObject.SetActive((whichtime == 1)
                            ? true
                            : false);

                        int puzzleicon = 5;
                        int tempi = PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]);
                        if ((tempi == 1) || (tempi == 3)) {
                            int pd = TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]);
                            puzzleicon = 62;
                            if (pd == 1) puzzleicon = 64;
                            if (pd == 2) puzzleicon = 66;
                            if (pd == 3) puzzleicon = 68;
                            if (pd == 4) puzzleicon = 70;
                        }

                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].minUV =
                            FrontEnd.comp.puzzleMapIconSpritesminUV[(puzzleicon)];
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].maxUV =
                            FrontEnd.comp.puzzleMapIconSpritesmaxUV[(puzzleicon)];
                        FrontEnd.comp.puzzleMapIconSprites[indexofsprite].UpdateMeshUVs();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the pan aims that bring the selected puzzle into view at the current zoom, for packs 0
    /// and 3 only; other packs aim at no pan. With mn = 1.5*mapzoomMode the X aim reduces to
    /// -32.965*col*20/19*mn + 4*mapzoomMode, so column 10 fully zoomed aims at about -516.5. Y
    /// mirrors it: +32.965*row*20/19*mn - 8*mapzoomMode.
    /// </summary>
    private void calcidealmapzoomModeXandYoffset() {
        float mn = mapzoomMode * 1.5f;
        if ((FrontEnd.comp.whichpuzzlepack == 0) || (FrontEnd.comp.whichpuzzlepack == 3))
            //Main 0 or After Dark 3
        {
            float squareo;
            squareo = -314 + 17.35f * mn;
            float squareo2 = squareo;
            float squareo3 = Grid.comp.validGrids[0] % 20;
            squareo3 = squareo3 * 20.0f / 19.0f;
            squareo -= (32.965f * squareo3) * (mn);
            squareo -= squareo2;
            squareo += mapzoomMode * 4;
            Grid.comp.mapzoomModeXoffsetAim = squareo;

            squareo = 319.035f - 16.4825f * mn;
            squareo2 = squareo;
            squareo3 = Grid.comp.validGrids[0] / 20;
            squareo3 = squareo3 * 20.0f / 19.0f;
            squareo += (32.965f * squareo3) * (mn);
            squareo -= squareo2;
            squareo -= mapzoomMode * 8;
            Grid.comp.mapzoomModeYoffsetAim = squareo;
        } else {
            Grid.comp.mapzoomModeXoffsetAim = 0;
            Grid.comp.mapzoomModeYoffsetAim = 0;
        }
    }

    /// <summary>
    /// Recomputes validGrids[0] from gridX and gridY using the pack's map width: row*20+col for
    /// packs 0 and 3, row*8+col for 1 and 2, row*15+col for 11 and 12, and row*10+col otherwise.
    /// gridX 45 and gridY 18 in pack 0 give 45. Before that, in map view, the previous puzzle's
    /// icon is hidden if its status is 2 and shown otherwise.
    /// </summary>
    public void updateValidGrids() {
        //Hide cancelled puzzles
        if (viewMode == 1) //only if they've come from puzzle mode back to map mode.
        {
            if (validGrids[0] != -1) {
                int i = validGrids[0];
                int numbpuzzels = 400;
                if ((FrontEnd.comp.whichpuzzlepack == 1) || (FrontEnd.comp.whichpuzzlepack == 2))
                    //Seasonal 1 or 2 packs.
                {
                    numbpuzzels = 8 * 8;
                }
                if ((FrontEnd.comp.whichpuzzlepack == 4) || (FrontEnd.comp.whichpuzzlepack == 5))
                    //Pet Store or Restaurant packs.
                {
                    numbpuzzels = 10 * 10;
                }
                if ((FrontEnd.comp.whichpuzzlepack == 7) || (FrontEnd.comp.whichpuzzlepack == 8))
                    //HomeSweetHome or WildAnimals packs.
                {
                    numbpuzzels = 10 * 10;
                }
                if ((FrontEnd.comp.whichpuzzlepack == 9) || (FrontEnd.comp.whichpuzzlepack == 10))
                    //ThemePark or OnTheBeach packs.
                {
                    numbpuzzels = 10 * 10;
                }
                if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12))
                    //New York or Paris packs.
                {
                    numbpuzzels = 15 * 15;
                }
                // The bound keeps the index within the pack's icon count.
                if (i < numbpuzzels) {
                    if (PlayerProgress.GetStatusOfThisPuzzle(i) == 2) {
                        FrontEnd.comp.puzzleMapIconSprites[i].gameObject.SetActive(false);
                    } else {
                        FrontEnd.comp.puzzleMapIconSprites[i].gameObject.SetActive(true);
                    }
                }
            }
        }

        int px = (int)gridX / 9;
        int py = (int)gridY / 9;
        if ((FrontEnd.comp.whichpuzzlepack == 0) || (FrontEnd.comp.whichpuzzlepack == 3)) {
            //Main original/After Dark
            validGrids[0] = py * 20 + px;
        } else if (FrontEnd.comp.whichpuzzlepack == 1) {
            //Seasonal pack 1
            validGrids[0] = py * 8 + px;
        } else if (FrontEnd.comp.whichpuzzlepack == 2) {
            //Seasonal pack 2
            validGrids[0] = py * 8 + px;
        } else if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) {
            //NewYork pack 11, Paris pack 12
            validGrids[0] = py * 15 + px;
        } else {
            //The 10x10 style packs
            validGrids[0] = py * 10 + px;
        }
    }

    /// <summary>
    /// Advances view and zoom transitions. It counts down NextFrameTurnOnMap, fades the map picture
    /// with viewModeAim, and settles viewMode on viewModeAim along with the entry work for each
    /// direction. It then counts down the zoom-out timer and eases mapzoomMode and the pan offsets.
    /// </summary>
    public void DealWithToggleViewMode() {
        viewModeChangedFlag = false;
        // The map parts appear on the third call after the switch begins, when the countdown
        // reaches 0.
        if (NextFrameTurnOnMap > 0) {
            NextFrameTurnOnMap--;
            if (NextFrameTurnOnMap == 0) {
                Grid.comp.MapFrame.hidden = false;
                Grid.comp.PuzzleDuck.hidden = true;
                Info.comp.RevealButton.hiddenRecursive = true;
                FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(false);
                FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = false;
            }
        }
        {
            Color localgridbackgroundcolour = gridbackgroundcolour;
            // The background alpha follows the aim, so it disappears at once when heading to the
            // puzzle and is full when heading to the map.
            localgridbackgroundcolour.a = gridbackgroundcolour.a * viewModeAim;
            gridbackground.colour = localgridbackgroundcolour;
        }
        {
            // This is also raised on the call after a settle, because oldviewMode and viewMode
            // still differ then.
            if (viewMode == viewModeAim && oldviewMode != viewMode) {
                oldviewMode = viewMode;
                viewModeChangedFlag = true;
            }
            // Heading to the puzzle: viewMode is set to the aim and then nudged below it, so the
            // clamp fires within this call whenever Time.deltaTime is positive. On settling, the
            // cells and clues are rebuilt and the nav buttons are considered. Leaving the map
            // first shows the clue container and the map picture container.
            if (viewMode > viewModeAim) {
                if (viewMode == 1) {
                    SetgridContainerHiddenRecursive(false);
                    FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = false;
                }
                oldviewMode = viewMode;
                viewMode = viewModeAim;
                viewMode -= Time.deltaTime * 3;
                if (viewMode < viewModeAim) {
                    viewMode = viewModeAim;
                    viewModeChangedFlag = true;
                    setPuzzleModeIconTextures(puzzlegridsize);
                    startNavButtons(false);
                }
            } else if (viewMode < viewModeAim) {
                // Leaving the puzzle: the map is scheduled three calls ahead, icons and zoom are
                // reset, and the picture is placed at base scale 2.52061 and centred 9.5 cells
                // from the map origin, at about (-0.83, 5.87). Packs other than 0, 3, 11 and 12
                // stretch it by 260/256.
                if (viewMode == 0) {
                    NextFrameTurnOnMap = 3; //Turns on the map after 3 frames.
                    SetMapModeIconTextures();
                    mapzoomMode = mapzoomModeAim = 0;
                    mapzoomModeTimer = 0;
                    mapzoomModeXoffset = mapzoomModeYoffset = mapzoomModeXoffsetAim = mapzoomModeYoffsetAim = 0;
                    float squareo;
                    squareo = -314 + 16.4825f * mapzoomMode;
                    squareo += mapzoomModeXoffset;
                    float squareo2 = 319.035f - 16.4825f * mapzoomMode;
                    squareo2 += mapzoomModeYoffset;
                    float squareo3 = 32.965f;
                    float sat = 2.52061f;
                    if ((FrontEnd.comp.whichpuzzlepack != 0) && (FrontEnd.comp.whichpuzzlepack != 3) &&
                        (FrontEnd.comp.whichpuzzlepack != 11) && (FrontEnd.comp.whichpuzzlepack != 12)) {
                        sat = sat * 260.0f / 256.0f;
                    }
                    gridbackground.scale = new Vector2(sat, sat);
                    gridbackground.localPositionX = squareo + (squareo3 * 19.0f / 2);
                    gridbackground.localPositionY = squareo2 - (squareo3 * 19.0f / 2);
                    FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = true;
                    updateValidGrids();
                }

                // The same one-call settle, upwards. On reaching the map the clues hide,
                // GameCenterReportManager runs and the rate popup is considered. For players who
                // still have ads, have started more than four sections and got no rate popup this
                // time, an interstitial shows if one is ready, unless the suppress flag skips it
                // this once.
                oldviewMode = viewMode;
                viewMode = viewModeAim;
                viewMode += Time.deltaTime * 3;
                if (viewMode > viewModeAim) {
                    oldviewMode = viewMode;
                    viewMode = viewModeAim;
                    viewModeChangedFlag = true;
                    SetgridContainerHiddenRecursive(true);
                    navButtonsContainer.hiddenRecursive = true;
                    Example.comp.GameCenterReportManager();
                    DealWithRateThisApp();
                    if ((PlayerProgress.GetNoAdverts() == 0) && (!rateThisAppFlag) &&
                        PlayerProgress.GetNumberOfSectionsStarted() > 4) {
                        if (!suppressChartboostThisTime) {
                            if (Ads.instance.IsAnInterstitialAdAvailable()) {
                                PlayerProgress.setsuppressbanners(1);
                                Ads.instance.ShowAnInterstitialAd();
                            }
                        } else {
                            suppressChartboostThisTime = false;
                        }
                    }
                }
            }
            // The auto zoom-out timer only runs while the title box is hidden; at 0 the zoom aim
            // drops to 0.
            if ((mapzoomModeTimer > 0) &&
                (Titles.comp.titleboxContainer.hidden == true))
            {
                mapzoomModeTimer -= Time.deltaTime;
                if (mapzoomModeTimer <= 0) {
                    mapzoomModeTimer = 0;
                    mapzoomModeAim = 0;
                }
            }
            // Zoom eases at 3 per second, so a full zoom takes a third of a second. The token tip
            // is disabled when zooming out and enabled once a zoom-in completes, and the pan aims
            // are recomputed at every step.
            if (mapzoomMode > mapzoomModeAim) {
                toolTokenFlag = false;
                mapzoomMode -= Time.deltaTime * 3;
                if (mapzoomMode < mapzoomModeAim) {
                    mapzoomMode = mapzoomModeAim;
                }
                calcidealmapzoomModeXandYoffset();
            }
            if (mapzoomMode < mapzoomModeAim) {
                mapzoomMode += Time.deltaTime * 3;
                if (mapzoomMode > mapzoomModeAim) {
                    mapzoomMode = mapzoomModeAim;
                    toolTokenFlag = true;
                }
                calcidealmapzoomModeXandYoffset();
            }
            // The pan chases its aim at 1000 units per second, or at 50000 while the zoom is
            // changing, which is effectively a jump, so the pan stays locked to the zoom.
            float ccd = 1000;
            if (mapzoomMode != mapzoomModeAim) {
                ccd = 50000;
            }
            if (mapzoomModeXoffset < mapzoomModeXoffsetAim) {
                mapzoomModeXoffset += Time.deltaTime * ccd;
                if (mapzoomModeXoffset > mapzoomModeXoffsetAim) {
                    mapzoomModeXoffset = mapzoomModeXoffsetAim;
                }
            }
            if (mapzoomModeXoffset > mapzoomModeXoffsetAim) {
                mapzoomModeXoffset -= Time.deltaTime * ccd;
                if (mapzoomModeXoffset < mapzoomModeXoffsetAim) {
                    mapzoomModeXoffset = mapzoomModeXoffsetAim;
                }
            }
            if (mapzoomModeYoffset < mapzoomModeYoffsetAim) {
                mapzoomModeYoffset += Time.deltaTime * ccd;
                if (mapzoomModeYoffset > mapzoomModeYoffsetAim) {
                    mapzoomModeYoffset = mapzoomModeYoffsetAim;
                }
            }
            if (mapzoomModeYoffset > mapzoomModeYoffsetAim) {
                mapzoomModeYoffset -= Time.deltaTime * ccd;
                if (mapzoomModeYoffset < mapzoomModeYoffsetAim) {
                    mapzoomModeYoffset = mapzoomModeYoffsetAim;
                }
            }
        }
    }

    public void seeIfShouldOfferTT() {
    }


    /// <summary>
    /// Sets the current and old view mode together, so DealWithToggleViewMode sees no change to
    /// announce, and sets the aim.
    /// </summary>
    public void setViewMode(float mode, float modeaim) {
        oldviewMode = mode;
        viewMode = mode;
        viewModeAim = modeaim;
    }

    /// <summary>
    /// Shows the nav buttons once the first new puzzles are open, keeping the reset button hidden
    /// and disabled unless ResetAvailable is 1.
    /// </summary>
    public void startNavButtons(bool forceit) {
        if (PlayerProgress.AreFirstNewPuzzlesOpen())
        {
            Grid.comp.navButtonsContainer.hiddenRecursive = false;
            if (ConfigHandler.GetInt("ResetAvailable") != 1) {
                Grid.comp.resetButton.hiddenRecursive = true;
                Grid.comp.resetButton.disabled = true;
            }
        }
    }
    public void SetgridContainerHiddenRecursive(bool flag) {
        gridContainer.hiddenRecursive = flag;
    }

    /// <summary>
    /// Header strip colour: white at 75% alpha for every style.
    /// </summary>
    public Color GetheadingsColour() {
        Color c = Color.gray;
        c = Color.white;
        c.a = 0.75f;
        return c;
    }

    /// <summary>
    /// Deactivates all 400 map icon sprites and the 180 colour clue sprites (30 lines of 6).
    /// </summary>
    public void SwitchOffMapSprites() {
        SuSprite s = FrontEnd.comp.puzzleMapIconSprites[0];
        for (int j = 0; j < 20; j++) {
            for (int i = 0; i < 20; i++) {
                int pixelnum = i + (j * 20);
                FrontEnd.comp.puzzleMapIconSprites[pixelnum].gameObject.SetActive(false);
            }
        }
        for (int j = 0; j < 30; j++) {
            for (int i = 0; i < 6; i++) {
                int pixelnum = i + (j * 6);
                FrontEnd.comp.puzzleColourClueSprites[pixelnum].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Button colour used by the tutorial forward button: plain white.
    /// </summary>
    public Color GetBoxesColour() {
        Color c = Color.white;
        return c;
    }

    /// <summary>
    /// In packs 11 and 12, switches the clue boxes whose colour equals colournum to icon 7 and
    /// enlarges them, and returns the rest to icon 52 at 90% across their thin side. Boxes are
    /// right-aligned in six slots: a line with nopix runs uses slots 6-nopix to 5, so three runs
    /// fill slots 3, 4 and 5 and map to clue entries 0, 1 and 2. Column boxes are sprites
    /// line*6+slot, and row boxes the same plus 90.
    /// </summary>
    public void TweakCluesBasedOnColorSelected(int colournum) {
        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
        {
            SuSprite s = FrontEnd.comp.puzzleMapIconSprites[0];
            int psize = puzzlegridsize;
            if (psize > 15) psize = 15;
            {
                if (puzzlegridsize > 15) puzzlegridsize = 15;
            }
            for(int i =0; i < psize; i++) {
                int nopix = 0;
                for (int j = 0; j < 6; j++) {
                    // Only the first six of the eight clue slots are counted, matching the six box
                    // sprites per line.
                    if (downcluesnums[i * 8 + j] != 0) {
                        nopix++;
                    }
                }
                int counteryy = 0;
                for (int j = 6 - nopix; j < 6; j++) {
                    SuSprite k = FrontEnd.comp.puzzleColourClueSprites[i * 6 + j];
                    int v = downcluecolours[i*8+counteryy];
                    Vector2 scale = new Vector2(0.9f, 1);
                    int puzzleicon = 52;
                    if (v == colournum) {
                        scale.x = 1.1f;
                        scale.y = 1.15f;
                        puzzleicon = 7;
                    }
                    k.gameObject.transform.localScale = scale;
                    k.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[(puzzleicon)];
                    k.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[(puzzleicon)];
                    k.UpdateMesh();
                    counteryy++;
                }
            }
            for(int i =0; i < psize; i++) {
                int nopix = 0;
                for (int j = 0; j < 6; j++) {
                    if (acrosscluesnums[i * 8 + j] != 0) {
                        nopix++;
                    }
                }
                int counteryy = 0;
                for (int j = 6 - nopix; j < 6; j++) {
                    SuSprite k = FrontEnd.comp.puzzleColourClueSprites[i * 6 + j + 90];
                    int v = acrosscluecolours[i * 8 + counteryy];
                    Vector2 scale = new Vector2(1, 0.9f);
                    int puzzleicon = 52;
                    if (v == colournum) {
                        scale.x = 1.15f;
                        scale.y = 1.1f;
                        puzzleicon = 7;
                    }
                    k.gameObject.transform.localScale = scale;
                    k.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[(puzzleicon)];
                    k.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[(puzzleicon)];
                    k.UpdateMesh();

                    counteryy++;
                }
            }
        }
    }


    /// <summary>
    /// Builds the puzzle view for a psize grid. It hides all map and clue box sprites, places and
    /// textures the psize*psize cells from pixelsonoff, and lays out the column and row header
    /// strips. It also parses each line's clue text into the run and colour arrays, draws coloured
    /// clue boxes in packs 11 and 12, marks lines that are already satisfied, and prepares the
    /// solved picture and border for the completion animation.
    /// </summary>
    public void setPuzzleModeIconTextures(int psize) {
        Color whitecol = Color.white;
        Color headerscolour = GetheadingsColour();
        // psize above 15 is clamped, since every per-line array holds 15 lines.
        if (psize > 15) {
            psize = 15;
        }
        if (puzzlegridsize > 15) puzzlegridsize = 15;
        {
            Info.comp.bottomhudonoffaim = 1;
            Info.comp.tophudonoffaim = 1;
            SuSprite s = FrontEnd.comp.puzzleMapIconSprites[0];
            for (int j = 0; j < 20; j++) {
                for (int i = 0; i < 20; i++) {
                    int pixelnum = i + (j * 20);
                    s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
                    Toolbox.Try.CatchNullReferenceException("1", s, true);
                    (s as Component).gameObject.SetActive(false);
                }
            }
            for (int j = 0; j < 30; j++) {
                for (int i = 0; i < 6; i++) {
                    int pixelnum = i + (j * 6);
                    s = FrontEnd.comp.puzzleColourClueSprites[pixelnum];
                    s.gameObject.SetActive(false);
                }
            }
            Color[] ci = new Color[6];
            bool[] bto = new bool[6];
            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) {
                //New York or Paris
                for (int i = 0; i < 6; i++) {
                    ci[i] = TextDataCreator.comp.GetColourInPuzzle(Grid.comp.validGrids[0], i);
                    // The text colour over each clue colour is chosen once per build, by
                    // luminance.
                    bto[i] = shouldTextBeBlack(ci[i]);
                }
            }
            // Cells scale by 15/psize and step 494.475/psize, so the grid always spans 494.475
            // units. The origin moves by -32.965*(1-15/psize)/2 horizontally; for psize 10 that is
            // +8.24, putting the first cell at x -140.93.
            float durr = 15f / psize;
            Vector3 bagy = new Vector3(durr, durr, durr);
            Vector2 savgy = new Vector3();
            savgy.y = 154.21f;
            savgy.y += 32.965f * (1f - 15f / psize) * 0.5f;
            // k is the block size for the thicker guide lines: 5 for 10 and 15 cell grids, 4
            // otherwise.
            int k = 4;
            if (psize == 10)
                k = 5;
            if (psize == 15) {
                k = 5;
            }
            for (int j = 0; j < psize; j++) {
                savgy.x = -149.175f;
                savgy.x -= 32.965f * (1f - 15f / psize) * 0.5f;
                for (int i = 0; i < psize; i++) {
                    int pixelnum = i + (j * psize);
                    s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
                    Toolbox.Try.CatchNullReferenceException("2", s, true);
                    s.gameObject.SetActive(true);
                    s.color = whitecol;
                    s.UpdateMeshColors();
                    // Texture index: 7 is a plain cell, and 8 to 15 add block edges from the row
                    // position i2 and column position j2 within a block; filled adds 9 and marked
                    // adds 18. For psize 10, cell (4,4) is the last row and column of a block,
                    // giving 12, or 21 when filled.
                    int simpstatus = 7;
                    int i2 = j % k;
                    int j2 = i % k;
                    if (i2 == (k - 1) && (j != psize - 1))
                        simpstatus = 10;
                    if ((i2 == 0) && (j != 0))
                        simpstatus = 11;
                    if (j2 == (k - 1) && (i != psize - 1)) {
                        simpstatus = 8;
                        if (i2 == (k - 1) && (j != psize - 1))
                            simpstatus = 12;
                        if ((i2 == 0) && (j != 0))
                            simpstatus = 14;
                    }
                    if ((j2 == 0) && (i != 0)) {
                        simpstatus = 9;
                        if (i2 == (k - 1) && (j != psize - 1))
                            simpstatus = 13;
                        if ((i2 == 0) && (j != 0))
                            simpstatus = 15;
                    }
                    if (pixelsonoff[pixelnum] == 1) {
                        simpstatus += 9;
                        // Packs 11 and 12 show filled cells as the plain tile tinted with the
                        // cell's colour, so the +9 is undone.
                        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
                        {
                            simpstatus -= 9;
                            s.color = ci[pixelscolours[pixelnum]];
                            s.UpdateMeshColors();
                        }
                    }
                    if (pixelsonoff[pixelnum] == 2)
                        simpstatus += 18;
                    s.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[(simpstatus)];
                    s.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[(simpstatus)];
                    s.UpdateMeshUVs();
                    s.transform.localPosition = new Vector3(savgy.x, savgy.y, 0);
                    s.transform.localScale = bagy;
                    savgy.x += 494.475f / psize;
                }
                savgy.y -= 494.475f / psize;
            }
            // Column header strips are 85% of a cell wide and 4.6 high, at y 253.105, one per
            // column at index 225+i.
            float twx;
            float twy;
            twx = -149.175f;
            twy = 187.175f;
            twy += 65.93f;
            twx -= 32.965f * (1f - 15f / psize) * 0.5f;
            bagy.x *= 0.85f;
            bagy.y = 4.6f;
            for (int i = 0; i < psize; i++) {
                int pixelnum = 15 * 15 + i;
                s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
                Toolbox.Try.CatchNullReferenceException("3", s, true);
                s.gameObject.SetActive(true);
                s.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[52];
                s.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[52];
                s.UpdateMeshUVs();
                s.color = headerscolour;
                s.UpdateMeshColors();
                s.transform.localPosition = new Vector3(twx, twy, 1);
                s.transform.localScale = bagy;
                twx += 494.475f / psize;
            }
            // Row header strips are the same with the axes swapped, starting 98.9 left of the
            // first cell at index 225+psize+i.
            twx = -149.175f;
            twy = 154.20999f;
            twx -= 98.895004f;
            twy += 32.965f * (1f - 15f / psize) * 0.5f;
            bagy.y = bagy.x;
            bagy.x = 4.6f;
            for (int i = 0; i < psize; i++) {
                int pixelnum = 15 * 15 + psize + i;
                s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
                Toolbox.Try.CatchNullReferenceException("4", s, true);
                s.gameObject.SetActive(true);
                s.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[52];
                s.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[52];
                s.UpdateMeshUVs();
                s.color = headerscolour;
                s.UpdateMeshColors();
                s.transform.localPosition = new Vector3(twx, twy, 1);
                s.transform.localScale = bagy;
                twy -= 494.475f / psize;
            }
            for (int i = 0; i < 15; i++) {
                Toolbox.Try.CatchNullReferenceException("5", acrosscluetext[i], true);
                if (i >= psize) {
                    acrosscluetext[i].hidden = true;
                } else {
                    acrosscluetext[i].hidden = false;
                }
                acrosscluetext[i].localPositionX = -180;

                // Row labels stay level with their rows: the spacing is 494.475/psize, with an
                // extra drop of 16*(15/psize - 1), which is 8 for psize 10.
                acrosscluetext[i].localPositionY = 170.0f - (494.475f / psize * i) - 16.0f * ((15f / psize) - 1.0f);

                acrosscluetext[i].text = TextDataCreator.comp.getAcrossClueText(Grid.comp.validGrids[0], i);

                acrosscluetext[i].colour = entercoltext;
                acrosssolved[i] = 0;
                //Circuit breaker for parsing clues with colours depending on pack.
                int cluenum;
                {
                    for (int j = 0; j < 8; j++) {
                        acrosscluesnums[i * 8 + j] = 0;
                        acrosscluecolours[i * 8 + j] = 0;
                    }
                    // Colour clue text comes in pairs: a letter whose distance from 'A' is the run
                    // length, then a digit whose distance from '1' is the colour index. "C1B2"
                    // gives runs 2 and 1 in colours 0 and 1, and the label "2  1".
                    if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
                    {
                        int charpos = 0;
                        cluenum = 0;
                        string cluestring = "";
                        while (charpos < acrosscluetext[i].text.Length) {
                            int cluevalue = acrosscluetext[i].text[charpos] - 65;
                            acrosscluesnums[i * 8 + cluenum] = cluevalue;
                            cluestring += cluevalue.ToString() + "  ";
                            charpos++;
                            if (charpos < acrosscluetext[i].text.Length) {
                                cluevalue = acrosscluetext[i].text[charpos] - 49;
                                acrosscluecolours[i * 8 + cluenum] = cluevalue;
                            }
                            charpos++;
                            cluenum++;
                        }
                        if (cluestring != "") {
                            cluestring = cluestring.Substring(0, cluestring.Length - 2);
                        }
                        acrosscluetext[i].text = cluestring;
                    } else {
                        // Plain clue text holds one- or two-digit numbers, each followed by two
                        // separator characters, so "12  3" reads 12 and then 3. A character after
                        // the first digit is taken as a second digit unless it is a space.
                        int ri = 0;
                        cluenum = 0;
                        while (ri < acrosscluetext[i].text.Length) {
                            int runlength = acrosscluetext[i].text[ri] - 48;
                            ri++;
                            if (ri < acrosscluetext[i].text.Length) {
                                char nextchar = acrosscluetext[i].text[ri];
                                if (nextchar != 0x20) {
                                    runlength *= 10;
                                    runlength = runlength + (nextchar - 48);
                                    ri++;
                                }
                            }
                            ri++;
                            ri++;
                            acrosscluesnums[i * 8 + cluenum] = runlength;
                            cluenum++;
                        }
                    }
                }
            }
            for (int i = 0; i < 15; i++) {
                Toolbox.Try.CatchNullReferenceException("6", downcluetext[i], true);
                if (i >= psize) {
                    downcluetext[i].hidden = true;
                } else {
                    downcluetext[i].hidden = false;
                }
                downcluetext[i].localPositionX = -150 + (494.475f / psize * i) +
                                                 20.0f * ((15f / psize) - 1.0f);
                downcluetext[i].localPositionY = 210;

                downcluetext[i].text = TextDataCreator.comp.getDownClueText(Grid.comp.validGrids[0], i);

                downcluetext[i].colour = entercoltext;
                downsolved[i] = 0;
                // Column labels rise by 24.25 per three characters of raw clue text, so a
                // 7-character clue sits at 210 + 2*24.25 = 258.5.
                int rgb = downcluetext[i].text.Length / 3;
                downcluetext[i].localPositionY = 210 + (rgb * 24.25f);

                //Circuit breaker for parsing clues with colours depending on pack.
                int cluenum;
                {
                    for (int j = 0; j < 8; j++) {
                        downcluesnums[i * 8 + j] = 0;
                        downcluecolours[i * 8 + j] = 0;
                    }

                    if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
                    {
                        int charpos = 0;
                        cluenum = 0;
                        string cluestring = "";
                        while (charpos < downcluetext[i].text.Length) {
                            int cluevalue = downcluetext[i].text[charpos] - 65;
                            downcluesnums[i * 8 + cluenum] = cluevalue;
                            cluestring += cluevalue.ToString() + "  ";
                            charpos++;
                            if (charpos < downcluetext[i].text.Length) {
                                cluevalue = downcluetext[i].text[charpos] - 49;
                                downcluecolours[i * 8 + cluenum] = cluevalue;
                            }
                            charpos++;
                            cluenum++;
                        }
                        if (cluestring != "") {
                            cluestring = cluestring.Substring(0, cluestring.Length - 2);
                        }
                        downcluetext[i].text = cluestring;
                    } else {
                        int ri = 0;
                        cluenum = 0;
                        while (ri < downcluetext[i].text.Length) {
                            int runlength = downcluetext[i].text[ri] - 48;
                            ri++;
                            if (ri < downcluetext[i].text.Length) {
                                char nextchar = downcluetext[i].text[ri];
                                if (nextchar != 0x20) {
                                    runlength *= 10;
                                    runlength = runlength + (nextchar - 48);
                                    ri++;
                                }
                            }
                            ri++;
                            ri++;
                            downcluesnums[i * 8 + cluenum] = runlength;
                            cluenum++;
                        }
                    }
                }
            }

            // All colour number labels are hidden first; the colour branch below shows only the
            // ones in use.
            for (int i = 0; i < 15 * 6; i++) {
                acrosscluecolourtext[i].hiddenRecursive = true;
                downcluecolourtext[i].hiddenRecursive = true;
            }

            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
            {
                // Column boxes are bottom-aligned: each line starts 24.72 lower per unused slot
                // below y 315.035, and the plain column label is blanked. For psize 15 the first
                // column's boxes sit at x -149.175, the same x as the first cell.
                savgy.x = -149.175f + (300f / psize) - 20.0f;
                for (int i = 0; i < psize; i++) {
                    savgy.y = 315.035f;
                    int nopix = 0;
                    for (int j = 0; j < 6; j++) {
                        if (downcluesnums[i * 8 + j] != 0) {
                            nopix++;
                        }
                    }
                    savgy.y -= 24.723751f * (6 - nopix);
                    int counteryy = 0;
                    for (int j = 6 - nopix; j < 6; j++) {
                        downcluetext[i].text = "";
                        s = FrontEnd.comp.puzzleColourClueSprites[i * 6 + j];
                        s.transform.localPosition = new Vector3(savgy.x, savgy.y, 0);
                        int v = downcluecolours[i * 8 + counteryy];
                        // The box takes its clue colour, and the number on it is black or white
                        // according to shouldTextBeBlack.
                        s.color = ci[v];
                        s.UpdateMeshColors();
                        s.gameObject.SetActive(true);
                        savgy.y -= 24.723751f;
                        downcluecolourtext[i * 6 + j].hiddenRecursive = false;
                        downcluecolourtext[i * 6 + j].localPositionX = savgy.x;
                        downcluecolourtext[i * 6 + j].localPositionY = savgy.y + 16 + 23;
                        downcluecolourtext[i * 6 + j].text =
                            (downcluesnums[i * 8 + counteryy]).ToString();
                        if (bto[v]) {
                            downcluecolourtext[i * 6 + j].colour = Color.black;
                        } else {
                            downcluecolourtext[i * 6 + j].colour = Color.white;
                        }
                        downcluecolourtext[i * 6 + j].scale = new Vector2(0.35f, 0.3f);

                        counteryy++;
                    }
                    savgy.x += 494.475f / psize;
                }
                // Row boxes run left to right and end beside the grid, starting 24.72 further
                // right per unused slot from x -310. For psize 15 the first row sits at y 154.21,
                // level with the first cell row. Two-digit numbers are squeezed to a width of
                // 0.275.
                savgy.y = 319.035f;
                savgy.y -= 164.825f;
                savgy.y -= (270f / psize - 18f);
                for (int i = 0; i < psize; i++) {
                    acrosscluetext[i].text = "";
                    savgy.x = -310;
                    int nopix = 0;
                    for (int j = 0; j < 6; j++) {
                        if (acrosscluesnums[i * 8 + j] != 0) {
                            nopix++;
                        }
                    }
                    savgy.x += 24.723751f * (6 - nopix);
                    int counteryy = 0;
                    for (int j = 6 - nopix; j < 6; j++) {
                        s = FrontEnd.comp.puzzleColourClueSprites[i * 6 + j + 90];
                        s.transform.localPosition = new Vector3(savgy.x, savgy.y, 0);
                        int v = acrosscluecolours[i * 8 + counteryy];
                        s.color = ci[v];
                        s.UpdateMeshColors();
                        s.gameObject.SetActive(true);
                        savgy.x += 24.723751f;

                        acrosscluecolourtext[i * 6 + j].hiddenRecursive = false;
                        acrosscluecolourtext[i * 6 + j].localPositionX = savgy.x - 25;
                        acrosscluecolourtext[i * 6 + j].localPositionY = savgy.y + 16;
                        acrosscluecolourtext[i * 6 + j].text =
                            (acrosscluesnums[i * 8 + counteryy]).ToString();
                        if (acrosscluesnums[i * 8 + counteryy] < 10) {
                            acrosscluecolourtext[i * 6 + j].scale = new Vector2(0.35f, 0.35f);
                        } else {
                            acrosscluecolourtext[i * 6 + j].scale = new Vector2(0.275f, 0.35f);
                        }
                        if (bto[v]) {
                            acrosscluecolourtext[i * 6 + j].colour = Color.black;
                        } else {
                            acrosscluecolourtext[i * 6 + j].colour = Color.white;
                        }

                        counteryy++;
                    }
                    savgy.y -= 494.475f / psize;
                }
            }

            // Colour 0 starts highlighted, matching the colour MakeThePuzzle selects.
            TweakCluesBasedOnColorSelected(0);

            Color darkgreen = Color.grey;
            darkgreen.r = darkgreen.g = darkgreen.b = 0.3f;
            Color basecol = Color.grey;
            basecol.r = basecol.g = basecol.b = basecol.a = 0.75f;
            int[] li = new int[8];
            // Lines that already satisfy their clues, for example from restored progress, are
            // greyed: the label goes dark grey 0.3, the header strip goes 75% grey and the solved
            // flag is set to 1.
            for (int i = 0; i < puzzlegridsize; i++) {
                bool tg = IsRowLegallySolved(i);
                Toolbox.Try.CatchNullReferenceException("7", acrosscluetext[i], true);
                if (tg) {
                    acrosscluetext[i].colour = darkgreen;
                    acrosssolved[i] = 1;
                    SuSprite s2 = FrontEnd.comp.puzzleMapIconSprites[15 * 15 + puzzlegridsize + i];
                    Toolbox.Try.CatchNullReferenceException("8", s2, true);
                    s2.color = basecol;
                    s2.UpdateMeshColors();
                } else {
                    acrosscluetext[i].colour = entercoltext;
                    acrosssolved[i] = 0;
                }
            }
            for (int i = 0; i < puzzlegridsize; i++) {
                bool tg = IsColLegallySolved(i);
                Toolbox.Try.CatchNullReferenceException("9", downcluetext[i], true);
                if (tg) {
                    downcluetext[i].colour = darkgreen;
                    downsolved[i] = 1;
                    SuSprite s2 = FrontEnd.comp.puzzleMapIconSprites[15 * 15 + i];
                    Toolbox.Try.CatchNullReferenceException("10", s2, true);
                    s2.color = basecol;
                    s2.UpdateMeshColors();
                } else {
                    downcluetext[i].colour = entercoltext;
                    downsolved[i] = 0;
                }
            }
            float fx;
            float fy;
            fx = 82.4125f;
            fy = -82.4125f;
            fy -= GridBoxOffset / 2.0f;
            Toolbox.Try.CatchNullReferenceException("11", FrontEnd.comp.solvedpuzzlepic, true);
            (FrontEnd.comp.solvedpuzzlepic as Component).transform.localPosition = new Vector3(fx, fy, 0);
            Toolbox.Try.CatchNullReferenceException("12", FrontEnd.comp.solvedpuzzlepicborder, true);
            (FrontEnd.comp.solvedpuzzlepicborder as Component).transform.localPosition = new Vector3(fx, fy, 0);
            // The solved picture name is a letter and number from the map index: row = index/20,
            // column = index%20, letter 'A'+column, number row+1, so index 43 gives D3.png. Other
            // packs use their own width and prefix, pack 3 mirrors the column as 19-column, and
            // packs 11 and 12 take the name from TextDataCreator.
            float cic = 19 * 26.025f;
            FrontEnd.comp.solvedpuzzlepic.size = new Vector2(cic, cic);
            TextureAtlas ta = Example.comp.lisamosaicBlendRenderer.textureAtlas;
            int adx;
            int ady;
            char cte;
            string s9;
            adx = Grid.comp.validGrids[0] / 20;
            ady = Grid.comp.validGrids[0] - (adx * 20);
            cte = (char)(ady + 'A');
            adx++;
            s9 = cte + adx.ToString() + ".png";
            if (FrontEnd.comp.whichpuzzlepack == 1) {
                adx = Grid.comp.validGrids[0] / 8;
                ady = Grid.comp.validGrids[0] - (adx * 8);
                cte = (char)(ady + 'A');
                adx++;
                s9 = "Summer" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 2) {
                adx = Grid.comp.validGrids[0] / 8;
                ady = Grid.comp.validGrids[0] - (adx * 8);
                cte = (char)(ady + 'A');
                adx++;
                s9 = "Winter" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 3) {
                adx = Grid.comp.validGrids[0] / 20;
                ady = Grid.comp.validGrids[0] - (adx * 20);
                ady = 19 - ady;
                cte = (char)(ady + 'A');
                adx++;
                s9 = "d" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 4) {
                adx = Grid.comp.validGrids[0] / 10;
                ady = Grid.comp.validGrids[0] - (adx * 10);
                cte = (char)(ady + 'A');
                adx++;
                s9 = "PetStore" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 5) {
                adx = Grid.comp.validGrids[0] / 10;
                ady = Grid.comp.validGrids[0] - (adx * 10);
                cte = (char)(ady + 'A');
                adx++;
                s9 = "Restaurant" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 7) {
                adx = Grid.comp.validGrids[0] / 10;
                ady = Grid.comp.validGrids[0] - (adx * 10);
                cte = (char)(ady + 'A');
                adx++;
                s9 = "HomeSweetHome" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 8) {
                adx = Grid.comp.validGrids[0] / 10;
                ady = Grid.comp.validGrids[0] - (adx * 10);
                cte = (char)(ady + 'A');
                adx++;
                s9 = "WildAnimals" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 9) {
                adx = Grid.comp.validGrids[0] / 10;
                ady = Grid.comp.validGrids[0] - (adx * 10);
                cte = (char)(ady + 'A');
                adx++;
                s9 = "ThemePark" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 10) {
                adx = Grid.comp.validGrids[0] / 10;
                ady = Grid.comp.validGrids[0] - (adx * 10);
                cte = (char)(ady + 'A');
                adx++;
                s9 = "OnTheBeach" + cte + adx + ".png";
            }
            if (FrontEnd.comp.whichpuzzlepack == 11) {
                adx = Grid.comp.validGrids[0] / 15;
                ady = Grid.comp.validGrids[0] - (adx * 15);
                cte = (char)(ady + 'A');
                adx++;
                s9 = TextDataCreator.comp.getnmappng(Grid.comp.validGrids[0]);
            }
            if (FrontEnd.comp.whichpuzzlepack == 12) {
                adx = Grid.comp.validGrids[0] / 15;
                ady = Grid.comp.validGrids[0] - (adx * 15);
                cte = (char)(ady + 'A');
                adx++;
                s9 = TextDataCreator.comp.getnmappng(Grid.comp.validGrids[0]);
            }
            // A separate share picture name is built inside a pack folder, and the picture is then
            // requested from a fixed web address; pack 6 leaves the previous name in place.
            switch (FrontEnd.comp.whichpuzzlepack) {
                case 1:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "Summer/Summer" + cte + adx + "_1024x512.png";
                    break;
                case 2:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "Winter/Winter" + cte + adx + "_1024x512.png";
                    break;
                case 3:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "AfterDark/AfterDark" + cte + adx + "_1024x512.png";
                    break;
                case 4:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "PetStore/PetStore" + cte + adx + "_1024x512.png";
                    break;
                case 5:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "Restaurant/Restaurant" + cte + adx + "_1024x512.png";
                    break;
                case 7:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "HomeSweetHome/HomeSweetHome" + cte + adx +
                                                                "_1024x512.png";
                    break;
                case 8:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "WildAnimals/WildAnimals" + cte + adx + "_1024x512.png";
                    break;
                case 9:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "ThemePark/ThemePark" + cte + adx + "_1024x512.png";
                    break;
                case 10:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "OnTheBeach/OnTheBeach" + cte + adx + "_1024x512.png";
                    break;
                case 11:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "NewYork/NewYork" + cte + adx + "_1024x512.png";
                    break;
                case 12:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "Paris/Paris" + cte + adx + "_1024x512.png";
                    break;
                case 6:
                    break;
                default:
                    FacebookWBCW.comp.solvedPuzzlePictureName = "WB/WB" + cte + adx + "_1024x512.png";
                    break;
            }
            StartCoroutine(Twitter.comp.getPuzzleImageBytes("https://puzzle-images.example/images/" +
                                                            FacebookWBCW.comp.solvedPuzzlePictureName));

            // A texture that is missing falls back to A1.png.
            TextureAtlas.SubTexture st = ta.GetSubTexture(s9);
            if (st == null) {
                st = ta.GetSubTexture("A1.png");
            }
            Toolbox.Try.CatchNullReferenceException("13", st, true);
            Vector2 uvmin = st.uvMin;
            Vector2 uvmax = st.uvMax;

            // Pack 3 swaps the U coordinates to mirror the picture, matching its mirrored column
            // letter.
            if (FrontEnd.comp.whichpuzzlepack == 3) {
                uvmax.x = st.uvMin.x;
                uvmin.x = st.uvMax.x;
            }

            FrontEnd.comp.solvedpuzzlepic.minUV = uvmin;
            FrontEnd.comp.solvedpuzzlepic.maxUV = uvmax;
            FrontEnd.comp.solvedpuzzlepic.UpdateMeshUVs();
            // The picture and border stay inactive until the completion animation enables them,
            // and puzzlecompletecontrol is reset so that animation is not running.
            FrontEnd.comp.solvedpuzzlepic.gameObject.SetActive(false);
            s9 = "solvedpictureborder.png";
            st = ta.GetSubTexture(s9);
            Toolbox.Try.CatchNullReferenceException("14", st, true);
            uvmin = st.uvMin;
            uvmax = st.uvMax;


            FrontEnd.comp.solvedpuzzlepicborder.size = new Vector2(cic * 1.1f, cic * 1.1f);
            FrontEnd.comp.solvedpuzzlepicborder.minUV = uvmin;
            FrontEnd.comp.solvedpuzzlepicborder.maxUV = uvmax;
            FrontEnd.comp.solvedpuzzlepicborder.UpdateMeshUVs();
            FrontEnd.comp.solvedpuzzlepicborder.gameObject.SetActive(false);
            puzzlecompletecontrol = 0;
        }
    }

    /// <summary>
    /// Hides everything that frames a psize grid: both header strips, all 180 colour clue boxes,
    /// the colour number labels in packs 11 and 12, and all 15 labels per axis. The cells
    /// themselves are left alone.
    /// </summary>
    public void SwitchOffClues(int psize) {
        SuSprite s = FrontEnd.comp.puzzleMapIconSprites[0];
        for (int i = 0; i < psize; i++) {
            int pixelnum = 15 * 15 + i;
            s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
            (s as Component).gameObject.SetActive(false);
        }
        for (int i=0; i < 30*6; i++) {
            FrontEnd.comp.puzzleColourClueSprites[i].gameObject.SetActive(false);
        }
        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
        {
            for (int i = 0; i < 15*6; i++) {
                acrosscluecolourtext[i].hiddenRecursive = true;
                downcluecolourtext[i].hiddenRecursive = true;
            }
        }
        for (int i = 0; i < psize; i++) {
            int pixelnum = 15 * 15 + psize + i;
            s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
            (s as Component).gameObject.SetActive(false);
        }
        for (int i = 0; i < 15; i++) {
            acrosscluetext[i].hidden = true;
        }
        for (int i = 0; i < 15; i++) {
            downcluetext[i].hidden = true;
        }
    }

    /// <summary>
    /// Runs each header flash for up to one second. The time left times 16 is folded into a 0..7..0
    /// triangle and divided by 8, giving the weight of the flash colour over the strip's resting
    /// colour: 75% grey for satisfied lines, otherwise the header white. With 0.5 s left the value
    /// is 8, folded to 7, for a weight of 0.875.
    /// </summary>
    public void flashanyactiveheadings() {
        Color headerscolour = GetheadingsColour();
        Color basecol = Color.grey;
        basecol.r = basecol.g = basecol.b = basecol.a = 0.75f;

        for (int i = 0; i < puzzlegridsize; i++) {
            if (flashrowscount[i] > 0) {
                flashrowscount[i] -= Time.deltaTime;
                if (flashrowscount[i] < 0) {
                    flashrowscount[i] = 0;
                }
                Color eflashcol = flashrowscolour[i];
                float counter2 = flashrowscount[i] * 16.0f;
                int counter = (int)counter2;
                counter &= 15;
                if (counter > 7) {
                    counter = 15 - counter;
                }
                counter2 = counter;
                counter2 /= 8;
                Color flashcol;
                if (IsRowLegallySolved(i)) {
                    flashcol.r = eflashcol.r * counter2 + basecol.r * (1.0f - counter2);
                    flashcol.g = eflashcol.g * counter2 + basecol.g * (1.0f - counter2);
                    flashcol.b = eflashcol.b * counter2 + basecol.b * (1.0f - counter2);
                    flashcol.a = eflashcol.a * counter2 + basecol.a * (1.0f - counter2);
                } else {
                    flashcol.r = eflashcol.r * counter2 + headerscolour.r * (1.0f - counter2);
                    flashcol.g = eflashcol.g * counter2 + headerscolour.g * (1.0f - counter2);
                    flashcol.b = eflashcol.b * counter2 + headerscolour.b * (1.0f - counter2);
                    flashcol.a = eflashcol.a * counter2 + headerscolour.a * (1.0f - counter2);
                }

                SuSprite s = FrontEnd.comp.puzzleMapIconSprites[15 * 15 + puzzlegridsize + i];
                s.color = flashcol;
                s.UpdateMeshColors();
            }
            if (flashcolscount[i] > 0) {
                flashcolscount[i] -= Time.deltaTime;
                if (flashcolscount[i] < 0) {
                    flashcolscount[i] = 0;
                }
                Color eflashcol = flashcolscolour[i];
                float counter2 = flashcolscount[i] * 16.0f;
                int counter = (int)counter2;
                counter &= 15;
                if (counter > 7) {
                    counter = 15 - counter;
                }
                counter2 = counter;
                counter2 /= 8;
                Color flashcol;
                if (IsColLegallySolved(i)) {
                    flashcol.r = eflashcol.r * counter2 + basecol.r * (1.0f - counter2);
                    flashcol.g = eflashcol.g * counter2 + basecol.g * (1.0f - counter2);
                    flashcol.b = eflashcol.b * counter2 + basecol.b * (1.0f - counter2);
                    flashcol.a = eflashcol.a * counter2 + basecol.a * (1.0f - counter2);
                } else {
                    flashcol.r = eflashcol.r * counter2 + headerscolour.r * (1.0f - counter2);
                    flashcol.g = eflashcol.g * counter2 + headerscolour.g * (1.0f - counter2);
                    flashcol.b = eflashcol.b * counter2 + headerscolour.b * (1.0f - counter2);
                    flashcol.a = eflashcol.a * counter2 + headerscolour.a * (1.0f - counter2);
                }

                SuSprite s = FrontEnd.comp.puzzleMapIconSprites[15 * 15 + i];
                s.color = flashcol;
                s.UpdateMeshColors();
            }
        }
    }

    /// <summary>
    /// Moves the cells, header strips, clue labels and solved picture into the same layout as
    /// setPuzzleModeIconTextures, shifted by (xoff, yoff); the completion animation uses it to
    /// slide the grid. Textures and colours are not touched.
    /// </summary>
    public void setPuzzleSpriteCoords(int psize, float xoff, float yoff, float orthosizescalefactor)
        //orthosizescalefactor for the extra offset
    {
        SuSprite s = FrontEnd.comp.puzzleMapIconSprites[0];
        int pixelnum;
        Vector2 savgy = new Vector3();
        savgy.y = 154.21f;
        savgy.y += 32.965f * (1f - 15f / psize) * 0.5f;
        savgy.y += yoff;
        for (int j = 0; j < psize; j++) {
            savgy.x = -149.175f;
            savgy.x -= 32.965f * (1f - 15f / psize) * 0.5f;
            savgy.x += xoff;
            for (int i = 0; i < psize; i++) {
                pixelnum = i + (j * psize);
                FrontEnd.comp.puzzleMapIconSprites[pixelnum].transform.localPosition =
                    new Vector3(savgy.x, savgy.y, 0);
                savgy.x += 494.475f / psize;
            }
            savgy.y -= 494.475f / psize;
        }
        float twx;
        float twy;
        twx = -149.175f;
        twy = 187.175f;
        twy += 65.93f;
        twx -= 32.965f * (1f - 15f / psize) * 0.5f;
        twy += yoff;
        twx += xoff;
        for (int i = 0; i < psize; i++) {
            pixelnum = 15 * 15 + i;
            FrontEnd.comp.puzzleMapIconSprites[pixelnum].transform.localPosition =
                new Vector3(twx, twy, 0);
            twx += 494.475f / psize;
        }
        twx = -149.175f;
        twy = 154.20999f;
        twx -= 98.895004f;
        twy += 32.965f * (1f - 15f / psize) * 0.5f;
        twy += yoff;
        twx += xoff;
        for (int i =0; i < psize; i++) {
            pixelnum = 15 * 15 + psize + i;
            FrontEnd.comp.puzzleMapIconSprites[pixelnum].transform.localPosition =
                new Vector3(twx, twy, 0);
            twy -= 494.475f / psize;
        }
        for (int i = 0; i < 15; i++) {
            acrosscluetext[i].localPositionX = -180 + xoff;

            acrosscluetext[i].localPositionY = 170.0f - (494.475f / psize * i) - 16.0f * ((15f / psize) - 1.0f) +
                                               yoff;
        }
        for (int i = 0; i < 15; i++) {
            downcluetext[i].localPositionX = -150 + (494.475f / psize * i) +
                                             20.0f * ((15f / psize) - 1.0f) + xoff;
            downcluetext[i].localPositionY = 210 + yoff;
        }

        float fx;
        float fy;
        fx = 82.4125f;
        fy = -82.4125f;
        fy -= GridBoxOffset / 2.0f;
        fx += xoff;
        fy += yoff;
        {
            // Taller screens lift the solved picture by (factor - 0.888)*80, with factors above 1
            // compressed to 1 + (f-1)/5. f = 1.5 gives 1.1 and a lift of about 17.
            float orthosizescalefactor2 = orthosizescalefactor;
            if (orthosizescalefactor > 1)
                orthosizescalefactor2 = (orthosizescalefactor - 1.0f) / 5.0f + 1.0f;
            orthosizescalefactor2 -= 0.888f;
            fy += orthosizescalefactor2 * 80;
        }
        (FrontEnd.comp.solvedpuzzlepic as Component).transform.localPosition = new Vector3(fx, fy, 0);
        (FrontEnd.comp.solvedpuzzlepicborder as Component).transform.localPosition = new Vector3(fx, fy, 0);
    }

    /// <summary>
    /// The single path for changing a cell. Unless tutorial is set, it stores the new state: onoff
    /// 1 fills with whichcolour when blackwhitemode is on and marks (state 2) when it is off, 2
    /// marks and 0 clears. It then picks the texture by the same block-edge rules as
    /// setPuzzleModeIconTextures and re-checks the cell's row and column, with a sound and flash on
    /// any change. Titles.SolvePuzzle is called when every line is satisfied.
    /// </summary>
    public void SetPuzzleSquareSprite(int i, int j, int onoff, int psize, bool tutorial, int whichcolour) {
        //Did it from the main touch load. Autofills tutorial if they hit touch pixels going between 0 and 1
        if (tutorial == false) {
            if (onoff == 1) {
                if (Info.comp.blackwhitemode) {
                    pixelsonoff[i + (j * puzzlegridsize)] = 1;
                    pixelscolours[i + (j * puzzlegridsize)] = whichcolour;
                } else {
                    pixelsonoff[i + (j * puzzlegridsize)] = 2;
                    pixelscolours[i + (j * puzzlegridsize)] = -1;
                }
            } else if (onoff == 2) {
                pixelsonoff[i + (j * puzzlegridsize)] = 2;
                pixelscolours[i + (j * puzzlegridsize)] = -1;
            } else {
                pixelsonoff[i + (j * puzzlegridsize)] = 0;
                pixelscolours[i + (j * puzzlegridsize)] = -1;
            }
        }

        // From here on the sprite is updated in both cases; with tutorial set, pixelsonoff was
        // left as it was, and the textures use the extra +18 tutorial range.
        int pixelnum;
        {
            int k = 4;
            if (psize == 10)
                k = 5;
            if (psize == 15) {
                k = 5;
            }
            pixelnum = i + (j * psize);
            SuSprite s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
            int simpstatus = 7;
            int i2 = j % k;
            int j2 = i % k;
            if (i2 == (k - 1) && (j != psize - 1))
                simpstatus = 10;
            if ((i2 == 0) && (j != 0))
                simpstatus = 11;
            if (j2 == (k - 1) && (i != psize - 1)) {
                simpstatus = 8;
                if (i2 == (k - 1) && (j != psize - 1))
                    simpstatus = 12;
                if ((i2 == 0) && (j != 0))
                    simpstatus = 14;
            }
            if ((j2 == 0) && (i != 0)) {
                simpstatus = 9;
                if (i2 == (k - 1) && (j != psize - 1))
                    simpstatus = 13;
                if ((i2 == 0) && (j != 0))
                    simpstatus = 15;
            }
            if (onoff == 1) {
                simpstatus += 9;
                // A fill with blackwhitemode off lands 18 above the base, the same as a mark, in
                // line with the stored state 2.
                if (!Info.comp.blackwhitemode)
                    simpstatus += 9;
                if (tutorial) {
                    simpstatus += 18;
                }
            }
            if (onoff == 2) {
                simpstatus += 18;
                if (tutorial) {
                    simpstatus += 18;
                }
            }
            if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12)) //New York or Paris
            {
                //-9 for no colour, 9 for colour col set above. no colour is greyed out
                //for off tracing we need 0 and 2 back to greyed and not coloured.
                if (Info.comp.blackwhitemode == true) {
                    if ((onoff == 0) || (onoff == 2)) {
                        s.color = Color.white;
                    }
                    if (onoff == 1) {
                        s.color = TextDataCreator.comp.GetColourInPuzzle(Grid.comp.validGrids[0], whichcolour);
                        simpstatus -= 9;
                    }
                } else {
                    s.color = Color.white;
                }
                s.UpdateMeshColors();
            }
            s.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[(simpstatus)];
            s.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[(simpstatus)];
            s.UpdateMeshUVs();
        }

        Color darkgreen = Color.grey;
        darkgreen.r = darkgreen.g = darkgreen.b = 0.3f;
        // A line that becomes satisfied plays a sound and flashes white; a line that stops being
        // satisfied only flashes.
        bool tg = IsRowLegallySolved(j);
        if (tg) {
            acrosscluetext[j].colour = darkgreen;
            if (acrosssolved[j] != 1) {
                Sfx.instance.PlayWithPitchAndVolume("questprogress", 1f, 1f);
                flashrowscount[j] = 1;
                flashrowscolour[j] = Color.white;
            }
            acrosssolved[j] = 1;
        } else {
            if (acrosssolved[j] == 1) {
                flashrowscount[j] = 1;
                flashrowscolour[j] = Color.white;
            }
            acrosscluetext[j].colour = entercoltext;
            acrosssolved[j] = 0;
        }
        tg = IsColLegallySolved(i);
        if (tg) {
            downcluetext[i].colour = darkgreen;
            if (downsolved[i] != 1) {
                Sfx.instance.PlayWithPitchAndVolume("questprogress", 1f, 1f);
                flashcolscount[i] = 1;
                flashcolscolour[i] = Color.white;
            }
            downsolved[i] = 1;
        } else {
            if (downsolved[i] == 1) {
                flashcolscount[i] = 1;
                flashcolscolour[i] = Color.white;
            }
            downcluetext[i].colour = entercoltext;
            downsolved[i] = 0;
        }
        // Win check over every row and column; when all of them are 1, Titles.SolvePuzzle is
        // called.
        tg = true;
        for (int u = 0; u < puzzlegridsize; u++) {
            if (acrosssolved[u] == 0) {
                tg = false;
            }
            if (downsolved[u] == 0) {
                tg = false;
            }
        }
        if (tg) {
            Titles.comp.SolvePuzzle();
        }
    }

    /// <summary>
    /// True when the current pack is one of packs 7 to 12 and has been bought.
    /// </summary>
    public bool FindHasPreviouslyBoughtThisPack()
        //Did not use the if has been bought flag because there's different actions for un-bought and not used.
    {
        if ((FrontEnd.comp.whichpuzzlepack == 7) && (PlayerProgress.IsHomeSweetHomeBought() == 1)) {
            return true;
        }
        if ((FrontEnd.comp.whichpuzzlepack == 8) && (PlayerProgress.IsWildAnimalsBought() == 1)) {
            return true;
        }
        if ((FrontEnd.comp.whichpuzzlepack == 9) && (PlayerProgress.IsThemeParkBought() == 1)) {
            return true;
        }
        if ((FrontEnd.comp.whichpuzzlepack == 10) && (PlayerProgress.IsOnTheBeachBought() == 1)) {
            return true;
        }
        if ((FrontEnd.comp.whichpuzzlepack == 11) && (PlayerProgress.IsNewYorkBought() == 1)) {
            return true;
        }
        if ((FrontEnd.comp.whichpuzzlepack == 12) && (PlayerProgress.IsParisBought() == 1)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns 1 when any of packs 7 to 12 has been bought, whatever pack is showing.
    /// </summary>
    public int FindHasPreviouslyBoughtAWholePack() {
        if (PlayerProgress.IsHomeSweetHomeBought() == 1) {
            return 1;
        }
        if (PlayerProgress.IsWildAnimalsBought() == 1) {
            return 1;
        }
        if (PlayerProgress.IsThemeParkBought() == 1) {
            return 1;
        }
        if (PlayerProgress.IsOnTheBeachBought() == 1) {
            return 1;
        }
        if (PlayerProgress.IsNewYorkBought() == 1) {
            return 1;
        }
        if (PlayerProgress.IsParisBought() == 1) {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// The current pack's bought value for packs 7 to 12, and 0 for any other pack. It selects the
    /// bought icon set and cancels video offers.
    /// </summary>
    public int FindHasBeenBought() {
        int o = 0;
        if ((FrontEnd.comp.whichpuzzlepack == 7))
            o = (PlayerProgress.IsHomeSweetHomeBought());
        if ((FrontEnd.comp.whichpuzzlepack == 8))
            o = (PlayerProgress.IsWildAnimalsBought());
        if ((FrontEnd.comp.whichpuzzlepack == 9))
            o = (PlayerProgress.IsThemeParkBought());
        if ((FrontEnd.comp.whichpuzzlepack == 10))
            o = (PlayerProgress.IsOnTheBeachBought());
        if ((FrontEnd.comp.whichpuzzlepack == 11))
            o = (PlayerProgress.IsNewYorkBought());
        if ((FrontEnd.comp.whichpuzzlepack == 12))
            o = (PlayerProgress.IsParisBought());
        return o;
    }

    /// <summary>
    /// Sets the texture of all 400 map icons from lock state, status and difficulty. A locked
    /// puzzle gets 61 + 2*difficulty (+30 if the pack is bought), status 1 or 3 gets 62 +
    /// 2*difficulty, status 0 gets icon 1, and status 2 gets icon 4 with the sprite hidden.
    /// </summary>
    public void SetMapModeIconTextures() {
        int bw = FindHasBeenBought();

        for (int j = 0; j < 20; j++) {
            for (int i = 0; i < 20; i++) {
                int pixelnum = i + (j * 20);
                SuSprite s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
                int simpstatus = 0;
                if (PlayerProgress.IsThisPuzzleLocked(pixelnum) == false) {
                    simpstatus = PlayerProgress.GetStatusOfThisPuzzle(pixelnum) + 1;
                    if (simpstatus == 4) {
                        simpstatus = 2;
                    }
                    if (simpstatus == 3) {
                        simpstatus = 4;
                    }
                    if (simpstatus == 4) {
                        s.gameObject.SetActive(false);
                    }
                }
                if (simpstatus == 0) {
                    int pd = TextDataCreator.comp.getDifficulty(pixelnum);
                    simpstatus = 61;
                    if (pd == 1) simpstatus = 63;
                    if (pd == 2) simpstatus = 65;
                    if (pd == 3) simpstatus = 67;
                    if (pd == 4) simpstatus = 69;
                    if (bw == 1) {
                        simpstatus += 30;
                    }
                }
                if (simpstatus == 2) {
                    int pd = TextDataCreator.comp.getDifficulty(pixelnum);
                    simpstatus = 62;
                    if (pd == 1) simpstatus = 64;
                    if (pd == 2) simpstatus = 66;
                    if (pd == 3) simpstatus = 68;
                    if (pd == 4) simpstatus = 70;
                }
                s.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[(simpstatus)];
                s.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[(simpstatus)];
                s.UpdateMeshUVs();
            }
        }
    }

    /// <summary>
    /// Plays one step of the reveal animation for the given map puzzle per call. Steps 0 to 31
    /// climb through icons 53 to 60, steps 32 to 63 fall back, and steps 64 to 127 climb again at
    /// half speed; at step 128 the sprite hides and lastpuzzlesolved returns to -1. Step 40 shows
    /// 53 + (63-40)/4 = 58.
    /// </summary>
    public void SetMapModeIconTextureForReveal(int reveal) {
        if (reveal == -1) return;
        int pixelnum = reveal;
        SuSprite s = FrontEnd.comp.puzzleMapIconSprites[pixelnum];
        int simpstatus = revealprogressspritestatus;
        simpstatus++;
        if (simpstatus > 127) {
            s.gameObject.SetActive(false);
            lastpuzzlesolved = -1;
            return;
        }
        // A negative counter restarts the animation from step 0.
        if (simpstatus < 0) {
            simpstatus = 0;
        }

        revealprogressspritestatus = simpstatus;
        if (simpstatus < 32) {
            simpstatus = (simpstatus / 4) + 53;
        } else if (simpstatus < 64) {
            simpstatus = (63 - simpstatus) / 4 + 53;
        } else {
            simpstatus = ((simpstatus - 64) / 8) + 53;
        }
        s.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[(simpstatus)];
        s.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[(simpstatus)];
        s.UpdateMeshUVs();
        s.color = Color.white;
        s.UpdateMeshColors();
        s.gameObject.SetActive(true);
    }

    /// <summary>
    /// Queues the rate popup when the player has not opted out, has completed enough sections and
    /// the timer has passed. The next allowed time becomes now plus the configured gap in seconds,
    /// and rateThisAppFlag tells the caller that a popup was queued.
    /// </summary>
    private void DealWithRateThisApp() {
        rateThisAppFlag = false;
        if ((!PlayerProgress.GetNoMoreRateThisApp())
            && (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.howmanysectionsbeforeratethisapp) &&
            (Time.time > PlayerProgress.ratethisapptimer)
            ) {
            Popup.comp.QueueAPopup(Popup.popupid.RATE_THIS_APP, false);
            rateThisAppFlag = true;
            int whattime = ConfigHandler.GetInt("timeBetweenRateThisAppPopUps");
            PlayerProgress.ratethisapptimer = ((int)(Time.time + whattime));
        }
    }

    /// <summary>
    /// Converts an sRGB channel to linear light: values up to 0.03928 are divided by 12.92, and
    /// larger ones become ((c+0.055)/1.055)^2.4, so 0.5 becomes about 0.214.
    /// </summary>
    static float computeB(float col) {
        if (col <= 0.03928) {
            return col / 12.92f;
        } else {
            return Mathf.Pow((col + 0.055f) / (1 + 0.055f), 2.4f);
        }
    }

    /// <summary>
    /// Weights the linearised channels by 0.2126, 0.7152 and 0.0722 to get relative luminance, and
    /// picks black above 0.35. Yellow (1,1,0) scores 0.928 and gets black; pure blue scores 0.072
    /// and gets white.
    /// </summary>
    public static bool shouldTextBeBlack(Color fill) {
        bool shouldbeblack = false;
        Color colorCopy2 = new Color();
        colorCopy2.r = computeB(fill.r);
        colorCopy2.g = computeB(fill.g);
        colorCopy2.b = computeB(fill.b);

        if (0.2126f * colorCopy2.r + 0.7152f * colorCopy2.g + 0.0722f * colorCopy2.b > blackTextThreshold) {
            shouldbeblack = true;
        }
        return shouldbeblack;
    }

    /// <summary>
    /// Fills a column from the solution through SetPuzzleSquareSprite, so the clue checks, sounds
    /// and win check all run. blackwhitemode is forced on during the loop so onoff 1 stores a fill
    /// rather than a mark, then restored. In packs 11 and 12 a solution value du gives colour du-1,
    /// and empty solution cells become marks.
    /// </summary>
    private void SolveAColumn(int bestx) {
        bool bw = Info.comp.blackwhitemode;
        Info.comp.blackwhitemode = true;
        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12))
            //New York or Paris
        {
            for (int i = 0; i < Grid.comp.puzzlegridsize; i++) {
                int du = TextDataCreator.comp.getPixelColourOnAPuzzle(Grid.comp.validGrids[0], bestx, i);
                if (du > 0) {
                    Grid.comp.SetPuzzleSquareSprite(bestx, i, 1, Grid.comp.puzzlegridsize, false, du - 1);
                } else {
                    Grid.comp.SetPuzzleSquareSprite(bestx, i, 2, Grid.comp.puzzlegridsize, false,
                        Info.comp.whichcolourselected);
                }
            }
        } else {
            for (int i = 0; i < Grid.comp.puzzlegridsize; i++) {
                if (TextDataCreator.comp.getPixelStatusOnAPuzzle(Grid.comp.validGrids[0], bestx, i)) {
                    Grid.comp.SetPuzzleSquareSprite(bestx, i, 1, Grid.comp.puzzlegridsize, false,
                        Info.comp.whichcolourselected);
                } else {
                    Grid.comp.SetPuzzleSquareSprite(bestx, i, 2, Grid.comp.puzzlegridsize, false,
                        Info.comp.whichcolourselected);
                }
            }
        }
        Info.comp.blackwhitemode = bw;
    }

    /// <summary>
    /// Row version of SolveAColumn, walking the row from left to right under the same rules.
    /// </summary>
    private void SolveARow(int besty) {
        bool bw = Info.comp.blackwhitemode;
        Info.comp.blackwhitemode = true;
        if ((FrontEnd.comp.whichpuzzlepack == 11) || (FrontEnd.comp.whichpuzzlepack == 12))
            //New York or Paris
        {
            for (int i = 0; i < Grid.comp.puzzlegridsize; i++) {
                int du = TextDataCreator.comp.getPixelColourOnAPuzzle(Grid.comp.validGrids[0], i, besty);
                if (du > 0) {
                    Grid.comp.SetPuzzleSquareSprite(i, besty, 1, Grid.comp.puzzlegridsize, false, du - 1);
                } else {
                    Grid.comp.SetPuzzleSquareSprite(i, besty, 2, Grid.comp.puzzlegridsize, false,
                        Info.comp.whichcolourselected);
                }
            }
        } else {
            for (int i = 0; i < Grid.comp.puzzlegridsize; i++) {
                if (TextDataCreator.comp.getPixelStatusOnAPuzzle(Grid.comp.validGrids[0], i, besty)) {
                    Grid.comp.SetPuzzleSquareSprite(i, besty, 1, Grid.comp.puzzlegridsize, false,
                        Info.comp.whichcolourselected);
                } else {
                    Grid.comp.SetPuzzleSquareSprite(i, besty, 2, Grid.comp.puzzlegridsize, false,
                        Info.comp.whichcolourselected);
                }
            }
        }
        Info.comp.blackwhitemode = bw;
    }
}
