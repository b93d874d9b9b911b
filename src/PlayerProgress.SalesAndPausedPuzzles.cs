	/*
	 * Part of the static PlayerProgress class. It works out whether coins or tokens are on sale
	 * from remote config and today's date, and schedules reminder notifications, including one an
	 * hour before a sale or special offer ends. It pays out trophy words, raises the quest and
	 * achievement events when a themed section is beaten, and copies 15x15 board states between
	 * Grid.comp and per-pack paused-puzzle arrays. FrontEnd.comp.whichpuzzlepack picks which
	 * pack's arrays are used; when FrontEnd.comp.gachaButtonPressed is 1, a single gacha board is
	 * used instead. SetupSaleIfRequired writes SaleEndDate, which SetupStandardLocalNotifications
	 * later reads to time the sale reminder.
	 */
	using UnityEngine;
	using UnityEngine.UI;
	using System.Text;
	public partial class PlayerProgress {
		
		/// <summary>
		/// Sets CoinsOnSale and TokensOnSale from the "SaleOn", "CoinsExtra", "TokensExtra",
		/// "SaleStartDate" and "SaleEndDate" config values, and records the end date and extra
		/// percentages for other code to read.
		/// </summary>
		private static void SetupSaleIfRequired()
		{
			// Both flags are cleared before the early returns, so an active special offer always
			// leaves both sales off.
			CoinsOnSale = false;
			TokensOnSale = false;
			// On these early returns SaleEndDate and the extra percentages keep whatever values
			// they held before.
			if (CoinsOnSpecialOffer==1)
				return;
			if (TokensOnSpecialOffer==1)
				return;
				
			
				
			// A currency is on sale only when the sale switch is exactly 1 and that currency's
			// extra amount is positive; a zero or negative extra keeps it off.
			if (Supersonic.ConfigHandler.GetInt("SaleOn")==1)
			if (Supersonic.ConfigHandler.GetInt("CoinsExtra")>0)
			CoinsOnSale = true;
				
			if (Supersonic.ConfigHandler.GetInt("SaleOn") ==1)
			if (Supersonic.ConfigHandler.GetInt("TokensExtra") > 0)
			TokensOnSale = true;
			
			
			System.DateTime currentDate = System.DateTime.Now;
			// Packs the date as a yyyymmdd integer (year times 10000, month times 100, plus day),
			// so plain integer comparison follows calendar order as long as the config dates use
			// the same packing.
			int currentdateint = currentDate.Year*10000 + currentDate.Month*100 + currentDate.Day;
			
			int startdate = Supersonic.ConfigHandler.GetInt("SaleStartDate");
			int enddate = Supersonic.ConfigHandler.GetInt("SaleEndDate");
			// Stored before the window check, so the end date is kept even when the sale turns out
			// not to be running today.
			SaleEndDate = enddate;
			// Both ends are inclusive: the sale runs on its start day and on its end day.
			if (currentdateint < startdate || currentdateint > enddate)
				CoinsOnSale = TokensOnSale = false;
				
			// Read whether or not a sale is active, so these percentages can be nonzero while both
			// sale flags are false.
			CoinsExtraPercentage = Supersonic.ConfigHandler.GetInt("CoinsExtra");
			TokensExtraPercentage = Supersonic.ConfigHandler.GetInt("TokensExtra");

		}

		/// <summary>
		/// Returns true when, in the current pack, every puzzle not locked (lock value other than
		/// 1) has status 2 or 3, and the count of puzzles with lock value 0 stays within the pack's
		/// limit; it returns false as soon as either rule fails, and for any pack number without a
		/// branch.
		/// </summary>
		public static bool OnlyLockedSectionsAvailable() {
			int nunlocked;
			nunlocked = 0;
			int c;
			
			if (FrontEnd.comp.whichpuzzlepack==0) {
				// mini
				int numinitialopenedpuzzles = Supersonic.ConfigHandler.GetInt("InitialOpenedPuzzles");
				
				// Limit on puzzles with lock value 0: 3 by default, 5 when "InitialOpenedPuzzles"
				// is at least 4, and 9 when it is at least 8 (3+2+4).
				c = 3;
				if (numinitialopenedpuzzles>=4)
					c+=2;
				if (numinitialopenedpuzzles>=8)
					c+=4;
			
				for (int i=0;i<MAXMINIPUZZLES;i++) {
					// Any lock value other than 1, not only 0, makes the puzzle's status count.
					if (MiniPuzzlesLocked[i] != 1) {
						if (MiniPuzzleStatus[i] != 2)
						if (MiniPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (MiniPuzzlesLocked[i] == 0)
						nunlocked++;
						
					// Checked inside the loop, so the method returns as soon as the count first
					// passes the limit, without looking at later puzzles.
					if (nunlocked > c) {
						return false;
					}
				}
				return true;
			}
			if (FrontEnd.comp.whichpuzzlepack==1)
			{
				// Packs 1 and 2 use a fixed limit of 4 puzzles with lock value 0.
				for (int i=0;i<MAXSUMMERPUZZLES;i++) {
					if (SummerPuzzlesLocked[i] != 1) {
						if (SummerPuzzleStatus[i] != 2)
						if (SummerPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (SummerPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 4) {
						return false;
					}
				}
				return true;
			}
			if (FrontEnd.comp.whichpuzzlepack==2) {
				for (int i=0;i<MAXWINTERPUZZLES;i++) {
					if (WinterPuzzlesLocked[i] != 1) {
						if (WinterPuzzleStatus[i] != 2)
						if (WinterPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (WinterPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 4) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==3) {
				int numinitialopenedpuzzles = Supersonic.ConfigHandler.GetInt("InitialOpenedPuzzles");
				
				c = 3;
				if (numinitialopenedpuzzles>=4)
					c+=2;
				if (numinitialopenedpuzzles>=8)
					c+=4;
				
				// This branch walks the AfterDark arrays using the MAXMINIPUZZLES bound.
				for (int i=0;i<MAXMINIPUZZLES;i++) {
					if (AfterDarkPuzzlesLocked[i] != 1) {
						if (AfterDarkPuzzleStatus[i] != 2)
						if (AfterDarkPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (AfterDarkPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > c) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==4) {
				for (int i=0;i<MAXPETSTOREPUZZLES;i++) {
					if (PetStorePuzzlesLocked[i] != 1) {
						if (PetStorePuzzleStatus[i] != 2)
						if (PetStorePuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (PetStorePuzzlesLocked[i] == 0)
						nunlocked++;
						
					// For this pack and all the later ones the limit is 0, so any puzzle with lock
					// value 0 gives false.
					if (nunlocked > 0) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==5) {
				for (int i=0;i<MAXRESTAURANTPUZZLES;i++) {
					if (RestaurantPuzzlesLocked[i] != 1) {
						if (RestaurantPuzzleStatus[i] != 2)
						if (RestaurantPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (RestaurantPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 0) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==7) {
				for (int i=0;i<MAXHOMESWEETHOMEPUZZLES;i++) {
					if (HomeSweetHomePuzzlesLocked[i] != 1) {
						if (HomeSweetHomePuzzleStatus[i] != 2)
						if (HomeSweetHomePuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (HomeSweetHomePuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 0) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==8) {
				for (int i=0;i<MAXWILDANIMALSPUZZLES;i++) {
					if (WildAnimalsPuzzlesLocked[i] != 1) {
						if (WildAnimalsPuzzleStatus[i] != 2)
						if (WildAnimalsPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (WildAnimalsPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 0) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==9) {
				for (int i=0;i<MAXTHEMEPARKPUZZLES;i++) {
					if (ThemeParkPuzzlesLocked[i] != 1) {
						if (ThemeParkPuzzleStatus[i] != 2)
						if (ThemeParkPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (ThemeParkPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 0) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==10) {
				for (int i=0;i<MAXONTHEBEACHPUZZLES;i++) {
					if (OnTheBeachPuzzlesLocked[i] != 1) {
						if (OnTheBeachPuzzleStatus[i] != 2)
						if (OnTheBeachPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (OnTheBeachPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 0) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==11) {
				for (int i=0;i<MAXNEWYORKPUZZLES;i++) {
					if (NewYorkPuzzlesLocked[i] != 1) {
						if (NewYorkPuzzleStatus[i] != 2)
						if (NewYorkPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (NewYorkPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 0) {
						return false;
					}
				}
				return true;
			}
			
			if (FrontEnd.comp.whichpuzzlepack==12) {
				for (int i=0;i<MAXPARISPUZZLES;i++) {
					if (ParisPuzzlesLocked[i] != 1) {
						if (ParisPuzzleStatus[i] != 2)
						if (ParisPuzzleStatus[i] != 3) {
							return false;
						}
					}
					if (ParisPuzzlesLocked[i] == 0)
						nunlocked++;
						
					if (nunlocked > 0) {
						return false;
					}
				}
				return true;
			}
			
			// Pack 6, and any number without a branch above, always reports false.
			return false;
		}
		
		
		/// <summary>
		/// Schedules reminders at 1, 2 and 7 days (delays are in seconds, as 60*60*24 shows); the
		/// 2-day and 7-day ones share the same text key.
		/// </summary>
		public static void SetupStandardLocalNotifications() {
			LocalNotifications.instance.CreateNew(60*60*24,Supersonic.TextHandler.GetString("PClocalnotificationnagMess"));
			LocalNotifications.instance.CreateNew(60*60*24*2,Supersonic.TextHandler.GetString("PClocalnotificationnaglongtimeMess"));
			LocalNotifications.instance.CreateNew(60*60*24*7,Supersonic.TextHandler.GetString("PClocalnotificationnaglongtimeMess"));
		
			// if a sale is on set this up.
				if (Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())  {
					// Counts whole days from today to the sale's last day, adds one, and converts
					// to seconds, which gives the gap to the midnight that ends that day once
					// today's elapsed seconds are taken off. SaleEndDate must decode to a real
					// date, or the DateTime constructor throws.
					int delaysecs = ((int)(new System.DateTime(SaleEndDate/10000, (SaleEndDate/100)%100, SaleEndDate%100) - System.DateTime.Today).TotalDays + 1)*24*60*60;
					
					System.DateTime currentDate = System.DateTime.Now;
					int todayinsecs=	currentDate.TimeOfDay.Hours*60*60 + currentDate.TimeOfDay.Minutes*60 + currentDate.TimeOfDay.Seconds;	
					// Example: on the sale's last day at 18:00, 1*86400 - 64800 = 21600 seconds,
					// and the hour taken off next leaves 18000, so the reminder fires at 23:00.
					delaysecs-=todayinsecs;
					
					delaysecs-=(60*60);
					// When the sale ends within the hour, or has already ended, the delay is zero
					// or negative and no reminder is scheduled.
					if (delaysecs>0)
						LocalNotifications.instance.CreateNew(delaysecs,Supersonic.TextHandler.GetString("PClocalnotificationrunoutMess"));
				}
				
				if (Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer()) {
					// The gap between the stored offer time and the current timestamp is treated
					// as seconds; as with the sale, the reminder is set an hour early and only
					// when that hour is still ahead.
					int delaysecs = SpecialOfferTimeStamp - GetTimeStamp();
					delaysecs-=(60*60);
					if (delaysecs>0)
						LocalNotifications.instance.CreateNew(delaysecs,Supersonic.TextHandler.GetString("PClocalnotificationrunoutMess"));
				}
		
		}
		
		
		// called whenever a word or clue is tapped
		public static void SetSolvedGridStatus( bool clue) {
			
			// Only a word tap can award a trophy; a clue tap does nothing here.
			if (clue==false)
			{
			// -1 means the tapped square is not a trophy square in the current grid.
			int trophyidx = TextDataCreator.comp.IsSquareaTrophySquare(Grid.comp.validGrids[0]);
			// is this a trophy square u haven't found for this grid
				if (trophyidx != -1)
				if (GetDoesPlayerOwnTrophy(trophyidx)==0) {
					// The coins are added and the trophy is marked owned in the same step, so a
					// later tap on the same trophy fails the ownership check and pays nothing.
					IncreaseCoins(getRewardForTrophyWord());
					int reward = getRewardForTrophyWord();
					SetPlayerOwnsTrophy(trophyidx);
					// update tick in trophy
					Popup.comp.QueueAPopup(Popup.popupid.TROPHY_WORD_FOUND,false);
					Quests.comp.EventHappened(Quests.questType.FINDATROPHY);
					// Limits the number of flying coin effects, not the coins paid: a reward above
					// MAXACHIEVEMENTS still pays in full but spawns only MAXACHIEVEMENTS coin
					// effects at the touch position.
					int num = reward;
					if (reward> MAXACHIEVEMENTS)
						num = MAXACHIEVEMENTS;
					for (int i=0;i<num;i++)
						Tutorials.comp.GenerateACoin( Grid.comp.currenttouchpos.x, Grid.comp.currenttouchpos.y,0);
					
				}
			}
		}
		
		
		/// <summary>
		/// Runs only while Example.comp.TTStatus is 0. It updates the current section's status and,
		/// when the section is left at status 2, starts the solved sequence and raises the matching
		/// achievement and quest events.
		/// </summary>
		public static void UpdateIndividualPuzzle( int gx,int gy, int newstatus) {
			if (Example.comp.TTStatus==0) {
				int thissection = Grid.comp.validGrids[0];
				
				int oldgridstatus = GetStatusOfThisPuzzle(thissection);
				// The cell passed in comes from the grid position divided by 9, not from the gx
				// and gy arguments; for example gridX 20 and gridY 40 give cell (2, 4).
				UpdateStatusOfThisPuzzle( (int) Grid.comp.gridX / 9,(int) Grid.comp.gridY / 9,newstatus);
				
				int gridstatus = GetStatusOfThisPuzzle(thissection);
				
				
				// The status from before the update is passed to the popup code so it can compare
				// before and after.
				Popup.comp.oldpuzzlestate= oldgridstatus;
				
				// Fires on every call that leaves the section at status 2, including one that was
				// already 2, which is why the replay check below looks at the old status.
				if (gridstatus == 2) {
					
						Grid.comp.solvedsequencestarted = true;
						Popup.comp.QueueAPopup( Popup.popupid.THEMED_SECTION_BEATEN,false);
						numpuzzlesbeatenthissession++;
						
						Grid.comp.lastpuzzlesolved = Grid.comp.validGrids[0];	
						Grid.comp.revealprogressspritestatus=0;
					// Gacha play still gets the beaten popup and counters but raises no
					// achievement or quest events.
					if (FrontEnd.comp.gachaButtonPressed != 1) {
						Achievements.comp.seeIfAchievement();
						Quests.comp.EventHappened(Quests.questType.COMPLETETHEMEDSECTION);
						// Difficulty 0 and 1 both count as easy; a value above 4 raises no
						// difficulty quest.
						if (TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]) <=1)
						Quests.comp.EventHappened(Quests.questType.COMPLETEEASYSECTION);
						if (TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]) ==2)
						Quests.comp.EventHappened(Quests.questType.COMPLETEMEDIUMSECTION);
						if (TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]) ==3)
						Quests.comp.EventHappened(Quests.questType.COMPLETEHARDSECTION);
						if (TextDataCreator.comp.getDifficulty(Grid.comp.validGrids[0]) ==4)
						Quests.comp.EventHappened(Quests.questType.COMPLETESUPERHARDSECTION);
						
						// A section that is both flight and transport raises FINDTRANSPORTORFLIGHT
						// twice.
						if (TextDataCreator.comp.getIsItFlight(Grid.comp.validGrids[0]))
						{		
						Quests.comp.EventHappened(Quests.questType.FINDFLIGHT);
						Quests.comp.EventHappened(Quests.questType.FINDTRANSPORTORFLIGHT);
						}
						if (TextDataCreator.comp.getIsItTransport(Grid.comp.validGrids[0]))
						{
						Quests.comp.EventHappened(Quests.questType.FINDTRANSPORT);
						Quests.comp.EventHappened(Quests.questType.FINDTRANSPORTORFLIGHT);
						}
						if (TextDataCreator.comp.getIsItAnAnimal(Grid.comp.validGrids[0]))
						Quests.comp.EventHappened(Quests.questType.FINDANANIMAL);
						if (TextDataCreator.comp.getIsItPeople(Grid.comp.validGrids[0]))
						Quests.comp.EventHappened(Quests.questType.FINDPEOPLE);
						if (TextDataCreator.comp.getIsItFood(Grid.comp.validGrids[0]))
						Quests.comp.EventHappened(Quests.questType.FINDFOOD);
						if (TextDataCreator.comp.getInitialTokenCost(Grid.comp.validGrids[0]) > 0 )
						Quests.comp.EventHappened(Quests.questType.OPENTOKENS);
						// An old status of 2 or more means the section had been beaten before, so
						// this completion counts as a replay.
						if (oldgridstatus >=2 )
						Quests.comp.EventHappened(Quests.questType.REPLAYSECTION);
					}
					
				}
			}
			
		}
		
		
		
		/// <summary>
		/// Copies a saved paused board into Grid.comp.pixelsonoff. A gacha board is a single
		/// 225-cell block; each pack board sits at offset puzzlenum*225 in its pack's array.
		/// </summary>
		public static void RestorePuzzleFromSaveData( int puzzlenum) {
			if (FrontEnd.comp.gachaButtonPressed == 1) {
				
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				// Cells are row-major on a 15x15 board: x=2, y=1 gives i=17, and for puzzlenum 3
				// the stored index is 675+17=692.
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = PausedGachaPuzzleLockedOnBoard[i];
				}
				return;
			}
			
			if (FrontEnd.comp.whichpuzzlepack ==0) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = PausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==1) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = SummerPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==2) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = WinterPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==3) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = AfterDarkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==4) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = PetStorePausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==5) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = RestaurantPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==7) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = HomeSweetHomePausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==8) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = WildAnimalsPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==9) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = ThemeParkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==10) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				Grid.comp.pixelsonoff[i] = OnTheBeachPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				}
			}
			// Packs 11 and 12 hold state and colour in one value: 0 restores an off cell, 7
			// restores state 2, and any other value n restores state 1 with colour n-1. Both
			// uncoloured cases set colour -1; the other packs leave pixelscolours untouched.
			if (FrontEnd.comp.whichpuzzlepack ==11) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				int data = NewYorkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				if (data==0) {
					Grid.comp.pixelsonoff[i] = 0;
					Grid.comp.pixelscolours[i] = -1;
				}
				else
				if (data == 7) {
					Grid.comp.pixelsonoff[i] = 2;
					Grid.comp.pixelscolours[i] = -1;
				}
				else {
					Grid.comp.pixelsonoff[i] = 1;
					Grid.comp.pixelscolours[i] = data-1;
				}
				
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==12) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				int data = ParisPausedPuzzleLockedOnBoard[(puzzlenum*225)+i];
				if (data==0) {
					Grid.comp.pixelsonoff[i] = 0;
					Grid.comp.pixelscolours[i] = -1;
				}
				else
				if (data == 7) {
					Grid.comp.pixelsonoff[i] = 2;
					Grid.comp.pixelscolours[i] = -1;
				}
				else {
					Grid.comp.pixelsonoff[i] = 1;
					Grid.comp.pixelscolours[i] = data-1;
				}
				
				}	

			}
		}
		
		/// <summary>
		/// Zeroes the current puzzle's saved board and marks it for saving. Pack 6, or any number
		/// without a branch, clears nothing but is still marked.
		/// </summary>
		public static void ClearPauseLockedFlags(int puzzlenum) {
			if (FrontEnd.comp.gachaButtonPressed == 1) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				PausedGachaPuzzleLockedOnBoard[i] = (char) 0;
				}
				
				// NeedtoSave is a set of bit flags; |= adds this request without dropping ones
				// already pending.
				NeedtoSave|= SAVE_GACHA;
				return;
				
			}
			
			if (FrontEnd.comp.whichpuzzlepack ==0) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				PausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			
			if (FrontEnd.comp.whichpuzzlepack ==1) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				SummerPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==2) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				WinterPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==3) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				AfterDarkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			
			if (FrontEnd.comp.whichpuzzlepack ==4) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				PetStorePausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			
			if (FrontEnd.comp.whichpuzzlepack ==5) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				RestaurantPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==7) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				HomeSweetHomePausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==8) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				WildAnimalsPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==9) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				ThemeParkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==10) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				OnTheBeachPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==11) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				NewYorkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}
			}
			if (FrontEnd.comp.whichpuzzlepack ==12) {	
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				ParisPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) 0;
				}

			}
			// The grid recorded for saving is the one on screen, not puzzlenum.
			whichgridtosave = Grid.comp.validGrids[0];
			NeedtoSave|=SAVE_JUSTONEPUZZLE;
		}
		
		/// <summary>
		/// The reverse of RestorePuzzleFromSaveData: writes the live grid into the paused-board
		/// arrays. It only marks NeedtoSave and whichgridtosave; nothing here writes storage.
		/// </summary>
		public static void UpDateSaveForThisPuzzle( int puzzlenum) {
			if (FrontEnd.comp.gachaButtonPressed == 1) {
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				PausedGachaPuzzleLockedOnBoard[i] = (char) Grid.comp.pixelsonoff[i];
				}
				NeedtoSave|=SAVE_GACHA;
				
				return;
				
			}
			
			
			// Negative puzzle numbers or grid ids are dropped before any array offset is worked
			// out.
			if (puzzlenum <0)
				return;
			if (Grid.comp.validGrids[0] <0)
				return;
			if (FrontEnd.comp.whichpuzzlepack ==0) {
				// Each pack has its own upper bound on puzzlenum and the current grid id:
				// MAXMINIPUZZLES-1 for packs 0 and 3, 63 for packs 1 and 2, 99 for packs 4 to 10,
				// and 224 for packs 11 and 12. Past it the call saves nothing.
				if (puzzlenum > ((MAXMINIPUZZLES-1)))
					return;
				if (Grid.comp.validGrids[0] > ((MAXMINIPUZZLES-1)))
					return;
					
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				PausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
			}
			if (FrontEnd.comp.whichpuzzlepack ==1) {
				if (puzzlenum > 63)
					return;
				if (Grid.comp.validGrids[0] > 63)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				SummerPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			if (FrontEnd.comp.whichpuzzlepack ==2) {
				if (puzzlenum > 63)
					return;
				if (Grid.comp.validGrids[0] > 63)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				WinterPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			if (FrontEnd.comp.whichpuzzlepack ==3) {
				if (puzzlenum > ((MAXMINIPUZZLES-1)))
					return;
				if (Grid.comp.validGrids[0] > ((MAXMINIPUZZLES-1)))
					return;
					
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				AfterDarkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
			}
			if (FrontEnd.comp.whichpuzzlepack ==4) {
				if (puzzlenum > 99)
					return;
				if (Grid.comp.validGrids[0] > 99)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				PetStorePausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			if (FrontEnd.comp.whichpuzzlepack ==5) {
				if (puzzlenum > 99)
					return;
				if (Grid.comp.validGrids[0] > 99)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				RestaurantPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			if (FrontEnd.comp.whichpuzzlepack ==7) {
				if (puzzlenum > 99)
					return;
				if (Grid.comp.validGrids[0] > 99)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				HomeSweetHomePausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			if (FrontEnd.comp.whichpuzzlepack ==8) {
				if (puzzlenum > 99)
					return;
				if (Grid.comp.validGrids[0] > 99)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				WildAnimalsPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			if (FrontEnd.comp.whichpuzzlepack ==9) {
				if (puzzlenum > 99)
					return;
				if (Grid.comp.validGrids[0] > 99)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				ThemeParkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			if (FrontEnd.comp.whichpuzzlepack ==10) {
				if (puzzlenum > 99)
					return;
				if (Grid.comp.validGrids[0] > 99)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				OnTheBeachPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = (char) Grid.comp.pixelsonoff[i];
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			
			if (FrontEnd.comp.whichpuzzlepack ==11) {
				if (puzzlenum > 224)
					return;
				if (Grid.comp.validGrids[0] > 224)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				// Encodes to the form RestorePuzzleFromSaveData decodes: off cells give 0, state 1
				// gives colour+1, and any other state gives 7. Colour 2 is stored as 3 and read
				// back as 2. A clean round trip needs colour indices 0 to 5, since a stored 7
				// always reads back as state 2.
				char data = (char) 0;
				{
					char sq = (char) Grid.comp.pixelsonoff[i];
					if (sq==0)
						data = (char) 0;
					else
					if (sq == 1) {
						data = (char) Grid.comp.pixelscolours[i];
						data++;
					}
					else
						data = (char) 7;
				}
					
				NewYorkPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = data;
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
			
			if (FrontEnd.comp.whichpuzzlepack ==12) {
				if (puzzlenum > 224)
					return;
				if (Grid.comp.validGrids[0] > 224)
					return;
				for (int x=0;x<15;x++)
				for (int y=0;y<15;y++) {
				int i = x+(y*15);
				char data = (char) 0;
				
				{
					char sq = (char) Grid.comp.pixelsonoff[i];
					if (sq==0)
						data = (char) 0;
					else
					if (sq == 1) {
						data = (char) Grid.comp.pixelscolours[i];
						data++;
					}
					else
						data = (char) 7;
				}
				// Same encoding as pack 11, written into the Paris array at the same offset.
				ParisPausedPuzzleLockedOnBoard[(puzzlenum*225)+i] = data;
				}
				whichgridtosave = Grid.comp.validGrids[0];
				NeedtoSave|=SAVE_JUSTONEPUZZLE;
				
			}
		}
	}
