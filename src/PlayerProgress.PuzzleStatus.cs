/*
 * Tracks per-pack puzzle progress: beaten status, lock state, gacha puzzle completion and timed
 * token regeneration. Most methods branch on FrontEnd.comp.whichpuzzlepack, and the status methods
 * also check FrontEnd.comp.gachaButtonPressed, so the same pnum or grid cell reaches a different
 * array depending on which pack is open at the time of the call. Grid cells become flat indices as
 * gy*width+gx, where the width is 8, 10, 15 or MAXACHIEVEMENTS depending on the pack. Methods that
 * change state do not save anything here; they OR flags such as SAVE_LOCKED, SAVE_GACHA,
 * SAVESETTINGS or SAVE_MAINTIME into NeedtoSave. Token regeneration compares seconds since local
 * midnight against TokenTime, which CalcNewTokenTime sets and DecTokenTime moves forward.
 */
using System;
using System.Collections.Generic;

public partial class PlayerProgress
{
// returns given puzzle's beaten status from currently open puzzle pack
// doesn't return locked or unlocked status
// 0 unbeaten
// 1 close attempt
// 2 beaten
/// <summary>
/// if pnum is -1, means invalid so return not beaten
/// if pnum is -2, means no neighbor/invalid square so return not beaten
/// otherwise do our lookup
/// </summary>
public static int GetStatusOfThisPuzzle ( int pnum) {

   if (pnum==-1) return 0;
   if (pnum==-2) return 0;

   //if gachapuzzle returned, look them up from gacha list
   if (FrontEnd.comp.gachaButtonPressed==1)
   {
      // In gacha mode there is one shared GachaPuzzleStatus, so pnum is ignored and every square
      // reports the same value.
      return GachaPuzzleStatus;
   }
   
    if (FrontEnd.comp.whichpuzzlepack == 1)
    {
        // Each pack checks pnum against its own grid size: 64 for the 8x8 packs, 100 for 10x10 and
        // 225 for 15x15. An index past the end reads as unbeaten instead of indexing the array.
        if (pnum >= 64) return 0; 
        return (SummerPuzzleStatus [pnum]);
    }
  
    if (FrontEnd.comp.whichpuzzlepack == 2)
    {
        if (pnum >= 64) return 0; 
        return (WinterPuzzleStatus [pnum]);
    }
 
    if (FrontEnd.comp.whichpuzzlepack == 3)
    {
        // Pack 3 uses the MAXMINIPUZZLES limit, the same size IsThisPuzzleLocked and
        // HowManyPuzzlesUnlocked use for pack 0.
        if (pnum >= MAXMINIPUZZLES) return 0;
        return (AfterDarkPuzzleStatus[pnum]);
    }
 

      if (FrontEnd.comp.whichpuzzlepack == 4)
      {
            if (pnum >= 100) return 0;
            return (PetStorePuzzleStatus [pnum]);
     }

      if (FrontEnd.comp.whichpuzzlepack == 5)
      {
            if (pnum >= 100) return 0;
            return (RestaurantPuzzleStatus [pnum]);
        }
  

        if (FrontEnd.comp.whichpuzzlepack == 7)
    {
     if (pnum >= 100) return 0;
     return (HomeSweetHomePuzzleStatus [pnum]);
     }
     
     if (FrontEnd.comp.whichpuzzlepack == 8)
    {
     if (pnum >= 100) return 0;
     return (WildAnimalsPuzzleStatus[pnum]);
     }
     
     if (FrontEnd.comp.whichpuzzlepack == 9)
      {
                if (pnum >= 100) return 0;
                return (ThemeParkPuzzleStatus [pnum]);
        }
       
     if (FrontEnd.comp.whichpuzzlepack == 10)
      {
                if (pnum >= 100) return 0;
                return (OnTheBeachPuzzleStatus [pnum]);
        }
        
    if (FrontEnd.comp.whichpuzzlepack == 11)
     {
            if (pnum >= 225) return 0;
            return (NewYorkPuzzleStatus [pnum]);
     }
     
     if (FrontEnd.comp.whichpuzzlepack == 12)
     {
            if (pnum >= 225) return 0;
            return (ParisPuzzleStatus [pnum]);
     }
     // Pack 0, and any pack value not matched above such as 6, reads MiniPuzzleStatus with no
     // upper bound check, so pnum must already be a valid index into it.
     return (MiniPuzzleStatus [pnum]);
}



// given gx, gy,  updates miniPuzzleStatus
// accepts 0-beat 1-close 2-complete
public static void UpdateStatusOfThisPuzzle (  int gx, int gy, int newstatus) {

    // In gacha mode gx and gy are ignored and the status goes to the single GachaPuzzleStatus. A
    // beaten result (2) first records the current gacha card through MarkGachaAsBeaten. Status 1
    // and 3 are stored as given, and any other value resets to 0. Every path sets SAVE_LOCKED and
    // returns, so no pack array is touched.
    if (FrontEnd.comp.gachaButtonPressed==1)
    {
        if (newstatus==2)
        {
          MarkGachaAsBeaten(GetGachaCardNum());
          GachaPuzzleStatus=2;
          NeedtoSave|=SAVE_LOCKED;
        }
        else
        {
            if (newstatus==1)
            {
                GachaPuzzleStatus=1;
                NeedtoSave|=SAVE_LOCKED;
                return;
            }
           if (newstatus==3)
           {
            GachaPuzzleStatus=3;
            NeedtoSave|=SAVE_LOCKED;
            return;
            }
            GachaPuzzleStatus=0;
            NeedtoSave|=SAVE_LOCKED;
        } 
      return;   
    }
    
    
       // Each pack block checks gx and gy against its grid size, skips the update while
       // Example.comp.TTStatus is non-zero, and then flattens the cell as gy*stride+gx. The blocks
       // are separate ifs, but whichpuzzlepack matches at most one of them; pack 6 or any other
       // unlisted value changes nothing.
       if (FrontEnd.comp.whichpuzzlepack == 0) {
       if ( gx < 0) return;
    if ( gx > 19) return;

    if ( gy < 0) return;
    if ( gy > 19) return;
    
    if (Example.comp.TTStatus != 0) return;

    // Pack 0 limits gx and gy to 0–19 but uses MAXACHIEVEMENTS as its row stride, so the resulting
    // index must stay inside MiniPuzzleStatus.
    int w = gy * MAXACHIEVEMENTS + gx;

    if (newstatus==2)
    {
     MiniPuzzleStatus [w] = 2;
     // Only a beaten result updates LastThemedPuzzleCompleted. It stores the flat index w, not gx
     // and gy.
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    // This check runs after the store above and only in pack 0; no other pack sends an event on
    // completion. The event fires whenever the section count is exactly 10 after a beaten update.
    if (GetNumberOfSectionsCompleted()==10)
    {
       Dictionary<string, string> eventParams = new Dictionary<string, string>(); 
       Common.AF.Instance.TrackRichEvent("af_completed10puzzles",eventParams); 
    }
     
    }
    else
    if (newstatus==1)
    {
        MiniPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;       
    }
    else
    if (newstatus==3)
    {
     MiniPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        // Any status other than 1, 2 or 3 is stored as 0, so an unexpected value resets the puzzle
        // to unbeaten.
        MiniPuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }

    
      if (FrontEnd.comp.whichpuzzlepack == 1) {
            if ( gx < 0) return;
    if ( gx > 7) return;

    if ( gy < 0) return;
    if ( gy > 7) return;

    if (Example.comp.TTStatus != 0) return;

    // For an 8x8 pack, gx=3 and gy=2 give w = 2*8+3 = 19, which is within the 64 entries
    // GetStatusOfThisPuzzle reads.
    int w = gy * 8 + gx;

    if (newstatus==2)
    {
     SummerPuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        SummerPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==3)
    {
     SummerPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        SummerPuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }  

      if (FrontEnd.comp.whichpuzzlepack == 2) {
            if ( gx < 0) return;
    if ( gx > 7) return;

    if ( gy < 0) return;
    if ( gy > 7) return;
    
    if (Example.comp.TTStatus != 0) return;

    int w = gy * 8 + gx;

    if (newstatus==2)
    {
     WinterPuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        WinterPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
     else
    if (newstatus==3)
    {
     WinterPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        WinterPuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }  

      if (FrontEnd.comp.whichpuzzlepack == 3) {
            if ( gx < 0) return;
    if ( gx > 19) return;

    if ( gy < 0) return;
    if ( gy > 19) return;
    
    if (Example.comp.TTStatus != 0) return;

    // Pack 3 uses pack 0's 0–19 coordinate bounds and its MAXACHIEVEMENTS stride, but it writes to
    // its own array.
    int w = gy * MAXACHIEVEMENTS + gx;

    if (newstatus==2)
    {
     AfterDarkPuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        AfterDarkPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==3)
    {
     AfterDarkPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        AfterDarkPuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }  

      if (FrontEnd.comp.whichpuzzlepack == 4) {
            if ( gx < 0) return;
    if ( gx > 9) return;

    if ( gy < 0) return;
    if ( gy > 9) return;
    
    if (Example.comp.TTStatus != 0) return;

    // For a 10x10 pack, gx=7 and gy=4 give w = 47. The largest possible index is 99, which matches
    // the 100-entry limit the readers apply.
    int w = gy * 10 + gx;

    if (newstatus==2)
    {
     PetStorePuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        PetStorePuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==3)
    {
     PetStorePuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        PetStorePuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }  

      if (FrontEnd.comp.whichpuzzlepack == 5) {
            if ( gx < 0) return;
    if ( gx > 9) return;

    if ( gy < 0) return;
    if ( gy > 9) return;
    
    if (Example.comp.TTStatus != 0) return;

    int w = gy * 10 + gx;

    if (newstatus==2)
    {
     RestaurantPuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        RestaurantPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==3)
    {
     RestaurantPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        RestaurantPuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }  


      if (FrontEnd.comp.whichpuzzlepack == 7) {
            if ( gx < 0) return;
    if ( gx > 9) return;

    if ( gy < 0) return;
    if ( gy > 9) return;
    
    if (Example.comp.TTStatus != 0) return;

    int w = gy * 10 + gx;

    if (newstatus==2)
    {
     HomeSweetHomePuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        HomeSweetHomePuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
     if (newstatus==3)
    {
     HomeSweetHomePuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        HomeSweetHomePuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }  
    
      if (FrontEnd.comp.whichpuzzlepack == 8) {
            if ( gx < 0) return;
    if ( gx > 9) return;

    if ( gy < 0) return;
    if ( gy > 9) return;
    
    if (Example.comp.TTStatus != 0) return;

    int w = gy * 10 + gx;

    if (newstatus==2)
    {
     WildAnimalsPuzzleStatus[w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        WildAnimalsPuzzleStatus[w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
     if (newstatus==3)
    {
     WildAnimalsPuzzleStatus[w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        WildAnimalsPuzzleStatus[w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }
    
                  if (FrontEnd.comp.whichpuzzlepack == 9) {
            if ( gx < 0) return;
    if ( gx > 9) return;

    if ( gy < 0) return;
    if ( gy > 9) return;
    
    if (Example.comp.TTStatus != 0) return;

    int w = gy * 10 + gx;

    if (newstatus==2)
    {
     ThemeParkPuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        ThemeParkPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
     if (newstatus==3)
    {
     ThemeParkPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        ThemeParkPuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }    
  
                   if (FrontEnd.comp.whichpuzzlepack == 10) {
            if ( gx < 0) return;
    if ( gx > 9) return;

    if ( gy < 0) return;
    if ( gy > 9) return;
    
    if (Example.comp.TTStatus != 0) return;

    int w = gy * 10 + gx;

    if (newstatus==2)
    {
     OnTheBeachPuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        OnTheBeachPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
     if (newstatus==3)
    {
     OnTheBeachPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        OnTheBeachPuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }    
    
    

                    if (FrontEnd.comp.whichpuzzlepack == 11) {
            if ( gx < 0) return;
    if ( gx > 14) return;

    if ( gy < 0) return;
    if ( gy > 14) return;
    
    if (Example.comp.TTStatus != 0) return;

    // For a 15x15 pack, gx=14 and gy=14 give w = 224, the last of the 225 entries the readers
    // accept.
    int w = gy * 15 + gx;

    if (newstatus==2)
    {
     NewYorkPuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    if (newstatus==1)
    {
        NewYorkPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
    else
     if (newstatus==3)
    {
     NewYorkPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        NewYorkPuzzleStatus[w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }    

    if (FrontEnd.comp.whichpuzzlepack == 12) {
            if ( gx < 0) return;
    if ( gx > 14) return;

    if ( gy < 0) return;
    if ( gy > 14) return;
    
    if (Example.comp.TTStatus != 0) return;

    int w = gy * 15 + gx;

    if (newstatus==2)
    {
     ParisPuzzleStatus [w] = 2;
     LastThemedPuzzleCompleted = w;
     NeedtoSave |= SAVE_LOCKED;
     
    }
    else
    if (newstatus==1)
    {
        ParisPuzzleStatus [w] = 1;
        NeedtoSave |= SAVE_LOCKED;
    }
     else
    if (newstatus==3)
    {
     ParisPuzzleStatus [w] = 3;
     NeedtoSave |= SAVE_LOCKED;
    }
    else
    {
        ParisPuzzleStatus [w] = 0;
        NeedtoSave |= SAVE_LOCKED;
    }
    }    
    
}






public static void IncMainTime()
{
 // Adds exactly one per call; nothing here clamps the value or flags it for saving.
 PuzzleTime++;

}

/// <summary>
/// Grants every regenerated token that is now due, catching up several at once after a long gap.
/// Each pass picks timetonext, the wait that applied at the current count, and timetoaddnext, the
/// wait before the following token. A pass that grants a token sets recursive back to false so the
/// loop runs again. The loop ends when a pass grants nothing or when Tokens reaches MaxRegenTokens,
/// so it cannot run forever.
/// </summary>
public static void DecTokenTime() 
{

bool recursive=false;
bool needtosave=false;
int timetonext=0;
int timetoaddnext=0;

while (!recursive) 
   {
   recursive=true;
   
          
   // Counts 0–8 each map to a consecutive pair of TimeToNewToken values; a count of 9 or more, or
   // a negative count, falls back to 1800 for both.
   if(Tokens==0)
     { 
         timetonext=TimeToNewToken1;
         timetoaddnext=TimeToNewToken2;
     }
     else
   if(Tokens==1)
   { timetonext=TimeToNewToken2;
     timetoaddnext=TimeToNewToken3;
   }
   else
   if(Tokens==2)
   { timetonext=TimeToNewToken3;
     timetoaddnext=TimeToNewToken4;
    }
   else
   if(Tokens==3)
   { timetonext=TimeToNewToken4;
     timetoaddnext=TimeToNewToken5;
   }
   else
   if(Tokens==4)
   { timetonext=TimeToNewToken5;
     timetoaddnext=TimeToNewToken6;
   }
   else
   if(Tokens==5)
   { timetonext=TimeToNewToken6;
     timetoaddnext=TimeToNewToken7;
   
   }
   else
   if(Tokens==6)
   { timetonext=TimeToNewToken7;
     timetoaddnext=TimeToNewToken8;
   
   }
   else
   if(Tokens==7)
   { timetonext=TimeToNewToken8;
     timetoaddnext=TimeToNewToken9;
   }
   else
   if(Tokens==8)
   { timetonext=TimeToNewToken9;
     timetoaddnext=TimeToNewToken10;
     
   }
   else
   {timetonext=1800;
    timetoaddnext=1800;
   }
   
     
 
 if (Tokens<MaxRegenTokens)
 {
  
 
  // The current time is taken as seconds since local midnight (0–86399), the same scale
  // CalcNewTokenTime uses for TokenTime.
  DateTime t2 = DateTime.Now;
  int currentsec=t2.Second;
  currentsec+= (t2.Minute*60);
  currentsec+= (t2.Hour*60*60);
  
  
  //time is tokentime
 if (  (currentsec >= TokenTime) ||
    ((TokenTime-currentsec)>timetonext)  )
     {
      
   // A token is due when the current time has reached TokenTime, or when TokenTime is more than a
   // whole interval ahead, which catches a deadline that ran past midnight. For example, TokenTime
   // 87000 set at 23:50 with a 1200 s wait and checked at 00:05 (300) gives 86700 > 1200, so a
   // token is granted.
   Tokens++;
   // Reaching the cap sets regeneratedtokensmaybeallowvideo; nothing here clears it.
   if (Tokens==MaxRegenTokens)
     regeneratedtokensmaybeallowvideo=true;
   // TokenTime moves forward from its previous value rather than from now, so the intervals chain
   // back to back during catch-up, and the value can grow past 86400.
   TokenTime+=timetoaddnext;
   needtosave=true;
   recursive=false;
     } 

 
 } 

} 

// Saving and the UI update happen once after the loop, and only if at least one token was granted:
// the main-time save, the SAVESETTINGS flag and a refresh of the token text.
if (needtosave)
{
 SetMainTimeSave();
 NeedtoSave|=SAVESETTINGS;
 Info.comp.UpDateTokenText();
}

}








// the next time to grant a token is
// this one's held in playerprefs so we can update
// when user exits the game and returns another day
// call this when a token is used


public static void CalcNewTokenTime() 
{
  //CALC TIME OF NEXT TOKEN

  int newtoken=TimeToNewToken1;
  
  // A count of 1–4 selects the next interval; for example, Tokens==2 waits TimeToNewToken3. A
  // count of 0, or any other count including 5 and above, keeps TimeToNewToken1.
  if(Tokens==1)
       newtoken=TimeToNewToken2;
    if(Tokens==2)
       newtoken=TimeToNewToken3;
    if(Tokens==3)
       newtoken=TimeToNewToken4;
    if(Tokens==4)
       newtoken=TimeToNewToken5;

       DateTime t2 = DateTime.Now;

  // TokenTime becomes now in seconds since midnight plus the wait. For example, 10:00:00 (36000)
  // with a 600 s wait gives 36600. Late in the day the sum passes 86400, which the second test in
  // DecTokenTime allows for.
  TokenTime=t2.Second;
  TokenTime+=(t2.Minute*60);
  TokenTime+=(t2.Hour*60*60);
  TokenTime+=newtoken;

}




public static void SetMainTimeSave() {

        // DecTokenTime calls this after granting tokens, so token regeneration also marks main
        // time for saving.
        NeedtoSave|=SAVE_MAINTIME;
// if on the main map, update the save for the first valid grid
 if (Grid.comp.viewModeAim==0)
 {
 // validGrids must hold at least one element whenever viewModeAim is 0.
 UpDateSaveForThisPuzzle(Grid.comp.validGrids[0]);
 }

}


public static int GetLastTrophyFound()
{
return LastTrophyFound;
}

public static int GetLastThemedPuzzleCompleted()
{
// Holds the flat index most recently marked beaten by UpdateStatusOfThisPuzzle in any pack, so its
// meaning depends on which pack was open at that time.
return LastThemedPuzzleCompleted;

}

public static bool IsThisPuzzleLocked(int pnum)
{
       // A lock entry of 1 means locked, and any other value means open. An index at or past the
       // pack's size counts as locked. Packs with no branch here, such as 6, report every puzzle
       // as open, and gacha mode is not checked.
       if (FrontEnd.comp.whichpuzzlepack == 0) {
     if (pnum>= MAXMINIPUZZLES) return true;
        if (MiniPuzzlesLocked[pnum]==1)
        {
        return true;
        }
    }


    
      if (FrontEnd.comp.whichpuzzlepack == 1) {
     if (pnum>=64) return true;
        if (SummerPuzzlesLocked [pnum]==1)
        {
        return true;
        }
    }

     if (FrontEnd.comp.whichpuzzlepack == 2) {
     if (pnum>=64) return true;
        if (WinterPuzzlesLocked [pnum]==1)
        {
        return true;
        }
    }


     if (FrontEnd.comp.whichpuzzlepack == 3) {
      if (pnum>=MAXMINIPUZZLES) return true;
        if (AfterDarkPuzzlesLocked [pnum]==1)
        {
        return true;
        }
    
    }


    
     if (FrontEnd.comp.whichpuzzlepack == 4) {
      if (pnum>=100) return true;
        if (PetStorePuzzlesLocked [pnum]==1)
        {
        return true;
        }   
    
    }


     if (FrontEnd.comp.whichpuzzlepack == 5) {
      if (pnum>=100) return true;
        if (RestaurantPuzzlesLocked [pnum]==1)
        {
        return true;
        }   
    
    }

 

     if (FrontEnd.comp.whichpuzzlepack == 7) {
      if (pnum>=100) return true;
        if (HomeSweetHomePuzzlesLocked [pnum]==1)
        {
        return true;
        }   
    }
    
     if (FrontEnd.comp.whichpuzzlepack == 8) {
      if (pnum>=100) return true;
        if (WildAnimalsPuzzlesLocked [pnum]==1)
        {
        return true;
        }   
    }
                   
    if (FrontEnd.comp.whichpuzzlepack == 9) {
      if (pnum>=100) return true;
        if (ThemeParkPuzzlesLocked [pnum]==1)
        {
        return true;
        }   
    
    }
    
     if (FrontEnd.comp.whichpuzzlepack == 10) {
      if (pnum>=100) return true;
        if (OnTheBeachPuzzlesLocked [pnum]==1)
        {
        return true;
        }   
    }
    
        if (FrontEnd.comp.whichpuzzlepack == 11) {
      if (pnum>=225) return true;
        if (NewYorkPuzzlesLocked [pnum]==1)
        {
        return true;
        }   
    }
    
         if (FrontEnd.comp.whichpuzzlepack == 12) {
      if (pnum>=225) return true;
        if (ParisPuzzlesLocked [pnum]==1)
        {
        return true;
        }   
    }


// fall through if unlocked
    return false;
}


public static bool IsThisGachaPuzzleBeaten(int pnum)
{
    // A value of 1 means beaten. pnum is not bounds-checked here, while MarkGachaAsBeaten ignores
    // indices of 600 and above.
    if (GachaPuzzlesBeaten[pnum]==1)
    {
       return true; 
    }
    
    return false;    
    
}

public static int HowManyPuzzlesUnlocked()
{
// Counts entries not equal to 1, the same rule IsThisPuzzleLocked uses, over each pack's MAX size;
// pack 3 uses MAXMINIPUZZLES like pack 0. An unmatched pack value returns 0.
int count=0;
       if (FrontEnd.comp.whichpuzzlepack == 0) {
    for (int i=0;i<MAXMINIPUZZLES;i++)
    
    {
          if (MiniPuzzlesLocked[i]!=1)
        {
            count++;
        }
    }
    }
    


     if (FrontEnd.comp.whichpuzzlepack == 1) {
    for (int i=0;i<MAXSUMMERPUZZLES;i++)
    {
          if (SummerPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    }
    
     if (FrontEnd.comp.whichpuzzlepack == 2) {
    for (int i=0;i<MAXWINTERPUZZLES;i++)
    {
          if (WinterPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    }

     if (FrontEnd.comp.whichpuzzlepack == 3) {
    for (int i=0;i<MAXMINIPUZZLES;i++)
    {
          if (AfterDarkPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    }

     if (FrontEnd.comp.whichpuzzlepack == 4) {
    for (int i=0;i<MAXPETSTOREPUZZLES;i++)
    {
          if (PetStorePuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    }
     if (FrontEnd.comp.whichpuzzlepack == 5) {
    for (int i=0;i<MAXRESTAURANTPUZZLES;i++)
    {
          if (RestaurantPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    }

    
     if (FrontEnd.comp.whichpuzzlepack == 7) {
    for (int i=0;i<MAXHOMESWEETHOMEPUZZLES;i++)
    {
          if (HomeSweetHomePuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    
    }
    
         if (FrontEnd.comp.whichpuzzlepack == 8) {
    for (int i=0;i<MAXWILDANIMALSPUZZLES;i++)
    {
          if (WildAnimalsPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    
    }
    
              if (FrontEnd.comp.whichpuzzlepack == 9) {
    for (int i=0;i<MAXTHEMEPARKPUZZLES;i++)
    {
          if (ThemeParkPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    
    }
    
       if (FrontEnd.comp.whichpuzzlepack == 10) {
    for (int i=0;i<MAXONTHEBEACHPUZZLES;i++)
    {
          if (OnTheBeachPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    
    }

       if (FrontEnd.comp.whichpuzzlepack == 11) {
    for (int i=0;i<MAXNEWYORKPUZZLES;i++)
    {
          if (NewYorkPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    
    }
    
       if (FrontEnd.comp.whichpuzzlepack == 12) {
    for (int i=0;i<MAXPARISPUZZLES;i++)
    {
          if (ParisPuzzlesLocked [i]!=1)
        {
            count++;
        }
    }
    
    }
    
    return count;
}

public static void MarkGachaAsBeaten(int pnum)
{
  // Indices of 600 and above are ignored, with no analytics event and no save flag.
  if (pnum>=600) return;  
  GachaPuzzlesBeaten[pnum]=1;
  // Marking a card that is already beaten stores 1 again, recalculates the sections and still
  // sends FE_GACHA_PUZZLE_BEATEN.
  CalculateGachaSectionsBeaten();
  Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GACHA_PUZZLE_BEATEN);
  // The milestone events compare the total after this mark. The first-beaten event fires only when
  // the total is exactly 1, and the all-beaten event only when it is exactly 587.
  if (GetNumberOfGachaPuzzlesCompleted()==1)
     Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GACHA_FIRST_PUZZLE_BEATEN);
     
  if (GetNumberOfGachaPuzzlesCompleted()==587)
     Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GACHA_ALL_PUZZLES_BEATEN);
     
  NeedtoSave|=SAVE_GACHA;   
}

public static void OpenMiniPuzzle(int pnum)
{
    // Unlocking is skipped in gacha mode. In each pack the order is: clear the lock, refresh the
    // map icons through Grid.comp.SetMapModeIconTextures, flag SAVE_LOCKED, record
    // LastSectionUnlocked and log the unlock. pnum is not range-checked, so it must be a valid
    // index for that pack's array; an unmatched pack does nothing.
    if (FrontEnd.comp.gachaButtonPressed==1) return;
       if (FrontEnd.comp.whichpuzzlepack == 0) {
        MiniPuzzlesLocked[pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
       Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    }

    
     if (FrontEnd.comp.whichpuzzlepack == 1) {
        SummerPuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
       Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    }
    
     if (FrontEnd.comp.whichpuzzlepack == 2) {
        WinterPuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
       Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    }
    
     if (FrontEnd.comp.whichpuzzlepack == 3) {
        AfterDarkPuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
        Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    }
    
     if (FrontEnd.comp.whichpuzzlepack == 4) {
        PetStorePuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
         Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    } 
    
         if (FrontEnd.comp.whichpuzzlepack == 5) {
        RestaurantPuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
         Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    }
    
    
     if (FrontEnd.comp.whichpuzzlepack == 7) {
        HomeSweetHomePuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
         Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    } 
    
     if (FrontEnd.comp.whichpuzzlepack == 8) {
        WildAnimalsPuzzlesLocked[pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
         Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    } 
    
     if (FrontEnd.comp.whichpuzzlepack == 9) {
        ThemeParkPuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
         Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    } 
    
    
     if (FrontEnd.comp.whichpuzzlepack == 10) {
        OnTheBeachPuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
         Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    } 
    

     if (FrontEnd.comp.whichpuzzlepack == 11) {
        NewYorkPuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
         Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    } 

     if (FrontEnd.comp.whichpuzzlepack == 12) {
        ParisPuzzlesLocked [pnum]=0;
        Grid.comp.SetMapModeIconTextures();
        NeedtoSave|=SAVE_LOCKED;
        LastSectionUnlocked=pnum;
         Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
    } 
} 


// returns the starting lock state of a puzzle in the current pack
// 0 open, 1 locked



public static int SetWhichPuzzlesLocked(int pnum)
{
   
   // we're in mini puzzle mode
   if (FrontEnd.comp.whichpuzzlepack==0)
   {
   // Pack 0 opens the start cell and its four orthogonal neighbours: firstpuzzleX ±1 on the same
   // row and firstpuzzleY ±1 in the same column, with each row MAXACHIEVEMENTS wide. Every other
   // cell starts locked.
   if (pnum == firstpuzzleY * MAXACHIEVEMENTS + firstpuzzleX )
                return 0;
        if (pnum == firstpuzzleY * MAXACHIEVEMENTS + firstpuzzleX + 1)
                return 0;
                
        if (pnum == firstpuzzleY * MAXACHIEVEMENTS + firstpuzzleX - 1)
                return 0;

        if (pnum == (firstpuzzleY + 1) *  MAXACHIEVEMENTS + firstpuzzleX )
                return 0;
        if (pnum == (firstpuzzleY - 1) *  MAXACHIEVEMENTS + firstpuzzleX )
                return 0;

        return 1;
    }
    
     // we're in summer mode
  if (FrontEnd.comp.whichpuzzlepack==1)
   {
    // In the 8-wide layout that UpdateStatusOfThisPuzzle uses, indices 0, 1, 8 and 9 are cells
    // (0,0), (1,0), (0,1) and (1,1), so the top-left 2x2 block starts open.
    if (pnum == 0)
                return 0;
        if (pnum == 1)
                return 0;
        if (pnum == 8)
                return 0;
        if (pnum == 9)
                return 0;
                
                
         return 1;
    }
    
    // we're in winter mode
    if (FrontEnd.comp.whichpuzzlepack==2)
   {
     if (pnum == 0)
                return 0;
        if (pnum == 1)
                return 0;
        if (pnum == 8)
                return 0;
        if (pnum == 9)
                return 0;
                
               
               return 1; 
                
    }

    // we're in afterdark mode
    if (FrontEnd.comp.whichpuzzlepack==3)
   {
        // Packs 3 to 10, and any other value including 11 and 12, start fully locked; this method
        // opens no starting puzzle for them.
        return 1; 
    }

   // we're in petstore mode
    if (FrontEnd.comp.whichpuzzlepack==4)
   {
       return 1;         
    }
    
     // we're in restaurant mode
    if (FrontEnd.comp.whichpuzzlepack==5)
   {
       return 1;         
    }

     // we're in homesweethome mode
    if (FrontEnd.comp.whichpuzzlepack==7)
   {
        return 1;        
    }
    

    // we're in wild animals mode
    if (FrontEnd.comp.whichpuzzlepack==8)
   {
       return 1;        
    }
    
     // we're in ThemePark mode
    if (FrontEnd.comp.whichpuzzlepack==9)
   {
       return 1;         
    }
    

         // we're in onTheBeach mode
    if (FrontEnd.comp.whichpuzzlepack==10)
   {
        return 1;         
    }

    // default lock
 return 1;       
}



public static int getNumberOfAchievements()
 {
     int count = 0;
     int tmp = 0;
     // Checks only entries 0–9 of AchievementsWon and counts those equal to 1; tmp always equals
     // y.
     for (int y = 0; y < 10; y++)
     {
         if (AchievementsWon[tmp] == 1)
             count++;

         tmp++;
     }
     
     
     
     return count;
 }

public static bool HasPlayerBeatenFirstPuzzle()
{
    // Reads MiniPuzzleStatus whichever pack is open, and the >= 2 test also counts status 3 as
    // beaten.
    if (MiniPuzzleStatus [firstpuzzleY * MAXACHIEVEMENTS + firstpuzzleX] >= 2) 
			return true;
	
	return false;
}

public static bool AreFirstNewPuzzlesOpen()
{
    // Tests the cell to the right of the start puzzle through IsThisPuzzleLocked, which reads the
    // lock array of the pack currently open. The index therefore refers to that neighbour only
    // while pack 0 is open.
    if (IsThisPuzzleLocked ((firstpuzzleY) *  MAXACHIEVEMENTS + (firstpuzzleX +1))==false)
			return true;
			
    return false;            
}

}
