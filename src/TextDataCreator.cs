/*
 * Loads the puzzle tables for a grid puzzle game from tab-separated text resources, then answers
 * per-puzzle lookups for the pack selected by FrontEnd.comp.whichpuzzlepack. Each setup method
 * fetches one resource through Data.instance.GetText and walks it once per tagged section:
 * difficulty, token cost, rewards, clues and answers, plus tags, trophies, name maps or colours
 * for some packs. Each section fills that pack's fixed-size arrays, so a pack's setup must run
 * before its getters are used. Getters branch on the pack number, map puzzle numbers past a pack's
 * size to fixed fallbacks, and fall through to the main arrays for any pack number they do not
 * match. Pack 3 reuses the main data with each 20-wide row mirrored. A static multiply-with-carry
 * generator, seeded in Start and reseedable through SetSeed, supplies uniform doubles and integer
 * ranges.
 */
using System;
using UnityEngine;

/// <summary>
/// A Unity component reached as one shared instance through comp. The setup methods fill its arrays
/// and the getters below read them.
/// </summary>
public class TextDataCreator : MonoBehaviour {
  /// <summary>
  /// One TROPHYDATA row: collection number and name, its own position as trophynum, the puzzle that
  /// holds it, a row number, and a text key that getTrophyWord resolves through
  /// Supersonic.TextHandler.GetString.
  /// </summary>
  public struct trophyData {
    public int collectionnum;
    public string collectionname;
    public int trophynum;
    public int puzzlenum;
    public int rownum;
    public string word;
  }
  /// <summary>
  /// Fixed at 45 entries, which GetTrophyCollectionName and checkValidQuest treat as 15 sets of
  /// three. The TROPHYDATA section must hold at most 45 lines, or the fill loop indexes past the
  /// end and throws.
  /// </summary>
  private trophyData[] trophydata = new trophyData[45];

	/// <summary>
	/// State of the generator in GetUint, static and so shared by every instance. Each half is
	/// updated from its own value only, and GetUint combines the two into its output.
	/// </summary>
	static private uint m_w;	/* must not be zero */
	static private uint m_z;	/* must not be zero */

  /// <summary>
  /// Any value other than -1 makes getSectionReward return Titles.comp.getReplayReward in every
  /// pack, unless gacha mode is on. This class never assigns the field.
  /// </summary>
  public int forcedrewardamount;

  /// <summary>
  /// Assigned in Awake, so it holds the most recently woken instance and is null before any Awake
  /// has run.
  /// </summary>
  private static TextDataCreator m_component;

  public static TextDataCreator comp {
    get {
      return m_component;
    }
  }

  /// <summary>
  /// Main-pack tables for 400 puzzles, filled 20 values per line by setupPuzzles. The index is the
  /// puzzle number; pack 3 getters first mirror that number within its 20-wide row.
  /// </summary>
  private int[] DifficultyPerPuzzle = new int[400];
  private int[] TokenCostPerPuzzle = new int[400];
  private int[] sectionRewards = new int[400];
  private int[] questRewards = new int[20];

  /// <summary>
  /// Theme flags for the main puzzles, one PUZZLETAGS line each. They are read only through the
  /// getIsIt getters, which return false for any pack other than 0.
  /// </summary>
  private bool[] isItAnAnimal = new bool[400];
  private bool[] isItFlight = new bool[400];
  private bool[] isItTransport = new bool[400];
  private bool[] isItPeople = new bool[400];
  private bool[] isItFood = new bool[400];

  /// <summary>
  /// puzzlesize holds the clue count from each ACROSS line. The clue and answer arrays give each
  /// puzzle 15 slots, at puzzle * 15 + line, so 400 puzzles need 6000 slots and a puzzle has at
  /// most 15 lines. Each answers entry packs one row into an int bit mask.
  /// </summary>
  private int[] puzzlesize = new int[400];
  private string[] acrossClues = new string[6000];
  private string[] downClues = new string[6000];
  private int[] answers = new int[6000];

  // ********************************************************
  // *** SUMMER PACK VARIABLES ******************************
  // ********************************************************
  private int[] SummerDifficultyPerPuzzle = new int[64];
  /// <summary>
  /// Summer pack, read when whichpuzzlepack is 1: 64 puzzles at 8 values per line. Clue and answer
  /// slots follow the main 15-per-puzzle layout, 64 * 15 = 960.
  /// </summary>
  private int[] SummerTokenCostPerPuzzle = new int[64];
  private int[] SummersectionRewards = new int[64];

  private int[] Summerpuzzlesize = new int[64];
  private string[] SummeracrossClues = new string[960];
  private string[] SummerdownClues = new string[960];
  private int[] Summeranswers = new int[960];

  // ********************************************************
  // *** WINTER PACK VARIABLES ******************************
  // ********************************************************
  private int[] WinterDifficultyPerPuzzle = new int[64];
  /// <summary>
  /// Winter pack, whichpuzzlepack 2, sized exactly like Summer: 64 puzzles at 8 per line and 960
  /// clue and answer slots.
  /// </summary>
  private int[] WinterTokenCostPerPuzzle = new int[64];
  private int[] WintersectionRewards = new int[64];

  private int[] Winterpuzzlesize = new int[64];
  private string[] WinteracrossClues = new string[960];
  private string[] WinterdownClues = new string[960];
  private int[] Winteranswers = new int[960];

  // ********************************************************
  // *** PET STORE PACK VARIABLES ***************************
  // ********************************************************
  private int[] PetStoreDifficultyPerPuzzle = new int[100];
  /// <summary>
  /// Pet Store pack, whichpuzzlepack 4: 100 puzzles at 10 values per line, with 1500 clue and
  /// answer slots at 15 per puzzle. The five packs after it use the same sizes.
  /// </summary>
  private int[] PetStoreTokenCostPerPuzzle = new int[100];
  private int[] PetStoresectionRewards = new int[100];

  private int[] PetStorepuzzlesize = new int[100];
  private string[] PetStoreacrossClues = new string[1500];
  private string[] PetStoredownClues = new string[1500];
  private int[] PetStoreanswers = new int[1500];

  // ********************************************************
  // *** RESTAURANT PACK VARIABLES ***************************
  // ********************************************************
  private int[] RestaurantDifficultyPerPuzzle = new int[100];
  /// <summary>
  /// Restaurant pack, whichpuzzlepack 5. Like Pet Store, getTokenCost applies no purchase check to
  /// it, unlike packs 7 to 12.
  /// </summary>
  private int[] RestaurantTokenCostPerPuzzle = new int[100];
  private int[] RestaurantsectionRewards = new int[100];

  private int[] Restaurantpuzzlesize = new int[100];
  private string[] RestaurantacrossClues = new string[1500];
  private string[] RestaurantdownClues = new string[1500];
  private int[] Restaurantanswers = new int[1500];

  // ********************************************************
  // *** HOME SWEET HOME PACK VARIABLES **********************
  // ********************************************************
  private int[] HomeSweetHomeDifficultyPerPuzzle = new int[100];
  /// <summary>
  /// Home Sweet Home pack, whichpuzzlepack 7. getTokenCost makes every puzzle free once
  /// PlayerProgress.IsHomeSweetHomeBought returns 1.
  /// </summary>
  private int[] HomeSweetHomeTokenCostPerPuzzle = new int[100];
  private int[] HomeSweetHomesectionRewards = new int[100];

  private int[] HomeSweetHomepuzzlesize = new int[100];
  private string[] HomeSweetHomeacrossClues = new string[1500];
  private string[] HomeSweetHomedownClues = new string[1500];
  private int[] HomeSweetHomeanswers = new int[1500];

  // ********************************************************
  // *** WILD ANIMALS PACK VARIABLES *************************
  // ********************************************************
  private int[] WildAnimalsDifficultyPerPuzzle = new int[100];
  /// <summary>
  /// Wild Animals pack, whichpuzzlepack 8. Its puzzles become free in getTokenCost once
  /// PlayerProgress.IsWildAnimalsBought returns 1.
  /// </summary>
  private int[] WildAnimalsTokenCostPerPuzzle = new int[100];
  private int[] WildAnimalssectionRewards = new int[100];

  private int[] WildAnimalspuzzlesize = new int[100];
  private string[] WildAnimalsacrossClues = new string[1500];
  private string[] WildAnimalsdownClues = new string[1500];
  private int[] WildAnimalsanswers = new int[1500];

  // ********************************************************
  // *** THEME PARK PACK VARIABLES ***************************
  // ********************************************************
  private int[] ThemeParkDifficultyPerPuzzle = new int[100];
  /// <summary>
  /// Theme Park pack, whichpuzzlepack 9. Its purchase check in getTokenCost is
  /// PlayerProgress.IsThemeParkBought.
  /// </summary>
  private int[] ThemeParkTokenCostPerPuzzle = new int[100];
  private int[] ThemeParksectionRewards = new int[100];

  private int[] ThemeParkpuzzlesize = new int[100];
  private string[] ThemeParkacrossClues = new string[1500];
  private string[] ThemeParkdownClues = new string[1500];
  private int[] ThemeParkanswers = new int[1500];

  // ********************************************************
  // *** ON THE BEACH PACK VARIABLES *************************
  // ********************************************************
  private int[] OnTheBeachDifficultyPerPuzzle = new int[100];
  /// <summary>
  /// On the Beach pack, whichpuzzlepack 10. Its purchase check in getTokenCost is
  /// PlayerProgress.IsOnTheBeachBought.
  /// </summary>
  private int[] OnTheBeachTokenCostPerPuzzle = new int[100];
  private int[] OnTheBeachsectionRewards = new int[100];

  private int[] OnTheBeachpuzzlesize = new int[100];
  private string[] OnTheBeachacrossClues = new string[1500];
  private string[] OnTheBeachdownClues = new string[1500];
  private int[] OnTheBeachanswers = new int[1500];

  // ********************************************************
  // *** NEW YORK PACK VARIABLES *****************************
  // ********************************************************
  private int[] NewYorkDifficultyPerPuzzle = new int[225];
  /// <summary>
  /// New York pack, whichpuzzlepack 11: 225 puzzles at 15 values per line. Its answers are a 15 x
  /// 15 char grid per puzzle rather than row masks, 225 * 225 = 50625 cells.
  /// </summary>
  private int[] NewYorkTokenCostPerPuzzle = new int[225];
  private int[] NewYorksectionRewards = new int[225];

  private int[] NewYorkpuzzlesize = new int[225];
  /// <summary>
  /// Up to six colours per puzzle, at puzzle * 6 + slot (225 * 6 = 1350). NewYorkNumColours holds
  /// how many of the six each puzzle uses.
  /// </summary>
  private Color[] NewYorkColours = new Color[1350];
  private int[] NewYorkNumColours = new int[225];
  private string[] NewYorkacrossClues = new string[3375];
  private string[] NewYorkdownClues = new string[3375];
  private char[] NewYorkanswers = new char[50625];
  /// <summary>
  /// One NMAP entry per line, in file order. Getters read it transposed, at (puzzle % 15) * 15 +
  /// puzzle / 15.
  /// </summary>
  private string[] NewYorkNameMap = new string[225];

  // ********************************************************
  // *** PARIS PACK VARIABLES ********************************
  // ********************************************************
  private int[] ParisDifficultyPerPuzzle = new int[225];
  /// <summary>
  /// Paris pack, whichpuzzlepack 12. It uses the New York layout throughout and is filled by
  /// setupParisPuzzles.
  /// </summary>
  private int[] ParisTokenCostPerPuzzle = new int[225];
  private int[] ParissectionRewards = new int[225];

  private int[] Parispuzzlesize = new int[225];
  private Color[] ParisColours = new Color[1350];
  private int[] ParisNumColours = new int[225];
  private string[] ParisacrossClues = new string[3375];
  private string[] ParisdownClues = new string[3375];
  private char[] Parisanswers = new char[50625];
  private string[] ParisNameMap = new string[225];

  void Awake() {
    // Unity calls Awake on loaded objects before any Start, so other components can reach comp
    // from their own Start.
    m_component = this;
  }

  // Use this for initialization
  void Start() {
    // Fixed nonzero seeds give the same sequence on every run. Because Start runs after Awake,
    // these assignments overwrite any SetSeed call made earlier.
    m_w = 521288629;
    m_z = 362436069;
  }
	
  // Update is called once per frame
  void Update() {
  }

  public void setupPuzzles() {
    // Fills every main-pack table from the WBPC_Puzzle text. Each section below is a separate pass
    // over the whole text, with lf's m_StartsWith.m_Require set to one tag. In each selected line
    // fields[0] is skipped and values start at fields[1].
    string url = "WBPC_Puzzle";

    // dataWeb holds the whole resource. Every pass re-scans it, so the order of sections within
    // the text does not matter; only the order of lines within one tag does.
    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    // tt counts puzzles across lines. Line k fills puzzles k*20 to k*20+19, so a 21st PUZZLETYPE
    // line would index past 400 and throw.
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      // Splitting drops empty fields, so an empty cell shifts later columns left. A line needs the
      // tag plus 20 non-empty values, or fields[1 + i] throws. int.TryParse stores 0 for a value
      // that does not parse.
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 20; i++) {
        int.TryParse(fields[1 + i], out DifficultyPerPuzzle[tt]);
        tt++;
      }
    }

    // numTrophies counts TROPHYDATA lines, and trophynum copies it, so trophies are numbered 0, 1,
    // 2 in file order whatever the file says.
    int numTrophies = 0;
    int q;

    lf.m_StartsWith.m_Require = new string[] { "TROPHYDATA" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      // Columns after the tag are: collection number, collection name, puzzle number, row number,
      // word key. The word is kept as a key, not resolved text.
      int.TryParse(fields[1], out trophydata[numTrophies].collectionnum);
      trophydata[numTrophies].collectionname = fields[2];
      trophydata[numTrophies].trophynum = numTrophies;
      int.TryParse(fields[3], out trophydata[numTrophies].puzzlenum);
      int.TryParse(fields[4], out trophydata[numTrophies].rownum);
      trophydata[numTrophies].word = fields[5];
      numTrophies++;
    }

    // Token costs use the same 20-per-line layout as PUZZLETYPE, so tt restarts at 0 for this
    // pass.
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 20; i++) {
        int.TryParse(fields[1 + i], out TokenCostPerPuzzle[tt]);
        tt++;
      }
    }

    tt = 0;
    // Raw reward values. getSectionReward later multiplies any value below 10 by 10.
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 20; i++) {
        int.TryParse(fields[1 + i], out sectionRewards[tt]);
        tt++;
      }
    }

    // Every QUESTREWARDS line writes the same 20 slots, indexed by i alone, so when several lines
    // match, the last one wins.
    lf.m_StartsWith.m_Require = new string[] { "QUESTREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 20; i++) {
        int.TryParse(fields[1 + i], out questRewards[i]);
      }
    }

    tt = 0;
    // One PUZZLETAGS line per puzzle, in order. fields[1] is not read. fields[2] to fields[6] are
    // the animal, flight, transport, people and food flags, each set only when its cell parses to
    // exactly 1.
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETAGS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      // Clearing each flag first means a second call to setupPuzzles does not keep flags from
      // earlier data for the lines it reaches.
      isItAnAnimal[tt] = false;
      isItFlight[tt] = false;
      isItTransport[tt] = false;
      isItPeople[tt] = false;
      isItFood[tt] = false;

      int.TryParse(fields[2], out q);
      if (q == 1) {
        isItAnAnimal[tt] = true;
      }
      int.TryParse(fields[3], out q);
      if (q == 1) {
        isItFlight[tt] = true;
      }
      int.TryParse(fields[4], out q);
      if (q == 1) {
        isItTransport[tt] = true;
      }
      int.TryParse(fields[5], out q);
      if (q == 1) {
        isItPeople[tt] = true;
      }
      int.TryParse(fields[6], out q);
      if (q == 1) {
        isItFood[tt] = true;
      }

      tt++; 
    }


    // Clearing all 6000 slots means a puzzle with fewer than 15 lines returns "" and an all-clear
    // row for its unused lines, not null.
    for (int i = 0; i < 6000; i++) {
      acrossClues[i] = "";
      downClues[i] = "";
      answers[i] = 0;
    }

    int n;
    
    // Each ACROSS line is one puzzle: fields[1] is the clue-line count n, stored as puzzlesize,
    // followed by n clue strings. Only this section sets puzzlesize.
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      puzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        acrossClues[tt * 15 + i] = fields[2 + i];
        
        // Each letter becomes its decimal offset from 'A', and the offsets are joined by two
        // spaces: "CAB" becomes "2  0  1", and "K" becomes "10". Subtracting two chars gives an
        // int, so the concatenation appends digits rather than a character.
        int nn = acrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (acrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        acrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }

    // DOWN lines have the same shape as ACROSS lines, but their count only bounds this loop;
    // puzzlesize keeps the ACROSS value.
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        downClues[tt * 15 + i] = fields[2 + i];
        
        int nn = downClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (downClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        downClues[tt * 15 + i] = ss;
      }
      tt++;
    }

    n = 0;
    tt = 0;
    // Each ANSWERS line gives n row strings for one puzzle, stored at puzzle * 15 + row.
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        // Builds a bit mask in which character j is bit j: 'x' sets the bit and any other
        // character leaves it clear. For example, "x.xx" gives 1 + 4 + 8 = 13.
        // getPixelStatusOnAPuzzle reads bit x back as column x.
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        answers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }




  // *******************************************************************************************************
  // * SUMMER PACK FUNCTIONS EXIST *************************************************************************
  // *******************************************************************************************************
  public void setupSummerPuzzles() {
    // Fills the Summer tables from WBPC_PuzzleSummer with the same passes as setupPuzzles, but 8
    // values per numeric line and no trophy, quest or tag sections.
    string url = "WBPC_PuzzleSummer";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      // Eight values per line over 64 slots, so each numeric section holds at most 8 lines.
      for (int i = 0; i < 8; i++) {
        int.TryParse(fields[1 + i], out SummerDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 8; i++) {
        int.TryParse(fields[1 + i], out SummerTokenCostPerPuzzle[tt]);
        tt++;
      }
    }

    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 8; i++) {
        int.TryParse(fields[1 + i], out SummersectionRewards[tt]);
        tt++;
      }
    }

    // Clears 960 slots, 64 puzzles times 15 lines, so unused clue lines read as "" and unused rows
    // as 0.
    for (int i = 0; i < 960; i++) {
      SummeracrossClues[i] = "";
      SummerdownClues[i] = "";
      Summeranswers[i] = 0;
    }

    int n;

    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    // Applies the main ACROSS conversion of letters to offsets from 'A'. The Summer puzzle sizes
    // also come only from this pass.
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      Summerpuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        SummeracrossClues[tt * 15 + i] = fields[2 + i];
        
        int nn = SummeracrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (SummeracrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        SummeracrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }

    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    // The DOWN count bounds the loop only; Summerpuzzlesize is left as the ACROSS pass set it.
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        SummerdownClues[tt * 15 + i] = fields[2 + i];
        
        int nn = SummerdownClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (SummerdownClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        SummerdownClues[tt * 15 + i] = ss;
      }
      tt++;
    }

    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    // Rows become bit masks exactly as in the main ANSWERS pass, with 'x' setting bit j.
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        Summeranswers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }



  // *******************************************************************************************************
  // * WINTER PACK FUNCTIONS EXIST *************************************************************************
  // *******************************************************************************************************
  public void setupWinterPuzzles() {
    // Identical to setupSummerPuzzles apart from the WBPC_PuzzleWinter resource and the Winter
    // arrays it fills.
    string url = "WBPC_PuzzleWinter";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      // Winter also takes 8 values per line, so a ninth PUZZLETYPE line would index past 64 and
      // throw.
      for (int i = 0; i < 8; i++) {
        int.TryParse(fields[1 + i], out WinterDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 8; i++) {
        int.TryParse(fields[1 + i], out WinterTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 8; i++) {
        int.TryParse(fields[1 + i], out WintersectionRewards[tt]);
        tt++;
      }
    }
    
    // Clears every Winter clue and answer slot before the fills below, which write only the lines
    // each puzzle supplies.
    for (int i = 0; i < 960; i++) {
      WinteracrossClues[i] = "";
      WinterdownClues[i] = "";
      Winteranswers[i] = 0;
    }
    
    int n;
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      Winterpuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        WinteracrossClues[tt * 15 + i] = fields[2 + i];
        
        int nn = WinteracrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (WinteracrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        WinteracrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        WinterdownClues[tt * 15 + i] = fields[2 + i];
        
        int nn = WinterdownClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (WinterdownClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        WinterdownClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    // Each Winter row string becomes an int with bit j set where character j is 'x'.
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        Winteranswers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }








  // *******************************************************************************************************
  // * PET STORE PACK FUNCTIONS EXIST ***********************************************************************
  // *******************************************************************************************************
  public void setupPetStorePuzzles() {
    // Fills the Pet Store tables from WBPC_PuzzlePetStore with the Summer passes, widened to 10
    // values per numeric line and 1500 clue slots.
    string url = "WBPC_PuzzlePetStore";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      // Ten values per line over 100 slots, so line k fills puzzles k*10 to k*10+9.
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out PetStoreDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out PetStoreTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out PetStoresectionRewards[tt]);
        tt++;
      }
    }
    
    // Clears 1500 slots, 100 puzzles times 15 lines.
    for (int i = 0; i < 1500; i++) {
      PetStoreacrossClues[i] = "";
      PetStoredownClues[i] = "";
      PetStoreanswers[i] = 0;
    }
    
    int n;
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      PetStorepuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        PetStoreacrossClues[tt * 15 + i] = fields[2 + i];
        
        int nn = PetStoreacrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          // Same conversion as elsewhere: letter 'E' becomes "4", with two spaces between
          // successive numbers.
          string temp = "" + (PetStoreacrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        PetStoreacrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        PetStoredownClues[tt * 15 + i] = fields[2 + i];
        
        int nn = PetStoredownClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (PetStoredownClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        PetStoredownClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        PetStoreanswers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }


  // *******************************************************************************************************
  // * RESTAURANT PACK FUNCTIONS EXIST **********************************************************************
  // *******************************************************************************************************
  public void setupRestaurantPuzzles() {
    // Fills the Restaurant tables from WBPC_PuzzleRestaurant, following setupPetStorePuzzles step
    // for step.
    string url = "WBPC_PuzzleRestaurant";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out RestaurantDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out RestaurantTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out RestaurantsectionRewards[tt]);
        tt++;
      }
    }
    
    // Clearing first means a reload leaves no clues from earlier text in slots the new text does
    // not reach.
    for (int i = 0; i < 1500; i++) {
      RestaurantacrossClues[i] = "";
      RestaurantdownClues[i] = "";
      Restaurantanswers[i] = 0;
    }
    
    int n;
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      Restaurantpuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        RestaurantacrossClues[tt * 15 + i] = fields[2 + i];
        
        int nn = RestaurantacrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (RestaurantacrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        RestaurantacrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        RestaurantdownClues[tt * 15 + i] = fields[2 + i];
        
        int nn = RestaurantdownClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (RestaurantdownClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        RestaurantdownClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      // n is the row count for this puzzle; rows past n keep the 0 written by the clearing loop.
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        Restaurantanswers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }

  // *******************************************************************************************************
  // * HOME SWEET HOME PACK FUNCTIONS EXIST ******************************************************************
  // *******************************************************************************************************
  public void setupHomeSweetHomePuzzles() {
    // Fills the Home Sweet Home tables from WBPC_PuzzleHomeSweetHome with the Pet Store passes and
    // sizes.
    string url = "WBPC_PuzzleHomeSweetHome";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out HomeSweetHomeDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out HomeSweetHomeTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out HomeSweetHomesectionRewards[tt]);
        tt++;
      }
    }
    
    for (int i = 0; i < 1500; i++) {
      HomeSweetHomeacrossClues[i] = "";
      HomeSweetHomedownClues[i] = "";
      HomeSweetHomeanswers[i] = 0;
    }
    
    int n;
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      // The clue-line count is stored as the puzzle's size and later returned by getpuzzlesize and
      // getDefaultNumPieces.
      HomeSweetHomepuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        HomeSweetHomeacrossClues[tt * 15 + i] = fields[2 + i];
        
        int nn = HomeSweetHomeacrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (HomeSweetHomeacrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        HomeSweetHomeacrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        HomeSweetHomedownClues[tt * 15 + i] = fields[2 + i];
        
        int nn = HomeSweetHomedownClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (HomeSweetHomedownClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        HomeSweetHomedownClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        HomeSweetHomeanswers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }

  // *******************************************************************************************************
  // * WILD ANIMALS PACK FUNCTIONS EXIST ****************************************************************
  // *******************************************************************************************************
  public void setupWildAnimalsPuzzles() {
    // Fills the Wild Animals tables from WBPC_PuzzleWildAnimals with the Pet Store passes and
    // sizes.
    string url = "WBPC_PuzzleWildAnimals";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out WildAnimalsDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out WildAnimalsTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out WildAnimalssectionRewards[tt]);
        tt++;
      }
    }
    
    for (int i = 0; i < 1500; i++) {
      WildAnimalsacrossClues[i] = "";
      WildAnimalsdownClues[i] = "";
      WildAnimalsanswers[i] = 0;
    }
    
    int n;
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      WildAnimalspuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        // The raw clue text is stored first and then replaced in place by its converted number
        // string.
        WildAnimalsacrossClues[tt * 15 + i] = fields[2 + i];
        
        int nn = WildAnimalsacrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (WildAnimalsacrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        WildAnimalsacrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        WildAnimalsdownClues[tt * 15 + i] = fields[2 + i];
        
        int nn = WildAnimalsdownClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (WildAnimalsdownClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        WildAnimalsdownClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        WildAnimalsanswers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }


  // *******************************************************************************************************
  // * THEME PARK PACK FUNCTIONS EXIST *******************************************************************
  // *******************************************************************************************************
  public void setupThemeParkPuzzles() {
    // Fills the Theme Park tables from WBPC_PuzzleThemePark with the Pet Store passes and sizes.
    string url = "WBPC_PuzzleThemePark";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out ThemeParkDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out ThemeParkTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out ThemeParksectionRewards[tt]);
        tt++;
      }
    }
    
    for (int i = 0; i < 1500; i++) {
      ThemeParkacrossClues[i] = "";
      ThemeParkdownClues[i] = "";
      ThemeParkanswers[i] = 0;
    }
    
    int n;
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      ThemeParkpuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        ThemeParkacrossClues[tt * 15 + i] = fields[2 + i];
        
        int nn = ThemeParkacrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (ThemeParkacrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        // Overwrites the raw letters with the converted text, so only the number string remains
        // for getAcrossClueText.
        ThemeParkacrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        ThemeParkdownClues[tt * 15 + i] = fields[2 + i];
        
        int nn = ThemeParkdownClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (ThemeParkdownClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        ThemeParkdownClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        ThemeParkanswers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }

  // *******************************************************************************************************
  // * ON THE BEACH PACK FUNCTIONS EXIST ****************************************************************
  // *******************************************************************************************************
  public void setupOnTheBeachPuzzles() {
    // Fills the On the Beach tables from WBPC_PuzzleOnTheBeach with the Pet Store passes and
    // sizes.
    string url = "WBPC_PuzzleOnTheBeach";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out OnTheBeachDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out OnTheBeachTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 10; i++) {
        int.TryParse(fields[1 + i], out OnTheBeachsectionRewards[tt]);
        tt++;
      }
    }
    
    for (int i = 0; i < 1500; i++) {
      OnTheBeachacrossClues[i] = "";
      OnTheBeachdownClues[i] = "";
      OnTheBeachanswers[i] = 0;
    }
    
    int n;
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      OnTheBeachpuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        OnTheBeachacrossClues[tt * 15 + i] = fields[2 + i];
        
        int nn = OnTheBeachacrossClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (OnTheBeachacrossClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        OnTheBeachacrossClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        OnTheBeachdownClues[tt * 15 + i] = fields[2 + i];
        
        int nn = OnTheBeachdownClues[tt * 15 + i].Length;
        string ss = "";
        for (int kk = 0; kk < nn; kk++) {
          string temp = "" + (OnTheBeachdownClues[tt * 15 + i][kk] - 'A');
          ss += temp;
          if (kk != nn - 1) {
            ss += "  ";
          }
        }
        OnTheBeachdownClues[tt * 15 + i] = ss;
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int ans = 0;
        int len = s.Length;
        int tokenvalue = 1;
        for (int j = 0; j < len; j++) {
          if (s[j] == 'x') {
            ans += tokenvalue;
          }
          tokenvalue = tokenvalue * 2;
        }
        // Stores the finished mask for row i of puzzle tt.
        OnTheBeachanswers[tt * 15 + i] = ans;
      }
      tt++;
    }
  }

  // *******************************************************************************************************
  // * NEW YORK PACK FUNCTIONS EXIST *********************************************************************
  // *******************************************************************************************************
  public void setupNewYorkPuzzles() {
    // Fills the New York tables from WBPC_PuzzleNewYork: 15 values per numeric line over 225
    // puzzles, plus the NMAP and COLOURS sections. Clues are stored verbatim with no letter
    // conversion. Answers are copied as raw characters into a 15 x 15 grid per puzzle instead of
    // bit masks.
    string url = "WBPC_PuzzleNewYork";

    string dataWeb = Data.instance.GetText(url);

    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      // Fifteen values per line over 225 slots, so each numeric section holds at most 15 lines.
      for (int i = 0; i < 15; i++) {
        int.TryParse(fields[1 + i], out NewYorkDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 15; i++) {
        int.TryParse(fields[1 + i], out NewYorkTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 15; i++) {
        int.TryParse(fields[1 + i], out NewYorksectionRewards[tt]);
        tt++;
      }
    }
    
    // One name key per NMAP line, in file order; fields[1] is the only column read.
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "NMAP" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      NewYorkNameMap[tt] = fields[1];
      tt++;
    }
    
    // Clears the 3375 clue slots. The answer grid is not cleared, so cells a row string does not
    // reach keep their previous content, which is the char default '\0' on first load.
    for (int i = 0; i < 225 * 15; i++) {
      NewYorkacrossClues[i] = "";
      NewYorkdownClues[i] = "";
    }
    
    // Each COLOURS line is one puzzle. After the tag, each field is "r,g,b" in the range 0 to 255,
    // scaled to 0..1: "255,128,0" becomes (1, 0.502, 0). temp starts as white, so alpha stays 1.
    lf.m_StartsWith.m_Require = new string[] { "COLOURS" };
    string[] dWeb = Supersonic.TextUtils.Lines(dataWeb, lf);
    tt = 0;
    Color temp = Color.white;
    foreach (string l in dWeb) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      // ttt counts fields including the tag, so colour k of line L goes to slot L*6 + k. A line
      // with more than six colours would write into the next puzzle's block.
      int ttt = 0;
      foreach (string s in fields) {
        if (ttt != 0) {
          string[] rgb = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
          int i;
          int.TryParse(rgb[0], out i);
          temp.r = i/255.0f;
          int.TryParse(rgb[1], out i);
          temp.g = i/255.0f;
          int.TryParse(rgb[2], out i);
          temp.b = i/255.0f;
          NewYorkColours[tt + ttt - 1] = temp;
        }
        ttt++;
      }
      // tt advances by 6 per line, so tt / 6 is the line number, and ttt - 1 is the number of
      // colours the line held.
      NewYorkNumColours[tt/6] = ttt-1;
      tt+=6;
    }

    int n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    // puzzlesize comes from the ACROSS count, as in the other packs, but the clue strings are kept
    // exactly as read.
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      NewYorkpuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        NewYorkacrossClues[tt * 15 + i] = fields[2 + i];
      }
      tt++;

    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        NewYorkdownClues[tt * 15 + i] = fields[2 + i];
      }
      tt++;
    }
  
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      // Row i of puzzle tt starts at tt*225 + i*15, and column j adds j. For example, puzzle 2,
      // row 3, column 4 lands at 450 + 45 + 4 = 499. Rows longer than 15 characters would spill
      // into the next row.
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int max = s.Length;
        int at = tt * 15 * 15 + i * 15;
        for (int j = 0; j < max; j++) {
          char _r = s[j];
          NewYorkanswers[at + j] = _r;
        }
      }
      tt++;
    }
  }

  // *******************************************************************************************************
  // * PARIS PACK FUNCTIONS EXIST ********************************************************************
  // *******************************************************************************************************
  public void setupParisPuzzles() {
    // Fills the Paris tables from WBPC_PuzzleParis, following setupNewYorkPuzzles step for step.
    string url = "WBPC_PuzzleParis";

    string dataWeb = Data.instance.GetText(url);
    
    Supersonic.TextUtils.LineFilter lf = new Supersonic.TextUtils.LineFilter();
    int tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "PUZZLETYPE" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 15; i++) {
        int.TryParse(fields[1 + i], out ParisDifficultyPerPuzzle[tt]);
        tt++;
      }
    }
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "TOKENCOST" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 15; i++) {
        int.TryParse(fields[1 + i], out ParisTokenCostPerPuzzle[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < 15; i++) {
        int.TryParse(fields[1 + i], out ParissectionRewards[tt]);
        tt++;
      }
    }
    
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "NMAP" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      ParisNameMap[tt] = fields[1];
      tt++;
    }
    
    for (int i = 0; i < 225 * 15; i++) {
      ParisacrossClues[i] = "";
      ParisdownClues[i] = "";
    }
    
    lf.m_StartsWith.m_Require = new string[] { "COLOURS" };
    // The matching lines are gathered into an array once and then walked, as in the New York
    // COLOURS pass.
    string[] dWeb = Supersonic.TextUtils.Lines(dataWeb, lf);
    tt = 0;
    Color temp = Color.white;
    foreach (string l in dWeb) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int ttt = 0;
      foreach (string s in fields) {
        if (ttt != 0) {
          string[] rgb = s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
          int i;
          int.TryParse(rgb[0], out i);
          temp.r = i/255.0f;
          int.TryParse(rgb[1], out i);
          temp.g = i/255.0f;
          int.TryParse(rgb[2], out i);
          temp.b = i/255.0f;
          ParisColours[tt + ttt - 1] = temp;
        }
        ttt++;
      }
      ParisNumColours[tt/6] = ttt-1;
      tt+=6;
    }
    
    int n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ACROSS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      Parispuzzlesize[tt] = n;
      
      for (int i = 0; i < n; i++) {
        ParisacrossClues[tt * 15 + i] = fields[2 + i];
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "DOWN" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        ParisdownClues[tt * 15 + i] = fields[2 + i];
      }
      tt++;
    }
    
    n = 0;
    tt = 0;
    lf.m_StartsWith.m_Require = new string[] { "ANSWERS" };
    foreach (string l in Supersonic.TextUtils.Lines(dataWeb, lf)) {
      string[] fields = l.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
      int.TryParse(fields[1], out n);
      for (int i = 0; i < n; i++) {
        string s = fields[2 + i];
        int max = s.Length;
        // Same grid placement as New York: puzzle * 225 + row * 15 + column.
        int at = tt * 15 * 15 + i * 15;
        for (int j = 0; j < max; j++) {
          char _r = s[j];
          Parisanswers[at + j] = _r;
        }
      }
      tt++;
    }
  }











  /// <summary>
  /// Returns whether cell (x, y) of a puzzle is filled, by testing bit x of row y's mask in the
  /// current pack. In packs 1, 2 and 4 to 10, a puzzle past the pack's size gives a mask of 0 and
  /// so false. Packs 11 and 12 always give false, since their answers are colour grids read by
  /// getPixelColourOnAPuzzle.
  /// </summary>
  public bool getPixelStatusOnAPuzzle(int puzzle, int x, int y) {
    // Read before the pack checks as the default for pack 0 and unmatched packs; the branches
    // below replace it.
    int ans = answers[puzzle * 15 + y];
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (puzzle >= 64) {
        ans = 0;
      }
      else {
        ans = Summeranswers[puzzle * 15 + y];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (puzzle >= 64) {
        ans = 0;
      }
      else {
        ans = Winteranswers[puzzle * 15 + y];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (puzzle >= 100) {
        ans = 0;
      }
      else {
        ans = PetStoreanswers[puzzle * 15 + y];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (puzzle >= 100) {
        ans = 0;
      }
      else {
        ans = Restaurantanswers[puzzle * 15 + y];
      }
    }
     if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (puzzle >= 100) {
        ans = 0;
      }
      else {
        ans = HomeSweetHomeanswers[puzzle * 15 + y];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (puzzle >= 100) {
        ans = 0;
      }
      else {
        ans = WildAnimalsanswers[puzzle * 15 + y];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (puzzle >= 100) {
        ans = 0;
      }
      else {
        ans = ThemeParkanswers[puzzle * 15 + y];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (puzzle >= 100) {
        ans = 0;
      }
      else {
        ans = OnTheBeachanswers[puzzle * 15 + y];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      ans = 0;
    }
   if (FrontEnd.comp.whichpuzzlepack == 12) {
      ans = 0;
    }
    // Mirrors the column within its 20-wide row: puzzle 23 has column 3, reversed to 16, in row 1,
    // so it reads main puzzle 36. The bit is mirrored too: with puzzlesize 10, x = 0 tests bit 9.
    if (FrontEnd.comp.whichpuzzlepack == 3) {
      int scn = puzzle % 20;
      scn = 19 - scn;
      int row = puzzle / 20;
      int nscn = scn + row * 20;
      ans = answers[nscn * 15 + y];
      int tokenvalue = 1;
      int tmax = puzzlesize[nscn] - 1 - x;
      for (int i = 0; i < tmax; i++) {
        tokenvalue = tokenvalue * 2;
      }
      if ((ans & tokenvalue) == tokenvalue) {
        return true;
      }
      return false;
    }
    else {
      // tokenvalue ends as 2 to the power x, so x = 3 tests the bit worth 8.
      int tokenvalue = 1;
      for (int i = 0; i < x; i++) {
        tokenvalue = tokenvalue * 2;
      }
      if ((ans & tokenvalue) == tokenvalue) {
        return true;
      }
      return false;
    }
  }
  /// <summary>
  /// For packs 11 and 12, returns the colour slot of cell (x, y), with y as the row. 'o' maps to 0,
  /// and any other char maps to its offset from '0', so '3' gives 3 and an unwritten '\0' gives
  /// -48. Every other pack returns 0.
  /// </summary>
  public int getPixelColourOnAPuzzle(int puzzle, int x, int y) {
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      char ans = NewYorkanswers[puzzle * 15 * 15 + x + y * 15];
      if (ans == 'o') {
        return 0;//black
      }
      return ans - '0';
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      char ans = Parisanswers[puzzle * 15 * 15 + x + y * 15];
      if (ans == 'o') {
        return 0;//black
      }
      return ans - '0';
    }
    return 0;
  }

  /// <summary>
  /// Tags exist only for the main pack, so any other pack returns false without reading the array.
  /// </summary>
  public bool getIsItFlight(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack != 0) {
      return false;
    }
    return isItFlight[puzzle];
  }

  public bool getIsItTransport(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack != 0) {
      return false;
    }
    return isItTransport[puzzle];
  }

  public bool getIsItAnAnimal(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack != 0) {
      return false;
    }
    return isItAnAnimal[puzzle];
  }

  public bool getIsItPeople(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack != 0) {
      return false;
    }
    return isItPeople[puzzle];
  }

  public bool getIsItFood(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack != 0) {
      return false;
    }
    return isItFood[puzzle];
  }

  /// <summary>
  /// wordNum indexes trophydata directly and must be 0 to 44.
  /// </summary>
  public string getTrophyWord(int wordNum) {
    return Supersonic.TextHandler.GetString(trophydata[wordNum].word);
  }

  /// <summary>
  /// Returns the index of the first trophy whose puzzlenum equals place. It returns -1 in gacha
  /// mode, outside pack 0, or when no trophy matches. If two trophies share a puzzle, the lower
  /// index wins.
  /// </summary>
  public int IsSquareaTrophySquare(int place) {
    if (FrontEnd.comp.gachaButtonPressed == 1) {
      return -1;
    }
    if (FrontEnd.comp.whichpuzzlepack != 0) {
      return -1;
    }
    for (int i = 0; i < 45; i++) {
      if (trophydata[i].puzzlenum == place) {
        return i;
      }
    }
    return -1;
  }

  public string GetTrophyCollectionName(int tNum) {
    // Trophies come three per set: tNum 7 gives set 7 / 3 + 1 = 3 and the key "PCtrophyset3Mess".
    return Supersonic.TextHandler.GetString("PCtrophyset" + ((tNum / 3) + 1) + "Mess");
  }

  /// <summary>
  /// Returns the clue-line count of a puzzle, branch for branch the same as getpuzzlesize. Puzzles
  /// past a pack's size give 15, pack 3 mirrors the main index, and unmatched pack numbers read the
  /// main sizes.
  /// </summary>
  public int getDefaultNumPieces(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (puzzle >= 64) {
        return 15;
      }
      else {
        return Summerpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (puzzle >= 64) {
        return 15;
      }
      else {
        return Winterpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 3) {
      int scn = puzzle % 20;
      scn = 19 - scn;
      int row = puzzle / 20;
      int nscn = scn + row * 20;
      return puzzlesize[nscn];
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return PetStorepuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return Restaurantpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return HomeSweetHomepuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return WildAnimalspuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return ThemeParkpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return OnTheBeachpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (puzzle >= 225) {
        return 15;
      }
      else {
        return NewYorkpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (puzzle >= 225) {
        return 15;
      }
      else {
        return Parispuzzlesize[puzzle];
      }
    }
    return puzzlesize[puzzle];
  }

  /// <summary>
  /// Gacha mode returns 0 before any pack check, and puzzles past a pack's size also give 0. Pack 3
  /// mirrors the column, so its puzzle 0 reads main puzzle 19.
  /// </summary>
  public int getDifficulty(int puzzle) {
    if (FrontEnd.comp.gachaButtonPressed == 1) {
      return 0;
    }
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (puzzle >= 64) {
        return 0;
      }
      else {
        return SummerDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (puzzle >= 64) {
        return 0;
      }
      else {
        return WinterDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 3) {
      int scn = puzzle % 20;
      scn = 19 - scn;
      int row = puzzle / 20;
      int nscn = scn + row * 20;
      return DifficultyPerPuzzle[nscn];
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (puzzle >= 100) {
        return 0;
      }
      else {
        return PetStoreDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (puzzle >= 100) {
        return 0;
      }
      else {
        return RestaurantDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (puzzle >= 100) {
        return 0;
      }
      else {
        return HomeSweetHomeDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (puzzle >= 100) {
        return 0;
      }
      else {
        return WildAnimalsDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (puzzle >= 100) {
        return 0;
      }
      else {
        return ThemeParkDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (puzzle >= 100) {
        return 0;
      }
      else {
        return OnTheBeachDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (puzzle >= 225) {
        return 0;
      }
      else {
        return NewYorkDifficultyPerPuzzle[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (puzzle >= 225) {
        return 0;
      }
      else {
        return ParisDifficultyPerPuzzle[puzzle];
      }
    }
    return DifficultyPerPuzzle[puzzle];
  }

  /// <summary>
  /// Gives the same results as getDefaultNumPieces. getDownClueText calls it to mirror pack 3 down
  /// clues.
  /// </summary>
  public int getpuzzlesize(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (puzzle >= 64) {
        return 15;
      }
      else {
        return Summerpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (puzzle >= 64) {
        return 15;
      }
      else {
        return Winterpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 3) {
      int scn = puzzle % 20;
      scn = 19 - scn;
      int row = puzzle / 20;
      int nscn = scn + row * 20;
      return puzzlesize[nscn];
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return PetStorepuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return Restaurantpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return HomeSweetHomepuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return WildAnimalspuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return ThemeParkpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (puzzle >= 100) {
        return 15;
      }
      else {
        return OnTheBeachpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (puzzle >= 225) {
        return 15;
      }
      else {
        return NewYorkpuzzlesize[puzzle];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (puzzle >= 225) {
        return 15;
      }
      else {
        return Parispuzzlesize[puzzle];
      }
    }
    return puzzlesize[puzzle];
  }

  /// <summary>
  /// Returns clue line clueline of a puzzle in the current pack, or "error" for a puzzle past the
  /// pack's size. Converted packs return numbers joined by two spaces; packs 11 and 12 return clues
  /// as stored.
  /// </summary>
  public string getAcrossClueText(int puzzle, int clueline) {
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (puzzle >= 64) {
        return "error";
      }
      else {
        return SummeracrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (puzzle >= 64) {
        return "error";
      }
      else {
        return WinteracrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 3) {
      int scn = puzzle % 20;
      scn = 19 - scn;
      int row = puzzle / 20;
      int nscn = scn + row * 20;

      // Pack 3 reverses the numbers of the main clue to match its mirrored grid. "2  0  5" splits
      // into three parts, because the empty entries between the two spaces are dropped, and is
      // rebuilt as "5  0  2".
      string[] s = acrossClues[nscn * 15 + clueline].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
      string ss = "";
      int ttot = s.Length;
      for (int i = 0; i < ttot; i++) {
        ss += s[ttot - 1 - i];
        if (i < ttot - 1) {
          ss += "  ";
        }
      }
      return ss;
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return PetStoreacrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return RestaurantacrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return HomeSweetHomeacrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return WildAnimalsacrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return ThemeParkacrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return OnTheBeachacrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (puzzle >= 225) {
        return "error";
      }
      else {
        return NewYorkacrossClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (puzzle >= 225) {
        return "error";
      }
      else {
        return ParisacrossClues[puzzle * 15 + clueline];
      }
    }
    return acrossClues[puzzle * 15 + clueline];
  }
  /// <summary>
  /// Uses the same pack dispatch and "error" fallback as getAcrossClueText, but reads the down
  /// clues.
  /// </summary>
  public string getDownClueText(int puzzle, int clueline) {
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (puzzle >= 64) {
        return "error";
      }
      else {
        return SummerdownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (puzzle >= 64) {
        return "error";
      }
      else {
        return WinterdownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 3) {
      int scn = puzzle % 20;
      scn = 19 - scn;
      int row = puzzle / 20;
      int nscn = scn + row * 20;
      int ns = getpuzzlesize(puzzle) - 1 - clueline;
      return downClues[nscn * 15 + ns];
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return PetStoredownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return RestaurantdownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return HomeSweetHomedownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return WildAnimalsdownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return ThemeParkdownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (puzzle >= 100) {
        return "error";
      }
      else {
        return OnTheBeachdownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (puzzle >= 225) {
        return "error";
      }
      else {
        return NewYorkdownClues[puzzle * 15 + clueline];
      }
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (puzzle >= 225) {
        return "error";
      }
      else {
        return ParisdownClues[puzzle * 15 + clueline];
      }
    }
    return downClues[puzzle * 15 + clueline];
  }

  /// <summary>
  /// Builds a text key from the puzzle's column letter and its 1-based row, then resolves it with
  /// Supersonic.TextHandler.GetString. Summer puzzle 10 gives column 2 and row 1, so the key is
  /// "PCC2SummerMess". Packs with 10 puzzles per row divide by 10 instead of 8.
  /// </summary>
  public string getPuzzleNameString(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (puzzle >= 64) {
        return "error";
      }
      int puz = puzzle % 8;
      int row = puzzle / 8;
      return Supersonic.TextHandler.GetString("PC" + ((char)(puz + 65)) + (row + 1) + "SummerMess");
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (puzzle >= 64) {
        return "error";
      }
      int puz = puzzle % 8;
      int row = puzzle / 8;
      return Supersonic.TextHandler.GetString("PC" + ((char)(puz + 65)) + (row + 1) + "WinterMess");
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (puzzle >= 100) {
        return "error";
      }
      int puz = puzzle % 10;
      int row = puzzle / 10;
      return Supersonic.TextHandler.GetString("PC" + ((char)(puz + 65)) + (row + 1) + "PetStoreMess");
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (puzzle >= 100) {
        return "error";
      }
      int puz = puzzle % 10;
      int row = puzzle / 10;
      return Supersonic.TextHandler.GetString("PC" + ((char)(puz + 65)) + (row + 1) + "RestaurantMess");
    }
     if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (puzzle >= 100) {
        return "error";
      }
      int puz = puzzle % 10;
      int row = puzzle / 10;
      return Supersonic.TextHandler.GetString("PC" + ((char)(puz + 65)) + (row + 1) + "HomeSweetHomeMess");
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (puzzle >= 100) {
        return "error";
      }
      int puz = puzzle % 10;
      int row = puzzle / 10;
      return Supersonic.TextHandler.GetString("PC" + ((char)(puz + 65)) + (row + 1) + "WildAnimalsMess");
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (puzzle >= 100) {
        return "error";
      }
      int puz = puzzle % 10;
      int row = puzzle / 10;
      return Supersonic.TextHandler.GetString("PC" + ((char)(puz + 65)) + (row + 1) + "ThemeParkMess");
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (puzzle >= 100) {
        return "error";
      }
      int puz = puzzle % 10;
      int row = puzzle / 10;
      return Supersonic.TextHandler.GetString("PC" + ((char)(puz + 65)) + (row + 1) + "OnTheBeachMess");
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (puzzle >= 225) {
        return "error";
      }
      // New York and Paris read the name map transposed: puzzle 17 gives 2 * 15 + 1 = 31.
      int puz = puzzle % 15;
      int row = puzzle / 15;
      return Supersonic.TextHandler.GetString(NewYorkNameMap[puz * 15 + row] + "Mess");
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (puzzle >= 225) {
        return "error";
      }
      int puz = puzzle % 15;
      int row = puzzle / 15;
      return Supersonic.TextHandler.GetString(ParisNameMap[puz * 15 + row] + "Mess");
    }
    // Pack 0 and unmatched packs use 20 per row. Pack 3 mirrors the letter: puzzle 45 gives
    // "PCF3Mess" in pack 0 and "PCO3Mess" in pack 3.
    int puz2 = puzzle % 20;
    if (FrontEnd.comp.whichpuzzlepack == 3) {
      puz2 = 19 - puz2;
    }
    int row2 = puzzle / 20;
    return Supersonic.TextHandler.GetString("PC" + ((char)(puz2 + 65)) + (row2 + 1) + "Mess");
  }

  /// <summary>
  /// Returns an image file name built from the name map in packs 11 and 12, and "A1.png" in every
  /// other pack. The entry is read at the same transposed index as getPuzzleNameString uses.
  /// </summary>
  public string getnmappng(int puzzle) {
    string ss = "A1.png";
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      int row = puzzle / 15;
      int scn = (puzzle - (row * 15));
      int pos = scn * 15 + row;
      ss = NewYorkNameMap[pos];
      // Drops the first two characters. When more than three remain, the next two move to the end,
      // taking a following digit with them: "ZZab3name" becomes "ab3name" and then "nameab3.png",
      // while "ZZA1" gives "A1.png". The test against ':' passes digits, since ':' follows '9' in
      // ASCII, and any lower character too.
      ss = ss.Substring(2, ss.Length - 2);
      //now move the first 2 letters to the end
      if (ss.Length > 3) {
        string sss = ss.Substring(0, 2);
        ss = ss.Substring(2, ss.Length - 2);
        string st = ss.Substring(0, 1);
        if (st[0] < ':') {
          sss += st;
          ss = ss.Substring(1, ss.Length - 1);
        }
        ss += sss;
      }      
      ss += ".png";
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      int row = puzzle / 15;
      int scn = (puzzle - (row * 15));
      int pos = scn * 15 + row;
      ss = ParisNameMap[pos];
      ss = ss.Substring(2, ss.Length - 2);
      //now move the first 2 letters to the end
      if (ss.Length > 3) {
        string sss = ss.Substring(0, 2);
        ss = ss.Substring(2, ss.Length - 2);
        string st = ss.Substring(0, 1);
        if (st[0] < ':') {
          sss += st;
          ss = ss.Substring(1, ss.Length - 1);
        }
        ss += sss;
      }      
      ss += ".png";
    }
    return ss;
  }

  /// <summary>
  /// Returns the colour count stored per puzzle by the COLOURS pass in packs 11 and 12; other packs
  /// report one colour.
  /// </summary>
  public int GetNumberOfColoursInPuzzle(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      return NewYorkNumColours[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      return ParisNumColours[puzzle];
    }
    return 1;
  }
  /// <summary>
  /// Reads slot puzzle * 6 + colourslot, so colourslot must be 0 to 5 to stay inside the puzzle's
  /// block. Packs without colours return black.
  /// </summary>
  public Color GetColourInPuzzle(int puzzle, int colourslot) {
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      return NewYorkColours[puzzle * 6 + colourslot];
    }
    if (FrontEnd.comp.whichpuzzlepack == 12) {
      return ParisColours[puzzle * 6 + colourslot];
    }
    return Color.black;
  }

  /// <summary>
  /// Returns the cost to play a puzzle. In every pack, a puzzle whose PlayerProgress status is 2
  /// costs the timed-challenge price, and that check comes first. After it, packs 7 to 12 cost 0
  /// once bought, puzzles past the pack's size cost 10, and the rest cost the loaded table value.
  /// </summary>
  public int getTokenCost(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (puzzle >= 64) {
        return 10;
      }
      return SummerTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (puzzle >= 64) {
        return 10;
      }
      return WinterTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (puzzle >= 100) {
        return 10;
      }
      return PetStoreTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (puzzle >= 100) {
        return 10;
      }
      return RestaurantTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (PlayerProgress.IsHomeSweetHomeBought() == 1) {
        return 0;
      }
      if (puzzle >= 100) {
        return 10;
      }
      return HomeSweetHomeTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (PlayerProgress.IsWildAnimalsBought() == 1) {
        return 0;
      }
      if (puzzle >= 100) {
        return 10;
      }
      return WildAnimalsTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (PlayerProgress.IsThemeParkBought() == 1) {
        return 0;
      }
      if (puzzle >= 100) {
        return 10;
      }
      return ThemeParkTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (PlayerProgress.IsOnTheBeachBought() == 1) {
        return 0;
      }
      if (puzzle >= 100) {
        return 10;
      }
      return OnTheBeachTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (PlayerProgress.IsNewYorkBought() == 1) {
        return 0;
      }
      if (puzzle >= 225) {
        return 10;
      }
      return NewYorkTokenCostPerPuzzle[puzzle];
    }
   if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
        return PlayerProgress.getcostpertimedchallenge();
      }
      if (PlayerProgress.IsParisBought() == 1) {
        return 0;
      }
      if (puzzle >= 225) {
        return 10;
      }
      return ParisTokenCostPerPuzzle[puzzle];
    }
    // Pack 0 and unmatched packs, including 3, index the main table with the puzzle number as
    // given.
    if (PlayerProgress.GetStatusOfThisPuzzle(puzzle) == 2) {
      return PlayerProgress.getcostpertimedchallenge();
    }
    return TokenCostPerPuzzle[puzzle];
  }

  /// <summary>
  /// Returns the table cost without the status or purchase overrides, keeping the out-of-range
  /// value of 10.
  /// </summary>
  public int getInitialTokenCost(int puzzle) {
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (puzzle >= 64) {
        return 10;
      }
      return SummerTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (puzzle >= 64) {
        return 10;
      }
      return WinterTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (puzzle >= 100) {
        return 10;
      }
      return PetStoreTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (puzzle >= 100) {
        return 10;
      }
      return RestaurantTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (puzzle >= 100) {
        return 10;
      }
      return HomeSweetHomeTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (puzzle >= 100) {
        return 10;
      }
      return WildAnimalsTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (puzzle >= 100) {
        return 10;
      }
      return ThemeParkTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (puzzle >= 100) {
        return 10;
      }
      return OnTheBeachTokenCostPerPuzzle[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (puzzle >= 225) {
        return 10;
      }
      return NewYorkTokenCostPerPuzzle[puzzle];
    }
   if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (puzzle >= 225) {
        return 10;
      }
      return ParisTokenCostPerPuzzle[puzzle];
    }
    return TokenCostPerPuzzle[puzzle];
  }

  /// <summary>
  /// Gacha mode returns validGrids[0] % 4 + 1, which is 1 to 4 for non-negative values. Otherwise a
  /// forcedrewardamount other than -1 defers to Titles.comp.getReplayReward, and puzzles past a
  /// pack's size give 50. Stored values below 10 are multiplied by 10, so 5 pays 50 while 25 pays
  /// 25.
  /// </summary>
  public int getSectionReward(int puzzle) {
    if (FrontEnd.comp.gachaButtonPressed == 1) {
      return (Grid.comp.validGrids[0] % 4) + 1;
    }
    if (FrontEnd.comp.whichpuzzlepack == 1) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 64) {
        return 50;
      }
      if (SummersectionRewards[puzzle] < 10) {
        return SummersectionRewards[puzzle] * 10;
      }
      return SummersectionRewards[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 2) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 64) {
        return 50;
      }
      if (WintersectionRewards[puzzle] < 10) {
        return WintersectionRewards[puzzle] * 10;
      }
      return WintersectionRewards[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 100) {
        return 50;
      }
      if (PetStoresectionRewards[puzzle] < 10) {
        return PetStoresectionRewards[puzzle] * 10;
      }
      return PetStoresectionRewards[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 100) {
        return 50;
      }
      if (RestaurantsectionRewards[puzzle] < 10) {
        return RestaurantsectionRewards[puzzle] * 10;
      }
      return RestaurantsectionRewards[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 100) {
        return 50;
      }
      if (HomeSweetHomesectionRewards[puzzle] < 10) {
        return HomeSweetHomesectionRewards[puzzle] * 10;
      }
      return HomeSweetHomesectionRewards[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 100) {
        return 50;
      }
      if (WildAnimalssectionRewards[puzzle] < 10) {
        return WildAnimalssectionRewards[puzzle] * 10;
      }
      return WildAnimalssectionRewards[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 100) {
        return 50;
      }
      if (ThemeParksectionRewards[puzzle] < 10) {
        return ThemeParksectionRewards[puzzle] * 10;
      }
      return ThemeParksectionRewards[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 100) {
        return 50;
      }
      if (OnTheBeachsectionRewards[puzzle] < 10) {
        return OnTheBeachsectionRewards[puzzle] * 10;
      }
      return OnTheBeachsectionRewards[puzzle];
    }
    if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 225) {
        return 50;
      }
      if (NewYorksectionRewards[puzzle] < 10) {
        return NewYorksectionRewards[puzzle] * 10;
      }
      return NewYorksectionRewards[puzzle];
    }
   if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (forcedrewardamount != -1) {
        return Titles.comp.getReplayReward(puzzle);
      }
      if (puzzle >= 225) {
        return 50;
      }
      if (ParissectionRewards[puzzle] < 10) {
        return ParissectionRewards[puzzle] * 10;
      }
      return ParissectionRewards[puzzle];
    }
    // Main and unmatched packs keep the replay override and the scaling but have no range check,
    // and they index by the raw puzzle number.
    if (forcedrewardamount != -1) {
      return Titles.comp.getReplayReward(puzzle);
    }
    if (sectionRewards[puzzle] < 10) {
      return sectionRewards[puzzle] * 10;
    }
    return sectionRewards[puzzle];
  }

  /// <summary>
  /// Non-main packs get a flat 50. questGroup indexes the 20 loaded values, and values below 10 are
  /// scaled by 10.
  /// </summary>
  public int getQuestReward(int questGroup) {
    if (FrontEnd.comp.whichpuzzlepack != 0) {
      return 50;
    }
    if (questRewards[questGroup] < 10) {
      return questRewards[questGroup] * 10;
    }
    return questRewards[questGroup];
  }

  /// <summary>
  /// Returns false when a quest of type qt with target required can no longer be met from the
  /// player's remaining progress. It returns true otherwise, including for every type not listed.
  /// subtype is not read.
  /// </summary>
  public bool checkValidQuest(Quests.questType qt, int required, string subtype) {
    switch (qt) {
    case Quests.questType.FINDFLIGHT:
    case Quests.questType.FINDTRANSPORT:
    case Quests.questType.FINDPEOPLE:
    case Quests.questType.FINDANANIMAL:
    case Quests.questType.FINDFOOD:
    case Quests.questType.COMPLETETHEMEDSECTION:
    case Quests.questType.COMPLETEEASYSECTION:
    case Quests.questType.COMPLETEMEDIUMSECTION:
    case Quests.questType.COMPLETEHARDSECTION:
    case Quests.questType.COMPLETESUPERHARDSECTION:
      // Section quests count against the 400 main sections: with 390 done and required 12, left is
      // 10 and the quest is rejected.
      int left = (400 - PlayerProgress.GetNumberOfSectionsCompleted());
      if (left < required) {
        return false;
      }
      break;
    case Quests.questType.FINDATROPHY:
      // With 45 trophies in all, owning 40 leaves 5, so a quest needing 6 is rejected.
      left = (45 - PlayerProgress.GetNumberOfTrophiesOwned());
      if (left < required) {
        return false;
      }
      break;
    case Quests.questType.COMPLETEATROPHYSET:
      left = 0;
      // Counts the 15 three-trophy sets that still miss at least one trophy. The inner break stops
      // at the first unowned trophy, so a set counts only once.
      for (int i = 0; i < 15; i++) {
        for (int j = 0; j < 3; j++) {
          if (PlayerProgress.GetDoesPlayerOwnTrophy(i * 3 + j) != 1) {
            left++;
            break;
          }
        }
      }
      if (left < required) {
        return false;
      }
      break;
    // The top row is puzzles 0 to 19. A status of 2 or more counts as complete, and the quest is
    // rejected only when all 20 are complete.
    case Quests.questType.COMPLETETOPROW:
      left = 0;
      for (int i = 0; i < 20; i++) {
        if (PlayerProgress.GetStatusOfThisPuzzle(i) >= 2) {
          left++;
        }
      }
      if (left == 20) {
        return false;
      }
      break;
    case Quests.questType.COMPLETEBOTTOMROW:
      left = 0;
      // The bottom row is the last 20 of the 400 main puzzles.
      for (int i = 380; i < 400; i++) {
        if (PlayerProgress.GetStatusOfThisPuzzle(i) >= 2) {
          left++;
        }
      }
      if (left == 20) {
        return false;
      }
      break;
    // The left column is every 20th puzzle from 0; the right column below adds 19 to each.
    case Quests.questType.COMPLETELEFTCOLUMN:
      left = 0;
      for (int i = 0; i < 20; i++) {
        if (PlayerProgress.GetStatusOfThisPuzzle(i * 20) >= 2) {
          left++;
        }
      }
      if (left == 20) {
        return false;
      }
      break;
    case Quests.questType.COMPLETERIGHTCOLUMN:
      left = 0;
      for (int i = 0; i < 20; i++) {
        if (PlayerProgress.GetStatusOfThisPuzzle(i * 20 + 19) >= 2) {
          left++;
        }
      }
      if (left == 20) {
        return false;
      }
      break;
    default:
      return true;
    }
    return true;
  }

  public static void SetSeed(uint u, uint v) {
    // A zero argument leaves its half unchanged, so neither half can be set to zero through this
    // overload.
    if (u != 0) {
      m_w = u;
    }
    if (v != 0) {
      m_z = v;
    }
  }

  public static void SetSeed(uint u) {
    // Replaces only m_w and stores u without checking it, so callers must pass a nonzero value.
    m_w = u;
  }

  public static double GetUniform() {
    // GetUint ranges from 0 to 4294967295. Adding 1 and scaling gives just above 0 for 0 and just
    // under 1 for the maximum, so the result lies strictly between 0 and 1.
    return ((GetUint() + 1.0) * 2.328306435454494e-10);
  }

  public static int GetIntRandomRange(int start, int end) {
    double f;
    f = GetUniform();
    // Truncates toward zero. Since f is below 1, start 0 and end 10 yield 0 to 9, never 10.
    return (int) (start + ((end - start) * f));
  }

  // This is the heart of the multiply-with-carry PRNG
  private static uint GetUint() {
    // Each half multiplies its low 16 bits and adds its high 16 bits as the carry. Since 36970 *
    // 65535 stays below 2^32, neither update overflows. A half that is zero stays zero.
    m_z = 36969 * (m_z & 65535) + (m_z >> 16);
    m_w = 18000 * (m_w & 65535) + (m_w >> 16);
    // The shift drops the top 16 bits of m_z, and the sum wraps modulo 2^32, since C# uint
    // arithmetic is unchecked by default.
    return (m_z << 16) + m_w;  /* 32-bit result */
  }
}
