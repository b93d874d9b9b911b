/*
 * Picks the A/B variant from the parity of the clock's seconds, unless a saved choice exists,
 * which then wins.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;

// Stores persistent state variables across the game
public partial class PlayerProgress
{
    public static void ChooseAorB()
    {
        // Even seconds give 0, odd give 1.
        if ((DateTime.Now.TimeOfDay.Seconds & 1) == 0)
        {
            AorB = 0; // A
        }
        else
        {
            AorB = 1; // B
        }
        showbackgroundpic = 0;
    }

    public static void DecideAorBConsideringSaveState()
    {
        ChooseAorB();
        // Always runs, so showbackgroundpic is reset even when a saved variant is restored.
        if (PlayerPrefs.HasKey(AorB_PrefsKey))
            AorB = PlayerPrefs.GetInt(AorB_PrefsKey, 0);
    }
}
