/*
 * The ten achievements of the profile page (texts PCachievement1Mess.., Google Play aliases in
 * AddGoogleItems, same order). seeIfAchievement runs when a pack puzzle is solved: each achievement
 * newly earned is stored in PlayerProgress and its popup queued; whichAchievement tells the queue
 * which one the popup is about.
 */
using UnityEngine;

public class Achievements : MonoBehaviour
{
	static private Achievements m_component;
	public static Achievements comp {get {return m_component;}}

	const int NUMACHIEVEMENTS = 10;

	public int whichAchievement;

	// puzzles solved over all packs for each achievement that counts them (0 = it does not)
	int[] sectionsNeeded = new int[] {0, 5, 10, 25, 0, 50, 75, 100, 150, 200};

	void Awake()
	{
		m_component = this;
	}

	public void seeIfAchievement()
	{
		int sections = PlayerProgress.GetTotalNumberofSectionsCompletedOverallPacks();
		for (int i = 0; i < NUMACHIEVEMENTS; i++)
		{
			if (PlayerProgress.GetAchievementWon(i) != 0)
			{
				continue;
			}
			Popup.popupid type = Popup.popupid.NONE;
			if (i == 0)
			{
				// the first puzzle, the tutorial's
				if (PlayerProgress.HasPlayerBeatenFirstPuzzle())
				{
					type = Popup.popupid.ACHIEVEMENT_SPECIFICPUZZLE;
				}
			}
			else if (i == 4)
			{
				// a biggest size grid (15 by 15 squares)
				if (Grid.comp.puzzlegridsize >= 15)
				{
					type = Popup.popupid.ACHIEVEMENT_X_PIECES_SOLVED;
				}
			}
			else if (sections >= sectionsNeeded[i])
			{
				type = Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND;
			}

			if (type != Popup.popupid.NONE)
			{
				PlayerProgress.SetAchievementWon(i);
				whichAchievement = i;
				Popup.comp.QueueAPopup(type, false);
			}
		}
	}
}
