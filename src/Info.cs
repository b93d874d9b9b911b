/*
 * Builds and runs the in-game heads-up display: a top bar with pause, coin, token and progress
 * readouts, a bottom row of fill, cross, colour and anchor buttons, and a map-view offer bar.
 * CreateInfo must run first, because it creates the controls that Update, MoveHeadingsBar and the
 * text helpers later move, colour or rewrite. Awake stores the instance, and other code reaches it
 * through the static comp property. Each frame, Update eases two slide values toward their targets
 * and lays out the bottom row from the control mode and the puzzle's colour count. It then hands
 * the top-bar offset to MoveHeadingsBar. The button handlers set blackwhitemode and
 * whichcolourselected, which Update reads to place the tick marker; in control mode 1 they also
 * paint the cursor rectangle through Grid.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class Info : MonoBehaviour
{
    /// <summary>
    /// Phase counter for DealWithHint. It rises by 4 per second of time outside popups and wraps to
    /// 0 on reaching 2, so it completes a cycle every half second.
    /// </summary>
    public static float hintState;
    /// <summary>
    /// Time.time of the last step of the token count-up in UpDateTokenText. That method compares
    /// against it to pace the steps.
    /// </summary>
    private static float tokenoldtime;
    public NuiText vcText;
    public NuiText vcText2;
    public NuiText tokensText;
    public NuiText progressText;
    public NuiContainer topTouchButtonsContainer;
    public NuiButton pauseButton;
    public NuiButton salepauseButton;
    public NuiFlowingText salepauseButtonText;
    public NuiButton RevealButton;
    public NuiText RevealCoinText;
    public NuiPicture HUDtick;
    public NuiButton XButton;
    public NuiButton FullButton;
    public NuiPicture FullButtonFront;
    public NuiPicture MapOfferBarBanner;
    public NuiPicture MapOfferBarGirl;
    public NuiPicture MapOfferBarBoy;
    public NuiButton TrolleyButton;
    public NuiButton FreeTokensButton;
    public NuiFlowingText FreeTokensButtonText;
    public NuiButton BuyPackIAPButton;
    public NuiButton MapOfferBarcoinsButton;
    public NuiPicture MapOfferBarcoinsTag;
    public NuiText MapOfferBarcoinsTagtext;
    public NuiText MapOfferBarcoinstimetext;
    public NuiButton MapOfferBartokensButton;
    public NuiPicture MapOfferBartokensTag;
    public NuiText MapOfferBartokensTagtext;
    public NuiText MapOfferBartokenstimetext;
    public NuiButton AnchorButton;
    public NuiButton AnchorButtonPinned;
    public NuiPicture AnchorButtonPinnedTick;
    /// <summary>
    /// Set true by the AnchorButton handler and false by the AnchorButtonPinned handler, always
    /// together with Grid.comp.controlmode1subcontrol (1 and 0 respectively).
    /// </summary>
    public bool anchoronoff;
    /// <summary>
    /// True after the full button or a colour button is pressed, false after the X button. Update
    /// and the handlers use it to decide which button the HUDtick sits beside.
    /// </summary>
    public bool blackwhitemode;
    /// <summary>
    /// Index into ColourButtons of the last colour picked. It is passed to SetPuzzleSquareSprite
    /// for every painted square, and it places the tick while blackwhitemode is set.
    /// </summary>
    public int whichcolourselected;
    /// <summary>
    /// Current slide of the top bar. It feeds (1 - tophudonoff) * 400 in Update, so 1 leaves the
    /// bar at its resting place and 0 shifts it 400 units up.
    /// </summary>
    public float tophudonoff;
    /// <summary>
    /// Target that tophudonoff eases toward at 8 units per second.
    /// </summary>
    public float tophudonoffaim;
    /// <summary>
    /// Current slide of the bottom row. Update turns it into -440 - (1 - bottomhudonoff) * 400, so
    /// 1 rests at y -440 and 0 sits at y -840.
    /// </summary>
    public float bottomhudonoff;
    public float bottomhudonoffaim;
    /// <summary>
    /// Instance registered in Awake. comp returns null until Awake has run, and if more than one
    /// Info wakes it returns the last one.
    /// </summary>
    static Info m_component;
    /// <summary>
    /// While true, Update pulses pauseButton's up colour with the same grey brightness wave used
    /// for the low-balance flashing.
    /// </summary>
    public static bool flashPause;
    public static bool flashMapViewButton;

    [SerializeField]
    public NuiButton[] ColourButtons = new NuiButton[6];

    [SerializeField]
    public NuiPicture[] ColourButtonsFront = new NuiPicture[6];

    /// <summary>
    /// Global accessor used throughout this class and by other classes instead of a scene lookup.
    /// </summary>
    public static Info comp
    {
        get
        {
            return Info.m_component;
        }
    }

    private void Awake()
    {
        // Registering here, before any Start, lets other components reach Info.comp from their own
        // Start or Update.
        Info.m_component = this;
    }

    private void Start()
    {
    }

    private void Update()
    {
        // This runs before the easing step. The map-view branch further down sets the target to 1
        // only after the easing, so a newGameStatus of 0 keeps the top bar easing toward 0
        // whatever the view mode.
        if (Example.newGameStatus == 0)
        {
            this.tophudonoffaim = 0.0f;
        }

        if (Grid.comp.doingTutorial == 1)
        {
            this.tophudonoff = 0.0f;
            this.tophudonoffaim = 0.0f;
        }

        // At 8 per second a full 0-to-1 slide takes 0.125 s. At 60 fps the step is about 0.133, so
        // the slide ends in about 8 frames, and the clamps below stop the last step from
        // overshooting.
        float hudSlideStep = Time.deltaTime * 8f;
        // The two opposite tests run in turn. Once the first clamps onto the target, the second
        // finds them equal and does nothing, so only one direction moves per frame.
        if ((double)this.tophudonoff < this.tophudonoffaim)
        {
            this.tophudonoff += hudSlideStep;
            if ((double)this.tophudonoff > this.tophudonoffaim)
            {
                this.tophudonoff = this.tophudonoffaim;
            }
        }

        if ((double)this.tophudonoff > this.tophudonoffaim)
        {
            this.tophudonoff -= hudSlideStep;
            if ((double)this.tophudonoff < this.tophudonoffaim)
            {
                this.tophudonoff = this.tophudonoffaim;
            }
        }

        // The bottom row eases by the same rule and step as the top bar.
        if ((double)this.bottomhudonoff < this.bottomhudonoffaim)
        {
            this.bottomhudonoff += hudSlideStep;
            if ((double)this.bottomhudonoff > this.bottomhudonoffaim)
            {
                this.bottomhudonoff = this.bottomhudonoffaim;
            }
        }

        if ((double)this.bottomhudonoff > this.bottomhudonoffaim)
        {
            this.bottomhudonoff -= hudSlideStep;
            if ((double)this.bottomhudonoff < this.bottomhudonoffaim)
            {
                this.bottomhudonoff = this.bottomhudonoffaim;
            }
        }

        // Examples: bottomhudonoff 1 gives -440, 0.5 gives -640, and 0 gives -840. Every
        // bottom-row button takes this Y, and the tick sits 38 units lower.
        float bottomHudY = -440f - (1f - this.bottomhudonoff) * 400f;
        // Packs 11 and 12 use one button per puzzle colour. The colour count is read from the
        // first valid grid and drives every per-colour loop in this method.
        if (FrontEnd.comp.whichpuzzlepack == 11 || FrontEnd.comp.whichpuzzlepack == 12)
        {
            int gridNumberOfColours = TextDataCreator.comp.GetNumberOfColoursInPuzzle(Grid.comp.validGrids[0]);
            for (int index = 0; index < gridNumberOfColours; ++index)
                Info.comp.ColourButtons[index].localPositionY = bottomHudY;
        }

        // Chained assignment: the X, full and Reveal buttons all get the same row height. Reveal's
        // height is replaced later in this frame by the aspect-based value.
        this.XButton.localPositionY = this.FullButton.localPositionY = this.RevealButton.localPositionY = bottomHudY;
        this.AnchorButton.localPositionY = bottomHudY;
        this.AnchorButtonPinned.localPositionY = bottomHudY;
        this.HUDtick.localPositionY = bottomHudY - 38f;
        // The anchor pair shows only in control mode 1 outside the tutorial.
        // controlmode1subcontrol 1 shows the pinned variant and 0 shows the plain one, matching
        // what the two anchor handlers set on touch.
        if (Grid.comp.controlmode == 1 && Grid.comp.doingTutorial == 0)
        {
            if (Grid.comp.controlmode1subcontrol == 1)
            {
                this.AnchorButton.hidden = true;
                this.AnchorButtonPinned.hiddenRecursive = false;
            }
            else
            {
                this.AnchorButton.hidden = false;
                this.AnchorButtonPinned.hiddenRecursive = true;
            }
        }
        else
        {
            this.AnchorButton.hidden = true;
            this.AnchorButtonPinned.hiddenRecursive = true;
        }

        // Four layouts follow: mode 1 with a colour pack, mode 1 without one, a colour pack
        // without mode 1, and the default of full plus X. Only the mode 1 layouts place the
        // anchor.
        if (Grid.comp.controlmode == 1 && Grid.comp.doingTutorial == 0)
        {
            if (FrontEnd.comp.whichpuzzlepack == 11 || FrontEnd.comp.whichpuzzlepack == 12)
            {
                int gridNumberOfColours1 = TextDataCreator.comp.GetNumberOfColoursInPuzzle(Grid.comp.validGrids[0]);
                // These defaults cover any count other than 1 to 5, in practice 6. Anchor at -290,
                // colours at -208, -126, -44, 38, 120 and 202, X at 284. With 3 colours: anchor
                // -260, colours -130, 0 and 130, X at 260.
                float x = -290f;
                float buttonSpacing = 82f;
                float buttonScaleSize = 0.48f;
                if (gridNumberOfColours1 == 5)
                {
                    x = -288f;
                    buttonSpacing = 96f;
                    buttonScaleSize = 0.55f;
                }

                if (gridNumberOfColours1 == 4)
                {
                    x = -280f;
                    buttonSpacing = 112f;
                    buttonScaleSize = 0.625f;
                }

                if (gridNumberOfColours1 == 3)
                {
                    x = -260f;
                    buttonSpacing = 130f;
                    buttonScaleSize = 0.7f;
                }

                if (gridNumberOfColours1 == 2)
                {
                    x = -195f;
                    buttonSpacing = 130f;
                    buttonScaleSize = 0.7f;
                }

                if (gridNumberOfColours1 == 1)
                {
                    x = -130f;
                    buttonSpacing = 130f;
                    buttonScaleSize = 0.7f;
                }

                // One uniform scale is shared by the anchor pair, every colour button and its
                // front, the X button and the tick, so fewer colours give larger buttons.
                Vector2 buttonScale;
                buttonScale.x = buttonScaleSize;
                buttonScale.y = buttonScaleSize;
                this.AnchorButton.localPositionX = x;
                this.AnchorButtonPinned.localPositionX = x;
                this.AnchorButton.scale = buttonScale;
                this.AnchorButtonPinned.scale = buttonScale;
                this.AnchorButtonPinnedTick.scale = buttonScale;
                // The first colour sits one spacing right of the anchor, and each later colour one
                // spacing further. X then takes the slot after the last colour.
                float colourButtonX = x + buttonSpacing;
                for (int index = 0; index < gridNumberOfColours1; ++index)
                {
                    Info.comp.ColourButtons[index].localPositionX = colourButtonX;
                    Info.comp.ColourButtons[index].scale = buttonScale;
                    Info.comp.ColourButtonsFront[index].scale = buttonScale;
                    colourButtonX += buttonSpacing;
                }

                this.XButton.localPositionX = colourButtonX;
                this.XButton.scale = buttonScale;
                this.HUDtick.scale = buttonScale;

                // In cross mode the tick sits 20 units right of X; otherwise it sits 20 units
                // right of the selected colour button.
                if (!blackwhitemode)
                {
                    this.HUDtick.localPositionX = XButton.localPositionX + 20f;
                }
                else
                {
                    this.HUDtick.localPositionX = Info.comp.ColourButtons[Info.comp.whichcolourselected].localPositionX + 20f;
                }

            }
            else
            {
                // Without a colour pack the row is anchor -130, full 0, X 130 at scale 0.7. The
                // Reveal X assigned here is overridden below in the same frame.
                Vector2 defaultButtonScale = new Vector2(0.7f, 0.7f);
                this.HUDtick.scale = defaultButtonScale;
                this.XButton.scale = defaultButtonScale;
                this.AnchorButtonPinnedTick.scale = defaultButtonScale;
                this.AnchorButtonPinned.scale = defaultButtonScale;
                this.AnchorButton.scale = defaultButtonScale;
                this.AnchorButton.localPositionX = -130f;
                this.AnchorButtonPinned.localPositionX = -130f;
                this.FullButton.localPositionX = 0.0f;
                this.XButton.localPositionX = 130f;
                if (!blackwhitemode)
                {
                    this.HUDtick.localPositionX = XButton.localPositionX + 20f;
                }
                else
                {
                    this.HUDtick.localPositionX = FullButton.localPositionX + 20f;
                }

                this.RevealButton.localPositionX = 260f;
            }
        }
        else if (FrontEnd.comp.whichpuzzlepack == 11 || FrontEnd.comp.whichpuzzlepack == 12)
        {
            int gridNumberOfColours1 = TextDataCreator.comp.GetNumberOfColoursInPuzzle(Grid.comp.validGrids[0]);
            float x = -288f;
            float buttonSpacing = 96f;
            float buttonScaleSize = 0.55f;
            if (gridNumberOfColours1 == 5)
            {
                x = -280f;
                buttonSpacing = 112f;
                buttonScaleSize = 0.625f;
            }

            if (gridNumberOfColours1 == 4)
            {
                x = -260f;
                buttonSpacing = 130f;
                buttonScaleSize = 0.7f;
            }

            if (gridNumberOfColours1 == 3)
            {
                x = -195f;
                buttonSpacing = 130f;
                buttonScaleSize = 0.7f;
            }

            if (gridNumberOfColours1 == 2)
            {
                x = -130f;
                buttonSpacing = 130f;
                buttonScaleSize = 0.7f;
            }

            if (gridNumberOfColours1 == 1)
            {
                x = -65f;
                buttonSpacing = 130f;
                buttonScaleSize = 0.7f;
            }

            Vector2 buttonScale;
            buttonScale.x = buttonScaleSize;
            buttonScale.y = buttonScaleSize;
            for (int index = 0; index < gridNumberOfColours1; ++index)
            {
                Info.comp.ColourButtons[index].localPositionX = x;
                Info.comp.ColourButtons[index].scale = buttonScale;
                Info.comp.ColourButtonsFront[index].scale = buttonScale;
                x += buttonSpacing;
            }

            this.XButton.localPositionX = x;
            this.XButton.scale = buttonScale;
            this.HUDtick.scale = buttonScale;

            if (!blackwhitemode)
            {
                this.HUDtick.localPositionX = XButton.localPositionX + 20f;
            }
            else
            {
                this.HUDtick.localPositionX = Info.comp.ColourButtons[Info.comp.whichcolourselected].localPositionX + 20f;
            }
        }
        else
        {
            // Default row: full at -65 and X at 65, scale 0.7. In fill mode the tick goes beside
            // the full button.
            Vector2 defaultButtonScale = new Vector2(0.7f, 0.7f);
            this.HUDtick.scale = defaultButtonScale;
            this.XButton.scale = defaultButtonScale;
            this.FullButton.localPositionX = -65f;
            this.XButton.localPositionX = 65f;
            if (!blackwhitemode)
            {
                this.HUDtick.localPositionX = XButton.localPositionX + 20f;
            }
            else
            {
                this.HUDtick.localPositionX = FullButton.localPositionX + 20f;
            }

            this.RevealButton.localPositionX = 195f;
        }

        float revealButtonY = 200f;
        // referenceCamera.aspect is width over height, so screens taller than 2:3 give a factor
        // above 1. For 9:16 the factor is 1.185; (0.185 / 7) + 1 - 0.888 is 0.138, times 140 is
        // 19.4, so the Y is about 219.4. For 3:4 the factor is 0.889, which gives 200.1.
        float aspectFactor = 0.666667f / Example.comp.referenceCamera.aspect;
        if ((double)aspectFactor > 1.01)
        {
            // Above 1.01 the excess is divided by 7, so very tall screens lift the button only
            // slightly instead of in proportion.
            double aspectExcess = ((double)aspectFactor - 1.0) / 7.0;
            aspectFactor = (float)(aspectExcess + 1.0);
            aspectFactor -= 0.888f;
            revealButtonY += aspectFactor * 140f;
        }
        else
        {
            aspectFactor -= 0.888f;
            revealButtonY += aspectFactor * 160f;
        }


        // This runs after every layout branch, so the Reveal button always ends the frame at x
        // -244 and the aspect-based height, whatever those branches assigned.
        this.RevealButton.localPositionX = -244f;
        this.RevealButton.localPositionY = revealButtonY;

        // In map view the bottom row slides out and the top bar slides in. The easing above has
        // already run, so these targets act from the next frame.
        if (Grid.comp.viewModeAim == 1.0)
        {
            this.bottomhudonoffaim = 0.0f;
            this.tophudonoffaim = 1f;
        }

        float headingsBarTravel = 400f;
        // In puzzle view during the tutorial, the Reveal button and the offer banner are hidden
        // each frame.
        if (Grid.comp.viewModeAim == 0.0 && Grid.comp.doingTutorial == 1)
        {
            this.RevealButton.hiddenRecursive = true;
            this.MapOfferBarBanner.hiddenRecursive = true;
        }

        // tophudonoff 1 gives an offset of 0 and 0 gives 400. MoveHeadingsBar adds the offset to
        // every top-bar element's Y.
        float headingsBarY = (float)((1.0 - this.tophudonoff) * (double)headingsBarTravel);
        this.MoveHeadingsBar(headingsBarY);
        Color white = Color.white;
        // A counter of 32 ticks per second drives two effects. blinkPhase ((tick + 16) & 96, since
        // + binds tighter than &) is zero for ticks 112 to 15 of each 128, which is one second in
        // every four.
        int pulseTick = (int)((double)Time.time * 32.0);
        int blinkPhase = pulseTick + 16 & 96;
        // Triangle wave: the low 5 bits run 0 to 31, and values above 15 fold back through 31 - x.
        // The result climbs 0 to 15 and back to 0 once per second.
        int pulseTriangle = pulseTick & 31;
        if (pulseTriangle > 15)
        {
            pulseTriangle = 31 - pulseTriangle;
        }

        // The triangle peak of 15 / 24 gives 0.625, so the grey brightness swings between 0.33 and
        // 0.955.
        float pulseFraction = pulseTriangle / 24f;
        float pulseBrightness = pulseFraction + 0.33f;
        white.r = pulseBrightness;
        white.g = pulseBrightness;
        white.b = pulseBrightness;
        if (Info.flashPause)
        {
            this.pauseButton.upColour = white;
        }
        else
            this.pauseButton.upColour = Color.white;

        // Shared swing angle of plus or minus 8 degrees, with a period of 2π/5, about 1.26 s. It
        // is applied to the sale label, the popup offer tag and the map-view offer tags.
        float swingSine = Mathf.Sin(Time.time * 5f);
        float tagRotation = swingSine * 8f;

        salepauseButtonText.localRotation = tagRotation;
        Popup.comp.specialoffertag.localRotation = tagRotation;

        if (Grid.comp.viewModeAim == 1.0)
        {
            // Hidden by default each map-view frame. It shows only once the game is past
            // newGameStatus 0 and either more than two sections are complete or the pack IAP is
            // being shown.
            Info.comp.MapOfferBarBanner.hiddenRecursive = true;
            if (Example.newGameStatus != 0)
            {
                if (PlayerProgress.GetNumberOfSectionsCompleted() > 2 || Example.comp.showingcompletepackIAP)
                {
                    Info.comp.MapOfferBarBanner.hiddenRecursive = false;
                    // All five offer buttons are hidden first, so exactly one base button ends up
                    // visible, plus at most the special-offer partners.
                    Info.comp.TrolleyButton.hiddenRecursive = true;
                    Info.comp.FreeTokensButton.hiddenRecursive = true;
                    Info.comp.MapOfferBarcoinsButton.hiddenRecursive = true;
                    Info.comp.MapOfferBartokensButton.hiddenRecursive = true;
                    Info.comp.BuyPackIAPButton.hiddenRecursive = true;
                    if (Example.comp.showingcompletepackIAP)
                    {
                        // Priority order: the pack purchase button first. Next, free tokens when
                        // the balance is under 15 and tokens are neither on sale nor on special
                        // offer. Otherwise the store trolley.
                        Info.comp.BuyPackIAPButton.hiddenRecursive = false;
                    }
                    else if (PlayerProgress.GetTokens() < 15 && !Exchange.comp.AreTokensOnSale() && !Exchange.comp.AreTokensOnSpecialOffer())
                    {
                        Info.comp.FreeTokensButton.hiddenRecursive = false;
                    }
                    else
                    {
                        Info.comp.TrolleyButton.hiddenRecursive = false;
                        // The trolley is centred. When a special offer is active it moves to -80
                        // and the matching offer button appears at 80. If tokens and coins are
                        // both on offer, both offer buttons are placed at 80.
                        Info.comp.TrolleyButton.localPositionX = 0.0f;
                        if (Exchange.comp.AreTokensOnSpecialOffer())
                        {
                            Info.comp.TrolleyButton.localPositionX = -80f;
                            Info.comp.MapOfferBartokensButton.hiddenRecursive = false;
                            Info.comp.MapOfferBartokensButton.localPositionX = 80f;
                        }

                        if (Exchange.comp.AreCoinsOnSpecialOffer())
                        {
                            Info.comp.TrolleyButton.localPositionX = -80f;
                            Info.comp.MapOfferBarcoinsButton.hiddenRecursive = false;
                            Info.comp.MapOfferBarcoinsButton.localPositionX = 80f;
                        }
                    }
                }
            }

            // The countdowns refresh every map-view frame, even while their buttons are hidden.
            // Both offers count down to the same SpecialOfferTimeStamp.
            if (Exchange.comp.AreTokensOnSpecialOffer())
            {
                int timeToEnd = PlayerProgress.SpecialOfferTimeStamp;
                int timeStamp = PlayerProgress.GetTimeStamp();
                int secondsLeft = timeToEnd - timeStamp;
                Info.comp.MapOfferBartokenstimetext.text = PlayerProgress.makeatimestring(secondsLeft);
                int tokensBonusPercentage = Exchange.comp.GetTokensBonusPercentage();
                // A bonus of 25 gives the tag text "+25%".
                Info.comp.MapOfferBartokensTagtext.text = "+" + tokensBonusPercentage + "%";
                Info.comp.MapOfferBartokensTag.localRotation = tagRotation;
            }

            if (Exchange.comp.AreCoinsOnSpecialOffer())
            {
                int timeToEnd = PlayerProgress.SpecialOfferTimeStamp;
                int timeStamp = PlayerProgress.GetTimeStamp();
                int secondsLeft = timeToEnd - timeStamp;
                Info.comp.MapOfferBarcoinstimetext.text = PlayerProgress.makeatimestring(secondsLeft);
                int coinsBonusPercentage = Exchange.comp.GetCoinsBonusPercentage();
                Info.comp.MapOfferBarcoinsTagtext.text = "+" + coinsBonusPercentage + "%";
                Info.comp.MapOfferBarcoinsTag.localRotation = tagRotation;
            }
        }

        // A balance of zero tokens or fewer, or under 100 coins, flashes the readout in the
        // pulsing grey during the one-second blinkPhase window of every four. At other times the
        // readout uses the normal HUD text colour.
        if (PlayerProgress.GetTokens() < 1 && blinkPhase == 0)
        {
            this.tokensText.colour = white;
        }
        else
        {
            this.tokensText.colour = Grid.hudtextcol;
        }

        if (PlayerProgress.GetCoins() < 100 && blinkPhase == 0)
        {
            this.vcText.colour = white;
        }
        else
        {
            this.vcText.colour = Grid.hudtextcol;
        }

        this.vcText2.colour = Grid.hudtextcol;
        // The backgrounds and readouts are unhidden every frame, so hiding them elsewhere lasts at
        // most until the next Update.
        Grid.comp.Tokensbackground.hiddenRecursive = false;
        Grid.comp.Coinsbackground.hiddenRecursive = false;
        this.vcText.hiddenRecursive = false;
        this.vcText2.hiddenRecursive = false;
        this.tokensText.hiddenRecursive = false;
        NuiButton nuiButton1 = this.salepauseButton;
        // Both pause buttons are forced to x 251 each frame, replacing the 211 given at creation.
        float pauseButtonX = this.pauseButton.localPositionX = 251f;
        nuiButton1.localPositionX = pauseButtonX;
        NuiText nuiText = this.progressText;
        NuiButton nuiPicture = Grid.comp.progressbackground;
        // The progress background and progress text share x 84, set every frame; their Y comes
        // from MoveHeadingsBar.
        float progressX = 84;
        nuiPicture.localPositionX = progressX;
        double progressXDouble = (double) progressX;
        nuiText.localPositionX = (float) progressXDouble;
    }

    /// <summary>
    /// Creates every HUD control under root and wires its touch handlers. It must run before
    /// Update, MoveHeadingsBar or the text helpers touch these fields. The four slide values are
    /// zeroed, so the top bar starts 400 up and the bottom row 400 down until targets are raised.
    /// </summary>
    public void CreateInfo(NuiControlRenderer fontRenderer, NuiRoot root)
    {
        float localPositionX = 0.0f;
        float localPositionY = 400f;
        float scale = 1f;
        Grid.SetupColourSwatches();
        this.tophudonoff = 0.0f;
        this.tophudonoffaim = 0.0f;
        this.bottomhudonoff = 0.0f;
        this.bottomhudonoffaim = 0.0f;
        this.topTouchButtonsContainer = NuiContainer.Create("topTouchButtonsContainer", new Vector2(0.0f, 0.0f));
        this.topTouchButtonsContainer.parent = root;
        float depth = 0.0f;
        float pauseButtonX = 211f;
        float buttonY = 371f;
        // Created at (211, 371), but Update moves it to x 251 and MoveHeadingsBar sets its Y every
        // frame.
        this.pauseButton = NuiButton.Create("pauseButton", Example.comp.mainBlendRenderer, new Vector2(pauseButtonX, buttonY), "Hud_Options_An.png", "Hud_Options_Ap.png", "Hud_Options_An.png", depth);
        this.pauseButton.parent = root;
        // Saves the current puzzle only in puzzle view (viewModeAim 0). It then opens the main
        // pause popup with a help button by filling in Popup's fields, and clears updateTimeFlag
        // on Example.
        this.pauseButton.onTouchEnded += ((a, b) =>
        {
            Sfx.instance.Play("select");
            if (Grid.comp.viewModeAim == 0.0)
            {
                PlayerProgress.UpDateSaveForThisPuzzle(Grid.comp.validGrids[0]);
            }

            Titles.comp.dismissPuzzleSelectBox();
            PlayerProgress.Settouchedpausebutton();
            Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PAUSE_BUTTON, -120f);
            Popup.comp.doingPopup = true;
            Popup.comp.popupStatus = Popup.popupstatus.START;
            Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
            Popup.comp.includehelpbutton = true;
            Example.comp.updateTimeFlag = false;
            PlayerProgress.setsuppressbanners(0);
        });
        this.topTouchButtonsContainer.lockedRecursive = true;
        this.pauseButton.lockedRecursive = true;
        // Shares the pause button's position and images and runs the same steps on touch. It also
        // carries the sale label.
        this.salepauseButton = NuiButton.Create("salepauseButton", Example.comp.mainBlendRenderer, new Vector2(pauseButtonX, buttonY), "Hud_Options_An.png", "Hud_Options_Ap.png", "Hud_Options_An.png", depth);
        this.salepauseButton.parent = root;
        this.salepauseButton.onTouchEnded += ((a, b) =>
        {
            Sfx.instance.Play("select");
            if (Grid.comp.viewModeAim == 0.0)
            {
                PlayerProgress.UpDateSaveForThisPuzzle(Grid.comp.validGrids[0]);
            }

            Titles.comp.dismissPuzzleSelectBox();
            PlayerProgress.Settouchedpausebutton();
            Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PAUSE_BUTTON, -120f);
            Popup.comp.doingPopup = true;
            Popup.comp.popupStatus = Popup.popupstatus.START;
            Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
            Popup.comp.includehelpbutton = true;
            Example.comp.updateTimeFlag = false;
            PlayerProgress.setsuppressbanners(0);
        });
        this.salepauseButton.lockedRecursive = true;
        scale = 0.3f;
        // A flowing text 40 units wide at scale 0.3, offset to the button's lower left. Its
        // rotation is swung by Update.
        this.salepauseButtonText = NuiFlowingText.Create("saleLabelText0", Example.comp.popupFontRenderer, new Vector2(-36f, -24f), 40f, "", scale, Color.white, 10f);
        this.salepauseButtonText.parent = this.salepauseButton;
        this.salepauseButtonText.lineSpacingScale = 0.9f;
        this.salepauseButtonText.text = Supersonic.TextHandler.GetString("saleMess");
        depth = 0.0f;
        buttonY = -440f;
        float buttonX = -65f;
        // Its position (-65, -440) matches the default bottom row in Update. The front picture is
        // a child, so it moves and hides with the button.
        this.FullButton = NuiButton.Create("FullButton", Example.comp.mainBlendRenderer, new Vector2(buttonX, buttonY), "Buttons HUD Color Back Bn.png", "Buttons HUD Color Back Bn.png", "Buttons HUD Color Back Bn.png", depth);
        this.FullButton.parent = root;
        this.FullButton.onTouchEnded += ((a, b) => this.FullButtonPressedAction());
        Color black = Color.black;
        // The dark brown up colour tints the back image, and the white front picture sits on top.
        black.r = 0.2f;
        black.g = 0.1f;
        black.b = 0.05f;
        this.FullButton.upColour = black;
        this.FullButton.downColour = Color.gray;
        this.FullButtonFront = NuiPicture.Create("FullButtonFront", Example.comp.mainBlendRenderer, new Vector2(0.0f, 0.0f), "Buttons HUD Color Front Bn.png", depth);
        this.FullButtonFront.parent = this.FullButton;
        this.FullButtonFront.colour = Color.white;
        this.FullButton.scale = new Vector2(0.7f, 0.7f);
        this.FullButtonFront.scale = new Vector2(0.7f, 0.7f);
        buttonX = 65f;
        this.XButton = NuiButton.Create("XButton", Example.comp.mainBlendRenderer, new Vector2(buttonX, buttonY), "Button HUD X Bn.png", "Button HUD X Bp.png", "Button HUD X Bn.png", depth);
        this.XButton.scale = new Vector2(0.7f, 0.7f);
        this.XButton.parent = root;
        this.XButton.onTouchEnded += ((a, b) => this.XButtonPressedAction());
        buttonX = -65f;
        // All six are created whatever the puzzle needs, starting at x -65 and stepping 130. Each
        // starts red with a grey pressed colour, and Update repositions the ones in use.
        for (int index = 0; index < 6; ++index)
        {
            this.ColourButtons[index] = NuiButton.Create("ColourButtons" + index, Example.comp.mainBlendRenderer, new Vector2(buttonX, buttonY), "Buttons HUD Color Back Bn.png", "Buttons HUD Color Back Bn.png", "Buttons HUD Color Back Bn.png", depth);
            this.ColourButtons[index].parent = root;
            this.ColourButtons[index].upColour = Color.red;
            this.ColourButtons[index].downColour = Color.gray;
            this.ColourButtonsFront[index] = NuiPicture.Create("ColourButtonsFront[i]" + index, Example.comp.mainBlendRenderer, new Vector2(0.0f, 0.0f), "Buttons HUD Color Front Bn.png", depth);
            this.ColourButtonsFront[index].parent = this.ColourButtons[index];
            this.ColourButtonsFront[index].colour = Color.white;
            this.ColourButtons[index].scale = new Vector2(0.7f, 0.7f);
            this.ColourButtonsFront[index].scale = new Vector2(0.7f, 0.7f);
            buttonX += 65f * 2f;
        }
        // Literal indexes are bound one per button. A lambda inside the for loop would capture the
        // shared loop variable, and every button would pass 6.
        this.ColourButtons[0].onTouchEnded += ((a, b) => this.ColourButtonPressedAction(0));
        this.ColourButtons[1].onTouchEnded += ((a, b) => this.ColourButtonPressedAction(1));
        this.ColourButtons[2].onTouchEnded += ((a, b) => this.ColourButtonPressedAction(2));
        this.ColourButtons[3].onTouchEnded += ((a, b) => this.ColourButtonPressedAction(3));
        this.ColourButtons[4].onTouchEnded += ((a, b) => this.ColourButtonPressedAction(4));
        this.ColourButtons[5].onTouchEnded += ((a, b) => this.ColourButtonPressedAction(5));
        // Starts at (75, -440). Update and the handlers move it beside the active button.
        this.HUDtick = NuiPicture.Create("Hudtick", Example.comp.mainBlendRenderer, new Vector2(75f, buttonY), "Hud Tick B.png", depth);
        this.HUDtick.parent = root;
        this.HUDtick.scale = new Vector2(0.7f, 0.7f);
        buttonX = 195f;
        this.RevealButton = NuiButton.Create("RevealButton", Example.comp.mainBlendRenderer, new Vector2(buttonX, buttonY), "Button_HUD_PlacePiece_Bn.png", "Button_HUD_PlacePiece_Bp.png", "Button_HUD_PlacePiece_An.png", depth);
        this.RevealButton.parent = root;
        // Marks that the hint feature was touched, then queues the place-a-piece popup.
        this.RevealButton.onTouchEnded += ((a, b) =>
        {
            Sfx.instance.Play("select");
            PlayerProgress.Settouchedhintorgoldengrid();
            Popup.comp.QueueAPopup(Popup.popupid.PLACE_A_PIECE, true);
        });
        // The cost label is read once at creation; nothing in this class refreshes it.
        string text1 = "" + PlayerProgress.getcostperreveal();
        this.RevealCoinText = NuiText.Create("RevealCoinText", fontRenderer, new Vector2(-8f, -26f), text1, 0.375f, Color.white, depth);
        this.RevealCoinText.horizontalAnchor = Nui.HorizontalAnchor.Left;
        this.RevealCoinText.parent = this.RevealButton;
        // Banner at y 367 with the girl and boy pictures at x -250 and 250. The five offer buttons
        // are its children, all created at its centre, and Update decides which show and where.
        this.MapOfferBarBanner = NuiPicture.Create("MapOfferBarBanner", Example.comp.mainBlendRenderer, new Vector2(0.0f, buttonY - 4f), "Offer Bar Panel.png", depth);
        this.MapOfferBarBanner.parent = root;
        this.MapOfferBarGirl = NuiPicture.Create("MapOfferBarGirl", Example.comp.mainBlendRenderer, new Vector2(-250f, 0.0f), "Offer Bar Girlx4.png", depth);
        this.MapOfferBarGirl.parent = this.MapOfferBarBanner;
        this.MapOfferBarBoy = NuiPicture.Create("MapOfferBarBoy", Example.comp.mainBlendRenderer, new Vector2(250f, 0.0f), "Offer Bar Boyx4.png", depth);
        this.MapOfferBarBoy.parent = this.MapOfferBarBanner;
        buttonX = 0.0f;
        this.TrolleyButton = NuiButton.Create("TrolleyButton", Example.comp.mainBlendRenderer, new Vector2(0.0f, 0.0f), "Offer Bar Button Store.png", "Offer Bar Button Store.png", "Offer Bar Button Store.png", depth);
        this.TrolleyButton.parent = this.MapOfferBarBanner;
        this.TrolleyButton.downColour = Color.gray;
        this.TrolleyButton.onTouchEnded += ((a, b) =>
        {
            Sfx.instance.Play("select");
            Titles.comp.dismissPuzzleSelectBox();
            Popup.comp.QueueAPopup(Popup.popupid.STORE_MENU, true);
        });
        buttonX = 0.0f;
        this.FreeTokensButton = NuiButton.Create("FreeTokensButton", Example.comp.mainBlendRenderer, new Vector2(0.0f, 0.0f), "Offer Bar Button Tokens.png", "Offer Bar Button Tokens.png", "Offer Bar Button Tokens.png", depth);
        this.FreeTokensButton.downColour = Color.gray;
        this.FreeTokensButton.parent = this.MapOfferBarBanner;
        this.FreeTokensButton.onTouchEnded += ((a, b) =>
        {
            Sfx.instance.Play("select");
            Titles.comp.dismissPuzzleSelectBox();
            Popup.comp.QueueAPopup(Popup.popupid.STORE_TOKENS, true);
        });
        scale = 0.4f;
        // The free-tokens label uses scale 0.315 instead of 0.4 when the language is Russian.
        if (Example.GetLanguageEnum() == Example.lang.RUSSIAN)
        {
            scale = 0.315f;
        }

        string text2 = Supersonic.TextHandler.GetString("freeMess");
        this.FreeTokensButtonText = NuiFlowingText.Create("FreeTokensButtonText", fontRenderer, new Vector2(0.0f, -20f), 120f, text2, scale, Color.white, depth);
        this.FreeTokensButtonText.parent = this.FreeTokensButton;
        this.BuyPackIAPButton = NuiButton.Create("BuyPackIAPButton", Example.comp.mainBlendRenderer, new Vector2(0.0f, 0.0f), "Offer Bar Buttons Unlock.png", "Offer Bar Buttons Unlock.png", "Offer Bar Buttons Unlock.png", depth);
        this.BuyPackIAPButton.downColour = Color.gray;
        this.BuyPackIAPButton.parent = this.MapOfferBarBanner;
        this.BuyPackIAPButton.onTouchEnded += ((a, b) =>
        {
            Sfx.instance.Play("select");
            Titles.comp.dismissPuzzleSelectBox();
            // Unlike the other offer buttons, this one queues its popup with false as the second
            // argument.
            Popup.comp.QueueAPopup(Popup.popupid.STORE_BUY_A_PACK, false);
        });
        this.MapOfferBarcoinsButton = NuiButton.Create("MapOfferBarcoinsButton", Example.comp.mainBlendRenderer, new Vector2(0.0f, 0.0f), "Offer Bar Button Coins.png", "Offer Bar Button Coins.png", "Offer Bar Button Coins.png", depth);
        this.MapOfferBarcoinsButton.downColour = Color.gray;
        this.MapOfferBarcoinsButton.parent = this.MapOfferBarBanner;
        this.MapOfferBarcoinsButton.onTouchEnded += ((a, b) =>
        {
            Sfx.instance.Play("select");
            Titles.comp.dismissPuzzleSelectBox();
            Popup.comp.QueueAPopup(Popup.popupid.STORE_COINS, true);
        });
        this.MapOfferBarcoinsTag = NuiPicture.Create("MapOfferBarcoinsTag", Example.comp.mainBlendRenderer, new Vector2(34f, -8f), "Offer Bar Tag.png", depth);
        this.MapOfferBarcoinsTag.parent = this.MapOfferBarcoinsButton;
        // "!!!" and "12:23:45" are initial texts; Update replaces them with the bonus percentage
        // and the remaining time. The tag text sits at -15 degrees relative to a tag that Update
        // swings.
        this.MapOfferBarcoinsTagtext = NuiText.Create("MapOfferBarcoinsTagtext", fontRenderer, new Vector2(4f, 16f), "!!!", 0.325f, Color.yellow, depth);
        this.MapOfferBarcoinsTagtext.localRotation = -15f;
        this.MapOfferBarcoinsTagtext.parent = this.MapOfferBarcoinsTag;
        this.MapOfferBarcoinstimetext = NuiText.Create("MapOfferBarcoinstimetext", fontRenderer, new Vector2(0.0f, -23f), "12:23:45", 0.345f, Color.white, depth);
        this.MapOfferBarcoinstimetext.parent = this.MapOfferBarcoinsButton;
        this.MapOfferBartokensButton = NuiButton.Create("MapOfferBartokensButton", Example.comp.mainBlendRenderer, new Vector2(0.0f, 0.0f), "Offer Bar Button Tokens.png", "Offer Bar Button Tokens.png", "Offer Bar Button Tokens.png", depth);
        this.MapOfferBartokensButton.downColour = Color.gray;
        this.MapOfferBartokensButton.parent = this.MapOfferBarBanner;
        this.MapOfferBartokensButton.onTouchEnded += ((a, b) =>
        {
            Sfx.instance.Play("select");
            Titles.comp.dismissPuzzleSelectBox();
            Popup.comp.QueueAPopup(Popup.popupid.STORE_TOKENS, true);
        });
        this.MapOfferBartokensTag = NuiPicture.Create("MapOfferBartokensTag", Example.comp.mainBlendRenderer, new Vector2(34f, -8f), "Offer Bar Tag.png", depth);
        this.MapOfferBartokensTag.parent = this.MapOfferBartokensButton;
        this.MapOfferBartokensTagtext = NuiText.Create("MapOfferBartokensTagtext", fontRenderer, new Vector2(4f, 16f), "!!!", 0.325f, Color.yellow, depth);
        this.MapOfferBartokensTagtext.localRotation = -15f;
        this.MapOfferBartokensTagtext.parent = this.MapOfferBartokensTag;
        this.MapOfferBartokenstimetext = NuiText.Create("MapOfferBartokenstimetext", fontRenderer, new Vector2(0.0f, -23f), "12:23:45", 0.345f, Color.white, depth);
        this.MapOfferBartokenstimetext.parent = this.MapOfferBartokensButton;
        buttonX = -250f;
        buttonY = 210f;
        this.anchoronoff = false;
        // AnchorButton and AnchorButtonPinned overlap. Update sets their X, Y and visibility each
        // frame in control mode 1, so the swap done in these handlers only bridges the gap until
        // the next frame.
        this.AnchorButton = NuiButton.Create("AnchorButton", Example.comp.mainBlendRenderer, new Vector2(buttonX, buttonY), "Button HUD Anchor Bn.png", "Button HUD Anchor Bp.png", "Button HUD Anchor Bn.png", depth);
        this.AnchorButton.scale = new Vector2(0.7f, 0.7f);
        this.AnchorButton.parent = root;
        this.AnchorButton.onTouchEnded += ((a, b) =>
        {
            this.anchoronoff = true;
            // Pinning sets subcontrol 1. The next Update then keeps the pinned variant visible.
            Grid.comp.controlmode1subcontrol = 1;
            this.AnchorButton.hidden = true;
            this.AnchorButtonPinned.hiddenRecursive = false;
        });
        this.AnchorButtonPinned = NuiButton.Create("AnchorButtonPinned", Example.comp.mainBlendRenderer, new Vector2(buttonX, buttonY), "Button HUD Anchor Bn.png", "Button HUD Anchor Bp.png", "Button HUD Anchor Bn.png", depth);
        this.AnchorButtonPinned.scale = new Vector2(0.7f, 0.7f);
        this.AnchorButtonPinned.parent = root;
        this.AnchorButtonPinned.onTouchEnded += ((a, b) =>
        {
            this.anchoronoff = false;
            Grid.comp.controlmode1subcontrol = 0;
            // Unpinning moves the second cursor onto the first, so the selection rectangle used by
            // the paint handlers collapses to one cell.
            Grid.comp.cursorX2 = Grid.comp.cursorX;
            Grid.comp.cursorY2 = Grid.comp.cursorY;
            this.AnchorButton.hidden = false;
            this.AnchorButtonPinned.hiddenRecursive = true;
        });
        this.AnchorButtonPinnedTick = NuiPicture.Create("AnchorButtonPinnedTick", Example.comp.mainBlendRenderer, new Vector2(20f, -36f), "Hud Tick B.png", depth);
        this.AnchorButtonPinnedTick.parent = this.AnchorButtonPinned;
        this.AnchorButtonPinnedTick.scale = new Vector2(0.7f, 0.7f);
        scale = 0.35f;
        localPositionX = -252f;
        localPositionY = 449f;
        // The readouts are created with sample texts. UpDateVCText and UpDateTokenText write the
        // real values, and MoveHeadingsBar sets their Y every frame.
        this.vcText = NuiText.Create("vcText", fontRenderer, new Vector2(localPositionX, localPositionY), "4321", scale, Color.white, depth);
        this.vcText.parent = root;
        scale = 0.3f;
        localPositionX = -210f;
        localPositionY = 466f;
        this.vcText2 = NuiText.Create("vcText2", fontRenderer, new Vector2(localPositionX, localPositionY), "+123", scale, Color.white, depth);
        // Left-anchored, so the reward text grows rightward from x -210.
        this.vcText2.horizontalAnchor = Nui.HorizontalAnchor.Left;
        this.vcText2.parent = root;
        scale = 0.35f;
        localPositionX = -84f;
        localPositionY = 415f;
        this.tokensText = NuiText.Create("tokensText", fontRenderer, new Vector2(localPositionX, localPositionY), "0", scale, Color.white, depth);
        this.tokensText.parent = root;
        localPositionX = 40f;
        localPositionY = 514f;
        scale = 0.35f;
        float x1 = 0.0f;
        float y = -38f;
        // Created at (0, -38). Update sets its X to 84 and MoveHeadingsBar sets its Y each frame.
        this.progressText = NuiText.Create("progressText", fontRenderer, new Vector2(x1, y), "1234/5000", scale, Grid.hudtextcol, depth);
        this.progressText.parent = root;
    }

    public void SeeIfShowCoinDoublerAdvert()
    {
    }

    public void DealWithHint()
    {
        // The phase freezes while a popup is open, so the half-second cycle counts only time spent
        // outside popups.
        if (Popup.comp.doingPopup)
            return;
        Info.hintState += Time.deltaTime * 4f;
        // Every 0.5 s of accumulated time the phase wraps to 0 and calls
        // SeeIfShowCoinDoublerAdvert.
        if (Info.hintState >= 2.0)
        {
            Info.hintState = 0.0f;
            this.SeeIfShowCoinDoublerAdvert();
        }
    }

    public void UpDateVCText()
    {
        // Shows the animated coin figure rather than the real balance; AnimateVCText moves it
        // toward the balance.
        int coinsShowing = PlayerProgress.getCoinsShowing();
        this.vcText.text = "" + coinsShowing;
        if (PlayerProgress.GetCoinDoubler() == 1)
        {
            // With the doubler active the reward is split as half "x2" by integer division. A
            // reward of 50 shows "+25x2", and 51 also shows "+25x2".
            this.vcText2.text = "+" + (PlayerProgress.getlastCoinsReward() / 2) + "x2";
        }
        else
        {
            this.vcText2.text = "+" + PlayerProgress.getlastCoinsReward();
        }

        this.tokensText.text = "" + PlayerProgress.GetTokens();
    }

    public void UpDateTokenText()
    {
        // Animates the token readout from OldTokensBeforeReward up to the real balance. While they
        // differ, MoveHeadingsBar also bobs the text vertically.
        float timeSinceTick = Time.time - Info.tokenoldtime;
        int tokensToCount = PlayerProgress.GetTokens() - PlayerProgress.OldTokensBeforeReward;
        // A displayed value above the real balance snaps down to it at once; there is no downward
        // animation.
        if (tokensToCount < 0)
            PlayerProgress.OldTokensBeforeReward = PlayerProgress.GetTokens();
        if (tokensToCount > 0)
        {
            // Gaps over 1000 are cut to exactly 1000. This frame then falls through to the plain
            // readout, and the count-up starts next frame.
            if (PlayerProgress.OldTokensBeforeReward + 1000 < PlayerProgress.GetTokens())
            {
                PlayerProgress.OldTokensBeforeReward = PlayerProgress.GetTokens() - 1000;
            }
            else
            {
                // Steps come every 0.025 s, or every 0.1 s once the gap is under 10. The fanfare
                // plays on each call while the gap is exactly 9.
                double tickInterval = 0.0250000003725290;
                if (tokensToCount < 10)
                {
                    tickInterval = 0.100000001490116;
                    if (tokensToCount > 8)
                        Sfx.instance.Play("fanfare3");
                }

                if ((double)timeSinceTick > tickInterval)
                {
                    // Each step adds 1, 2 when the gap is over 50, or 7 when it is over 100. A gap
                    // of 120 climbs 280 per second, and a gap of 30 climbs 40. The step never
                    // exceeds the gap, so the display cannot pass the real balance.
                    ++PlayerProgress.OldTokensBeforeReward;
                    if (tokensToCount > 50)
                        ++PlayerProgress.OldTokensBeforeReward;
                    if (tokensToCount > 100)
                        PlayerProgress.OldTokensBeforeReward += 5;
                    Info.tokenoldtime = Time.time;
                }

                this.tokensText.text = "" + PlayerProgress.OldTokensBeforeReward;
                // The absolute sine gives two bounces per 0.314 s period. The scale swings from
                // 0.35 to about 0.417, and the return skips the regular text below.
                float bounceWave = Mathf.Sin(Time.time * 20f);
                if ((double)bounceWave < 0.0)
                    bounceWave = -bounceWave;
                float bounceExtra = bounceWave / 15f;
                float bounceScale = bounceExtra + 0.35f;
                this.tokensText.scale = new Vector2(bounceScale, bounceScale);
                return;
            }
        }

        this.tokensText.scale = new Vector2(0.35f, 0.35f);
        // At or above the regen cap, only the balance is shown. Below it, the time to the next
        // token is appended in brackets.
        int tokensThreshold = PlayerProgress.getMaxRegenTokens();
        if (PlayerProgress.GetTokens() >= tokensThreshold)
        {
            this.tokensText.text = "" + PlayerProgress.GetTokens();
        }
        else
        {
            this.tokensText.text = "" + PlayerProgress.GetTokens() + " (";
            System.DateTime now = System.DateTime.Now;
            int currentSecond = now.Second;
            int secondsIntoHour = currentSecond + now.Minute*60;
            // Seconds since local midnight, so getTokenTime is compared on the same daily scale.
            // At 14:05:30 this is 50730; with a token time of 52000 the readout shows 1270
            // seconds.
            int secondsIntoDay = secondsIntoHour + now.Hour*60*60;
            int secondsToNextToken = PlayerProgress.getTokenTime() - secondsIntoDay;
            this.tokensText.text += PlayerProgress.makeasmalltimestring(secondsToNextToken);
            this.tokensText.text += ")";
            this.tokensText.scale = new Vector2(0.35f, 0.35f);
        }
    }

    public void AnimateVCText()
    {
        float coinsRewardShowTime = PlayerProgress.getlastCoinsRewardshowtime();
        // The coin count-up and the reward timer advance only when no popup, quest popup or
        // tutorial is running.
        if (!Popup.comp.doingPopup && !Popup.comp.doingQuestPopup && !Tutorials.comp.doingTutorial)
        {
            int coinsShowing = PlayerProgress.getCoinsShowing();
            int coins = PlayerProgress.GetCoins();
            // The shown value rises by 1 per call. If the gap is still 100 or more after that, it
            // jumps straight to the balance. Shown 350 of 500 snaps to 500; shown 450 counts up
            // one per frame. A shown value above the balance is left as it is.
            if (coinsShowing < coins)
                ++coinsShowing;
            if (coins - coinsShowing >= 100)
                coinsShowing = coins;
            PlayerProgress.SetCoinsShowing(coinsShowing);
            this.vcText.text = "" + coinsShowing;
            coinsRewardShowTime -= Time.deltaTime;
        }

        // Once the reward display time runs below zero, it is pinned at 0 and the reward text is
        // cleared. The value is stored back so the countdown carries across frames.
        if ((double)coinsRewardShowTime < 0.0)
        {
            coinsRewardShowTime = 0.0f;
            this.vcText2.text = "";
        }

        PlayerProgress.setlastCoinsRewardshowtime(coinsRewardShowTime);
    }

    public void UpDateProgressText()
    {
        // Each pack has a fixed section total. Packs not listed, including 3 and 6, fall to the
        // last branch and show out of 400.
        if (FrontEnd.comp.whichpuzzlepack == 1)
        {
            this.progressText.text = "" + PlayerProgress.GetNumberOfSectionsCompleted() + "/64";
        }
        else if (FrontEnd.comp.whichpuzzlepack == 2)
        {
            this.progressText.text = "" + PlayerProgress.GetNumberOfSectionsCompleted() + "/64";
        }
        else if (FrontEnd.comp.whichpuzzlepack == 4)
        {
            this.progressText.text = "" + PlayerProgress.GetNumberOfSectionsCompleted() + "/100";
        }
        else if (FrontEnd.comp.whichpuzzlepack == 5)
        {
            this.progressText.text = "" + PlayerProgress.GetNumberOfSectionsCompleted() + "/100";
        }
        else if (FrontEnd.comp.whichpuzzlepack == 7 || FrontEnd.comp.whichpuzzlepack == 8 || FrontEnd.comp.whichpuzzlepack == 9 || FrontEnd.comp.whichpuzzlepack == 10)
        {
            this.progressText.text = "" + (PlayerProgress.GetNumberOfSectionsCompleted()) + "/100";
        }
        else if (FrontEnd.comp.whichpuzzlepack == 11 || FrontEnd.comp.whichpuzzlepack == 12)
        {
            this.progressText.text = "" + PlayerProgress.GetNumberOfSectionsCompleted() + "/225";
        }
        else
            this.progressText.text = "" + PlayerProgress.GetNumberOfSectionsCompleted() + "/400";
    }

    /// <summary>
    /// Positions every top-bar element from one offset. aimy 0 gives a base of -108, which puts the
    /// pause buttons at 372 plus HUDBoxOffset. aimy 400 lifts everything by 400.
    /// </summary>
    public void MoveHeadingsBar(float aimy)
    {
        float barY = aimy;
        float loweredY = barY - 100f;
        float hudBaseY = loweredY - 8f;
        Info.comp.topTouchButtonsContainer.localPositionY = hudBaseY + Grid.comp.HUDBoxOffset;
        Grid.comp.HudBar.localPositionY = hudBaseY + 474f + Grid.comp.HUDBoxOffset;
        // Only pack 6 shows the extra bar backing.
        if (FrontEnd.comp.whichpuzzlepack == 6)
        {
            Grid.comp.HudBarBack.hidden = false;
        }
        else
        {
            Grid.comp.HudBarBack.hidden = true;
        }

        Info.comp.pauseButton.localPositionY = hudBaseY + 480f + Grid.comp.HUDBoxOffset;
        Info.comp.salepauseButton.localPositionY = hudBaseY + 480f + Grid.comp.HUDBoxOffset;
        Grid.comp.progressbackground.localPositionY = hudBaseY + 488f + Grid.comp.HUDBoxOffset;
        Grid.comp.Tokensbackground.localPositionY = hudBaseY + 488f + Grid.comp.HUDBoxOffset;
        Grid.comp.Coinsbackground.localPositionY = hudBaseY + 488f + Grid.comp.HUDBoxOffset;

        // While the token count-up in UpDateTokenText is still running, the token text bobs up to
        // 4 units above its resting Y.
        if (PlayerProgress.GetTokens() != PlayerProgress.OldTokensBeforeReward)
        {
            float tokenBounce = Mathf.Sin(Time.time * 20f);
            if ((double)tokenBounce < 0.0)
                tokenBounce = -tokenBounce;
            Info.comp.tokensText.localPositionY = hudBaseY + 457f + Grid.comp.HUDBoxOffset + tokenBounce * 4f;
        }

        else
            Info.comp.tokensText.localPositionY = hudBaseY + 457f + Grid.comp.HUDBoxOffset;
        Info.comp.vcText.localPositionY = hudBaseY + 457f + Grid.comp.HUDBoxOffset;
        Info.comp.vcText2.localPositionY = hudBaseY + 472f + Grid.comp.HUDBoxOffset;
        Info.comp.progressText.localPositionY = hudBaseY + 457f + Grid.comp.HUDBoxOffset;
    }

    /// <summary>
    /// Selects a colour and moves the tick beside its button. In control mode 1 outside the
    /// tutorial it also paints the rectangle between the two cursors.
    /// </summary>
    private void ColourButtonPressedAction(int colournum)
    {
        if (Grid.comp.controlmode == 1 && Grid.comp.doingTutorial == 0)
        {
            Sfx.instance.Play("select");
            this.blackwhitemode = true;
            this.whichcolourselected = colournum;
            this.HUDtick.localPositionX = Info.comp.ColourButtons[colournum].localPositionX + 20f;
            this.HUDtick.hidden = false;
            Grid.comp.TweakCluesBasedOnColorSelected(colournum);
            int cursorX = Grid.comp.cursorX;
            int cursorX2 = Grid.comp.cursorX2;
            // The corners are ordered so the loops run from the lower to the higher coordinate
            // whichever way the rectangle was dragged.
            if (cursorX > cursorX2)
            {
                cursorX = Grid.comp.cursorX2;
                cursorX2 = Grid.comp.cursorX;
            }

            int cursorY = Grid.comp.cursorY;
            int cursorY2 = Grid.comp.cursorY2;
            if (cursorY > cursorY2)
            {
                cursorY = Grid.comp.cursorY2;
                cursorY2 = Grid.comp.cursorY;
            }

            // Toggle rule: if any cell in the rectangle holds 0 in pixelsonoff, every cell is set
            // to 1 in the selected colour; otherwise every cell is set to 0. The lookup index is x
            // + y * puzzlegridsize.
            int newOnOff = 0;
            for (int index1 = cursorX; index1 < cursorX2 + 1; ++index1)
            {
                for (int index2 = cursorY; index2 < cursorY2 + 1; ++index2)
                {
                    if (Grid.comp.pixelsonoff[index1 + index2*Grid.comp.puzzlegridsize] == 0)
                        newOnOff = 1;
                }
            }

            for (int index1 = cursorX; index1 < cursorX2 + 1; ++index1)
            {
                for (int index2 = cursorY; index2 < cursorY2 + 1; ++index2)
                    Grid.comp.SetPuzzleSquareSprite(index1, index2, newOnOff, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
            }
        }

        else
        {
            // Outside control mode 1, or during the tutorial, a colour press only selects the
            // colour and refreshes the clues; nothing is painted.
            Sfx.instance.Play("select");
            this.blackwhitemode = true;
            this.whichcolourselected = colournum;
            this.HUDtick.localPositionX = Info.comp.ColourButtons[colournum].localPositionX + 20f;
            this.HUDtick.hidden = false;
            Grid.comp.TweakCluesBasedOnColorSelected(colournum);
        }
    }

    private void FullButtonPressedAction()
    {
        // In control mode 1 outside the tutorial, the fill button enters fill mode and then fills
        // or clears the cursor rectangle.
        if (Grid.comp.controlmode == 1 && Grid.comp.doingTutorial == 0)
        {
            this.blackwhitemode = true;
            Sfx.instance.Play("select");
            this.XButton.hidden = false;
            this.FullButton.hiddenRecursive = false;
            this.HUDtick.localPositionX = this.FullButton.localPositionX + 20f;
            this.HUDtick.hidden = false;
            int cursorX = Grid.comp.cursorX;
            int cursorX2 = Grid.comp.cursorX2;
            if (cursorX > cursorX2)
            {
                cursorX = Grid.comp.cursorX2;
                cursorX2 = Grid.comp.cursorX;
            }

            int cursorY = Grid.comp.cursorY;
            int cursorY2 = Grid.comp.cursorY2;
            if (cursorY > cursorY2)
            {
                cursorY = Grid.comp.cursorY2;
                cursorY2 = Grid.comp.cursorY;
            }

            // If any cell holds 0, only the cells holding 0 are set to 1. Otherwise only the cells
            // holding 1 are set to 0. Cells holding any other value are never passed to
            // SetPuzzleSquareSprite here.
            int newOnOff = 0;
            for (int index1 = cursorX; index1 < cursorX2 + 1; ++index1)
            {
                for (int index2 = cursorY; index2 < cursorY2 + 1; ++index2)
                {
                    if (Grid.comp.pixelsonoff[index1 + index2*Grid.comp.puzzlegridsize] == 0)
                        newOnOff = 1;
                }
            }

            for (int index1 = cursorX; index1 < cursorX2 + 1; ++index1)
            {
                for (int index2 = cursorY; index2 < cursorY2 + 1; ++index2)
                {
                    if (newOnOff == 1)
                    {
                        if (Grid.comp.pixelsonoff[index1 + index2*Grid.comp.puzzlegridsize] == 0)
                            Grid.comp.SetPuzzleSquareSprite(index1, index2, newOnOff, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
                    }
                    else if (Grid.comp.pixelsonoff[index1 + index2*Grid.comp.puzzlegridsize] == 1)
                        Grid.comp.SetPuzzleSquareSprite(index1, index2, newOnOff, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
                }
            }
        }

        else
        {
            bool pressAllowed = true;
            // Tutorial gating: state 15 advances to 16 and the press goes through. In states 11,
            // 12 and 20 the press is ignored with no sound or mode change.
            if (Grid.comp.doingTutorial == 1)
            {
                pressAllowed = true;
                if (Grid.comp.tutorialState == 15)
                {
                    ++Grid.comp.tutorialState;
                    Grid.comp.tutorialStateChange = true;
                }

                if (Grid.comp.tutorialState == 11 || Grid.comp.tutorialState == 12 || Grid.comp.tutorialState == 20)
                    pressAllowed = false;
            }

            if (!pressAllowed)
                return;
            Sfx.instance.Play("select");
            this.blackwhitemode = true;
            this.XButton.hidden = false;
            this.FullButton.hiddenRecursive = false;
            this.HUDtick.localPositionX = this.FullButton.localPositionX + 20f;
            this.HUDtick.hidden = false;
        }
    }

    private void XButtonPressedAction()
    {
        // In control mode 1 outside the tutorial, the X button leaves fill mode and updates the
        // cursor rectangle.
        if (Grid.comp.controlmode == 1 && Grid.comp.doingTutorial == 0)
        {
            Sfx.instance.Play("select");
            this.blackwhitemode = false;
            this.HUDtick.localPositionX = this.XButton.localPositionX + 20f;
            this.HUDtick.hidden = false;
            int cursorX = Grid.comp.cursorX;
            int cursorX2 = Grid.comp.cursorX2;
            if (cursorX > cursorX2)
            {
                cursorX = Grid.comp.cursorX2;
                cursorX2 = Grid.comp.cursorX;
            }

            int cursorY = Grid.comp.cursorY;
            int cursorY2 = Grid.comp.cursorY2;
            if (cursorY > cursorY2)
            {
                cursorY = Grid.comp.cursorY2;
                cursorY2 = Grid.comp.cursorY;
            }

            // If any cell holds 0, those cells are passed to SetPuzzleSquareSprite with 1.
            // Otherwise cells holding 2 are passed with 0. blackwhitemode is already false when
            // these calls run.
            int newOnOff = 0;
            for (int index1 = cursorX; index1 < cursorX2 + 1; ++index1)
            {
                for (int index2 = cursorY; index2 < cursorY2 + 1; ++index2)
                {
                    if (Grid.comp.pixelsonoff[index1 + index2*Grid.comp.puzzlegridsize] == 0)
                        newOnOff = 1;
                }
            }

            for (int index1 = cursorX; index1 < cursorX2 + 1; ++index1)
            {
                for (int index2 = cursorY; index2 < cursorY2 + 1; ++index2)
                {
                    if (newOnOff == 0)
                    {
                        if (Grid.comp.pixelsonoff[index1 + index2*Grid.comp.puzzlegridsize] == 2)
                            Grid.comp.SetPuzzleSquareSprite(index1, index2, newOnOff, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
                    }
                    else if (Grid.comp.pixelsonoff[index1 + index2*Grid.comp.puzzlegridsize] == 0)
                        Grid.comp.SetPuzzleSquareSprite(index1, index2, newOnOff, Grid.comp.puzzlegridsize, false, Info.comp.whichcolourselected);
                }
            }
        }

        else
        {
            bool pressAllowed = true;
            // During the tutorial X is blocked except in state 11, which advances to 12, and in
            // state 19. A blocked press returns before the clue refresh below.
            if (Grid.comp.doingTutorial == 1)
            {
                pressAllowed = false;
                if (Grid.comp.tutorialState == 11)
                {
                    ++Grid.comp.tutorialState;
                    Grid.comp.tutorialStateChange = true;
                    pressAllowed = true;
                }

                if (Grid.comp.tutorialState == 19)
                    pressAllowed = true;
            }

            if (!pressAllowed)
                return;
            Sfx.instance.Play("select");
            this.blackwhitemode = false;
            this.HUDtick.localPositionX = this.XButton.localPositionX + 20f;
            this.HUDtick.hidden = false;
        }

        // -1 clears the colour-based clue adjustment. It runs after every X press that gets past
        // the tutorial gate.
        Grid.comp.TweakCluesBasedOnColorSelected(-1);
    }
}
