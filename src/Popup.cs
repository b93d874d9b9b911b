/*
 * Runs the popup menus of Popup: it lays out the rewarded-ad buttons from the player's ad-provider
 * settings, colours and positions the trophy grid, resets every popup widget to a hidden baseline,
 * re-enables controls recorded in disabledButtonsArray, and handles the hints, control-mode, page,
 * style, back and purchase buttons. Navigation is a stack: handlers increment popupMenuArrayIndex,
 * write a popupid into popupMenuArray at that index and set popupStatus to GOTO_MENU, while
 * processBackButtonPress steps the index back down. The purchase methods store the result of
 * IAPManager.system.Purchase in Example.comp.requestPurchaseOK, push either PURCHASE_FAIL or a
 * processing popup, then clear the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using Newtonsoft.Json;

public partial class Popup : MonoBehaviour
{
	/// <summary>
	/// Builds a three-bit mask from the ad settings and shows matching buttons: bit 1 for Tapjoy on
	/// shows button 6, bit 2 for a nonzero Flurry priority shows button 7, and bit 4 for a nonzero
	/// Vungle-or-Unity priority shows button 5. For example, Tapjoy on, Flurry 0, Vungle 0 and
	/// Unity 2 gives 1|4 = 5, which shows buttons 5 and 6.
	/// </summary>
	private void awPositionAdButtonsDependingOnSettings()
	{
	    bool tapjoyOn = PlayerProgress.GetTapjoyOn();
        int vungle_priority = PlayerProgress.GetVungleRewardedAdsPriority();
	    // A zero Vungle priority falls back to the Unity priority, so bit 4 is set when either
	    // provider has a nonzero priority.
	    if (vungle_priority == 0)
	    {
	        vungle_priority = PlayerProgress.GetUnityRewardedAdsPriority();
	    }
        int flurry_priority = PlayerProgress.GetFlurryRewardedAdsPriority();
	    int tj_vg_un_fl = 0;
	    if (tapjoyOn)
        {
	        tj_vg_un_fl |= 1;
	    }

        if (flurry_priority != 0)
        {
            tj_vg_un_fl |= 2;
        }

        if (vungle_priority != 0)
	    {
	        tj_vg_un_fl |= 4;
	    }

	    // All three ad buttons are hidden first, so each case below only has to reveal its own
	    // buttons; mask 0 leaves all three hidden.
	    popupButton[5].hiddenRecursive = true;
	    popupButton[6].hiddenRecursive = true;
	    popupButton[7].hiddenRecursive = true;
        switch (tj_vg_un_fl)
	    {
	        case 0:
	        // neither tj nor vg
	            break;
            // All three providers: the buttons are shown without moving them, so they keep
            // whatever X positions they last had, such as 175 and -175 for buttons 5 and 6 from
            // TurnOffEverything.
            case 7:
                popupButton[5].hiddenRecursive = false;
                popupButton[6].hiddenRecursive = false;
	            popupButton[7].hiddenRecursive = false;
                break;
            case 6:
	                // both, flurry and vg
                    popupButton[5].hiddenRecursive = false;
                    popupButton[7].hiddenRecursive = false;
 	                // Button 5 goes to the right and button 7 to the left, mirrored about the
 	                // centre.
 	                popupButton[5].localPositionX = 175;
                    popupButton[7].scale = new Vector2(1, 1);
	                popupButton[7].localPositionX = -175;
	                // The Flurry button's caption is set only in the cases where button 7 stands
	                // alone or beside button 5.
	                popupLabel[7].text = Supersonic.TextHandler.GetString("freetokensTJMess");
                    break;
                case 5:
                    // both, tj and un
                    popupButton[5].hiddenRecursive = false;
                    popupButton[6].hiddenRecursive = false;
                    break;
            case 4:
                // only vungle
                popupButton[5].hiddenRecursive = false;
                // A lone button is centred at X 0; cases 1 and 2 do the same for buttons 6 and 7.
                popupButton[5].localPositionX = 0;
                break;
            case 3:
                // Tapjoy plus Flurry: only button 7 is moved, to X 210, and button 6 keeps its
                // last X.
                popupButton[6].hiddenRecursive = false;
                popupButton[7].hiddenRecursive = false;
                popupButton[7].localPositionX = 210;
                break;
            case 2:
                // only flurry
                popupButton[7].hiddenRecursive = false;
                popupButton[7].localPositionX = 0;
                popupButton[7].scale = new Vector2(1, 1);
                popupLabel[7].text = Supersonic.TextHandler.GetString("freetokensTJMess");
                break;
            case 1:
                popupButton[6].hiddenRecursive = false;
                popupButton[6].localPositionX = 0;
                break;
        }
	  
	}
	/// <summary>
	/// Colours the 15 trophy sets of three trophies each; trophy j of set i is looked up by
	/// ownership index i*3+j, so set 4, trophy 2 checks index 14. An owned trophy gets texture 1,
	/// and in the selected set (whichTrophySet) its background is also shown 20 units below it.
	/// </summary>
	private void setTrophyColours()
	{
		for (int i=0; i<15; i++)
		{
			trophySet[i].trophy1.textureIndex = 0;
			
			// All three backgrounds are hidden on every pass, so only owned trophies in the
			// currently selected set end up with a visible background.
			trophySet[i].Trophy1Background.hidden = true;
			trophySet[i].Trophy2Background.hidden = true;
			trophySet[i].Trophy3Background.hidden = true;
			
			for (int j=0; j<3; j++)
			{
				// Only a stored value of exactly 1 counts as owned; any other value leaves the
				// trophy unchanged.
				if (PlayerProgress.GetDoesPlayerOwnTrophy(i*3+j) == 1)
				{
					if (j == 0)
					{
						trophySet[i].trophy1.textureIndex = 1;
						if (whichTrophySet == i)
						{
						trophySet[i].Trophy1Background.hidden = false;
						trophySet[i].Trophy1Background.localPositionX = trophySet[i].trophy1.localPositionX;
						trophySet[i].Trophy1Background.localPositionY = trophySet[i].trophy1.localPositionY-20;
						}
					}
					if (j == 1)
					{
						trophySet[i].trophy2.textureIndex = 1;
						if (whichTrophySet == i)
						{
						trophySet[i].Trophy2Background.hidden = false;
						trophySet[i].Trophy2Background.localPositionX = trophySet[i].trophy2.localPositionX;
						trophySet[i].Trophy2Background.localPositionY = trophySet[i].trophy2.localPositionY-20;
						}
					}
					if (j == 2)
					{
						trophySet[i].trophy3.textureIndex = 1;
						if (whichTrophySet == i)
						{
						trophySet[i].Trophy3Background.hidden = false;
						trophySet[i].Trophy3Background.localPositionX = trophySet[i].trophy3.localPositionX;
						trophySet[i].Trophy3Background.localPositionY = trophySet[i].trophy3.localPositionY-20;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Uses the same i*3+j ownership lookup as setTrophyColours but gives owned trophies texture 2
	/// and leaves the backgrounds alone.
	/// </summary>
	private void setTrophySmall()
	{

		for (int i=0; i<15; i++)
		{
			trophySet[i].trophy1.textureIndex = 0;
			
			
			
			for (int j=0; j<3; j++)
			{
				if (PlayerProgress.GetDoesPlayerOwnTrophy(i*3+j) == 1)
				{
					if (j == 0)
					{
						trophySet[i].trophy1.textureIndex = 2;
					}
					if (j == 1)
					{
						trophySet[i].trophy2.textureIndex = 2;
					}
					if (j == 2)
					{
						trophySet[i].trophy3.textureIndex = 2;
					}

				}
			}
		}
	}
	/// <summary>
	/// Places the 15 trophy-set buttons in a 3-column, 5-row grid with X at -200, 0 and 200, and
	/// rows at Y 180, 70, -40, -150 and -260; the three trophies sit inside each button at X -52, 0
	/// and 52.
	/// </summary>
	private void setTrophyStartPosAndScale()
	{
		float xpos=-200;
		float ypos=180;
		
		for (int i=0; i<15; i++)
		{ 
			// A new row starts every third set; the i > 0 test stops set 0 from dropping the first
			// row by 110.
			if (i % 3 == 0 && i > 0)
			{
				xpos = -200;
				ypos -= 110;
			}
			
			
			
			
			trophySet[i].button.localPosition = new Vector2(xpos, ypos);
			trophySet[i].trophy1.localPosition = new Vector2(-52,-6);;
			trophySet[i].trophy2.localPosition = new Vector2(0,-6);;
			trophySet[i].trophy3.localPosition = new Vector2(52,-6);;

			xpos += 200;
		}

	}

	
	/// <summary>
	/// Puts every shared popup widget back to a baseline: it hides containers, buttons 0–9, text,
	/// price and sale labels, trophies and icons, and it restores the default scales, positions and
	/// button colours. The code that builds each popup then only has to show and adjust what that
	/// popup needs.
	/// </summary>
	public void TurnOffEverything()
	{
	    buypackIAPbackground.hiddenRecursive = true;

		popupButton[1].scale = new Vector2(1f,1f);
		
		Popup.comp.specialoffertag.localPositionY = -80;
		Popup.comp.specialoffertag.scale = new Vector2(1f, 1f);
		
		Popup.comp.specialoffertagtext.scale = new Vector2(0.9f, 0.9f);
		Popup.comp.specialoffertagtext.localPositionY = 42f;

		popupBackTomap.hiddenRecursive = true;
		popupBackTohome.hiddenRecursive = true;
		
		collectButton.hiddenRecursive = true;
		doubleButton.hiddenRecursive = true;
		
		xButton.localPositionX = 295;
		xButton.localPositionY = 350;
		
		ratethisappbackground.hiddenRecursive = true;
		specialofferbackground.hiddenRecursive = true;
		
		coinsButton.hiddenRecursive = true;
		tokensButton.hiddenRecursive = true;
		storebanner.hiddenRecursive = true;
		playingtipsButton.hiddenRecursive = true;

		gamecompletebackground.hiddenRecursive = true;
		

		
		// Each button colour pair shares one RGB value: the up colour is opaque and the down
		// colour is the same colour at alpha 0.3.
		Color col = Color.white;
		col.r = 0;
		col.g = 0.4745098f;
		col.b = 0.8352941f;
		
		Popup.comp.popupButton[0].upColour = col;
		col.a = 0.3f;
		Popup.comp.popupButton[0].downColour = col;

		col.r = 0;
		col.g = 0.59607846f;
		col.b = 0.79607844f;
		col.a = 1;
		Popup.comp.popupButton[1].upColour = col;
		col.a = 0.3f;
		Popup.comp.popupButton[1].downColour = col;
		
		col.r = 0;
		col.g = 0.7254902f;
		col.b = 0.78039217f;
		col.a = 1;
		Popup.comp.popupButton[2].upColour = col;
		col.a = 0.3f;
		Popup.comp.popupButton[2].downColour = col;
		
		
		
		// One colour is shared by button 3, the back-to-map and back-to-home buttons and buttons
		// 7–9; buttons 4–6 share the next one.
		col.r = 0;
		col.g = 0.76862746f;
		col.b = 0.67058825f;
		col.a = 1;
		
		Popup.comp.popupButton[3].upColour = col;
		Popup.comp.popupBackTomap.upColour = col;
		Popup.comp.popupBackTohome.upColour = col;

		Popup.comp.popupButton[7].upColour = col;

		Popup.comp.popupButton[8].upColour = col;
		Popup.comp.popupButton[9].upColour = col;
		
		
		col.a = 0.3f;
		Popup.comp.popupButton[3].downColour = col;
        Popup.comp.popupBackTomap.downColour = col;
        Popup.comp.popupBackTohome.downColour = col;

        Popup.comp.popupButton[7].downColour = col;

		Popup.comp.popupButton[8].downColour = col;
        Popup.comp.popupButton[9].downColour = col;
		
		col.r = 0;
		col.g = 0.7607843f;
		col.b = 0.5529412f;
		col.a = 1;
		Popup.comp.popupButton[4].upColour = col;
        Popup.comp.popupButton[5].upColour = col;
        Popup.comp.popupButton[6].upColour = col;

		col.a = 0.3f;
		Popup.comp.popupButton[4].downColour = col;
        Popup.comp.popupButton[5].downColour = col;
        Popup.comp.popupButton[6].downColour = col;


        PauseIconStore.hiddenRecursive = true;
	    PauseIconProgress.hiddenRecursive = true;
	    PauseIconSettings.hiddenRecursive = true;
	    PauseIconMainMenu.hiddenRecursive = true;
	    PauseIconMap.hiddenRecursive = true;
        


		// Colours all 10 achievement rows, although the trophy picture reset further down covers
		// only the first 5.
		for (int i=0; i<10; i++)
		{
			achievements[i].textTitle.colour = textCol;
			achievements[i].textTask.colour = Grid.popuptextcol2;

		}
		
		
		
		// The chained assignment gives all eight popup texts the same colour from
		// Grid.popuptextcol2.
		popuptext1.colour = popuptext2.colour = popuptext3.colour = popuptext4.colour = popuptext5.colour = popuptext6.colour = popuptext7.colour = popuptext8.colour = Grid.popuptextcol2;
		


		storeboxbuttoncontainer[0].hiddenRecursive = true;
		storeboxbuttoncontainer[1].hiddenRecursive = true;
		storeboxbuttoncontainer[2].hiddenRecursive = true;
		storeboxbuttoncontainer[3].hiddenRecursive = true;
		freetokensContainer.hiddenRecursive = true;
		watchadvertContainer.hiddenRecursive = true;
		watchadvertcoinsContainer.hiddenRecursive = true;

		noadvertsPicture.hiddenRecursive = true;
		
		statsLabel[7].localPositionY = 225f;
		statsDataLabel[7].localPositionY = 180f;
		statsPanel.localPositionY = 170f;
		faceBookButton.localPositionX = 230;
		twitterButton.localPositionX = -230;
		faceBookButton.localPositionY = 40;
		twitterButton.localPositionY = 40;

		
		popupButton[0].scale = new Vector2(1f,1f);
		xButton.hiddenRecursive = false;
		
		
		
		TreasureChestPicture.hiddenRecursive = true;
		
		
		
		
		
		popupTitle.scale = new Vector2(0.85f, 0.85f);
		popupTitle.localPositionY = 360;
		// Buttons 0–3 are stacked 140 units apart at Y 150, 10, -130 and -270, and buttons 5 and 6
		// share button 3's row at X 175 and -175.
		popupButton[0].localPositionY = 150;
		popupButton[1].localPositionY = 10;
		popupButton[2].localPositionY = -130;
		popupButton[3].localPositionY = -270;
        popupButton[5].localPositionY = -270;
        popupButton[6].localPositionY = -270;
        popupButton[5].localPositionX = 175;
        popupButton[6].localPositionX = -175;
        // Buttons 0–9 are hidden and unlocked after their colours and positions are set, so any
        // that a popup shows again come up with those defaults.
        for (int i = 0; i < 10; i++)
		{
			popupButton[i].hiddenRecursive = true;
			popupButton[i].locked = false;
		}

		
        iosAchievement.hiddenRecursive = true;



		popuptext1.width = 615;
		
		popuptext1.hiddenRecursive = true;
		popuptext2.hiddenRecursive = true;
		popuptext3.hiddenRecursive = true;
		popuptext4.hiddenRecursive = true;
		popuptext5.hiddenRecursive = true;
		popuptext6.hiddenRecursive = true;
		popuptext7.hiddenRecursive = true;
		popuptext8.hiddenRecursive = true;
		
		popuptext1.localPositionX = 0;
		popuptext1.localPositionY = 260;
		
		popuptext2.localPositionX = 0;
		popuptext3.localPositionX = 0;
		
		
		// popuptext2 through popuptext6 are reset to centred, 615-wide text at X 0.
		popuptext2.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext2.alignment = Nui.Alignment.Centered;
		popuptext2.width = 615;
		popuptext2.localPositionX = 0;
		popuptext3.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext3.alignment = Nui.Alignment.Centered;
		popuptext3.width = 615;
		popuptext3.localPositionX = 0;
		popuptext4.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext4.alignment = Nui.Alignment.Centered;
		popuptext4.width = 615;
		popuptext4.localPositionX = 0;
		popuptext5.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext5.alignment = Nui.Alignment.Centered;
		popuptext5.width = 615;
		popuptext5.localPositionX = 0;
		popuptext6.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		popuptext6.alignment = Nui.Alignment.Centered;
		popuptext6.width = 615;
		popuptext6.localPositionX = 0;

		for (int i = 0; i<5; i++)
		{
			priceLabelPicture[i].hiddenRecursive = true;
			priceLabelPicture[i].textureIndex = 0;

			priceLabelText[i].localPositionY = 40;

			// Price tag rows step down 122 units from Y 200: 200, 78, -44, -166 and -288 for i = 0
			// to 4.
			priceLabelPicture[i].localPositionY = 200-122*i;
			saleLabelPicture[i].hiddenRecursive = true;
			saleLabelPicture[i].localPositionX = -240;
			
		}
		
		
		
		
		
		circleButton[0].hiddenRecursive = true;
		circleButton[1].hiddenRecursive = true;
		circleButton[2].hiddenRecursive = true;
		
		
		
		
		questMenuItemContainer.hiddenRecursive = true;
        
        secretmessageMenuItemContainer.hiddenRecursive = true;
		
		statsMenuItemContainer.hiddenRecursive = true;

        achievementsMenuItemContainer.hiddenRecursive = true;
        
		trophyContainer.hiddenRecursive = true;
		for (int i=0;i<15;i++)
		{
			trophySet[i].trophysetTitle.hidden = true;
		}
		
		
		
		volumeContainer.hiddenRecursive = true;
		
		ControlsHeading.hiddenRecursive = true;
		
		Vector2 scale = new Vector2();
		scale.x = 0.75f;
		scale.y = 0.75f;
		
		// Labels 0–6 get scale 0.75 and their second-line text cleared; label 6 is then overridden
		// to 0.45, so this order must be kept.
		for (int i=0; i<7; i++)
		{
			popupLabel2[i].text = "";
			popupLabel[i].scale = scale;
		}	

		scale.x = 0.45f;
		scale.y = 0.45f;
		popupLabel[6].scale = scale;
		
		// Only labels 0–4 have their Y positions and second-line width reset.
		for (int i=0; i<5; i++)
		{
			popupLabel[i].localPositionY = 40;
			popupLabel2[i].localPositionY = 0;
			popupLabel2[i].width = 500f;
		}
			
		quest1background.lockedColour = Color.white;
		quest2background.lockedColour = Color.white;
		quest3background.lockedColour = Color.white;

		// Color is a struct, so each label's colour is copied, given alpha 1 and written back to
		// restore full opacity.
		Color tempCol;
		
		tempCol = quest1Label.colour;
		tempCol.a = 1;
		quest1Label.colour = tempCol;
		
		tempCol = quest2Label.colour;
		tempCol.a = 1;
		quest2Label.colour = tempCol;
		
		tempCol = quest3Label.colour;
		tempCol.a = 1;
		quest3Label.colour = tempCol;
		
		
		tempCol = quest1Label2.colour;
		tempCol.a = 1;
		quest1Label2.colour = tempCol;
		
		tempCol = quest2Label2.colour;
		tempCol.a = 1;
		quest2Label2.colour = tempCol;
		
		tempCol = quest3Label2.colour;
		tempCol.a = 1;
		quest3Label2.colour = tempCol;
		
		quest1background.disabled = false;
		quest2background.disabled = false;
		quest3background.disabled = false;

		
		Color cc = popupButton[0].upColour;
		popupButton[0].upColour = cc;
		// Label 0 gets the same alpha-1 restore as the quest labels.
		Color ccc = popupLabel[0].colour;
		ccc.a = 1;
		popupLabel[0].colour = ccc;	
		
		faceBookButton.hiddenRecursive = true;
		twitterButton.hiddenRecursive = true;

		
		
		for (int i=0; i<5; i++)
		{
			achievements[i].trophyPic.colour = Color.white;
		}

		specialbackground.hidden = true;

		
		popupButton[6].scale = new Vector2(1f, 1f);
		
		
		// The two page buttons go back to the bottom corners at X -220 and 220 and Y -300.
		page1Button.localPosition = new Vector2(-220, -300);
		page2Button.localPosition = new Vector2(220, -300);

		popupminibackground.hidden = true;
	}
	
	
	/// <summary>
	/// Re-enables the groups of controls whose codes are held in the first
	/// disabledButtonsArrayIndex entries of disabledButtonsArray: code 0 is the top info and
	/// currency buttons, code 1 the grid navigation buttons, and code 2 the grid itself. Codes that
	/// match no case are skipped, and the array and its count are not changed here.
	/// </summary>
	public void restoreDisabledButtons()
	{
	
		for (int i=0; i<disabledButtonsArrayIndex; i++)
		{
			int which = disabledButtonsArray[i];
			
			switch(which)
			{
				case 0:
					Info.comp.topTouchButtonsContainer.disabledRecursive = false;
					Info.comp.pauseButton.disabledRecursive = false;
					Info.comp.salepauseButton.disabledRecursive = false;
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

				// Six colour buttons are re-enabled, so ColourButtons must hold at least six
				// entries.
				int cols = 6;
				for (int j=0; j<cols; j++)
				{
					Info.comp.ColourButtons[j].disabledRecursive = false;
				}	
				
				// The card-collection controls are re-enabled only when Example.newGameStatus is
				// 3.
				if (Example.newGameStatus == 3)
				{
					FrontEnd.comp.gachatouch.disabled = false;
					FrontEnd.comp.CardCollectionPopupBackButton.disabled = false;
					FrontEnd.comp.CardCollectionPopupOKButton.disabled = false;
				}
					break;
				
				case 1:
					Grid.comp.navButtonsContainer.disabledRecursive = false;
					// Re-enabling the navigation container would also bring back the reset button,
					// so it is disabled and hidden again unless the config value ResetAvailable is
					// exactly 1.
					if (Supersonic.ConfigHandler.GetInt("ResetAvailable") != 1)
					{
						Grid.comp.resetButton.hiddenRecursive = Grid.comp.resetButton.disabled = true;

					}

					break;

				case 2:
Grid.comp.gridContainer.disabledRecursive = false;                
					Grid.comp.gridtouch.disabledRecursive = false;
					break;
				
				
			}
		}
	}
	
	
    /// <summary>
    /// Flips the saved hints setting between 1 and 0, then repaints the button and its message to
    /// match the new state.
    /// </summary>
    public void processplayingtipsButtonPressed()
    {
        Sfx.instance.Play("select");
    
        if (PlayerProgress.Gethintson())
        {
            PlayerProgress.Sethintson(0);
        }
        else
        {
            PlayerProgress.Sethintson(1);
        }
        SetPlayingTipsButtonColourAndText();
    }

    /// <summary>
    /// Hints on shows the pink colour and the hints-on message, and hints off shows the muted mauve
    /// and the hints-off message. Each down colour is its up colour scaled by 0.75, for example red
    /// 247/255 ≈ 0.969 becomes about 0.726.
    /// </summary>
    private void SetPlayingTipsButtonColourAndText()
    {
        Color buttonUpColour = Color.white;
        Color buttonDownColour = Color.white;
        Color buttonUpColourInverse = Color.white;
        Color buttonDownColourInverse = Color.white;
        buttonUpColourInverse.r = (float)183 / 255;
        buttonUpColourInverse.g = (float)158 / 255;
        buttonUpColourInverse.b = (float)167 / 255;
        buttonDownColourInverse.r = (float)183 / 255 * 0.75f;
        buttonDownColourInverse.g = (float)158 / 255 * 0.75f;
        buttonDownColourInverse.b = (float)167 / 255 * 0.75f;
        buttonUpColour.r = (float)247 / 255;
        buttonUpColour.g = (float)95 / 255;
        buttonUpColour.b = (float)152 / 255;
        buttonDownColour.r = (float)247 / 255 * 0.75f;
        buttonDownColour.g = (float)95 / 255 * 0.75f;
        buttonDownColour.b = (float)152 / 255 * 0.75f;

        if (PlayerProgress.Gethintson())
        {
            popuptext1.text = Supersonic.TextHandler.GetString("hintsOnMess");
            playingtipsButton.upColour = buttonUpColour;
            playingtipsButton.downColour = buttonDownColour;
        }
        else
        {
            popuptext1.text = Supersonic.TextHandler.GetString("hintsOffMess");
            playingtipsButton.upColour = buttonUpColourInverse;
            playingtipsButton.downColour = buttonDownColourInverse;
        }

    }

    /// <summary>
    /// Uses the same palette to highlight the default controls button when Grid.comp.controlmode is
    /// 0 and the alternate button for any other value.
    /// </summary>
    public void SetControlModeColours()
    {
        Color buttonUpColour = Color.white;
        Color buttonDownColour = Color.white;
        Color buttonUpColourInverse = Color.white;
        Color buttonDownColourInverse = Color.white;
        buttonUpColourInverse.r = (float)183 / 255;
        buttonUpColourInverse.g = (float)158 / 255;
        buttonUpColourInverse.b = (float)167 / 255;
        buttonDownColourInverse.r = (float)183 / 255 * 0.75f;
        buttonDownColourInverse.g = (float)158 / 255 * 0.75f;
        buttonDownColourInverse.b = (float)167 / 255 * 0.75f;
        buttonUpColour.r = (float)247 / 255;
        buttonUpColour.g = (float)95 / 255;
        buttonUpColour.b = (float)152 / 255;
        buttonDownColour.r = (float)247 / 255 * 0.75f;
        buttonDownColour.g = (float)95 / 255 * 0.75f;
        buttonDownColour.b = (float)152 / 255 * 0.75f;

        if (Grid.comp.controlmode == 0)
        {
            ControlsDefaultButton.upColour = buttonUpColour;
            ControlsDefaultButton.downColour = buttonDownColour;
            ControlsAlternateButton.upColour = buttonUpColourInverse;
            ControlsAlternateButton.downColour = buttonDownColourInverse;
        }
        else
        {
            ControlsDefaultButton.upColour = buttonUpColourInverse;
            ControlsDefaultButton.downColour = buttonDownColourInverse;
            ControlsAlternateButton.upColour = buttonUpColour;
            ControlsAlternateButton.downColour = buttonDownColour;
        }
    }
    /// <summary>
    /// What this button does depends on popupID. In the audio settings it turns hints on and
    /// highlights itself, in achievements it shows page 1 of 2 (trophy pictures 0–4), and in the
    /// quest menus it shows the three quests and tries to buy a quest skip.
    /// </summary>
    public void processpage1ButtonPressed()
    {
        Sfx.instance.Play("select");
        if (popupID == Popup.popupid.SETTINGS_AUDIO)
	    {
            PlayerProgress.Sethintson(1);
            Color c = Color.white;
            page1Button.upColour = c;
            page2Button.upColour = Color.grey;

        }
 	
        if (popupID == Popup.popupid.PROFILE_ACHIEVEMENTS)
	    {
	        popuptext2.text = Supersonic.TextHandler.GetString("pageMess") + " 1/2";

	        // On page 1 the page-1 button and all six style buttons are hidden, leaving only the
	        // page-2 button for moving on.
	        page1Button.hiddenRecursive = true;
	        page2Button.hiddenRecursive = false;
	        style1Button.hiddenRecursive = true;
	        style2Button.hiddenRecursive = true;
	        style3Button.hiddenRecursive = true;
	        style4Button.hiddenRecursive = true;
	        style5Button.hiddenRecursive = true;
	        style6Button.hiddenRecursive = true;

	        for (int i = 0; i < 5; i++)
	        {
	            achievements[i].trophyPic.hiddenRecursive = false;
	        }
	        for (int i = 5; i < 10; i++)
	        {
	            achievements[i].trophyPic.hiddenRecursive = true;
	        }
        }

        if (popupID == Popup.popupid.QUESTS_MENU || popupID == Popup.popupid.QUEST_BEATEN)
        {
            quest1background.hiddenRecursive = false;
            quest2background.hiddenRecursive = false;
            quest3background.hiddenRecursive = false;
            quest1background.disabled = false;
            quest2background.disabled = false;
            quest3background.disabled = false;

            page1Button.hiddenRecursive = true;
            page2Button.hiddenRecursive = true;
            popuptext2.hiddenRecursive = true;
	        // When the player has fewer coins than the quest cost, a NOT_ENOUGH_COINS popup is
	        // pushed onto the stack and no coins are spent.
	        if (PlayerProgress.GetCoins() < PlayerProgress.getCostPerQuest())
	        {
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex] = popupid.NOT_ENOUGH_COINS;
				popupStatus = popupstatus.GOTO_MENU;
	        }
	        else
	        {
	            int testqgrp = Quests.comp.findFirstNonCompleteQuestGroup();
	            // A group number of 19 is treated as having no quest to skip, so nothing happens
	            // and the popup stays open.
	            if (testqgrp != 19)
	            {
	                //now that we have skipped to the first incomplete quest need to make sure that the player has
	                // not already completed the quest
	                if (PlayerProgress.GetHasPlayerBeatenQuests(testqgrp*3 + Popup.questtoskip) != 65535)
	                {
                        // The coins are spent only here, after the quest is marked beaten, and
                        // then the popup is dismissed, the progress and currency text are
                        // refreshed and an analytics event is logged.
                        Quests.comp.SetQuestBeaten(testqgrp * 3 + Popup.questtoskip);
		                restartTimerFlag = true;
		                popupStatus = popupstatus.DISMISS_POPUP;
		                PlayerProgress.SpendCoins(PlayerProgress.getCostPerQuest());
		                Info.comp.UpDateProgressText();
						Info.comp.UpDateVCText();
                        Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_QUEST_BOUGHT);
                    }
	            }
	        }
        }


    }


    /// <summary>
    /// Mirrors processpage1ButtonPressed: in the audio settings it turns hints off, in achievements
    /// it shows page 2 (trophy pictures 5–9), and in the quest menus it shows the quests without
    /// buying anything.
    /// </summary>
    public void processpage2ButtonPressed()
    {
        Sfx.instance.Play("select");
		if (popupID == Popup.popupid.SETTINGS_AUDIO)
	    {
            PlayerProgress.Sethintson(0);
            Color c = Color.white;
            page1Button.upColour = Color.grey;
            page2Button.upColour = c;

		}
		if (popupID == Popup.popupid.PROFILE_ACHIEVEMENTS)
		{
	        popuptext2.text = Supersonic.TextHandler.GetString("pageMess") + " 2/2";

			page1Button.hiddenRecursive = false;
	        page2Button.hiddenRecursive = true;
	        for (int i = 0; i < 5; i++)
	        {
	            achievements[i].trophyPic.hiddenRecursive = true;
	        }
	        for (int i = 5; i < 10; i++)
	        {
	            achievements[i].trophyPic.hiddenRecursive = false;
	        }
        }

        if (popupID == Popup.popupid.QUESTS_MENU || popupID == Popup.popupid.QUEST_BEATEN)
        {
            quest1background.hiddenRecursive = false;
            quest2background.hiddenRecursive = false;
            quest3background.hiddenRecursive = false;
            quest1background.disabled = false;
            quest2background.disabled = false;
            quest3background.disabled = false;

            page1Button.hiddenRecursive = true;
            page2Button.hiddenRecursive = true;
            popuptext2.hiddenRecursive = true;

            // Only the QUEST_BEATEN popup gets button 0 back after the page buttons are hidden.
            if (popupID == Popup.popupid.QUEST_BEATEN)
            {
                popupButton[0].hiddenRecursive = false;
            }
        }
    }

    public void processstyle1ButtonPressed()
    {
        Sfx.instance.Play("select");
        // Style buttons 1 to 6 save visual styles 0 to 5 in the same order.
        PlayerProgress.Setvisualstyle(0);
    }

    public void processstyle2ButtonPressed()
    {
        Sfx.instance.Play("select");
        PlayerProgress.Setvisualstyle(1);
    }

    public void processstyle3ButtonPressed()
    {
        Sfx.instance.Play("select");
        PlayerProgress.Setvisualstyle(2);
    }

    public void processstyle4ButtonPressed()
    {
        Sfx.instance.Play("select");
        PlayerProgress.Setvisualstyle(3);
    }

    public void processstyle5ButtonPressed()
    {
        Sfx.instance.Play("select");
        PlayerProgress.Setvisualstyle(4);
    }

    public void processstyle6ButtonPressed()
    {
        Sfx.instance.Play("select");
        PlayerProgress.Setvisualstyle(5);
    }


	/// <summary>
	/// Pops one level off the popup stack. Entry 0 is the root, so at index 0 or below the call
	/// returns without a sound or any change.
	/// </summary>
	public void processBackButtonPress()
	{
	    if (popupMenuArrayIndex < 1)
		{
			return;
		}
	    Sfx.instance.Play("backbutton");
		
		if (popupID == Popup.popupid.SETTINGS_AUDIO)
		{
            // Leaving the audio settings saves the music and sound volumes before the popup
            // changes.
            PlayerProgress.SetMusicAndSfxVolume();
        }

		popupMenuArrayIndex--;
		// The back button is hidden once the stack is back at its root entry.
		if (popupMenuArrayIndex < 1)
		{
			backButton.hiddenRecursive = true;
		}
		popupID = Popup.popupMenuArray[popupMenuArrayIndex];
		popupStatus = popupstatus.GOTO_MENU;
	}


    /// <summary>
    /// Turns the pack number into a store item ID, then into an index in Example.comp.allProducts,
    /// and asks IAPManager to buy that product with OnPurchaseCompleted as the callback. A rejected
    /// request pushes PURCHASE_FAIL, and an accepted one pushes PURCHASE_TOKENS_PROCESSING while
    /// the purchase completes.
    /// </summary>
    public void purchasingTokens(int pack)
    {
		whichTokenPack = pack;
		string item = Exchange.comp.GetItemIDForTokensPackNumber(whichTokenPack);
        int num = Exchange.comp.getProductNumInList(item);
        Example.comp.iapproduct = Example.comp.allProducts[num];
        Example.comp.requestPurchaseOK = IAPManager.system.Purchase(Example.comp.iapproduct, Example.comp.OnPurchaseCompleted);

        if (!Example.comp.requestPurchaseOK)
        {
            popupMenuArrayIndex++;
            Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
            popupStatus = popupstatus.GOTO_MENU;

        }
        else
        {
			popupMenuArrayIndex++;
			Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.PURCHASE_TOKENS_PROCESSING;
            popupStatus = popupstatus.GOTO_MENU;
            
        }

        // The flag is read only within this call and cleared afterwards, so it is false again once
        // this method returns.
        Example.comp.requestPurchaseOK = false;


    }



    /// <summary>
    /// Same flow as purchasingTokens, but it uses the coin-pack item ID and pushes
    /// PURCHASE_COINS_PROCESSING on success.
    /// </summary>
    public void purchasingCoins(int pack)
    {
		whichCoinPack = pack;

		string item = Exchange.comp.GetItemIDForCoinsPackNumber(whichCoinPack);
        int num = Exchange.comp.getProductNumInList(item);
        Example.comp.iapproduct = Example.comp.allProducts[num];
        Example.comp.requestPurchaseOK = IAPManager.system.Purchase(Example.comp.iapproduct, Example.comp.OnPurchaseCompleted);

        if (!Example.comp.requestPurchaseOK)
        {
	        popupMenuArrayIndex++;
	        Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
            popupStatus = popupstatus.GOTO_MENU;
        }
        else
        {
	        popupMenuArrayIndex++;
	        Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.PURCHASE_COINS_PROCESSING;
            popupStatus = popupstatus.GOTO_MENU;
        
        }

        Example.comp.requestPurchaseOK = false;


    }





    /// <summary>
    /// Same flow as purchasingTokens for special offers, pushing PURCHASE_SPECIALS_PROCESSING on
    /// success.
    /// </summary>
    public void purchasingSpecials(int pack)
    {
    	whichSpecialPack = pack;

		string item = Exchange.comp.GetItemIDForSpecialNumber(whichSpecialPack);
        int num = Exchange.comp.getProductNumInList(item);
        Example.comp.iapproduct = Example.comp.allProducts[num];
        Example.comp.requestPurchaseOK = IAPManager.system.Purchase(Example.comp.iapproduct, Example.comp.OnPurchaseCompleted);

        if (!Example.comp.requestPurchaseOK)
        {
	        popupMenuArrayIndex++;
	        Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
            popupStatus = popupstatus.GOTO_MENU;
        }
        else
        {
	        popupMenuArrayIndex++;
	        Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.PURCHASE_SPECIALS_PROCESSING;
            popupStatus = popupstatus.GOTO_MENU;
        
        }

        Example.comp.requestPurchaseOK = false;

    }


    /// <summary>
    /// Always buys pack number 0. Both outcomes hide the main-menu icons and show the popup
    /// backgrounds before pushing either PURCHASE_FAIL or PURCHASE_PACK_PROCESSING.
    /// </summary>
    public void purchasingPack()
    {

		string item = Exchange.comp.GetItemIDForPackPackNumber(0);
        int num = Exchange.comp.getProductNumInList(item);
        Example.comp.iapproduct = Example.comp.allProducts[num];
        Example.comp.requestPurchaseOK = IAPManager.system.Purchase(Example.comp.iapproduct, Example.comp.OnPurchaseCompleted);

        if (!Example.comp.requestPurchaseOK)
        {
			FrontEnd.comp.mainmenuIconsContainer.hiddenRecursive = true;
			popupbackground.hidden = false;
			popupbackgroundbottom.hidden = false;
	        popupMenuArrayIndex++;
	        Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
            popupStatus = popupstatus.GOTO_MENU;
        }
        else
        {
			FrontEnd.comp.mainmenuIconsContainer.hiddenRecursive = true;
			popupbackground.hidden = false;
			popupbackgroundbottom.hidden = false;
	        popupMenuArrayIndex++;
	        Popup.popupMenuArray[popupMenuArrayIndex] = Popup.popupid.PURCHASE_PACK_PROCESSING;
            popupStatus = popupstatus.GOTO_MENU;
        }

        Example.comp.requestPurchaseOK = false;

    }



}
