/*
 * Handles the Android back key each frame. Escape first hides any tutorial overlay. It then routes
 * the press to an open popup, or, outside grid tutorials, acts on Example.backStatus: 0 sends the
 * app to the background, 1 returns to the main menu and 2 opens the pause popup. Start subscribes
 * to the alert button event and OnDestroy unsubscribes, and pressing the localized OK button
 * cancels local notifications. Regaining focus after morePressed was set dismisses the popup.
 */
using Prime31;
using UnityEngine;

public class AndroidQuit : MonoBehaviour
{
/// <summary>
/// This is static and shared; Start and focus regain reset it, and AmazonAdsPlayer.RefreshAllAds
/// reads it.
/// </summary>
public static bool morePressed = false;
/// <summary>
/// Only logged here.
/// </summary>
public static bool mapMode = true;

    private void  Start ()
	{
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;


		Debug.Log("QUIT BUTTON START");
		morePressed = false;
	}

	private void Update()
	{

		if (Input.GetKeyDown(KeyCode.Escape))
		{

			Debug.Log("QUIT BUTTON SHOWN");
			Debug.Log("AW Here1 MapMode = " + mapMode);

			Titles.comp.titleboxContainer.hiddenRecursive = true;  //Tutorials shares these items so if player presses QUIT mid-tutorial, make sure they're hidden
			Tutorials.comp.restoreDisabledButtons();
			Tutorials.comp.tutorialContainer.hiddenRecursive = true;
			FrontEnd.comp.fadebackground.hidden = true;
			Tutorials.comp.doingTutorial = false;
			Tutorials.comp.tutorialStatus = Tutorials.tutorialstatus.START;
			// The timer flag that the tutorial saved is handed back to Example before it is
			// cleared.
			Example.comp.updateTimeFlag = Tutorials.comp.restartTimerFlag;
			Tutorials.comp.restartTimerFlag = false;

			// Popup handling returns early, so the backStatus actions below never run on the same
			// press.
			if (Popup.comp.doingPopup == true)
			{
				//If Popup.backButton is visibile use it to exit current popup

				if (!Popup.comp.backButton.hidden)
				{
					Popup.comp.processBackButtonPress();
				}
				else
				{
					//try to get back from a scary popup - just quit xbutton will hit then anyway!
					Popup.comp.processXButtonPress();
				}

				//Exit current Popup
				return;
			}


			//else (if not doing popup:  do the following quit menu options
			if (Grid.comp.doingTutorial != 0)
			{
				// During a grid tutorial the key does nothing beyond hiding the tutorial overlay
				// above.
				return;
			}
			else
			{
				if (Example.backStatus == 0)
				{
					//QUIT GAME
					AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					// Android's moveTaskToBack(true) sends the activity to the background rather
					// than ending the process.
					AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					currentActivity.Call<bool>("moveTaskToBack", true);
				}

				if (Example.backStatus == 1)
				{
					FrontEnd.comp.fadeDir = 1.0f;
					FrontEnd.comp.fadeVal = 0f;
					Example.newGameStatus = Example.newGameStatusEnum.StateInit;
					FrontEnd.comp.AWAvoidFlashOnReturnToMainMenu();
					Music.instance.Stop();
					Grid.comp.MapFrame.hidden = true;
					Grid.comp.PuzzleDuck.hidden = true;
					Info.comp.RevealButton.hiddenRecursive = true;
					PlayerProgress.AdvancePromoOrSocial();
					Popup.comp.restoreDisabledButtons();
					Popup.comp.popupContainer.hiddenRecursive = true;
					FrontEnd.comp.fadebackground.hidden = true;
					Popup.comp.doingPopup = false;
					Popup.comp.popupStatus = Popup.popupstatus.START;
					// As with the tutorial, the popup's saved timer flag is restored before it is
					// cleared.
					Example.comp.updateTimeFlag = Popup.comp.restartTimerFlag;
					Popup.comp.restartTimerFlag = false;
					Debug.Log("AW OUT Return to main menu");
				}

				if (Example.backStatus == 2)
				{
					// This opens the main-game pause popup and clears updateTimeFlag while it is
					// shown.
					PlayerProgress.Settouchedpausebutton();

					Popup.comp.doingPopup = true;
					Popup.comp.popupStatus = Popup.popupstatus.START;
					Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
					Example.comp.updateTimeFlag = false;
				}


			} //Finish doing quit menu options
		}
		if (PlayerProgress.GetNoAdverts() == 1) return;
	}



	void OnDestroy() {
		Debug.Log("QUIT BUTTON DESTROY");
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}

	private void alertButtonClickedEvent( string positiveButton )
	{
		Debug.Log( "alertButtonClickedEvent " + positiveButton );
		// The comparison ignores case and is made against the localized okMess text. The if has no
		// braces, so its body is the CancelAll statement below.
		if( string.Compare( positiveButton, Supersonic.TextHandler.GetString( "okMess" ), true ) == 0 )

			LocalNotifications.instance.CancelAll();

	}

	void OnApplicationQuit()
	{
		Debug.Log("QUIT OnApplicationQuit ");

	}


    /// <summary>
    /// Only acts on gaining focus: if the more button was pressed, the popup is set to dismiss and
    /// its timer restarts; morePressed is cleared in any case.
    /// </summary>
    void OnApplicationFocus(bool state) {
		if (state) {
			if (morePressed) {
				Popup.comp.restartTimerFlag = true;
				Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			}
			morePressed = false;
		}
    }
}
