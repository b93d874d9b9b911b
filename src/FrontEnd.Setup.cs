/*
 * Runs the front end's screen changes: showing or hiding the start menu, and setting up the game
 * grid, map selection and gacha screens. setStartMenuItemsHidden toggles the menu widgets and
 * turns each pack's completed-section count into digit texture indices. To do so it sets
 * comp.whichpuzzlepack before each PlayerProgress.GetNumberOfSectionsCompleted call and restores
 * it afterwards. Button handlers such as MainPuzzleButtonPressed pick Example.newGameStatus and
 * arm the fade with fadeDir = 1 and fadeVal = 0. processFade then steps the black overlay each
 * frame and, once the screen is fully covered, calls the matching setup method and records the new
 * status in the menu history.
 */
using UnityEngine;

public partial class FrontEnd : MonoBehaviour
{
	public void setStartMenuItemsHidden(bool state)
	{
		// state true hides the menu and false shows it; the same flag drives every picture and
		// navigation bar below.
		frontendtouch.hiddenRecursive = state;
		// The card collection and gacha touch area are closed on every call, whichever way state
		// goes; only setupGachaSelection reopens them, after calling this method.
		CardCollectionContainer.hiddenRecursive = true;
		gachatouch.disabled = true;
		// The label colours are fixed values written on every call, so they are not affected by
		// state.
		mainMenuLabel.colour = Color.red;
		summerLabel.colour = new Color(1f, 0.57254905f, 0.03529412f);
		winterLabel.colour = Color.cyan;
		petstoreLabel.colour = Color.green;
		restaurantLabel.colour = new Color(0.5019608f, 0f, 1f);
		homesweethomeLabel.colour = Color.red;
		wildanimalsLabel.colour = Color.green;
		themeparkLabel.colour = new Color(0.5019608f, 0f, 1f);
		onthebeachLabel.colour = Color.blue;
		afterdarkLabel.colour = Color.blue;
		newyorkLabel.colour = new Color(0.5019608f, 0f, 1f);
		parisLabel.colour = new Color(1f, 0.57254905f, 0.03529412f);
		gachaLabel.colour = new Color(0.5019608f, 0f, 1f);
		NavigationPane.hidden = state;
		NavigationLine.hidden = state;
		NavigationBartutorial.hidden = state;
		NavigationBarbiggest.hidden = state;
		NavigationBarsummer.hidden = state;
		NavigationBarwinter.hidden = state;
		NavigationBarpetstore.hidden = state;
		NavigationBarrestaurant.hidden = state;
		NavigationBarhomesweethome.hidden = state;
		NavigationBarwildanimals.hidden = state;
		NavigationBarafterdark.hidden = state;
		NavigationBarthemepark.hidden = state;
		NavigationBaronthebeach.hidden = state;
		NavigationBarnewyork.hidden = state;
		NavigationBarparis.hidden = state;
		NavigationBargacha.hidden = state;
		// These checks come after the blanket assignments above, so the flags win: with
		// THEMEPARKANDBEACH or PARISON not equal to 1, those bars stay hidden even when state is
		// false.
		if (FrontEnd.THEMEPARKANDBEACH != 1)
		{
			NavigationBarthemepark.hidden = true;
			NavigationBaronthebeach.hidden = true;
		}
		if (FrontEnd.PARISON != 1)
		{
			NavigationBarparis.hidden = true;
		}
		maingamePicture.hiddenRecursive = state;
		// The current pack is saved here and restored on the last line, because each section count
		// below is taken after overwriting comp.whichpuzzlepack with that pack's number.
		int previousPuzzlePack = comp.whichpuzzlepack;
		comp.whichpuzzlepack = 0;
		int numberOfSectionsCompleted = PlayerProgress.GetNumberOfSectionsCompleted();
		// The "complete" badge appears only when the menu is being shown and the count has reached
		// the pack's size. The thresholds here and below are 400, 64, 100 and 225, the same
		// per-pack icon counts used in SetpuzzleMapContainerHiddenRecursive.
		if (numberOfSectionsCompleted >= 400 && !state)
		{
			maingameComplete.hidden = false;
		}
		else
		{
			maingameComplete.hidden = true;
		}
		int textureIndex = 0;
		int textureIndex2 = 0;
		int mainRemainder = numberOfSectionsCompleted;
		// Splits the count into three digit textures, e.g. 237 gives hundreds 2, remainder 37,
		// tens 3, ones 7; a count of 5 skips both branches and gives 0, 0, 5.
		if (mainRemainder >= 100)
		{
			textureIndex = mainRemainder / 100;
			mainRemainder -= textureIndex * 100;
		}
		if (mainRemainder >= 10)
		{
			textureIndex2 = mainRemainder / 10;
			mainRemainder -= textureIndex2 * 10;
		}
		int textureIndex3 = mainRemainder;
		mainmenuProgression100s.textureIndex = textureIndex;
		mainmenuProgression10s.textureIndex = textureIndex2;
		mainmenuProgression1s.textureIndex = textureIndex3;
		tutorialPicture.hiddenRecursive = state;
		int textureIndex4 = 0;
		// The tutorial counter has a single digit, 1 once the first puzzle is beaten and 0
		// otherwise; the same value decides its badge.
		if (PlayerProgress.HasPlayerBeatenFirstPuzzle())
		{
			textureIndex4 = 1;
		}
		tutorialProgression1s.textureIndex = textureIndex4;
		if (textureIndex4 == 1 && !state)
		{
			tutorialComplete.hidden = false;
		}
		else
		{
			tutorialComplete.hidden = true;
		}
		summerPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 1;
		int numberOfSectionsCompleted2 = PlayerProgress.GetNumberOfSectionsCompleted();
		// Summer uses only tens and ones digits, e.g. 64 becomes 6 and 4.
		if (numberOfSectionsCompleted2 >= 64 && !state)
		{
			summerComplete.hidden = false;
		}
		else
		{
			summerComplete.hidden = true;
		}
		int summerTens = 0;
		int summerOnes = 0;
		int summerRemainder = numberOfSectionsCompleted2;
		if (summerRemainder >= 10)
		{
			summerTens = summerRemainder / 10;
			summerRemainder -= summerTens * 10;
		}
		summerOnes = summerRemainder;
		summerProgression10s.textureIndex = summerTens;
		summerProgression1s.textureIndex = summerOnes;
		winterPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 2;
		int numberOfSectionsCompleted3 = PlayerProgress.GetNumberOfSectionsCompleted();
		// Winter follows the summer pattern: pack 2, threshold 64, two digits.
		if (numberOfSectionsCompleted3 >= 64 && !state)
		{
			winterComplete.hidden = false;
		}
		else
		{
			winterComplete.hidden = true;
		}
		int winterTens = 0;
		int winterOnes = 0;
		int winterRemainder = numberOfSectionsCompleted3;
		if (winterRemainder >= 10)
		{
			winterTens = winterRemainder / 10;
			winterRemainder -= winterTens * 10;
		}
		winterOnes = winterRemainder;
		winterProgression10s.textureIndex = winterTens;
		winterProgression1s.textureIndex = winterOnes;
		afterdarkPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 3;
		int numberOfSectionsCompleted4 = PlayerProgress.GetNumberOfSectionsCompleted();
		// Pack 3 uses the same 400 threshold and three-digit split as the main game (pack 0).
		if (numberOfSectionsCompleted4 >= 400 && !state)
		{
			afterdarkComplete.hidden = false;
		}
		else
		{
			afterdarkComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		int packRemainder = numberOfSectionsCompleted4;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		afterdarkProgression100s.textureIndex = textureIndex;
		afterdarkProgression10s.textureIndex = textureIndex2;
		afterdarkProgression1s.textureIndex = textureIndex3;
		petstorePicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 4;
		int numberOfSectionsCompleted5 = PlayerProgress.GetNumberOfSectionsCompleted();
		// Packs 4, 5, 7, 8, 9 and 10 from here on share the threshold of 100 and the three-digit
		// split.
		if (numberOfSectionsCompleted5 >= 100 && !state)
		{
			petstoreComplete.hidden = false;
		}
		else
		{
			petstoreComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		packRemainder = numberOfSectionsCompleted5;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		petstoreProgression100s.textureIndex = textureIndex;
		petstoreProgression10s.textureIndex = textureIndex2;
		petstoreProgression1s.textureIndex = textureIndex3;
		restaurantPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 5;
		int numberOfSectionsCompleted6 = PlayerProgress.GetNumberOfSectionsCompleted();
		if (numberOfSectionsCompleted6 >= 100 && !state)
		{
			restaurantComplete.hidden = false;
		}
		else
		{
			restaurantComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		packRemainder = numberOfSectionsCompleted6;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		restaurantProgression100s.textureIndex = textureIndex;
		restaurantProgression10s.textureIndex = textureIndex2;
		restaurantProgression1s.textureIndex = textureIndex3;
		homesweethomePicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 7;
		int numberOfSectionsCompleted7 = PlayerProgress.GetNumberOfSectionsCompleted();
		if (numberOfSectionsCompleted7 >= 100 && !state)
		{
			homesweethomeComplete.hidden = false;
		}
		else
		{
			homesweethomeComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		packRemainder = numberOfSectionsCompleted7;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		homesweethomeProgression100s.textureIndex = textureIndex;
		homesweethomeProgression10s.textureIndex = textureIndex2;
		homesweethomeProgression1s.textureIndex = textureIndex3;
		wildanimalsPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 8;
		int numberOfSectionsCompleted8 = PlayerProgress.GetNumberOfSectionsCompleted();
		if (numberOfSectionsCompleted8 >= 100 && !state)
		{
			wildanimalsComplete.hidden = false;
		}
		else
		{
			wildanimalsComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		packRemainder = numberOfSectionsCompleted8;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		wildanimalsProgression100s.textureIndex = textureIndex;
		wildanimalsProgression10s.textureIndex = textureIndex2;
		wildanimalsProgression1s.textureIndex = textureIndex3;
		themeparkPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 9;
		int numberOfSectionsCompleted9 = PlayerProgress.GetNumberOfSectionsCompleted();
		if (numberOfSectionsCompleted9 >= 100 && !state)
		{
			themeparkComplete.hidden = false;
		}
		else
		{
			themeparkComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		packRemainder = numberOfSectionsCompleted9;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		themeparkProgression100s.textureIndex = textureIndex;
		themeparkProgression10s.textureIndex = textureIndex2;
		themeparkProgression1s.textureIndex = textureIndex3;
		onthebeachPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 10;
		int numberOfSectionsCompleted10 = PlayerProgress.GetNumberOfSectionsCompleted();
		if (numberOfSectionsCompleted10 >= 100 && !state)
		{
			onthebeachComplete.hidden = false;
		}
		else
		{
			onthebeachComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		packRemainder = numberOfSectionsCompleted10;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		onthebeachProgression100s.textureIndex = textureIndex;
		onthebeachProgression10s.textureIndex = textureIndex2;
		onthebeachProgression1s.textureIndex = textureIndex3;
		newyorkPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 11;
		int numberOfSectionsCompleted11 = PlayerProgress.GetNumberOfSectionsCompleted();
		// Packs 11 and 12 use a threshold of 225, with the same three-digit split.
		if (numberOfSectionsCompleted11 >= 225 && !state)
		{
			newyorkComplete.hidden = false;
		}
		else
		{
			newyorkComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		packRemainder = numberOfSectionsCompleted11;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		newyorkProgression100s.textureIndex = textureIndex;
		newyorkProgression10s.textureIndex = textureIndex2;
		newyorkProgression1s.textureIndex = textureIndex3;
		parisPicture.hiddenRecursive = state;
		comp.whichpuzzlepack = 12;
		int numberOfSectionsCompleted12 = PlayerProgress.GetNumberOfSectionsCompleted();
		if (numberOfSectionsCompleted12 >= 225 && !state)
		{
			parisComplete.hidden = false;
		}
		else
		{
			parisComplete.hidden = true;
		}
		textureIndex = 0;
		textureIndex2 = 0;
		packRemainder = numberOfSectionsCompleted12;
		if (packRemainder >= 100)
		{
			textureIndex = packRemainder / 100;
			packRemainder -= textureIndex * 100;
		}
		if (packRemainder >= 10)
		{
			textureIndex2 = packRemainder / 10;
			packRemainder -= textureIndex2 * 10;
		}
		textureIndex3 = packRemainder;
		parisProgression100s.textureIndex = textureIndex;
		parisProgression10s.textureIndex = textureIndex2;
		parisProgression1s.textureIndex = textureIndex3;
		// As with the navigation bars, the feature flags are applied after the per-pack visibility
		// so that they override state.
		if (FrontEnd.THEMEPARKANDBEACH != 1)
		{
			themeparkPicture.hiddenRecursive = true;
			onthebeachPicture.hiddenRecursive = true;
		}
		if (FrontEnd.PARISON != 1)
		{
			parisPicture.hiddenRecursive = true;
		}
		gachaPicture.hiddenRecursive = state;
		NuiMultiPicture nuiMultiPicture = this.tutorialPicture;
		NuiMultiPicture nuiMultiPicture2 = this.summerPicture;
		NuiMultiPicture nuiMultiPicture3 = this.winterPicture;
		NuiMultiPicture nuiMultiPicture4 = this.afterdarkPicture;
		NuiMultiPicture nuiMultiPicture5 = this.petstorePicture;
		NuiMultiPicture nuiMultiPicture6 = this.restaurantPicture;
		NuiMultiPicture nuiMultiPicture7 = this.homesweethomePicture;
		NuiMultiPicture nuiMultiPicture8 = this.wildanimalsPicture;
		NuiMultiPicture nuiMultiPicture9 = this.themeparkPicture;
		NuiMultiPicture nuiMultiPicture10 = this.onthebeachPicture;
		NuiMultiPicture nuiMultiPicture11 = this.newyorkPicture;
		NuiMultiPicture nuiMultiPicture12 = this.parisPicture;
		// The chained assignments set every pack picture, plus the main game and gacha pictures,
		// to white, clearing any tint such as the one a locked picture gets in
		// MainPuzzleButtonPressed.
		Color color = (this.gachaPicture.colour = (this.maingamePicture.colour = Color.white));
		Color color2 = (nuiMultiPicture12.colour = color);
		Color color3 = (nuiMultiPicture11.colour = color2);
		Color color4 = (nuiMultiPicture10.colour = color3);
		Color color5 = (nuiMultiPicture9.colour = color4);
		Color color6 = (nuiMultiPicture8.colour = color5);
		Color color7 = (nuiMultiPicture7.colour = color6);
		Color color8 = (nuiMultiPicture6.colour = color7);
		Color color9 = (nuiMultiPicture5.colour = color8);
		Color color10 = (nuiMultiPicture4.colour = color9);
		Color color11 = (nuiMultiPicture3.colour = color10);
		Color colour = (nuiMultiPicture2.colour = color11);
		nuiMultiPicture.colour = colour;
		// Resets the horizontal menu scroll to the negated returnxco position.
		xscroll = -returnxco;
		comp.whichpuzzlepack = previousPuzzlePack;
	}

	public void setupStartMenu()
	{
		// Shows the start menu and refreshes its progress digits before the logo and title
		// elements are arranged.
		this.setStartMenuItemsHidden(false);
		Grid.SetupColourSwatches();
		// The logo parts start far off-screen (Y 1000, -1520, -1920), and the speed and colour
		// values below are zeroed, so that the intro can be driven from these values.
		Grid.comp.logo.localPositionY = 1000f;
		Grid.comp.logotext.localPositionY = 1000f;
		Grid.comp.logotextback.localPositionY = 1000f;
		Grid.comp.logo.hiddenRecursive = false;
		Grid.comp.logotext.hiddenRecursive = false;
		Grid.comp.logotextback.hidden = false;
		Grid.comp.backgroundgradient.hiddenRecursive = false;
		// Picks a random starting value for the logo animation from the range 30 to 50.
		Grid.comp.logoanim = TextDataCreator.GetIntRandomRange(30, 50);
		Grid.comp.logoValterix.localPositionY = -1520f;
		Grid.comp.logoValterix.hiddenRecursive = false;
		this.logospeed = 0f;
		this.logospeed2 = 0f;
		this.logospeed3 = 0f;
		this.backcolour = 0f;
		Grid.comp.logoFacebook.localPositionY = -1920f;
		Grid.comp.logoTwitter.localPositionY = -1920f;
		Grid.comp.logoFacebook.hiddenRecursive = false;
		Grid.comp.logoTwitter.hiddenRecursive = false;
		Grid.comp.likethistrythese.hiddenRecursive = false;
		// The exclamation mark is hidden by default and shown only when Example.comp asks for it,
		// so it never carries over from a previous visit.
		Grid.comp.moregamesexclamation.hidden = true;
		if (Example.comp.ShouldWeShowMoreGamesExclamation())
		{
			Grid.comp.moregamesexclamation.hidden = false;
		}
		// The social buttons are hidden once the player has liked or followed.
		if (PlayerProgress.Getlikedonfacebook())
		{
			Grid.comp.logoFacebook.hiddenRecursive = true;
		}
		if (PlayerProgress.Getfollowedontwitter())
		{
			Grid.comp.logoTwitter.hiddenRecursive = true;
		}
		Info.comp.tophudonoffaim = 0f;
		// Everything belonging to the puzzle screen is hidden or locked here, so that no touches
		// reach the grid while the menu is up.
		this.SetpuzzleMapContainerHiddenRecursive(true);
		this.puzzleBackgroundContainer.hiddenRecursive = true;
		Titles.comp.setPuzzleTitleViewable(true);
		Info.comp.topTouchButtonsContainer.lockedRecursive = true;
		Info.comp.pauseButton.lockedRecursive = true;
		Info.comp.salepauseButton.lockedRecursive = true;
		Grid.comp.navButtonsContainer.hiddenRecursive = true;
		Grid.comp.SetgridContainerHiddenRecursive(true);
		Grid.comp.gridtouch.hiddenRecursive = true;
		Titles.comp.SwitchOffAnswerTiles();
		Grid.comp.navButtonsContainer.hiddenRecursive = true;
	}

	public void setupGame()
	{
		Example.comp.showingcompletepackIAP = false;
		// Reverses the puzzle-screen hiding done in setupStartMenu: the map, background and grid
		// are shown and the top buttons are unlocked.
		this.SetpuzzleMapContainerHiddenRecursive(false);
		Grid.comp.SetMapModeIconTextures();
		this.puzzleBackgroundContainer.hiddenRecursive = false;
		Info.comp.topTouchButtonsContainer.lockedRecursive = false;
		Info.comp.pauseButton.lockedRecursive = false;
		Info.comp.salepauseButton.lockedRecursive = false;
		// The navigation buttons appear only once PlayerProgress reports the first new puzzles as
		// open.
		if (PlayerProgress.AreFirstNewPuzzlesOpen())
		{
			Grid.comp.navButtonsContainer.hiddenRecursive = false;
		}
		else
		{
			Grid.comp.navButtonsContainer.hiddenRecursive = true;
		}
		// The reset button is hidden and disabled unless the remote config value "ResetAvailable"
		// equals 1; nothing in this method shows it again.
		if (Supersonic.ConfigHandler.GetInt("ResetAvailable") != 1)
		{
			Grid.comp.resetButton.hiddenRecursive = (Grid.comp.resetButton.disabled = true);
		}
		Grid.comp.SetgridContainerHiddenRecursive(false);
		Grid.comp.gridtouch.hiddenRecursive = false;
		Titles.comp.updateGridTitles();
		// processFade clears this flag straight after this call when the menu was opened from a
		// popup, so the order of those two steps matters.
		Example.comp.updateTimeFlag = true;
	}

	public void setupMapSelection()
	{
		Example.comp.showingcompletepackIAP = false;
		this.SetpuzzleMapContainerHiddenRecursive(false);
		Grid.comp.SetMapModeIconTextures();
		this.puzzleBackgroundContainer.hiddenRecursive = false;
		Grid.comp.setViewMode(1f, 1f);
		Grid.comp.gridtouch.hiddenRecursive = false;
		// Calling this with true hides the start menu but still recomputes all progress digits,
		// using comp.whichpuzzlepack and then restoring it.
		this.setStartMenuItemsHidden(true);
		// Deactivates all 210 gacha card sprites and marks them unused, so the arrays must hold at
		// least 210 entries.
		for (int i = 0; i < 210; i++)
		{
			this.gachacardsprites[i].gameObject.SetActive(false);
			this.gachacardspriteused[i] = false;
		}
		this.gachacardrewardsprite.gameObject.SetActive(false);
		// The top buttons stay locked, but the pause buttons are usable on the map.
		Info.comp.topTouchButtonsContainer.lockedRecursive = true;
		Info.comp.pauseButton.lockedRecursive = false;
		Info.comp.salepauseButton.lockedRecursive = false;
		// Converts the first puzzle's coordinates into grid units, 9 per puzzle, e.g. firstpuzzleX
		// 3 gives gridX 27.
		Grid.comp.gridX = PlayerProgress.firstpuzzleX * 9;
		Grid.comp.gridY = PlayerProgress.firstpuzzleY * 9;
		Grid.comp.updateValidGrids();
		Titles.comp.updateGridTitles();
	}

	public void setupGachaSelection()
	{
		this.SetpuzzleMapContainerHiddenRecursive(true);
		this.puzzleBackgroundContainer.hiddenRecursive = true;
		Grid.comp.setViewMode(1f, 1f);
		// Hides the start menu first, because that call closes the card collection and disables
		// gachatouch, which are opened again just below.
		this.setStartMenuItemsHidden(true);
		Info.comp.topTouchButtonsContainer.lockedRecursive = true;
		Info.comp.pauseButton.lockedRecursive = false;
		Info.comp.salepauseButton.lockedRecursive = false;
		CardCollectionContainer.hiddenRecursive = false;
		CardCollectionPopup.hiddenRecursive = true;
		gachatouch.disabled = false;
		// processFade's status-1 branch checks this flag to jump straight into puzzle mode.
		gachaButtonPressed = 1;
		// When puzzle 0 has status 1, the saved gacha puzzle is restored from PlayerProgress
		// (pack, puzzle, scroll, button number), and a continue popup is shown with touch disabled
		// and no back button.
		if (PlayerProgress.GetStatusOfThisPuzzle(0) == 1)
		{
			CardCollectionPopup.hiddenRecursive = false;
			CardCollectionPopupBackButton.hiddenRecursive = true;
			gachatouch.disabled = true;
			this.whichpuzzlepack = PlayerProgress.GetGachaWhichPuzzlePack();
			Grid.comp.validGrids[0] = PlayerProgress.GetGachaWhichPuzzle();
			this.yscroll = (this.yscrollaim = PlayerProgress.GetGachaYscroll());
			this.gachabuttontouchnum = PlayerProgress.GetGachaButtonTouchNum();
			CardCollectionPopup.localPositionX = 85f;
			CardCollectionPopup.localPositionY = -100f;
			// The popup sits at Y 20 when the saved button number is 0 and at Y -100 otherwise.
			if (this.gachabuttontouchnum == 0)
			{
				CardCollectionPopup.localPositionY = 20f;
			}
			CardCollectionPopupText.text = Supersonic.TextHandler.GetString("continuepuzzleMess");
			CardCollectionPopupText.localPositionY = 100f;
		}
		PlayerProgress.CalculateGachaSectionsBeaten();
		Color color = Color.white;
		Color color2 = Color.white;
		color2.r = 0.7411765f;
		color2.g = 0.80784315f;
		color2.b = 0.8666667f;
		// Sets up 18 gacha machines. The shadow colour of machine i comes from shadcols[3i..3i+2]
		// divided by 255, e.g. i = 2 reads entries 6, 7 and 8.
		for (int i = 0; i < 18; i++)
		{
			// color is rebuilt from shadcols at the start of each pass, so the grey colour of a
			// locked machine does not carry over to the next one.
			int cardBackgroundIndex = i;
			color.r = this.shadcols[i * 3] / 255f;
			color.g = this.shadcols[i * 3 + 1] / 255f;
			color.b = this.shadcols[i * 3 + 2] / 255f;
			this.CardTokensCost10s[i].hidden = false;
			this.CardTokensCost1s[i].hidden = false;
			this.CardTokens[i].hidden = false;
			this.CardGachaMachines[i].textureIndex = 0;
			// Machine 0 is always unlocked. Machine i is locked while section i-1 has nothing
			// beaten: it gets grey text, background index i+18, machine texture 48, and its token
			// cost is hidden.
			if (i != 0 && PlayerProgress.GetGachaSectionsBeaten(i - 1) == 0)
			{
				color = color2;
				cardBackgroundIndex += 18;
				this.CardGachaMachines[i].textureIndex = 48;
				this.CardTokensCost10s[i].hidden = true;
				this.CardTokensCost1s[i].hidden = true;
				this.CardTokens[i].hidden = true;
			}
			this.CardBackgrounds[i].textureIndex = cardBackgroundIndex;
			this.CardTitlesShadowText[i].colour = color;
		}
	}

	public void processFade()
	{
		// The overlay is always black; only its alpha changes.
		Color color;
		color.r = 0f;
		color.g = 0f;
		color.b = 0f;
		color.a = 1f;
		// While a popup is up, not dismissing and not the themed-section-beaten popup, the overlay
		// is held at 60% and the method returns, so the fade does not advance.
		if (Popup.comp.doingPopup && Popup.comp.popupStatus != Popup.popupstatus.DISMISS_POPUP && Popup.comp.popupID != Popup.popupid.THEMED_SECTION_BEATEN)
		{
			color.a = 0.6f;
			fadebackground.colour = color;
			fadebackground.hidden = false;
			return;
		}
		// fadeVal rises toward fadeDir at 2.5 per second, so going from 0 to 1 takes 0.4 s. When
		// fadeDir is 0 the else branch runs instead, e.g. at rest with both 0, each frame pushes
		// fadeVal below 0, resets it to 0 and hides the overlay.
		if (this.fadeVal < this.fadeDir)
		{
			// fadeDir 2 is a special case: fadeVal jumps straight to 2 with no visible ramp.
			if (this.fadeDir == 2f)
			{
				this.fadeVal = 2f;
			}
			else
			{
				fadebackground.hidden = false;
				this.fadeVal += Time.deltaTime * 2.5f;
			}
			if (this.fadeVal >= this.fadeDir)
			{
				// The fadeDir 2 path clears both values and hides the overlay. If the menu was
				// opened from a popup, it then starts the main-game pause popup with a 75%
				// overlay.
				if (this.fadeVal == 2f && this.fadeDir == 2f)
				{
					this.fadeVal = (this.fadeDir = 0f);
					fadebackground.hidden = true;
					if (Popup.comp.menuFromPopup)
					{
						Popup.comp.doingPopup = true;
						Popup.comp.popupStatus = Popup.popupstatus.START;
						Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
						Popup.comp.includehelpbutton = true;
						color.a = 0.75f;
						fadebackground.colour = color;
						fadebackground.hidden = false;
					}
				}
				else
				{
					// At full cover fadeDir is set to 0 while fadeVal stays at 1, so the following
					// frames take the fade-out branch and uncover the new screen.
					Grid.SetupColourSwatches();
					Info.comp.tophudonoffaim = 1f;
					this.fadeVal = 1f;
					this.fadeDir = 0f;
				}
				// The new screen is set up while the overlay is fully opaque, so the change is not
				// seen. Statuses 0 to 3 lead to the start menu, the game, map selection and gacha
				// selection.
				switch (Example.newGameStatus)
				{
				case 0:
					comp.setupStartMenu();
					break;
				case 1:
					// In status 1, a pending gacha puzzle comes first, then the tutorial (first
					// puzzle unbeaten or tutorial button pressed), and otherwise the normal game.
					if (this.gachaButtonPressed == 1)
					{
						Grid.comp.setViewMode(1f, 1f);
						Grid.comp.gridtouch.hiddenRecursive = false;
						Info.comp.topTouchButtonsContainer.lockedRecursive = true;
						Info.comp.pauseButton.lockedRecursive = false;
						Info.comp.salepauseButton.lockedRecursive = false;
						Grid.comp.SetPuzzleMode();
					}
					else if (!PlayerProgress.HasPlayerBeatenFirstPuzzle() || this.tutorialButtonPressed == 1)
					{
						// The tutorial starts at state 1 on the map selection screen, with the
						// logo and social items hidden.
						Grid.comp.doingTutorial = 1;
						Grid.comp.tutorialState = 1;
						Grid.comp.tutorialStateChange = true;
						Grid.comp.logo.hidden = true;
						Grid.comp.logotext.hidden = true;
						Grid.comp.logotextback.hidden = true;
						Grid.comp.backgroundgradient.hidden = true;
						Grid.comp.logoValterix.hidden = true;
						Grid.comp.logoFacebook.hiddenRecursive = true;
						Grid.comp.logoTwitter.hiddenRecursive = true;
						Grid.comp.likethistrythese.hiddenRecursive = true;
						comp.setupMapSelection();
						Grid.comp.SetPuzzleMode();
					}
					else
					{
						comp.setupGame();
						// Returning from a popup clears menuFromPopup and turns updateTimeFlag off
						// again, overriding the true value setupGame has just set.
						if (Popup.comp.menuFromPopup)
						{
							Popup.comp.menuFromPopup = false;
							Example.comp.updateTimeFlag = false;
						}
					}
					Grid.comp.googleSignIn.hiddenRecursive = true;
					Grid.comp.googleAchievements.hiddenRecursive = true;
					break;
				case 2:
					Grid.comp.logo.hidden = true;
					Grid.comp.logotext.hidden = true;
					Grid.comp.logotextback.hidden = true;
					Grid.comp.backgroundgradient.hidden = true;
					Grid.comp.logoValterix.hiddenRecursive = true;
					Grid.comp.logoFacebook.hiddenRecursive = true;
					Grid.comp.logoTwitter.hiddenRecursive = true;
					Grid.comp.likethistrythese.hiddenRecursive = true;
					Grid.comp.googleSignIn.hiddenRecursive = true;
					Grid.comp.googleAchievements.hiddenRecursive = true;
					comp.setupMapSelection();
					break;
				case 3:
					Grid.comp.logo.hidden = true;
					Grid.comp.logotext.hidden = true;
					Grid.comp.logotextback.hidden = true;
					Grid.comp.backgroundgradient.hidden = true;
					Grid.comp.logoValterix.hiddenRecursive = true;
					Grid.comp.logoFacebook.hiddenRecursive = true;
					Grid.comp.logoTwitter.hiddenRecursive = true;
					Grid.comp.likethistrythese.hiddenRecursive = true;
					Grid.comp.googleSignIn.hiddenRecursive = true;
					Grid.comp.googleAchievements.hiddenRecursive = true;
					comp.setupGachaSelection();
					// Writes each machine's price as two digits after setup, e.g. price 25 gives
					// tens 2 and ones 5.
					for (int i = 0; i < 18; i++)
					{
						int gachaPrice = PlayerProgress.GetGachaPrice(i);
						int textureIndex = gachaPrice / 10;
						int textureIndex2 = gachaPrice - textureIndex * 10;
						this.CardTokensCost10s[i].textureIndex = textureIndex;
						this.CardTokensCost1s[i].textureIndex = textureIndex2;
					}
					break;
				}
				// gameStatus takes the new status only after the setup has run.
				Example.gameStatus = Example.newGameStatus;
				// A back navigation only clears its flag. Any other change pushes the new status
				// onto menuArray, so the history grows by one entry for each forward step.
				if (this.backButtonPressed)
				{
					this.backButtonPressed = false;
				}
				else
				{
					Example.comp.menuArrayIndex++;
					Toolbox.Try.CatchIndexOutOfRangeException<int>("1", Example.comp.menuArray, Example.comp.menuArrayIndex, true);
					Example.comp.menuArray[Example.comp.menuArrayIndex] = Example.newGameStatus;
				}
			}
		}
		else
		{
			// Fade-out: alpha falls at 2.5 per second and, on reaching 0, both values are zeroed
			// and the overlay is hidden.
			this.fadeVal -= Time.deltaTime * 2.5f;
			if (this.fadeVal <= this.fadeDir)
			{
				this.fadeVal = (this.fadeDir = 0f);
				fadebackground.hidden = true;
			}
		}
		color.a = this.fadeVal;
		fadebackground.colour = color;
	}

	/// <summary>
	/// flag true hides the map icons and clue texts; false shows them. How many icons are used
	/// depends on this.whichpuzzlepack.
	/// </summary>
	public void SetpuzzleMapContainerHiddenRecursive(bool flag)
	{
		bool iconsActive = false;
		if (!flag)
		{
			iconsActive = true;
		}
		// Packs 0 and 3 use all 400 icon slots. Packs 1 and 2 use 64, packs 11 and 12 use 225, and
		// every other pack uses 100; the unused slots are always deactivated.
		if (this.whichpuzzlepack == 0 || this.whichpuzzlepack == 3)
		{
			for (int i = 0; i < 400; i++)
			{
				// Puzzles whose status is 2 keep their icon inactive even when the map is being
				// shown.
				if (PlayerProgress.GetStatusOfThisPuzzle(i) == 2)
				{
					this.puzzleMapIconSprites[i].gameObject.SetActive(false);
				}
				else
				{
					this.puzzleMapIconSprites[i].gameObject.SetActive(iconsActive);
				}
			}
		}
		else if (this.whichpuzzlepack == 1 || this.whichpuzzlepack == 2)
		{
			for (int j = 0; j < 64; j++)
			{
				if (PlayerProgress.GetStatusOfThisPuzzle(j) == 2)
				{
					this.puzzleMapIconSprites[j].gameObject.SetActive(false);
				}
				else
				{
					this.puzzleMapIconSprites[j].gameObject.SetActive(iconsActive);
				}
			}
			for (int k = 64; k < 400; k++)
			{
				this.puzzleMapIconSprites[k].gameObject.SetActive(false);
			}
		}
		else if (this.whichpuzzlepack == 11 || this.whichpuzzlepack == 12)
		{
			for (int l = 0; l < 225; l++)
			{
				if (PlayerProgress.GetStatusOfThisPuzzle(l) == 2)
				{
					this.puzzleMapIconSprites[l].gameObject.SetActive(false);
				}
				else
				{
					this.puzzleMapIconSprites[l].gameObject.SetActive(iconsActive);
				}
			}
			for (int m = 225; m < 400; m++)
			{
				this.puzzleMapIconSprites[m].gameObject.SetActive(false);
			}
		}
		else
		{
			for (int n = 0; n < 100; n++)
			{
				if (PlayerProgress.GetStatusOfThisPuzzle(n) == 2)
				{
					this.puzzleMapIconSprites[n].gameObject.SetActive(false);
				}
				else
				{
					this.puzzleMapIconSprites[n].gameObject.SetActive(iconsActive);
				}
			}
			for (int iconIndex = 100; iconIndex < 400; iconIndex++)
			{
				this.puzzleMapIconSprites[iconIndex].gameObject.SetActive(false);
			}
		}
		// Clues stay hidden in view mode 1 even when flag is false.
		bool cluesHidden = flag;
		if (Grid.comp.viewModeAim == 1f)
		{
			cluesHidden = true;
		}
		// The null check on the first across clue skips the loop before the clue texts exist; the
		// loop assumes 15 entries in both clue arrays.
		if (Grid.comp.acrosscluetext[0] != null)
		{
			for (int clueIndex = 0; clueIndex < 15; clueIndex++)
			{
				Grid.comp.acrosscluetext[clueIndex].hiddenRecursive = cluesHidden;
				Grid.comp.downcluetext[clueIndex].hiddenRecursive = cluesHidden;
			}
		}
	}

	public void AWAvoidFlashOnReturnToMainMenu()
	{
		// Resets the background colour value, texture and scale to the same values
		// MainPuzzleButtonPressed uses, so the background already matches when the menu returns.
		backcolour = 0f;
		Grid.comp.background.textureIndex = 0;
		Grid.comp.background.scale = new Vector2(2f, 2f);
	}

	private void MainPuzzleButtonPressed()
	{
		// When the main game is locked, a popup appears in place of the transition. A progress of
		// 0 puts the padlock bar at X = 1 - 54 = -53 with width scale 0. The menu's touch area is
		// disabled while the popup is up, and no fade is started.
		if (this.IsMainGameLocked())
		{
			maingamePicture.colour = Color.white;
			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = Supersonic.TextHandler.GetString("PCcompletetutorialMess");
			float lockProgress = 0f;
			LockedPopupPadlockprogress.localPositionX = 1f - 54f * (1f - lockProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3f * lockProgress, 3f);
			frontendtouch.disabledRecursive = true;
			return;
		}
		Music.instance.Stop();
		Grid.comp.MapFrame.hidden = false;
		// Selects pack 0, the main game, and a visual style from PlayerProgress before the map and
		// titles are refreshed.
		this.whichpuzzlepack = 0;
		Grid.comp.gridbackground.textureIndex = 0;
		Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
		Grid.comp.background.scale = new Vector2(2f, 2f);
		// Clearing both flags makes processFade's status-1 branch choose the tutorial or
		// setupGame, not the gacha path.
		this.tutorialButtonPressed = 0;
		this.gachaButtonPressed = 0;
		Grid.comp.AdjustVisualStyle();
		Grid.comp.gridX = PlayerProgress.firstpuzzleX * 9;
		Grid.comp.gridY = PlayerProgress.firstpuzzleY * 9;
		// Turns grid units into a section index with 13 units per section and 20 sections per row,
		// e.g. firstpuzzle (3, 2) gives grid (27, 18), section (2, 1) and index 1 * 20 + 2 = 22.
		int sectionX = (int)Grid.comp.gridX / 13;
		int sectionY = (int)Grid.comp.gridY / 13;
		Grid.comp.validGrids[0] = sectionY * 20 + sectionX;
		Grid.comp.mapzoomModeAim = 0f;
		Grid.comp.mapzoomModeTimer = 5f;
		Grid.comp.updateValidGrids();
		Info.comp.UpDateProgressText();
		Titles.comp.updateGridTitles();
		Grid.comp.SwitchOffMapSprites();
		// Starts a fade-in from 0 to 1; processFade carries out the switch to newGameStatus once
		// the screen is covered.
		this.fadeDir = 1f;
		this.fadeVal = 0f;
		// A player who hasn't beaten the first puzzle goes to status 1, the tutorial. Everyone
		// else goes to status 2, with map view mode set at once so the map is ready behind the
		// fade.
		if (!PlayerProgress.HasPlayerBeatenFirstPuzzle())
		{
			Example.newGameStatus = 1;
		}
		else
		{
			Example.newGameStatus = 2;
			Grid.comp.viewMode = 1f;
			Grid.comp.viewModeAim = 1f;
			Grid.comp.viewModeChangedFlag = true;
			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true;
			comp.puzzleBackgroundContainer.hiddenRecursive = true;
			Grid.comp.SetMapMode();
			this.SetpuzzleMapContainerHiddenRecursive(false);
			bool saleOrOfferActive = false;
			// Any sale or special offer on coins or tokens swaps the normal pause button for the
			// sale pause button.
			if (Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
			{
				saleOrOfferActive = true;
			}
			if (Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer())
			{
				saleOrOfferActive = true;
			}
			if (saleOrOfferActive)
			{
				Info.comp.pauseButton.hiddenRecursive = true;
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}
		}
		Sfx.instance.Play("select");
		Grid.comp.SwitchOffMapSprites();
	}
}
