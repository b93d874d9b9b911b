/*
 * Holds the front-end menu's scene references and runtime state as fields of a partial
 * MonoBehaviour: touch and scroll tracking, a picture, lock, new-marker and digit set for each
 * puzzle pack on the map, parallel arrays for the card collection screen, and a fade overlay.
 * Awake stores the instance in m_component so other code can reach it through the static comp
 * property. Start then zeroes the logo speeds and background colour value.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public partial class FrontEnd : MonoBehaviour
{
    public NuiContainer puzzleBackgroundContainer;

    /// <summary>
    /// Public arrays are serialized by Unity, so their lengths and contents come from the Inspector
    /// rather than from code here.
    /// </summary>
    public SuSprite[] puzzleColourClueSprites;
    public SuSprite[] puzzleMapIconSprites;
    public Vector2[] puzzleMapIconSpritesminUV;
    public Vector2[] puzzleMapIconSpritesmaxUV;
    public Vector2[] puzzleMapIconSpritesSize;

    public SuSprite solvedpuzzlepicborder;
    public SuSprite solvedpuzzlepic;
    public int whichpuzzlepack;

    public NuiTouchArea frontendtouch;
    /// <summary>
    /// Private fields without initializers are not serialized by Unity and start at the C# default:
    /// zero vectors, 0f and false.
    /// </summary>
    Vector2 initialtouchpos;
    Vector2 originaltouchpos;
    public float xscroll;
    float xscrollspeed;
    float yscroll, yscrollspeed, yscrollaim, yscrolllastframe, yscrolllastframe2;
    bool gachapressed;
    float gachacapsuleanimation;

    bool touchingscroll;
    float firsttouchtime;
    bool madepresseddecision;
    float animcount;

    float returnxco;
    float returnyco;

    /// <summary>
    /// Starts at the default value of FrontendButtonTouched, because no initializer is given.
    /// </summary>
    FrontendButtonTouched buttontouchnum;
    int gachabuttontouchnum;
    /// <summary>
    /// Public and serialized, so a value saved in the Inspector replaces this 0 initializer when
    /// the component loads.
    /// </summary>
    public float ControlGachaRewardCount = 0;
    /// <summary>
    /// Unity calls Awake before Start on objects loaded together, so other components can use
    /// FrontEnd.comp from their own Start. If more than one FrontEnd wakes, each assignment
    /// overwrites the last and comp returns the most recent.
    /// </summary>
    void Awake()
    {
        m_component = this;
    }

    public NuiButton LockedPopup;
    public NuiFlowingText LockedPopupText;
    public NuiPicture LockedPopupPadlock;
    public NuiPicture LockedPopupPadlockprogress;

    public NuiPicture NavigationPane;

    public NuiMultiPicture NavigationLine;
    public NuiMultiPicture NavigationBartutorial;
    public NuiMultiPicture NavigationBarbiggest;
    public NuiMultiPicture NavigationBarsummer;
    public NuiMultiPicture NavigationBarwinter;
    public NuiMultiPicture NavigationBarpetstore;
    public NuiMultiPicture NavigationBarrestaurant;
    public NuiMultiPicture NavigationBarhomesweethome;
    public NuiMultiPicture NavigationBarwildanimals;
    public NuiMultiPicture NavigationBarthemepark;
    public NuiMultiPicture NavigationBaronthebeach;
    public NuiMultiPicture NavigationBarnewyork;
    public NuiMultiPicture NavigationBarparis;
    public NuiMultiPicture NavigationBarafterdark;
    public NuiMultiPicture NavigationBargacha;

    public NuiMultiPicture tutorialPicture;
    public NuiPicture tutorialComplete;
    public NuiText tutorialLabel;
    public NuiMultiPicture tutorialProgression1s;
    public float tutorialPictureXco;


    public NuiMultiPicture maingamePicture;
    public NuiPicture maingameComplete;
    public NuiText mainMenuLabel;
    public NuiMultiPicture maingameNew;
    public NuiMultiPicture maingameLock;
    public NuiMultiPicture mainmenuProgression100s;
    public NuiMultiPicture mainmenuProgression10s;
    public NuiMultiPicture mainmenuProgression1s;
    public float maingamePictureXco;


    public NuiMultiPicture summerPicture;
    public NuiPicture summerComplete;
    public NuiMultiPicture summerNew;
    public NuiMultiPicture summerLock;
    public NuiText summerLabel;
    public NuiMultiPicture summerProgression10s;
    public NuiMultiPicture summerProgression1s;
    public float summerPictureXco;

    public NuiMultiPicture winterPicture;
    public NuiPicture winterComplete;
    public NuiMultiPicture winterNew;
    public NuiMultiPicture winterLock;
    public NuiText winterLabel;
    public NuiMultiPicture winterProgression10s;
    public NuiMultiPicture winterProgression1s;
    public float winterPictureXco;


    public NuiMultiPicture petstorePicture;
    public NuiPicture petstoreComplete;
    public NuiMultiPicture petstoreNew;
    public NuiMultiPicture petstoreLock;
    /// <summary>
    /// Unlike the summer and winter groups, the later packs also carry a lockprogress picture and a
    /// hundreds digit, so any code that walks the packs must handle two field layouts.
    /// </summary>
    public NuiPicture petstorelockprogress;
    public NuiText petstoreLabel;
    public NuiMultiPicture petstoreProgression100s;
    public NuiMultiPicture petstoreProgression10s;
    public NuiMultiPicture petstoreProgression1s;
    public float petstorePictureXco;

    public NuiMultiPicture restaurantPicture;
    public NuiPicture restaurantComplete;
    public NuiMultiPicture restaurantNew;
    public NuiMultiPicture restaurantLock;
    public NuiPicture restaurantlockprogress;
    public NuiText restaurantLabel;
    public NuiMultiPicture restaurantProgression100s;
    public NuiMultiPicture restaurantProgression10s;
    public NuiMultiPicture restaurantProgression1s;
    public float restaurantPictureXco;

    public NuiMultiPicture homesweethomePicture;
    public NuiPicture homesweethomeComplete;
    public NuiMultiPicture homesweethomeNew;
    public NuiMultiPicture homesweethomeLock;
    public NuiPicture homesweethomelockprogress;
    public NuiText homesweethomeLabel;
    public NuiMultiPicture homesweethomeProgression100s;
    public NuiMultiPicture homesweethomeProgression10s;
    public NuiMultiPicture homesweethomeProgression1s;
    public float homesweethomePictureXco;

    public NuiMultiPicture wildanimalsPicture;
    public NuiPicture wildanimalsComplete;
    public NuiMultiPicture wildanimalsNew;
    public NuiMultiPicture wildanimalsLock;
    public NuiPicture wildanimalslockprogress;
    public NuiText wildanimalsLabel;
    public NuiMultiPicture wildanimalsProgression100s;
    public NuiMultiPicture wildanimalsProgression10s;
    public NuiMultiPicture wildanimalsProgression1s;
    public float wildanimalsPictureXco;


    public NuiMultiPicture themeparkPicture;
    public NuiPicture themeparkComplete;
    public NuiMultiPicture themeparkNew;
    public NuiMultiPicture themeparkLock;
    public NuiPicture themeparklockprogress;
    public NuiText themeparkLabel;
    public NuiMultiPicture themeparkProgression100s;
    public NuiMultiPicture themeparkProgression10s;
    public NuiMultiPicture themeparkProgression1s;
    public float themeparkPictureXco;


    public NuiMultiPicture onthebeachPicture;
    public NuiPicture onthebeachComplete;
    public NuiMultiPicture onthebeachNew;
    public NuiMultiPicture onthebeachLock;
    public NuiPicture onthebeachlockprogress;
    public NuiText onthebeachLabel;
    public NuiMultiPicture onthebeachProgression100s;
    public NuiMultiPicture onthebeachProgression10s;
    public NuiMultiPicture onthebeachProgression1s;
    public float onthebeachPictureXco;


    public NuiMultiPicture newyorkPicture;
    public NuiPicture newyorkComplete;
    public NuiMultiPicture newyorkNew;
    public NuiMultiPicture newyorkLock;
    public NuiPicture newyorklockprogress;
    public NuiText newyorkLabel;
    public NuiMultiPicture newyorkProgression100s;
    public NuiMultiPicture newyorkProgression10s;
    public NuiMultiPicture newyorkProgression1s;
    public float newyorkPictureXco;

    public NuiMultiPicture parisPicture;
    public NuiPicture parisComplete;
    public NuiMultiPicture parisNew;
    public NuiMultiPicture parisLock;
    public NuiPicture parislockprogress;
    public NuiText parisLabel;
    public NuiMultiPicture parisProgression100s;
    public NuiMultiPicture parisProgression10s;
    public NuiMultiPicture parisProgression1s;
    public float parisPictureXco;

    public NuiMultiPicture afterdarkPicture;
    public NuiPicture afterdarkComplete;
    public NuiMultiPicture afterdarkNew;
    public NuiMultiPicture afterdarkLock;
    public NuiPicture afterdarklockprogress;
    public NuiText afterdarkLabel;
    public NuiMultiPicture afterdarkProgression100s;
    public NuiMultiPicture afterdarkProgression10s;
    public NuiMultiPicture afterdarkProgression1s;
    public float afterdarkPictureXco;


    /// <summary>
    /// The gacha entry has no Complete picture and no digit counters, unlike the pack entries
    /// above.
    /// </summary>
    public NuiMultiPicture gachaPicture;
    public NuiMultiPicture gachaNew;
    public NuiMultiPicture gachaLock;
    public NuiPicture gachalockprogress;
    public NuiText gachaLabel;
    public float gachaPictureXco;

    /// <summary>
    /// Private and unserialized, so it stays null until code assigns it, even though it sits among
    /// Inspector-set references.
    /// </summary>
    NuiContainer CardCollectionContainer;

    public NuiPicture BackgroundCardCollection;
    public NuiTouchArea gachatouch;
    public NuiPicture CardCollectionPopup;
    /// <summary>
    /// Private float that starts at 0f on every load; the Inspector cannot preset it.
    /// </summary>
    float CardCollectionPopuponcontrol = 0f;
    public NuiFlowingText CardCollectionPopupText;
    public NuiButton CardCollectionPopupBackButton;
    public NuiButton CardCollectionPopupOKButton;
    public NuiText CardCollectionPopupOkButtonText;


    /// <summary>
    /// These card arrays are separate serialized arrays with no shared length check, so code
    /// indexing them together needs each one sized to match in the Inspector.
    /// </summary>
    public float[] CardGachaMachinesAnimDelay;
    public int[] CardBackgroundYcos;
    public bool[] CardSetIsOnScreen;
    public NuiMultiPicture[] CardBackgrounds;
    public NuiText[] CardTitlesText;
    public NuiText[] CardTitlesShadowText;
    public NuiMultiPicture[] CardGachaMachines;
    public NuiPicture[] CardTokens;
    public NuiMultiPicture[] CardTokensCost10s;
    public NuiMultiPicture[] CardTokensCost1s;
    public NuiMultiPicture animatedcapsule;
    public SuSprite[] gachacardsprites;
    public bool[] gachacardspriteused;
    /// <summary>
    /// Private and unserialized, so this array is null until code allocates it; indexing it before
    /// then throws a NullReferenceException.
    /// </summary>
    int[] cardusesthisgachacardsprite;
    public SuSprite gachacardrewardsprite;
    /// <summary>
    /// Private ints that start at 0 until code sets them.
    /// </summary>
    int firstcardinthiscollection;
			int lastcardinthiscollection;

    public NuiContainer mainmenuContainer;
    public NuiContainer mainmenuIconsContainer;

    /// <summary>
    /// Public, so the Inspector can give it a starting value other than 0.
    /// </summary>
    public int tutorialButtonPressed = 0;   //ie pressed from main menu
    public int gachaButtonPressed = 0; //ie pressed from main menu
    /// <summary>
    /// Private, so it always starts false, whereas the two public counters above may keep Inspector
    /// values.
    /// </summary>
    bool backButtonPressed = false; //ie pressed from main menu

    public NuiPicture fadebackground;
    /// <summary>
    /// No initializer, so fadeDir and fadeVal start at whatever the Inspector holds, or 0 if
    /// nothing is saved.
    /// </summary>
    public float fadeDir;
    public float fadeVal;

    /// <summary>
    /// Private, so Unity does not serialize these four floats; Start resets them explicitly.
    /// </summary>
    float logospeed;
    float logospeed2;
    float logospeed3;
    float backcolour;

    /// <summary>
    /// Returns m_component, which stays null until some FrontEnd's Awake has run. Callers that may
    /// run before that, or in a scene without a FrontEnd, get null.
    /// </summary>
    public static FrontEnd comp
    {
        get
        {
            return m_component;
        }
    }


    /// <summary>
    /// Unity runs Start once, after Awake and before the first Update of this component. It sets
    /// the four logo and background floats to 0f, the same value they already hold as unserialized
    /// private fields.
    /// </summary>
    void Start()
    {
        logospeed = 0f;
        logospeed2 = 0f;
        logospeed3 = 0f;
        backcolour = 0f;
    }//endof Start


}//endof class
