using UnityEngine;
using Supersonic;

//
// Handles what happens on the puzzle selection screen.
// Basically moves between the various layouts, and decides whether things are locked or not
//

public partial class FrontEnd : MonoBehaviour
{
	void SummerPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsSummerLocked() == true)
		{
			summerPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletetutorialMess");//"Sorry this section is locked, but if you complete the As Seen On TV tutorial and as Seen on TV first you'll be able to access the rest of the game!
			float fProgress = 0.0f; //As we use the same popup these will be set appropriately for other unlocks
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//As Seen on tv puzzles
			whichpuzzlepack = 1;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 1;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode


			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//If something's on sale don't display the normal pause button as it might be too close to buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");


			Grid.comp.SwitchOffMapSprites();

		}

	}
	
	void WinterPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsWinterLocked() == true)
		{
			winterPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletetutorialMess");//"Sorry this section is locked, but if you complete the As Seen On TV tutorial and as Seen on TV first you'll be able to access the rest of the game!
			float fProgress = 0.0f; //As we use the same popup these will be set appropriately for other unlocks
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//Winter puzzles
			whichpuzzlepack = 2;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 2;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);
			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");

			Grid.comp.SwitchOffMapSprites();

		}
	}

	//After_dark
	void AfterDarkPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsAfterDarkLocked() == true)
		{
			afterdarkPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletebiggestMess");//"Sorry this section is locked, but if you complete all the puzzle packs first you'll be able to access this one!
			float fProgress = PlayerProgress.GetNumberOfMainSectionsCompleted() / 400.0f;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;

			//After Dark puzzles
			whichpuzzlepack = 3;

			Grid.comp.gridbackground.textureIndex = 3;

			//Set the background for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();


			/*
			Work out the last accessible 'puzzle' on the previous pack, multiply by 9 in each direction as That's what they were multiplied in the original path-map-worktree code that I don't want to touch
			Do the divisions to take the location in the 'story' as we get to the next section.
			*/
			Grid.comp.gridX = PlayerProgress.firstpuzzleX * 9;
			Grid.comp.gridY = PlayerProgress.firstpuzzleY * 9;

			int storyX = (int)Grid.comp.gridX / 13;
			int storyY = (int)Grid.comp.gridY / 13;
			Grid.comp.validGrids[0] = storyY * 20 + storyX;

			//Where we zoom in on the map screen is always set to 0 - This is only for the first story area
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();

			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			/*
			In puzzle mode have access to better map thing
			In map mode just have the basic map shows
			First time you see the After Dark (/Biggest Puzzle Ever) your Example.newGameStatus = 1 (just starting) - this shows the map normally. After that...
			*/

			if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false)
			{
				Example.newGameStatus = (int)Example.NewGameStatus.juststarting;
			}
			else
			{

				//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
				Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

				//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
				Grid.comp.viewMode = (float)Grid.ViewMode.map;
				Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

				//Make the map still fly across if coming in again from the puzzle
				Grid.comp.viewModeChangedFlag = true;

				comp.SetpuzzleMapContainerHiddenRecursive(false);
				Grid.comp.SetgridContainerHiddenRecursive(true);
				Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

				comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

				Grid.comp.SetMapMode();
				SetpuzzleMapContainerHiddenRecursive(false);


				bool doSaleButton = false;
				//Coin sale ?
				if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
				//Coin special offer?
				if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

				if (doSaleButton == true)
				{
					Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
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

	//Pet Store
	void PetStorePuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsPetStoreLocked() == true)
		{
			petstorePicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletesummerMess");//"Sorry this section is locked, but if you complete the As Seen On TV puzzle pack first you'll be able to access this one!
			int Savewin = whichpuzzlepack;
			whichpuzzlepack = 1;
			float fProgress = PlayerProgress.GetNumberOfSectionsCompleted() / 64.0f;
			whichpuzzlepack = Savewin;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//Puzzle pack #4
			whichpuzzlepack = 4;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 4;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");


			Grid.comp.SwitchOffMapSprites();

		}
	}

	//Restaurant
	void RestaurantPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsRestaurantLocked() == true)
		{
			restaurantPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletewinterMess");//"Sorry this section is locked, but if you complete the Christmas Cookies puzzle pack first you'll be able to access this one!
			int Savewin = whichpuzzlepack;
			whichpuzzlepack = 2;
			float fProgress = PlayerProgress.GetNumberOfSectionsCompleted() / 64.0f;
			whichpuzzlepack = Savewin;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//Pizza #5
			whichpuzzlepack = 5;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 5;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}


			Sfx.instance.Play("select");


			Grid.comp.SwitchOffMapSprites();
		}
	}

	//Home Sweet Home
	void HomeSweetHomePuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsHomeSweetHomeLocked() == true)
		{
			homesweethomePicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompleterestaurantMess");//"Sorry this section is locked, but if you complete the Pizza puzzle pack first you'll be able to access this one!
			int Savewin = whichpuzzlepack;
			whichpuzzlepack = 5;
			float fProgress = PlayerProgress.GetNumberOfSectionsCompleted() / 100.0f;
			whichpuzzlepack = Savewin;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//With comp now on/off whatever 6/7 should be what it was before
			whichpuzzlepack = 7;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 6;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");


			Grid.comp.SwitchOffMapSprites();
		}
	}

	//Wild animals
	void WildAnimalsPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsWildAnimalsLocked() == true)
		{
			wildanimalsPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletehomesweethomeMess");//"Sorry this section is locked, but if you complete the Home Sweet Home puzzle pack first you'll be able to access this one!
			int Savewin = whichpuzzlepack;
			whichpuzzlepack = 7;
			float fProgress = PlayerProgress.GetNumberOfSectionsCompleted() / 100.0f;
			whichpuzzlepack = Savewin;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//Adjust for comp On/Off (7/8 are comp 8/9)
			whichpuzzlepack = 8;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 7;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");

			Grid.comp.SwitchOffMapSprites();

		}
	}

	//Theme park
	void ThemeParkPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsThemeParkLocked() == true)
		{
			themeparkPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletewildanimalsMess");//"Sorry this section is locked, but if you complete the Wild Animals puzzle pack first you'll be able to access this one!
			int Savewin = whichpuzzlepack;
			whichpuzzlepack = 8;
			float fProgress = PlayerProgress.GetNumberOfSectionsCompleted() / 100.0f;
			whichpuzzlepack = Savewin;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//Theme park
			whichpuzzlepack = 9;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 8;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");

			Grid.comp.SwitchOffMapSprites();
		}
	}

	//On the beach
	void OnTheBeachPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsOnTheBeachLocked() == true)
		{
			onthebeachPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletethemeparkMess");//"Sorry this section is locked, but if you complete the Amusement Park puzzle pack first you'll be able to access this one!
			int Savewin = whichpuzzlepack;
			whichpuzzlepack = 9;
			float fProgress = PlayerProgress.GetNumberOfSectionsCompleted() / 100.0f;
			whichpuzzlepack = Savewin;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//On the beach
			whichpuzzlepack = 10;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 9;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");

			Grid.comp.SwitchOffMapSprites();
		}
	}

	//New york New York
	void NewYorkPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsNewYorkLocked() == true)
		{
			newyorkPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompleteonthebeachMess");//"Sorry this section is locked, but if you complete the On the Beach puzzle pack first you'll be able to access this one!
			int Savewin = whichpuzzlepack;
			whichpuzzlepack = 10;
			float fProgress = PlayerProgress.GetNumberOfSectionsCompleted() / 100.0f;
			whichpuzzlepack = Savewin;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//NY let's do it
			whichpuzzlepack = 11;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 10;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");


			Grid.comp.SwitchOffMapSprites();
		}
	}

	//Paris
	void ParisPuzzleButtonPressed()
	{
		//Not unlocked yet, so do the popup
		if (IsParisLocked() == true)
		{
			parisPicture.colour = Color.white;

			LockedPopup.hiddenRecursive = false;
			LockedPopupText.text = TextHandler.GetString("PCcompletenewyorkMess");//"Sorry this section is locked, but if you complete the New York puzzle pack first you'll be able to access this one!
			int Savewin = whichpuzzlepack;
			whichpuzzlepack = 11;
			float fProgress = PlayerProgress.GetNumberOfSectionsCompleted() / 225.0f;
			whichpuzzlepack = Savewin;
			LockedPopupPadlockprogress.localPositionX = 1 - 54 * (1 - fProgress);
			LockedPopupPadlockprogress.scale = new Vector2(3 * fProgress, 3);

			frontendtouch.disabledRecursive = true; //Stop other clicks until the popup is removed 
		}
		else
		{
			//Stop the music before moving on
			Music.instance.Stop();

			//Display the Map screen
			Grid.comp.MapFrame.hidden = false;


			//...and now Paris
			whichpuzzlepack = 12;

			//Set the background & grid image for the puzzle
			Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
			Grid.comp.background.scale = new Vector2(2, 2);

			Grid.comp.gridbackground.textureIndex = 11;//0 is the Christmas one!

			//Remember whether buttons have been pressed
			tutorialButtonPressed = 0;
			gachaButtonPressed = 0;



			Grid.comp.AdjustVisualStyle();

			//The start of our story sections
			Grid.comp.gridX = 0;
			Grid.comp.gridY = 0;

			//Our story 'sections' within the story 'areas'
			Grid.comp.validGrids[0] = 0;

			//Zoom into the correct part of the map 
			Grid.comp.mapzoomModeAim = 0;
			Grid.comp.mapzoomModeTimer = 5.0f; //Do this for at least 5 seconds before fading back to the puzzle

			//Now do all the key grid stuff
			Grid.comp.updateValidGrids();
			Info.comp.UpDateProgressText();
			Titles.comp.updateGridTitles();

			Grid.comp.SwitchOffMapSprites();


			//Start the fader
			fadeDir = 1.0f;
			fadeVal = 0.0f;

			//Always go straight to the puzzle - never get asked whether you want to play the last or start over - always last
			Example.newGameStatus = (int)Example.NewGameStatus.playingcurrent;

			//If you've clicked back again can't have seen the fancy map zoom so do that bit straight away
			Grid.comp.viewMode = (float)Grid.ViewMode.map;
			Grid.comp.viewModeAim = (float)Grid.ViewMode.map;

			//Make the map still fly across if coming in again from the puzzle
			Grid.comp.viewModeChangedFlag = true;

			comp.SetpuzzleMapContainerHiddenRecursive(false);
			Grid.comp.SetgridContainerHiddenRecursive(true);
			Grid.comp.navButtonsContainer.hiddenRecursive = true; //Menu arrows only appear in puzzle mode

			comp.puzzleBackgroundContainer.hiddenRecursive = true;//In map, front end etc mode we have a particular background view. In puzzle mode we have other views..

			Grid.comp.SetMapMode();
			SetpuzzleMapContainerHiddenRecursive(false);

			//Coin buttons etc
			bool doSaleButton = false;
			//Coin sale ?
			if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale() == true)) doSaleButton = true;
			//Coin special offer?
			if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer() == true)) doSaleButton = true;

			if (doSaleButton == true)
			{
				Info.comp.pauseButton.hiddenRecursive = true; //Different pause buttons when things are on sale
				Info.comp.salepauseButton.hiddenRecursive = false;
			}
			else
			{
				Info.comp.pauseButton.hiddenRecursive = false;
				Info.comp.salepauseButton.hiddenRecursive = true;
			}

			Sfx.instance.Play("select");

			Grid.comp.SwitchOffMapSprites();
		}
	}


}
