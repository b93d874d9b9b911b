// Input: the device touches reach the NUI buttons through CustomInput and each control's TouchBox, which
// claims a finger on Began, releases it when the finger moves out, and raises nothing while disabled.
using UnityEngine;
using Xunit;

[Collection("Game")]
public class InputTests
{
	// The first start's privacy popup: pressing its OK button and sliding off it does nothing; a tap
	// closes the popup (the daily reward follows) and marks the notice as seen.
	[Fact]
	public void AButtonRunsItsHandlerOnATapButNotWhenTheFingerSlidesOff()
	{
		using (var game = new GameDriver())
		{
			Assert.Equal(Popup.popupid.SHOW_GDPR, Popup.comp.popupID);
			Assert.True(Popup.comp.doingPopup);

			game.Drag(320, 621, 320, 900);
			game.Wait(1f);
			Assert.Equal(Popup.popupid.SHOW_GDPR, Popup.comp.popupID);
			Assert.Equal(0, PlayerProgress.Getshowngdpr());

			game.Tap(320, 621);
			game.Wait(1f);
			Assert.Equal(Popup.popupid.GIVE_DAILY_REWARDS, Popup.comp.popupID);
			Assert.Equal(1, PlayerProgress.Getshowngdpr());
			Assert.Equal("", game.Exceptions());
		}
	}

	// The rules every control rests on, through the game's own TouchBox.
	[Fact]
	public void ATouchBoxFollowsOnlyTheFingerItClaimedUntilItLeavesOrIsDisabled()
	{
		Vector2 savedOrtho = TouchBox.orthoSize;
		TouchBox.orthoSize = new Vector2(2f, 2f);	// touch positions map 1:1 onto the box's rect
		try
		{
			var box = new TouchBox(new Rect(-0.5f, -0.5f, 1f, 1f));
			string events = "";
			box.onTouchBegan += (s, t) => events += "began" + t.fingerId + " ";
			box.onTouchMovedInside += (s, t) => events += "moved" + t.fingerId + " ";
			box.onTouchMovedInsideToOutside += (s, t) => events += "out" + t.fingerId + " ";
			box.onTouchEnded += (s, t) => events += "ended" + t.fingerId + " ";

			box.Update(Touch(0, TouchPhase.Began, 0f));
			box.Update(Touch(1, TouchPhase.Began, 0.1f));	// a second finger cannot take the claimed box
			box.Update(Touch(1, TouchPhase.Ended, 0.1f));
			box.Update(Touch(0, TouchPhase.Moved, 0.2f));
			box.Update(Touch(0, TouchPhase.Moved, 0.9f));	// out: released
			box.Update(Touch(0, TouchPhase.Ended, 0f));	// back inside, but no longer claimed
			Assert.Equal("began0 moved0 out0 ", events);
			Assert.Null(box.touchFingerId);

			box.Update(Touch(2, TouchPhase.Began, 0f));
			box.Update(new[] { Touch(3, TouchPhase.Began, 0.9f), Touch(2, TouchPhase.Ended, 0f) });	// another finger lands outside first in the same frame
			Assert.Null(box.touchFingerId);
			box.Update(Touch(2, TouchPhase.Began, 0f));
			Assert.Equal(2, box.touchFingerId);
			box.disabled = true;
			Assert.Null(box.touchFingerId);
			events = "";
			box.Update(Touch(2, TouchPhase.Ended, 0f));
			box.Update(Touch(3, TouchPhase.Began, 0f));
			Assert.Equal("", events);
			Assert.Null(box.touchFingerId);
		}
		finally
		{
			TouchBox.orthoSize = savedOrtho;
		}
	}

	static CustomTouch Touch(int finger, TouchPhase phase, float x)
	{
		return new CustomTouch { fingerId = finger, phase = phase, position = new Vector2(x, 0f) };
	}
}
