/*
 * Handles the front end's pack locks and the gacha card collection. The pack and gacha lock checks
 * point the shared whichpuzzlepack field at another pack, call PlayerProgress's section count for
 * it, then put the old value back. PictureCrossArcadeButtonPressed either shows a locked popup
 * with a progress padlock or switches to the card collection. From there, MakeGachaPressedDecision
 * picks a machine, PlayGachaPuzzleButtonPressed charges tokens and starts an unbeaten card's
 * puzzle, and ContinueWithGachaPuzzleButtonPressed resumes the saved one.
 * CalculateGachaCardSprites lends 210 pooled sprites to the 18 card sets as they scroll near the
 * screen. ControlGachaPictureReward flies a won card from the centre into its slot.
 */
using UnityEngine;
using Toolbox;
using Supersonic;

public partial class FrontEnd : MonoBehaviour 
{
	/// <summary>
	/// ct becomes the starting value of ControlGachaRewardCount. With 0 the collection simply
	/// opens. A non-zero value also restores the saved scroll and machine and starts the reward
	/// animation in ControlGachaPictureReward.
	/// </summary>
	public void PictureCrossArcadeButtonPressed(float ct)
	{
        CardCollectionPopupOKButton.disabled = false;
        CardCollectionPopupBackButton.disabled = false;
        // While locked, the method shows the popup and a padlock bar scaled by overall progress,
        // then returns before any view state changes. The sum below repeats the count made in
        // IsGachaLocked.
        if (IsGachaLocked())
        {
            gachaPicture.colour = Color.white;
            LockedPopup.hiddenRecursive = false;
            LockedPopupText.text = TextHandler.GetString("PCcompleteallMess");
            // padlock progress icon
            int oldpack = whichpuzzlepack;
            whichpuzzlepack = 0;
            // Pack 0 uses the main-sections count and the other packs the per-pack count, each
            // read while whichpuzzlepack names that pack.
            int puzzlescomplete = PlayerProgress.GetNumberOfMainSectionsCompleted();
            whichpuzzlepack = 1;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            whichpuzzlepack = 2;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            whichpuzzlepack = 3;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            whichpuzzlepack = 4;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            whichpuzzlepack = 5;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            // whichpuzzlepack 6 is skipped
            whichpuzzlepack = 7;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            whichpuzzlepack = 8;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            // Restored here and again after the extra packs, because the branch below moves the
            // field once more.
            whichpuzzlepack = oldpack;

            // The denominator is 1328 for the packs counted so far. With THEMEPARKANDBEACH it ends
            // at 1753, since the 1528 step is overwritten at once, and at 1978 when PARISON is
            // also 1.
            float maxpuzzle = 1328;
            if (THEMEPARKANDBEACH == 1)
            {
                whichpuzzlepack = 9;
                puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
                whichpuzzlepack = 10;
                puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
                maxpuzzle = 1528;
                whichpuzzlepack = 11; // new york
                int newyorkpuzzlescomplete = PlayerProgress.GetNumberOfSectionsCompleted();
                puzzlescomplete += newyorkpuzzlescomplete;
                maxpuzzle = 1753;
                if(PARISON == 1)
                {
                    whichpuzzlepack = 12; // paris
                    puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
                    maxpuzzle = 1978;
                }
            }
            whichpuzzlepack = oldpack;
            // maxpuzzle is a float, so this is real division; for example, 664 of 1328 gives 0.5.
            float progress = puzzlescomplete / maxpuzzle;
            // At progress 0 the bar sits at x -53 with x scale 0. At 0.5 it sits at 1 - 0.5*54 =
            // -26 with scale 1.5. At 1 it sits at 1 with scale 3.
            LockedPopupPadlockprogress.localPositionX = 1.0f - ((1.0f - progress) * 54.0f);
            LockedPopupPadlockprogress.scale = new Vector2(3.0f * progress, 3.0f);
            // Front-end touches stay off while the locked popup is showing.
            frontendtouch.disabledRecursive = true;
            return;
        }
		
		// While this is non-zero, ControlGachaPictureReward runs each frame and keeps gacha
		// touches disabled until the count passes 1.
		comp.ControlGachaRewardCount = ct;

        // re-load the values to mimic new state
        if (ct != 0f)
		{
			// Only on the reward path: the scroll and chosen machine are read back from
			// PlayerProgress, so the collection reopens where the gacha puzzle was started.
			yscroll = yscrollaim = PlayerProgress.GetGachaYscroll();
			gachabuttontouchnum = PlayerProgress.GetGachaButtonTouchNum();
		}

		Music.instance.Stop();

		Grid.comp.gridX = 0f;
		Grid.comp.gridY = 0f;
		Grid.comp.validGrids[0] = 0;
		Info.comp.UpDateProgressText();	
		Grid.comp.SwitchOffMapSprites();
		fadeDir = 1f;
		fadeVal = 0f;
		Example.newGameStatus = 3;
		Grid.comp.viewMode = 1.0f;
		Grid.comp.viewModeAim = 1.0f;
		Grid.comp.viewModeChangedFlag = true;
		gachapressed = false;
		gachacapsuleanimation = 0f;
		animatedcapsule.hiddenRecursive = true;
		// The 18 set flags, the 210 pooled sprites and the 600 card-to-sprite slots are all reset,
		// so CalculateGachaCardSprites reassigns sprites from scratch.
		for (int i=0 ; i<18 ; i++)
		{
			CardSetIsOnScreen[i] = false;
		}
		for (int i=0 ; i<210 ; i++)
		{
			gachacardsprites[i].gameObject.SetActive(false);
			gachacardspriteused[i] = false;
		}
		gachacardrewardsprite.gameObject.SetActive(false);
		for (int i=0 ; i<600 ; i++)
		{
			cardusesthisgachacardsprite[i] = -1;
		}
		Grid.comp.SetgridContainerHiddenRecursive(true);
		Grid.comp.navButtonsContainer.hiddenRecursive = true;
		comp.puzzleBackgroundContainer.hiddenRecursive = true;
		// The map's horizontal scroll is stored, negated and truncated to an int, before the map
		// is hidden.
		PlayerProgress.Setmapxscroll((int)-xscroll);	
		
		// if sale offer is showing, use the alternative pause button, which has a slightly different appearance
		bool onsale = false;
		if(Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
		{
			onsale = true;
		}
		// Asking about a special offer also ends it if its time stamp has passed
		// (Exchange.EndSpecialOfferIfTimeIsUp), so onsale can come out false here.
		if(Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer())
		{
			onsale = true;
		}
		if(onsale)
		{
			Info.comp.pauseButton.hiddenRecursive = true;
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

    /// <summary>
    /// Starts the tutorial pack, pack 0, at the first puzzle cell recorded in PlayerProgress.
    /// </summary>
    void TutorialPuzzleButtonPressed()
	{
		Music.instance.Stop();

		whichpuzzlepack = 0;
		Grid.comp.gridbackground.textureIndex = 0;
		Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
		Grid.comp.background.scale = new Vector2 (2f, 2f);
		Grid.comp.AdjustVisualStyle();
		Grid.comp.gridX = PlayerProgress.firstpuzzleX * 9;
		Grid.comp.gridY = PlayerProgress.firstpuzzleY * 9;
		// The cell is the grid position divided by 13 in integer division. For example,
		// firstpuzzleX 3 gives gridX 27 and column 2. The index is row*20 + column, the same
		// tutorial width used by the gacha start.
		var thisgridX = (int)Grid.comp.gridX / 13;
		var thisgridY = (int)Grid.comp.gridY / 13;
		Grid.comp.validGrids[0] = thisgridY * 20 + thisgridX;
		Grid.comp.mapzoomModeAim = 0f;
		Grid.comp.mapzoomModeTimer = 5f;
		Grid.comp.updateValidGrids();
		Info.comp.UpDateProgressText();
        Titles.comp.updateGridTitles();
		fadeDir = 1f;
		fadeVal = 0f;
		tutorialButtonPressed = 1;
		Example.newGameStatus = 1;
		// Clears the pause-locked flags for the chosen cell before the game starts.
		PlayerProgress.ClearPauseLockedFlags(Grid.comp.validGrids[0]);
		Grid.comp.SwitchOffMapSprites();	
		Sfx.instance.Play("select");
	}

	/// <summary>
	/// Starts a new gacha puzzle for the machine chosen in MakeGachaPressedDecision, using the card
	/// range set for that collection.
	/// </summary>
	void PlayGachaPuzzleButtonPressed()
	{
		Music.instance.Stop();
		
        // decrease tokens by the gacha price
		PlayerProgress.SetTokens(PlayerProgress.GetTokens() - PlayerProgress.GetGachaPrice(gachabuttontouchnum));
		
        // work out what gacha puzzle to play
		int thisgachacard = firstcardinthiscollection;
		// The search starts at a random card in the collection and walks forward, wrapping from
		// lastcardinthiscollection back to the first, until it finds an unbeaten card.
		// collectionrange counts down, so the walk also ends after that many beaten cards.
		// Example: first 10 and last 20 give a range of 10; a skip of 4 lands on card 14, and if
		// 14 and 15 are beaten the puzzle is card 16.
		int collectionrange = lastcardinthiscollection - thisgachacard;
		int numbertoskip = TextDataCreator.GetIntRandomRange(0,collectionrange);
		thisgachacard += numbertoskip;
		bool donethis=false;
		while(donethis == false)
		{
			if(!PlayerProgress.IsThisGachaPuzzleBeaten(thisgachacard))
			{
				donethis = true;
			}
			else
			{
				thisgachacard++;
				if(thisgachacard >= lastcardinthiscollection)
				{
					thisgachacard = firstcardinthiscollection;
				}
				collectionrange -= 1;
				if(collectionrange == 0)
				{
					donethis=true;
				}
			}
		}
		// gachapuzzlepics holds two strings per card: the pack name at 2n and the cell name at
		// 2n+1.
		string thispuzzlepack = gachapuzzlepics[thisgachacard*2];
		string thispuzzle = gachapuzzlepics[thisgachacard*2+1];
		CardCollectionContainer.hiddenRecursive = true;
		gachatouch.disabled = true;

		for (int i=0 ; i<210 ; i++)
		{
			comp.gachacardsprites[i].gameObject.SetActive(false);
			comp.gachacardspriteused[i] = false;
		}
		gachacardrewardsprite.gameObject.SetActive(false);

		Grid.comp.gridbackground.textureIndex = 0;
		Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
		Grid.comp.background.scale = new Vector2 (2f, 2f);
		Grid.comp.AdjustVisualStyle();

		whichpuzzlepack = 0; // Tutorial
		// A pack name not matched below leaves the tutorial pack, 0.
		if(thispuzzlepack == "Summer")
		{
			whichpuzzlepack = 1;
		}
		if(thispuzzlepack == "Winter")
		{
			whichpuzzlepack = 2;
		}
		if(thispuzzlepack == "PetStore")
		{
			whichpuzzlepack = 4;
		}
		if(thispuzzlepack == "Restaurant")
		{
			whichpuzzlepack = 5;
		}
		if(thispuzzlepack == "HomeSweetHome")
		{
			whichpuzzlepack = 7;
		}
		if(thispuzzlepack == "WildAnimals")
		{
			whichpuzzlepack = 8;
		}
		if(thispuzzlepack == "ThemePark")
		{
			whichpuzzlepack = 9;
		}
		if(thispuzzlepack == "OnTheBeach")
		{
			whichpuzzlepack = 10;
		}
		if(thispuzzlepack == "NewYork")
		{
			whichpuzzlepack = 11;
		}
		if(thispuzzlepack == "Paris")
		{
			whichpuzzlepack = 12;
		}
		// A cell name is a capital letter for the column and a 1-based row number. For example,
		// "C4" gives column 67 - 65 = 2 and row 3.
		int thisgridX = (char.Parse(thispuzzle.Substring(0,1)) - 65); 
		int thisgridY = int.Parse(thispuzzle.Substring(1,thispuzzle.Length-1)) - 1;
		// Row width depends on the pack: 20 for tutorial and after dark, 8 for summer and winter,
		// 15 for New York and Paris, and 10 for the others. For example, "C4" in a 10-wide pack is
		// 3*10 + 2 = 32.
		if(whichpuzzlepack == 0)
		{
			Grid.comp.validGrids[0] = (thisgridY * 20) + thisgridX; // tutorial
		}
		if(whichpuzzlepack == 1)
		{
			Grid.comp.validGrids[0] = (thisgridY * 8) + thisgridX; // summer
		}
		if(whichpuzzlepack == 2)
		{
			Grid.comp.validGrids[0] = (thisgridY * 8) + thisgridX; // winter	
		}
		if(whichpuzzlepack == 3)
		{
			Grid.comp.validGrids[0] = (thisgridY * 20) + thisgridX; // after dark
		}
		if(whichpuzzlepack == 4)
		{
			Grid.comp.validGrids[0] = (thisgridY * 10) + thisgridX; // pet store
		}
		if(whichpuzzlepack == 5)
		{
			Grid.comp.validGrids[0] = (thisgridY * 10) + thisgridX; // restaurant
		}
		if(whichpuzzlepack == 7)
		{
			Grid.comp.validGrids[0] = (thisgridY * 10) + thisgridX; // home sweet home
		}
		if(whichpuzzlepack == 8)
		{
			Grid.comp.validGrids[0] = (thisgridY * 10) + thisgridX; // wild animals
		}
		if(whichpuzzlepack == 9)
		{
			Grid.comp.validGrids[0] = (thisgridY * 10) + thisgridX; // theme park
		}
		if(whichpuzzlepack == 10)
		{
			Grid.comp.validGrids[0] = (thisgridY * 10) + thisgridX; // on the beach
		}
		if(whichpuzzlepack == 11)
		{
			Grid.comp.validGrids[0] = (thisgridY * 15) + thisgridX; // new york
		}
		if(whichpuzzlepack == 12)
		{
			Grid.comp.validGrids[0] = (thisgridY * 15) + thisgridX; // paris
		}

        // Saves the pack, puzzle, scroll, machine and card number.
        // ContinueWithGachaPuzzleButtonPressed and SetUpgachacardrewardsprite read these back
        // through the GetGacha getters.
        PlayerProgress.SetGachaInProgress(whichpuzzlepack, Grid.comp.validGrids[0], (int)yscroll, gachabuttontouchnum, thisgachacard);
        Info.comp.UpDateProgressText();
        Titles.comp.updateGridTitles();
        fadeDir = 1f;
		fadeVal = 0f;
		tutorialButtonPressed = 0;
		// gachaButtonPressed 1 with tutorialButtonPressed 0 marks this start as a gacha puzzle
		// rather than the tutorial.
		gachaButtonPressed = 1;
		Example.newGameStatus = 1;
		Grid.comp.SwitchOffMapSprites();
	}

	/// <summary>
	/// Resumes the saved gacha puzzle without charging tokens or choosing a new card.
	/// </summary>
	void ContinueWithGachaPuzzleButtonPressed()
	{
		Music.instance.Stop();

		CardCollectionContainer.hiddenRecursive = true;
		gachatouch.disabled = true;

		for (int i=0 ; i<210 ; i++)
		{
			comp.gachacardsprites[i].gameObject.SetActive(false);
			comp.gachacardspriteused[i] = false;
		}
		gachacardrewardsprite.gameObject.SetActive(false);

		Grid.comp.gridbackground.textureIndex = 0;
		Grid.comp.background.textureIndex = PlayerProgress.Getvisualstyle();
		Grid.comp.background.scale = new Vector2 (2f, 2f);
		Grid.comp.AdjustVisualStyle();
		
        whichpuzzlepack = PlayerProgress.GetGachaWhichPuzzlePack();
		Grid.comp.validGrids[0] = PlayerProgress.GetGachaWhichPuzzle();
		
        // remember position of gacha in progress
        PlayerProgress.SetGachaInProgress(whichpuzzlepack, Grid.comp.validGrids[0], (int)yscroll, gachabuttontouchnum, PlayerProgress.GetGachaCardNum());
		
        Info.comp.UpDateProgressText();
		Titles.comp.updateGridTitles();
		fadeDir = 1f;
		fadeVal = 0f;
		tutorialButtonPressed = 0;
		gachaButtonPressed = 1;
		Example.newGameStatus = 1;
		Grid.comp.SwitchOffMapSprites();
	}

	/// <summary>
	/// Runs once per touch, guarded by madepresseddecision. It picks the pack picture whose x is
	/// within 200 of the first touch's x, greys it and keeps its x in returnxco. The checks run in
	/// order and each hit overwrites the previous one, so where bands overlap the later picture
	/// wins, with gacha last. Theme park and beach are tested only when THEMEPARKANDBEACH is 1, and
	/// Paris only when PARISON is 1.
	/// </summary>
	void MakePressedDecision()
	{
		if(!madepresseddecision)
		{
			madepresseddecision = true;
			var initialtouch = initialtouchpos;
			Color greycolour = Color.white;
			greycolour.r = 0.6901961f;
			greycolour.g = 0.6901961f;
			greycolour.b = 0.6901961f;

            // go through each icon and work out which has been pressed

            // default if nothing has been pressed
            buttontouchnum = FrontendButtonTouched.NONE;
			// With no hit, buttontouchnum stays NONE and returnxco keeps the current scroll.
			returnxco = xscroll;
			// Only x is compared. For example, a touch at 150 against a picture at 0 is 150 away,
			// inside the open band of -200 to 200.
			float screenposrelativetotouch = initialtouch.x - maingamePicture.localPositionX;
			if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				maingamePicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.MAINPUZZLE;
				returnxco = maingamePictureXco;
			}
			screenposrelativetotouch = initialtouch.x - summerPicture.localPositionX;
		    if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				summerPicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.SUMMERPUZZLE;
				returnxco = summerPictureXco;
			}
			screenposrelativetotouch = initialtouch.x - winterPicture.localPositionX;
		    if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				winterPicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.WINTERPUZZLE;
				returnxco = winterPictureXco;
			}
			screenposrelativetotouch = initialtouch.x - afterdarkPicture.localPositionX;
		    if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				afterdarkPicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.AFTERDARKPUZZLE;
				returnxco = afterdarkPictureXco;
			}

			screenposrelativetotouch = initialtouch.x - petstorePicture.localPositionX;
		    if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				petstorePicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.PETSTOREPUZZLE;
				returnxco = petstorePictureXco;
			}
			screenposrelativetotouch = initialtouch.x - restaurantPicture.localPositionX;
		    if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				restaurantPicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.RESTAURANTPUZZLE;
				returnxco = restaurantPictureXco;
			}

			screenposrelativetotouch = initialtouch.x - homesweethomePicture.localPositionX;
		    if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				homesweethomePicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.HOMESWEETHOMEPUZZLE;
				returnxco = homesweethomePictureXco;
			}
			screenposrelativetotouch = initialtouch.x - wildanimalsPicture.localPositionX;
		    if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				wildanimalsPicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.WILDANIMALSPUZZLE;
				returnxco = wildanimalsPictureXco;
			}
			if(THEMEPARKANDBEACH == 1)
			{
				screenposrelativetotouch = initialtouch.x - themeparkPicture.localPositionX;
				if (screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
				{
					themeparkPicture.colour = greycolour;
					buttontouchnum = FrontendButtonTouched.THEMEPARKPUZZLE;
					returnxco = themeparkPictureXco;
				}

				screenposrelativetotouch = initialtouch.x - onthebeachPicture.localPositionX;
				if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
				{
					onthebeachPicture.colour = greycolour;
					buttontouchnum = FrontendButtonTouched.ONTHEBEACHPUZZLE;
					returnxco = onthebeachPictureXco;
				}
			}
			screenposrelativetotouch = initialtouch.x - newyorkPicture.localPositionX;
			if (screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				newyorkPicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.NEWYORKPUZZLE;
				returnxco = newyorkPictureXco;
			}
			if (PARISON == 1)
			{
				screenposrelativetotouch = initialtouch.x - parisPicture.localPositionX;
				if (screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
				{
					parisPicture.colour = greycolour;
					buttontouchnum = FrontendButtonTouched.PARISPUZZLE;
					returnxco = parisPictureXco;
				}
			}
			screenposrelativetotouch = initialtouch.x - tutorialPicture.localPositionX;
		    if(screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				tutorialPicture.colour = greycolour;
				buttontouchnum = FrontendButtonTouched.TUTORIALPUZZLE;
				returnxco = tutorialPictureXco;
			}
			screenposrelativetotouch = initialtouch.x - gachaPicture.localPositionX;

            // IsGachaLocked is not consulted here; PictureCrossArcadeButtonPressed checks it and
            // shows the locked popup instead.
            bool buttonTouched = false;
            if (screenposrelativetotouch > -200f && screenposrelativetotouch < 200f)
			{
				buttonTouched = true;
			}
            if (buttonTouched)
            {
                gachaPicture.colour = greycolour;
                buttontouchnum = FrontendButtonTouched.GACHAPUZZLE;
                returnxco = gachaPictureXco;
            }
        }
	}

	/// <summary>
	/// Runs once per touch. A hit needs x within 120 of machine 0's x, the only x tested, and y
	/// within 140 of a machine row. A row's y is its CardBackgroundYcos entry plus yscroll. With no
	/// hit, gachabuttontouchnum is -1 and returnyco keeps the scroll.
	/// </summary>
	void MakeGachaPressedDecision()
	{
		if(!madepresseddecision)
		{
			madepresseddecision = true;
			var initialtouch = initialtouchpos;
			Color greycolour = Color.white;
			greycolour.r = 0.6901961f;
			greycolour.g = 0.6901961f;
			greycolour.b = 0.6901961f;
            gachabuttontouchnum = -1;
			returnyco = yscroll;
			if((initialtouch.x > (CardGachaMachines[0].localPositionX - 120f)) && (initialtouch.x < (CardGachaMachines[0].localPositionX + 120f)))
			{
                for (int i=0 ; i<18 ; i++)
                {
                    // Example: a row at -300 with yscroll 200 sits at -100, so a touch at y -20 is
                    // 80 away and counts.
                    float screenposrelativetotouch = initialtouch.y - CardBackgroundYcos[i] - yscroll;
                    if((screenposrelativetotouch > -140f) && (screenposrelativetotouch < 140f))
				    {
                        bool buttontouched = true;
                        if(i != 0) // dont check for the first machine because it will always be ok
                        {
                            // Machine i only opens once the previous machine has a beaten section,
                            // so machines unlock one after another.
                            if(PlayerProgress.GetGachaSectionsBeaten(i-1) == 0)
                            {
                                // A locked match sets the choice back to -1, even if an earlier
                                // row in this loop had matched.
                                gachabuttontouchnum = -1;
                                buttontouched = false;
                            }
                        }
                        if(buttontouched)
                        {
                            CardGachaMachines[i].colour = greycolour;
                            returnyco = CardBackgroundYcos[i];
                            gachabuttontouchnum = i;
                        }
				    }
                }
			}
		}
	}

    /// <summary>
    /// Each pack lock below sets whichpuzzlepack to the previous pack, reads its section count, and
    /// restores the field on both returns. Pet store needs 64 in summer, restaurant 64 in winter,
    /// home sweet home 100 in restaurant, wild animals 100 in home sweet home, theme park 100 in
    /// wild animals, beach 100 in theme park, New York 100 in beach and Paris 225 in New York.
    /// </summary>
    bool IsPetStoreLocked()
    {
        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 1;
        if (PlayerProgress.GetNumberOfSectionsCompleted() >= 64)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    bool IsRestaurantLocked()
    {
        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 2;
        if (PlayerProgress.GetNumberOfSectionsCompleted() >= 64)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    bool IsHomeSweetHomeLocked()
    {
        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 5;
        if (PlayerProgress.GetNumberOfSectionsCompleted() >= 100)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    bool IsWildAnimalsLocked()
    {
        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 7;
        if (PlayerProgress.GetNumberOfSectionsCompleted() >= 100)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    bool IsThemeParkLocked()
    {
        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 8;
        if (PlayerProgress.GetNumberOfSectionsCompleted() >= 100)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    bool IsOnTheBeachLocked()
    {
        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 9;
        if (PlayerProgress.GetNumberOfSectionsCompleted() >= 100)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    public bool IsNewYorkLocked()
    {
        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 10;
        if (PlayerProgress.GetNumberOfSectionsCompleted() >= 100)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    bool IsParisLocked()
    {
        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 11;
        if (PlayerProgress.GetNumberOfSectionsCompleted() >= 225)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    /// <summary>
    /// The gacha opens for good once any gacha puzzle has been beaten. Before that, it opens only
    /// when the summed sections reach the total: 1328 without the extra packs, 1753 with theme
    /// park, beach and New York, and 1978 with Paris as well.
    /// </summary>
    public bool IsGachaLocked()
    {
        if (PlayerProgress.GetNumberOfGachaPuzzlesCompleted() > 0) return false;

        int oldpack = whichpuzzlepack;
        whichpuzzlepack = 0;
        int puzzlescomplete = PlayerProgress.GetNumberOfMainSectionsCompleted();
        whichpuzzlepack = 1;
        puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
        whichpuzzlepack = 2;
        puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
        whichpuzzlepack = 3;
        puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
        whichpuzzlepack = 4;
        puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
        whichpuzzlepack = 5;
        puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
        // whichpuzzlepack 6 is skipped
        whichpuzzlepack = 7;
        puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
        whichpuzzlepack = 8;
        puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
        int maxpuzzle = 1328;
        if (THEMEPARKANDBEACH == 1)
        {
            whichpuzzlepack = 9;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            whichpuzzlepack = 10;
            puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
            maxpuzzle = 1528;
            whichpuzzlepack = 11; // new york
            int newyorkpuzzlescomplete = PlayerProgress.GetNumberOfSectionsCompleted();
            puzzlescomplete += newyorkpuzzlescomplete;
            maxpuzzle = 1753;
            if (PARISON == 1)
            {
                whichpuzzlepack = 12; // paris
                puzzlescomplete += PlayerProgress.GetNumberOfSectionsCompleted();
                maxpuzzle = 1978;
            }
        }
        // For example, with only the base packs on, 1327 keeps the gacha locked and 1328 opens it.
        if (puzzlescomplete >= maxpuzzle)
        {
            whichpuzzlepack = oldpack;
            return false;
        }
        whichpuzzlepack = oldpack;
        return true;
    }

    /// <summary>
    /// Unlike the pack locks, this compares main-pack sections with a PlayerProgress setting and
    /// does not touch whichpuzzlepack.
    /// </summary>
    public bool IsAfterDarkLocked()
    {
        if(PlayerProgress.GetNumberOfMainSectionsCompleted() < PlayerProgress.ShowAndUnlockAfterDarkAfterXPuzzlesComplete)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Winter, summer and the main game all open as soon as the first puzzle is beaten.
    /// </summary>
    bool IsWinterLocked()
    {
        if(!PlayerProgress.HasPlayerBeatenFirstPuzzle())
        {
            return true;
        }
        return false;
    }

    bool IsSummerLocked()
    {
        if(!PlayerProgress.HasPlayerBeatenFirstPuzzle())
        {
            return true;
        }
        return false;
    }

    bool IsMainGameLocked()
    {
        if(!PlayerProgress.HasPlayerBeatenFirstPuzzle())
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Walks the 18 card sets in order, with thiscardnum as the index of each set's first card. A
	/// set's cards keep pooled sprites while the set's y (CardBackgroundYcos plus ysc) lies between
	/// -900 and 950. A set entering that band takes free sprites from the 210-sprite pool and gets
	/// their atlas UVs. Each call while it stays in the band lays its cards out, and a set leaving
	/// the band hands its sprites back.
	/// </summary>
	void CalculateGachaCardSprites(float ysc)
	{
		TextureAtlas thisatlas = Example.comp.belvedorBlendRenderer.textureAtlas;
		int thiscardnum = 0;
		int spritenum = 0;
		for (int i=0 ; i<18 ; i++)
		{
			if(CardBackgroundYcos[i]+ysc > -900f && CardBackgroundYcos[i]+ysc < 950f) // all the cards in the set are kept active while any of the set is near the screen
			{
				if(!CardSetIsOnScreen[i])
				{
					for(int j=0 ; j<numberofcardsperset[i] ; j++)
					{
						string requiredsubtexturename = gachapuzzlepics[(thiscardnum+j)*2]+gachapuzzlepics[(thiscardnum+j)*2+1]+".png"; // this is pack name + puzzle cell name eg: tutorialO2.png
						TextureAtlas.SubTexture mysubtexture = thisatlas.GetSubTexture(requiredsubtexturename);
						if(mysubtexture == null)
						{
							// A card with no picture of its own in the atlas shows the "A1.png"
							// subtexture.
							mysubtexture = thisatlas.GetSubTexture("A1.png");
						}
						Try.CatchNullReferenceException<TextureAtlas.SubTexture>("13", mysubtexture, true);
						Vector2 tempuvmin = mysubtexture.uvMin;
						Vector2 tempuvmax = mysubtexture.uvMax;
						// The search is a linear probe for a free sprite, starting where the last
						// search stopped and wrapping at 210. After 210 tries it stops on
						// whichever sprite it has reached, even a used one.
						bool gooddone = false;
						int tempnumtries = 0;
						while(!gooddone)
						{
							if(!gachacardspriteused[spritenum])
							{
								gooddone = true;
							}
							else
							{
								spritenum += 1;
								if(spritenum == 210)
								{
									spritenum = 0;
								}
							}
							tempnumtries += 1;
							if(tempnumtries >= 210)
							{
								gooddone = true;
							}
						}
						gachacardsprites[spritenum].minUV = tempuvmin;
						gachacardsprites[spritenum].maxUV = tempuvmax;
						gachacardsprites[spritenum].UpdateMeshUVs();
						// Only beaten cards are shown; an unbeaten card still holds its sprite,
						// hidden.
						if(PlayerProgress.IsThisGachaPuzzleBeaten(thiscardnum+j))
						{
							gachacardsprites[spritenum].gameObject.SetActive(true);
						}
						else
						{
							gachacardsprites[spritenum].gameObject.SetActive(false);
						}
						gachacardspriteused[spritenum] = true;
						// This card-to-sprite map is what the layout loop and
						// ControlGachaPictureReward use to find a card's sprite.
						cardusesthisgachacardsprite[thiscardnum+j] = spritenum;
					}
				}
				CardSetIsOnScreen[i] = true;
				// Layout uses seven cards per row, 60 apart, starting at x -58.5. After the
				// seventh card the row drops 81 and x moves back 420, so card index 7 of a set
				// lands at x -58.5, 81 below the first card.
				float tydisp = CardBackgroundYcos[i]+ysc+cardsettopyco[i];
				float txdisp = -58.5f;
				
				int ndisp = 0;
				for(int j=0 ; j<numberofcardsperset[i] ; j++)
				{
					int spritetouse = cardusesthisgachacardsprite[thiscardnum+j];
					gachacardsprites[spritetouse].transform.SetLocalPositionX(txdisp);
					gachacardsprites[spritetouse].transform.SetLocalPositionY(tydisp);
					txdisp += 60f;
					ndisp += 1;
					if(ndisp == 7)
					{
						ndisp = 0;
						tydisp -= 81f;
						txdisp -= 420f;
					}
				}
			}
			else
			{
				if(CardSetIsOnScreen[i])
				{
					// A set leaving the band hides and frees its sprites and sets its cards' slots
					// back to -1, so re-entering reassigns them.
					for(int j=0 ; j<numberofcardsperset[i] ; j++)
					{
						gachacardsprites[cardusesthisgachacardsprite[thiscardnum+j]].gameObject.SetActive(false);
						gachacardspriteused[cardusesthisgachacardsprite[thiscardnum+j]] = false;
						cardusesthisgachacardsprite[thiscardnum+j] = -1;
					}
				}
				CardSetIsOnScreen[i] = false;
			}
			// thiscardnum advances for every set, on screen or not, so card numbers stay aligned
			// with gachapuzzlepics.
			thiscardnum += numberofcardsperset[i];
		}
	}

	/// <summary>
	/// Gives the reward sprite the atlas picture of the saved gacha card, found by pack name plus
	/// cell name as in CalculateGachaCardSprites, and shows it.
	/// </summary>
	public void SetUpgachacardrewardsprite()
	{
		int thisgachacardnum = PlayerProgress.GetGachaCardNum();
		string thispuzzlepack = gachapuzzlepics[thisgachacardnum*2];
		string thispuzzle = gachapuzzlepics[thisgachacardnum*2+1];
		string requiredsubtexturename = thispuzzlepack+thispuzzle+".png"; // this is pack name + puzzle cell name eg: tutorialO2.png
		TextureAtlas.SubTexture mysubtexture = Example.comp.belvedorBlendRenderer.textureAtlas.GetSubTexture(requiredsubtexturename);
		Vector2 tempuvmin, tempuvmax;
		tempuvmin = mysubtexture.uvMin;
		tempuvmax = mysubtexture.uvMax;
		FrontEnd.comp.gachacardrewardsprite.minUV = tempuvmin;
		FrontEnd.comp.gachacardrewardsprite.maxUV = tempuvmax;
		FrontEnd.comp.gachacardrewardsprite.UpdateMeshUVs();
		FrontEnd.comp.gachacardrewardsprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// While the count is non-zero, gacha touches are blocked and the reward sprite moves from (0,
	/// -100) at size 500 toward the card's slot at size 45, using t = count clamped to 1. Example:
	/// at t 0.25 a slot at (120, 400) gives x 30, y 25 and size 45*0.25 + 500*0.75 = 386.25.
	/// </summary>
	void ControlGachaPictureReward()
	{
		if(ControlGachaRewardCount == 0f)
		{
			return;
		}

		gachatouch.disabled = true;

		// The count grows by frame time, so the move takes about 1 - ct seconds from the value
		// that PictureCrossArcadeButtonPressed set.
		ControlGachaRewardCount += Time.deltaTime;
		int thisGachaCardNum = PlayerProgress.GetGachaCardNum();
		// The card must already have a sprite from CalculateGachaCardSprites; its slot holds -1
		// otherwise.
		int whichcardsprite = cardusesthisgachacardsprite[thisGachaCardNum];
		float thisx = gachacardsprites[whichcardsprite].transform.localPosition.x;
		float thisy = gachacardsprites[whichcardsprite].transform.localPosition.y;
		float size = 45f, targetsize = 500f, targetx = 0f, targety = -100f, targetsp;
		targetsp = ControlGachaRewardCount;
		if(targetsp > 1.0f)
		{
			targetsp = 1.0f;	
		}
		thisx = thisx * targetsp + targetx * (1.0f - targetsp);
		thisy = thisy * targetsp + targety * (1.0f - targetsp);
		size = size * targetsp + targetsize * (1.0f - targetsp);
		gachacardrewardsprite.transform.SetPositionX(thisx);
		gachacardrewardsprite.transform.SetPositionY(thisy);
		gachacardrewardsprite.size = new Vector2(size,size);
		gachacardrewardsprite.UpdateMesh();
		// The card's own sprite stays hidden during the move, so only the moving copy is seen.
		gachacardsprites[whichcardsprite].gameObject.SetActive(false);
		// Past 1, the card sprite reappears, the copy hides, and the count returns to 0, which
		// stops further calls from doing anything. Touches are enabled again.
		if(ControlGachaRewardCount > 1f)
		{
			gachacardsprites[whichcardsprite].gameObject.SetActive(true);
			gachacardrewardsprite.gameObject.SetActive(false);
			ControlGachaRewardCount = 0f;
			gachatouch.disabled = false;
		}
	}
}
