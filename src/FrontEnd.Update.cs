/*
 * Runs the front-end screens once per frame, in one of two modes chosen by Example.newGameStatus.
 * In mode 3 it plays the gacha capsule reveal, steps the 18 machine sprites through their frame
 * cycles, slides the popup in, runs vertical scroll physics clamped to 0..8154, and passes a
 * smoothed scroll value to CalculateGachaCardSprites. In mode 0 it builds the pack-selection map:
 * before each pack's progress query it sets the shared whichpuzzlepack field, which
 * PlayerProgress's per-pack counters read, and restores that field after the pack pass. It then
 * runs horizontal scroll physics and animates the title logo, background and social buttons.
 */
using UnityEngine;

public partial class FrontEnd : MonoBehaviour
{
    void Update()
    {
        // Holds the current shared animation frame, 0..11, taken from animcount in whichever mode
        // runs.
        int i;

        if (Example.newGameStatus == 3)
        {
			//CODE TO RUN GACHA BROKEN OUT 
			//if animating, play it
			if (gachacapsuleanimation != 0)
			{
				// gachacapsuleanimation is both the on flag and the timer: 0 means idle, and any
				// non-zero value grows by the frame time. The capsule appears after 1 s, the
				// fanfare plays at 1.5 s, and at 5 s the sequence ends.
				var prevanim = gachacapsuleanimation;
				
				gachacapsuleanimation += Time.deltaTime;

				if (gachacapsuleanimation > 1.5f)
				{
					// Comparing against the previous value makes the fanfare play only on the one
					// frame where the timer crosses 1.5, not on every later frame.
					if (prevanim <= 1.5f)
					{
						Sfx.instance.Play("fanfare1");
					}	
				}
				
				if (gachacapsuleanimation > 1f)
				{
					animatedcapsule.hiddenRecursive = false;
					
					// Eight sprite frames per second after the 1 s mark, capped at the last frame
					// 11; at t = 2.0 the index is (1.0 * 8) = 8.
					var i1 = (int)((gachacapsuleanimation - 1f) * 8);
					if (i1 > 11)
					{
						i1 = 11;
					}
					animatedcapsule.textureIndex = i1;
					
					// Size starts at 3 and grows 5 per second from t = 1.25; the second term below
					// adds another 5 per second from t = 2.25. At t = 2.5 that gives 3 + 6.25 +
					// 1.25 = 10.5.
					var f1 = gachacapsuleanimation - 1f - 0.25f;
					if (f1 < 0)
					{
						f1 = 0;
					}
					var size = f1 * 5f + 3f;

					var f1b = gachacapsuleanimation - 1f - 1f - 0.25f;
					if (f1b < 0)
					{
						f1b = 0;
					}
					size += f1b * 5f;

					// The 14 cap applies before the final burst, so the burst starts from at most
					// 14.
					if (size > 14f)
					{
						size = 14f;
					}
					
					// From t = 3 the capsule grows 50 per second up to 100. At t = 3.5 the earlier
					// terms give 20.5, capped to 14, and the burst adds 25, for 39.
					f1 = gachacapsuleanimation - 1f - 2f;
					if (f1 < 0)
					{
						f1 = 0;
					}
					size += f1 * 50f;
					if (size > 100f)
					{
						size = 100f;
					}
					animatedcapsule.scale = new Vector2(size, size);

					// Slides x from -182 to 0 at 300 per second of f1b. The y move below uses 300
					// * 70 / 182 per second over its 70-unit path, so both finish together after
					// 182 / 300 ≈ 0.61 s.
					var 	px = -182f + f1b * 300f; if (px > 0) { px = 0; }
					animatedcapsule.localPositionX = px;

					var 	py = -160f + f1b * 300f * 70f / 182f; if (py > -90f) { py = -90f; }
					if (gachabuttontouchnum == 0)
					{
						// With gachabuttontouchnum at 0 the capsule instead starts at y 20 and
						// falls at 300 * 90 / 182 ≈ 148 per second, reaching -90 after about 0.74
						// s.
						py = 20 - f1b * 300f * 90f / 182f; if (py < -90f) { py = -90f; }
					}
					animatedcapsule.localPositionY = py;
				}
				
				// Past 5 s the reveal hands over to PlayGachaPuzzleButtonPressed and the capsule
				// is hidden again.
				if (gachacapsuleanimation > 5f)
				{
					PlayGachaPuzzleButtonPressed();
					animatedcapsule.hiddenRecursive = true;
				}
			}
			else
			{
				animatedcapsule.hiddenRecursive = true;
			}

			// Keeps the two previous pre-update scroll values; their average feeds
			// CalculateGachaCardSprites further down.
			yscrolllastframe2 = yscrolllastframe;
			yscrolllastframe = yscroll;
            
            // Per-machine countdown in seconds; an idle machine may start its next cycle only once
            // its value is below 0.
            for (int h = 0; h < 18; h++)
            {
                CardGachaMachinesAnimDelay[h] -= Time.deltaTime;
            }
            
            bool b = false;

            // animcount runs at 14.29 frames per second over 12 frames. b is set only on frames
            // where its integer part changes, so the machine sprites step at that rate whatever
            // the render rate.
            var prevanimcount = (int)animcount;
            animcount += Time.deltaTime * 14.29f;
            var newanimcount = (int)animcount;

            if (newanimcount != prevanimcount)
            {
                b = true;
            }

            // Wraps to 0 rather than subtracting 12, so any fraction past 12 is dropped.
            if (animcount >= 12)
            {
                animcount = 0;
            }

            if (animcount < 0)
            {
                animcount = 0;
            }
            i = (int)animcount;
            
            if (b == true)
            {
                // Sprite cycles: an unbeaten machine goes 0 → 1..11 → 0, and a beaten one goes 24
                // → 25..35 → 36 → 0 → 24. Frame 48 is never touched.
                for (int h = 0; h < 18; h++)
                {
                    if (CardGachaMachines[h].textureIndex != 48)
                    {
                        // While a reward is being handled, each machine is forced back to its rest
                        // frame, 0 or 24 if that section is beaten, so no cycle runs.
                        if (ControlGachaRewardCount != 0)
                        {
                            CardGachaMachines[h].textureIndex = 0;
                            if (PlayerProgress.GetGachaSectionsBeaten(h) == 1)
                            {
                                CardGachaMachines[h].textureIndex = 24;
                            }
                        }

                        if (CardGachaMachines[h].textureIndex != 0 && CardGachaMachines[h].textureIndex != 24)
                        {
                            CardGachaMachines[h].textureIndex++;
                            if (CardGachaMachines[h].textureIndex == 12)
                            {
                                CardGachaMachines[h].textureIndex = 0;
                            }
									
                            if (CardGachaMachines[h].textureIndex == 24)
                            {
                                CardGachaMachines[h].textureIndex = 0;
                            }
								
                            if (CardGachaMachines[h].textureIndex == 36)
                            {
                                CardGachaMachines[h].textureIndex = 0;
                            }
								
                            if (CardGachaMachines[h].textureIndex == 48)
                            {
                                CardGachaMachines[h].textureIndex = 0;
                            }

                            // Any wrap back to 0 on a beaten machine moves it to its beaten rest
                            // frame 24.
                            if (CardGachaMachines[h].textureIndex == 0 && PlayerProgress.GetGachaSectionsBeaten(h) == 1)
                            {
                                CardGachaMachines[h].textureIndex = 24;
                            }
                        }
                        else
                        {
                            if (PlayerProgress.GetGachaSectionsBeaten(h) == 1)
                            {
                                CardGachaMachines[h].textureIndex = 24;
                            }
                            // A resting machine starts a new cycle only when its own delay has run
                            // out and no gacha press, reward or capsule animation is active.
                            if (CardGachaMachinesAnimDelay[h] < 0 && gachapressed == false && ControlGachaRewardCount == 0
                                && gachacapsuleanimation == 0)
                            {
                                CardGachaMachines[h].textureIndex++;
                                // Next idle gap, roughly 2 to 3 seconds, drawn from the integer
                                // range and divided by 100.
                                CardGachaMachinesAnimDelay[h] = TextDataCreator.GetIntRandomRange(200, 300) / 100f;
                            }
                        }
                    }
                }
            }
            
            //#coinearningchange Gacha popup animates in
            if (gachapressed == true)
            {
                // The popup control counts down at 2 per second to 0. f1b stays at 1 until the
                // control falls below 1/3, so the slide happens only in that last stretch.
                CardCollectionPopuponcontrol -= Time.deltaTime * 2;
                if (CardCollectionPopuponcontrol < 0f)
                {
                    CardCollectionPopuponcontrol = 0f;
                }

                var f1b = CardCollectionPopuponcontrol * 3;
                if (f1b > 1f)
                {
                    f1b = 1f;
                }
				
                // 0.7854 ≈ π/4, so x runs from 650 at f1b = 1 to 650 - 0.707 * 800 ≈ 84 at f1b =
                // 0.
                CardCollectionPopup.localPositionX = 650f - Mathf.Sin((1f - f1b) * 0.7854f) * 800f;

                var b1 = false;

                // Moves toward yscrollaim by building speed at 80 * dt per frame in the direction
                // of the aim. When the aim is reached or passed, yscroll snaps to it and the speed
                // is zeroed.
                if (yscroll < yscrollaim)
                {
                    yscrollspeed += Time.deltaTime * 80;
                    yscroll += yscrollspeed;
                    if (yscroll >= yscrollaim)
                    {
                        b1 = true;
                    }
                }
                else
                {
                    yscrollspeed -= Time.deltaTime * 80;
                    yscroll += yscrollspeed;
                    if (yscroll <= yscrollaim)
                    {
                        b1 = true;
                    }
                }

                if (b1 == true)
                {
                    yscroll = yscrollaim;
                    yscrollspeed = 0;
                }
            }
            else if (touchingscroll == false)
            {
                // Free scroll with friction: the speed is multiplied by 1 - 3 * dt (about 0.95 at
                // 60 fps), the factor is floored at 0 for frames longer than 1/3 s, and the speed
                // stops once it is within ±0.5.
                yscroll += yscrollspeed;
                var dy = 1f - (Time.deltaTime * 3f);
                dy /= 1f;
                if (dy < 0f)
                {
                	dy = 0f;
                }
                yscrollspeed *= dy;
                if (yscrollspeed < 0.5f && yscrollspeed > -0.5f)
                {
                	yscrollspeed = 0f;
                }
            }

            // The history values are clamped too, so their average passed to
            // CalculateGachaCardSprites also stays inside 0..8154.
            if (yscroll > 8154)
            {
                yscroll = 8154;
            }
            if (yscroll < 0)
            {
                yscroll = 0;
            }
            if (yscrolllastframe > 8154)
            {
                yscrolllastframe = 8154;
            }
            if (yscrolllastframe < 0)
            {
                yscrolllastframe = 0;
            }
            if (yscrolllastframe2 > 8154)
            {
                yscrolllastframe2 = 8154;
            }
            if (yscrolllastframe2 < 0)
            {
                yscrolllastframe2 = 0;
            }

            var yscrolldiff = yscroll;
            
            // The background follows the scroll from 504; above 2000 it jumps down by 9290. For
            // example, yscroll 2000 gives 2504, which becomes -6786.
            BackgroundCardCollection.localPositionY = 504 + yscrolldiff;
            if (BackgroundCardCollection.localPositionY > 2000)
            {
                BackgroundCardCollection.localPositionY -= 9290;
            }

            for (int h = 0; h < 18; h++)
            {
				// Each of the 18 card backgrounds keeps its own base y from CardBackgroundYcos and
				// moves with the scroll.
				CardBackgrounds[h].localPositionY = CardBackgroundYcos[h] + yscrolldiff;
            }

            CalculateGachaCardSprites((yscrolllastframe + yscrolllastframe2)/2);

            ControlGachaPictureReward();
        }

        if (Example.newGameStatus == 0)
        {
            Example.comp.showingcompletepackIAP = false;

            // Tint applied to the labels of locked packs.
            Color col = Color.cyan;
            col.r = 0xC9 / 255f;
            col.g = 0xE2 / 255f;
            col.b = 0xEC / 255f;

			// The map animation frame advances only while LockedPopup is hidden, so the pictures
			// freeze while it shows.
			if (LockedPopup.hidden)
			{
				animcount += Time.deltaTime * 14.29f;
			}
            
            if (animcount >= 12f)
            {
                animcount = 0;
            }

            if (animcount < 0f)
            {
                animcount = 0;
            }
            i = (int)animcount;

			// Saves the caller's pack index, because the per-pack blocks below overwrite
			// whichpuzzlepack before each PlayerProgress query; it is put back after the last
			// block.
			var ii = whichpuzzlepack;
			
			//#coinearningchange
			NavigationPane.localPositionX = -(xscroll + 2400f) / 9f;

			if (PARISON == 1)
			{
				NavigationPane.localPositionX = -(xscroll + 2600f) / 9f;
			}
			
			NavigationPane.localPositionX *= 0.71428573f;

			tutorialPicture.textureIndex = i;
			// ic is the navigation bar frame: 0 when locked, 1 while nothing in the pack is
			// completed, 2 by default, and 3 when the completed count equals the number tested for
			// that pack.
			var ic = 1;
			if (PlayerProgress.HasPlayerBeatenFirstPuzzle())
			{
				ic = 3;
			}
			NavigationBartutorial.textureIndex = ic;
			
			whichpuzzlepack = 0;
			ic = 2;
			
			// Locked packs show still picture frame 12 with an animated lock. Unlocked packs
			// animate the picture itself with frame i.
			if (IsMainGameLocked())
			{
				maingamePicture.textureIndex = 12;
				maingameLock.textureIndex = i;
				mainMenuLabel.colour = col;
				maingameNew.hidden = true;
				ic = 0;
			}
			else
			{
				//#coinearningchange animate this
				maingamePicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				// The main game needs more than one completed section to clear its new badge,
				// where the other packs need just one.
				if (n05 > 1)
				{
					maingameNew.hidden = true;
					if (n05 == 400)
					{
						ic = 3;
					}
				}
				else
				{
					maingameNew.textureIndex = i;
					ic = 1;
				}
				maingameLock.hidden = true;
			}

			NavigationBarbiggest.textureIndex = ic;


			// whichpuzzlepack must be set before GetNumberOfSectionsCompleted, which counts only
			// the pack named by that field.
			whichpuzzlepack = 1;
			ic = 2;
			if (IsSummerLocked())
			{
				summerPicture.textureIndex = 12;
				summerLock.textureIndex = i;
				summerLabel.colour = col;
				summerNew.hidden = true;
				ic = 0;
			}
			else
            {
				summerPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					summerNew.hidden = true;
					if (n05 == 64)
					{
						ic = 3;
					}
				}
				else
				{
					summerNew.textureIndex = i;
					ic = 1;
				}
				summerLock.hidden = true;
			}

			NavigationBarsummer.textureIndex = ic;
			whichpuzzlepack = 2;
			ic = 2;
			
			if (IsWinterLocked())
			{
				winterPicture.textureIndex = 12;
				winterLock.textureIndex = i;
				winterLabel.colour = col;
				winterNew.hidden = true;
				ic = 0;
			}
			else
            {
				winterPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					winterNew.hidden = true;
					if (n05 == 64)
					{
						ic = 3;
					}
				}
				else
				{
					winterNew.textureIndex = i;
					ic = 1;
				}
				winterLock.hidden = true;
			}

			NavigationBarwinter.textureIndex = ic;
			whichpuzzlepack = 3;
			ic = 2;

			if (IsAfterDarkLocked())
			{
				afterdarkPicture.textureIndex = 12;
				afterdarkLock.textureIndex = i;
				afterdarkLabel.colour = col;
				afterdarkNew.hidden = true;

				// Lock progress bar: x = 1 - 54 * (1 - fraction) and width scale = 3 * fraction.
				// At half progress x = -26 and scale 1.5; at full progress x = 1 and scale 3.
				var aaa = PlayerProgress.GetNumberOfMainSectionsCompleted()/400f;
				afterdarklockprogress.localPositionX = 1f - 54f * (1f - aaa);
				afterdarklockprogress.scale = new Vector2(3f * aaa, 3f);
				ic = 0;
			}
			else
            {
				afterdarkPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					afterdarkNew.hidden = true;
					if (n05 == 400)
					{
						ic = 3;
					}
				}
				else
				{
					afterdarkNew.textureIndex = i;
					ic = 1;
				}
				afterdarkLock.hiddenRecursive = true;
			}

			NavigationBarafterdark.textureIndex = ic;
			whichpuzzlepack = 4;
			ic = 2;

			if (IsPetStoreLocked())
			{
				petstorePicture.textureIndex = 12;
				petstoreLock.textureIndex = i;
				petstoreLabel.colour = col;
				petstoreNew.hidden = true;

				// The pet store bar shows progress in pack 1, divided by 64. The index is switched
				// there and back so the later blocks still see 4.
				whichpuzzlepack = 1;
				var aaa = PlayerProgress.GetNumberOfSectionsCompleted()/64f;
				whichpuzzlepack = 4;
				petstorelockprogress.localPositionX = 1f - 54f * (1f - aaa);
				petstorelockprogress.scale = new Vector2(3f * aaa, 3f);
				ic = 0;
			}
			else
            {
				petstorePicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					petstoreNew.hidden = true;
					if (n05 == 100)
					{
						ic = 3;
					}
				}
				else
				{
					petstoreNew.textureIndex = i;
					ic = 1;
				}
				petstoreLock.hiddenRecursive = true;
			}

			NavigationBarpetstore.textureIndex = ic;
			whichpuzzlepack = 5;
			ic = 2;
			
			if (IsRestaurantLocked())
			{
				restaurantPicture.textureIndex = 12;
				restaurantLock.textureIndex = i;
				restaurantLabel.colour = col;
				restaurantNew.hidden = true;
				
				// Each later lock bar reads the pack just before it in this chain: 2, 5, 7, 8, 9,
				// 10, then 11 for Paris, with divisors 64, 100, 100, 100, 100, 100 and 225.
				whichpuzzlepack = 2;
				var aaa = PlayerProgress.GetNumberOfSectionsCompleted()/64f;
				whichpuzzlepack = 5;
				restaurantlockprogress.localPositionX = 1f - 54f * (1f - aaa);
				restaurantlockprogress.scale = new Vector2(3f * aaa, 3f);
				ic = 0;
			}
			else
            {
				restaurantPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					restaurantNew.hidden = true;
					if (n05 == 100)
					{
						ic = 3;
					}
				}
				else
				{
					restaurantNew.textureIndex = i;
					ic = 1;
				}
				restaurantLock.hiddenRecursive = true;
			}

			NavigationBarrestaurant.textureIndex = ic;
			whichpuzzlepack = 7;
			ic = 2;
			
			if (IsHomeSweetHomeLocked())
			{
				homesweethomePicture.textureIndex = 12;
				homesweethomeLock.textureIndex = i;
				homesweethomeLabel.colour = col;
				homesweethomeNew.hidden = true;
				
				whichpuzzlepack = 5;
				var aaa = PlayerProgress.GetNumberOfSectionsCompleted()/100f;
				whichpuzzlepack = 7;
				homesweethomelockprogress.localPositionX = 1f - 54f * (1f - aaa);
				homesweethomelockprogress.scale = new Vector2(3f * aaa, 3f);
				ic = 0;
			}
			else
            {
				homesweethomePicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					homesweethomeNew.hidden = true;
					if (n05 == 100)
					{
						ic = 3;
					}
				}
				else
				{
					homesweethomeNew.textureIndex = i;
					ic = 1;
				}
				homesweethomeLock.hiddenRecursive = true;
			}

			NavigationBarhomesweethome.textureIndex = ic;
			whichpuzzlepack = 8;
			ic = 2;
			
			if (IsWildAnimalsLocked())
			{
				wildanimalsPicture.textureIndex = 12;
				wildanimalsLock.textureIndex = i;
				wildanimalsLabel.colour = col;
				wildanimalsNew.hidden = true;
				
				whichpuzzlepack = 7;
				var aaa = PlayerProgress.GetNumberOfSectionsCompleted()/100f;
				whichpuzzlepack = 8;
				wildanimalslockprogress.localPositionX = 1f - 54f * (1f - aaa);
				wildanimalslockprogress.scale = new Vector2(3f * aaa, 3f);
				ic = 0;
			}
			else
            {
				wildanimalsPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					wildanimalsNew.hidden = true;
					if (n05 == 100)
					{
						ic = 3;
					}
				}
				else
				{
					wildanimalsNew.textureIndex = i;
					ic = 1;
				}
				wildanimalsLock.hiddenRecursive = true;
			}

			NavigationBarwildanimals.textureIndex = ic;
			whichpuzzlepack = 9;
			ic = 2;
			
			if (IsThemeParkLocked())
			{
				themeparkPicture.textureIndex = 12;
				themeparkLock.textureIndex = i;
				themeparkLabel.colour = col;
				themeparkNew.hidden = true;
				
				whichpuzzlepack = 8;
				var aaa = PlayerProgress.GetNumberOfSectionsCompleted()/100f;
				whichpuzzlepack = 9;
				themeparklockprogress.localPositionX = 1f - 54f * (1f - aaa);
				themeparklockprogress.scale = new Vector2(3f * aaa, 3f);
				ic = 0;
			}
			else
            {
				themeparkPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					themeparkNew.hidden = true;
					if (n05 == 100)
					{
						ic = 3;
					}
				}
				else
				{
					themeparkNew.textureIndex = i;
					ic = 1;
				}
				themeparkLock.hiddenRecursive = true;
			}

			NavigationBarthemepark.textureIndex = ic;
			whichpuzzlepack = 10;
			ic = 2;
			
			if (IsOnTheBeachLocked())
			{
				onthebeachPicture.textureIndex = 12;
				onthebeachLock.textureIndex = i;
				onthebeachLabel.colour = col;
				onthebeachNew.hidden = true;
				
				whichpuzzlepack = 9;
				var aaa = PlayerProgress.GetNumberOfSectionsCompleted()/100f;
				whichpuzzlepack = 10;
				onthebeachlockprogress.localPositionX = 1f - 54f * (1f - aaa);
				onthebeachlockprogress.scale = new Vector2(3f * aaa, 3f);
				ic = 0;
			}
			else
            {
				onthebeachPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					onthebeachNew.hidden = true;
					if (n05 == 100)
					{
						ic = 3;
					}
				}
				else
				{
					onthebeachNew.textureIndex = i;
					ic = 1;
				}
				onthebeachLock.hiddenRecursive = true;
			}

			NavigationBaronthebeach.textureIndex = ic;
			whichpuzzlepack = 11;
			ic = 2;
			
			if (IsNewYorkLocked())
			{
				newyorkPicture.textureIndex = 12;
				newyorkLock.textureIndex = i;
				newyorkLabel.colour = col;
				newyorkNew.hidden = true;
				
				whichpuzzlepack = 10;
				var aaa = PlayerProgress.GetNumberOfSectionsCompleted()/100f;
				whichpuzzlepack = 11;
				newyorklockprogress.localPositionX = 1f - 54f * (1f - aaa);
				newyorklockprogress.scale = new Vector2(3f * aaa, 3f);
				ic = 0;
			}
			else
            {
				newyorkPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
				if (n05 > 0)
				{
					newyorkNew.hidden = true;
					if (n05 == 225)
					{
						ic = 3;
					}
				}
				else
				{
					newyorkNew.textureIndex = i;
					ic = 1;
				}
				newyorkLock.hiddenRecursive = true;
			}

			NavigationBarnewyork.textureIndex = ic;

			if (PARISON == 1)
			{
				whichpuzzlepack = 12;
				ic = 2;

				if (IsParisLocked())
				{
					parisPicture.textureIndex = 12;
					parisLock.textureIndex = i;
					parisLabel.colour = col;
					parisNew.hidden = true;
					
					whichpuzzlepack = 11;
					var aaa = PlayerProgress.GetNumberOfSectionsCompleted()/225f;
					whichpuzzlepack = 12;
					parislockprogress.localPositionX = 1f - 54f * (1f - aaa);
					parislockprogress.scale = new Vector2(3f * aaa, 3f);
					ic = 0;
				}
				else
				{
					parisPicture.textureIndex = i;
					var n05 = PlayerProgress.GetNumberOfSectionsCompleted();
					if (n05 > 0)
					{
						parisNew.hidden = true;
						if (n05 == 225)
						{
							ic = 3;
						}
					}
					else
					{
						parisNew.textureIndex = i;
						ic = 1;
					}
					parisLock.hiddenRecursive = true;
				}

				NavigationBarparis.textureIndex = ic;
			}

			// GetNumberOfSectionsCompleted has no branch for index 6, so gacha progress is read
			// from GetNumberOfGachaPuzzlesCompleted instead.
			whichpuzzlepack = 6;
			ic = 2;
			
			if (IsGachaLocked())
			{
				gachaPicture.textureIndex = 12;
				gachaLock.textureIndex = i;
				gachaLabel.colour = col;
				gachaNew.hidden = true;

				whichpuzzlepack = 0;
				// The locked gacha bar shows completed sections summed over the enabled packs
				// against a total of 1328, or 1528 with the theme-park and beach packs, plus 225,
				// plus 175 with Paris. With both flags on the total is 1928.
				var aa = PlayerProgress.GetNumberOfMainSectionsCompleted();
				whichpuzzlepack = 1;
				aa += PlayerProgress.GetNumberOfSectionsCompleted();
				whichpuzzlepack = 2;
				aa += PlayerProgress.GetNumberOfSectionsCompleted();
				whichpuzzlepack = 3;
				aa += PlayerProgress.GetNumberOfSectionsCompleted();
				whichpuzzlepack = 4;
				aa += PlayerProgress.GetNumberOfSectionsCompleted();
				whichpuzzlepack = 5;
				aa += PlayerProgress.GetNumberOfSectionsCompleted();
				whichpuzzlepack = 7;
				aa += PlayerProgress.GetNumberOfSectionsCompleted();
				whichpuzzlepack = 8;
				aa += PlayerProgress.GetNumberOfSectionsCompleted();

				var totalsections = (float)1328;
				if (THEMEPARKANDBEACH == 1)
				{
					whichpuzzlepack = 9;
					aa += PlayerProgress.GetNumberOfSectionsCompleted();
					whichpuzzlepack = 10;
					aa += PlayerProgress.GetNumberOfSectionsCompleted();

					totalsections = 1528;
				}	
				
				whichpuzzlepack = 11;
				aa += PlayerProgress.GetNumberOfSectionsCompleted();
				
				totalsections += 225;

				if (PARISON == 1)
				{
					whichpuzzlepack = 12;
					aa += PlayerProgress.GetNumberOfSectionsCompleted();
					
					totalsections += 175;
				}
				
				float a = aa / (float)totalsections;
				whichpuzzlepack = 6;
				gachalockprogress.localPositionX = 1f - 54f * (1f - a);
				gachalockprogress.scale = new Vector2(3f * a, 3f);
				ic = 0;
			}
			else
            {
				gachaPicture.textureIndex = i;
				var n05 = PlayerProgress.GetNumberOfGachaPuzzlesCompleted();
				if (n05 > 0)
				{
					gachaNew.hidden = true;
					if (n05 == 587)
					{
						ic = 3;
					}
				}
				else
				{
					gachaNew.textureIndex = i;
					ic = 1;
				}
				gachaLock.hiddenRecursive = true;
			}

			NavigationBargacha.textureIndex = ic;
			// Restores the pack index saved at the start of the pack pass.
			whichpuzzlepack = ii;
            
			// Same friction scheme as the vertical scroll, applied to the map.
			if (touchingscroll == false)
			{
				xscroll += xscrollspeed;
				var d = 1f - (Time.deltaTime * 3f);
				d /= 1f;
				if (d < 0f)
				{
					d = 0f;
				}
				xscrollspeed *= d;
				if (xscrollspeed < 0.5f && xscrollspeed > -0.5f)
				{
					xscrollspeed = 0f;
				}
			}

			// The map scrolls only leftward from 0. The far limit is -5200, -4800 or -3600,
			// depending on which optional packs are on.
			if (xscroll > 0f)
			{
				xscroll = 0f;
			}
			//#coinearningchange
			if (THEMEPARKANDBEACH == 1)
			{
				if (PARISON == 1)
				{
					if (xscroll < -5200f)
					{
						xscroll = -5200f;
					}
				}
				else
				{
					if (xscroll < -4800f)
					{
						xscroll = -4800f;
					}
				}
			}
			else
            {
				if (xscroll < -3600f)
				{
					xscroll = -3600f;
				}
			}

			// Every pack picture sits at its fixed base x plus the scroll, and all of them share
			// the row y of -60.
			var xscrolldiff = xscroll;
			tutorialPicture.localPositionX = tutorialPictureXco + xscrolldiff;
			maingamePicture.localPositionX = maingamePictureXco + xscrolldiff;
			summerPicture.localPositionX = summerPictureXco + xscrolldiff;
			winterPicture.localPositionX = winterPictureXco + xscrolldiff;
			petstorePicture.localPositionX = petstorePictureXco + xscrolldiff;
			restaurantPicture.localPositionX = restaurantPictureXco + xscrolldiff;
			homesweethomePicture.localPositionX = homesweethomePictureXco + xscrolldiff;
			wildanimalsPicture.localPositionX = wildanimalsPictureXco + xscrolldiff;
			themeparkPicture.localPositionX = themeparkPictureXco + xscrolldiff;
			onthebeachPicture.localPositionX = onthebeachPictureXco + xscrolldiff;
			newyorkPicture.localPositionX = newyorkPictureXco + xscrolldiff;
			parisPicture.localPositionX = parisPictureXco + xscrolldiff;
			afterdarkPicture.localPositionX = afterdarkPictureXco + xscrolldiff;
			gachaPicture.localPositionX = gachaPictureXco + xscrolldiff;

			var f = tutorialPicture;
			var f2 = maingamePicture;
			var f3 = summerPicture;
			var f4 = winterPicture;
			var f5 = petstorePicture;
			var f6 = restaurantPicture;
			var f7 = homesweethomePicture;
			var f8 = wildanimalsPicture;
			var f9 = themeparkPicture;
			var f10 = onthebeachPicture;
			var f11 = newyorkPicture;
			var f12 = parisPicture;
			// The chained assignment sets the after-dark and gacha pictures to -60 and also stores
			// -60 in scrollLevelUI for the rest.
			var scrollLevelUI = afterdarkPicture.localPositionY = gachaPicture.localPositionY = -60f;
			
			f12.localPositionY = scrollLevelUI;
			f11.localPositionY = scrollLevelUI;
			f10.localPositionY = scrollLevelUI;
			f9.localPositionY = scrollLevelUI;
			f8.localPositionY = scrollLevelUI;
			f7.localPositionY = scrollLevelUI;
			f6.localPositionY = scrollLevelUI;
			f5.localPositionY = scrollLevelUI;
			f4.localPositionY = scrollLevelUI;
			f3.localPositionY = scrollLevelUI;
			f2.localPositionY = scrollLevelUI;
			f.localPositionY = scrollLevelUI;

			// Written only when the index differs from 1.
			if (Grid.comp.background.textureIndex != 1)
			{
				Grid.comp.background.textureIndex = 1;
			}

			Info.comp.topTouchButtonsContainer.lockedRecursive = true;
			Grid.comp.SetgridContainerHiddenRecursive(true);

			comp.whichpuzzlepack = 0;
			
			// At this point the index is 0, so one completed main-game section is enough to
			// trigger the AfterDarkPackAvailable call.
			if (PlayerProgress.GetNumberOfSectionsCompleted() >= 1)
			{
				PlayerProgress.AfterDarkPackAvailable();
			}
			
			logospeed -= Time.deltaTime * 20f;
			logospeed2 += Time.deltaTime * 12f;
			logospeed3 += Time.deltaTime * 8f;

			// Fades the background from its current grey up to white over about 1 s, then holds at
			// 1.
			backcolour += Time.deltaTime;
			if (backcolour > 1)
			{
				backcolour = 1;
			}

			var v = new Color();
			v.b = v.g = v.r = backcolour;
			v.a = 1;
			Grid.comp.background.colour = v;

			var newy = Grid.comp.logo.localPositionY;
			newy += logospeed;
			if (newy < 190)
			{
				newy = 190;
				logospeed *= -0.3f;
			}
			
			newy = 145;

			//#coinearningchange
			if (PlayerProgress.SummerPackAvailable == 1)
			{
				PlayerProgress.AfterDarkPackAvailable();
				if (PlayerProgress.WinterPackAvailable == 1)
				{
					PlayerProgress.AfterDarkPackAvailable();
				}
			}
			
			PlayerProgress.HasPlayerBeatenFirstPuzzle();

			var y = 320f;
			var scale = 1f;
			// A slow side-to-side sway from -22 to -8 is added to the logo rotation.
			var x = Mathf.Sin(Time.time * 2f) * 7f - 15;
			float jump;

			{
				// logoanim wraps every 60 s, so the quack plays once per minute, on the frame
				// where the timer crosses 0.05.
				var prevanim = Grid.comp.logoanim;
				Grid.comp.logoanim += Time.deltaTime;

				if (prevanim < 0.05f)
				{
					if (Grid.comp.logoanim > 0.05f)
					{
						Sfx.instance.Play("quack");
					}
				}
				
				if (Grid.comp.logoanim > 60)
				{
					Grid.comp.logoanim = 0;
				}

				var at = Grid.comp.logoanim;

				// The bounce runs only for the first 62.8 / 60 ≈ 1.047 s. At that time cos(12t)
				// and cos(24t) are 1 and |cos(3t)| is 1, which match their values at t = 0, so
				// resetting at to 0 causes no jump.
				if (at > 62.8f / 60f)
				{
					at = 0;
				}

				jump = Mathf.Cos(at * 12f);
				
				Grid.comp.logo.localRotation = jump * 10f + x;

				jump = Mathf.Cos(at * 24f);
				Grid.comp.logo.localPositionY = y + jump * 10f;

				jump = Mathf.Cos(at * 3f);
				if (jump < 0)
				{
					jump = -jump;
				}
				jump *= 0.075f;
				jump += 1;
				scale *= jump;
				
				Grid.comp.logo.scale = new Vector2(scale, scale);

				Grid.comp.logotext.localPositionY = y - 130;
				Grid.comp.logotextback.localPositionY = y - 130;
			}

			// Drifts the background slowly on two different periods, up to ±20 in x and ±30 in y.
			jump = Mathf.Sin(Time.time * 0.25f) * 20f;
			Grid.comp.background.localPositionX = jump;
			jump = Mathf.Cos(Time.time * 0.2f) * 30f;
			Grid.comp.background.localPositionY = jump;
            
            //#coinearningchange
			Grid.comp.logoValterix.localPositionX = 0f;

			{
				newy = Grid.comp.logoValterix.localPositionY;
				newy += logospeed2;
				if (newy > -330f)
				{
					newy = -330f;
					logospeed2 *= -0.2f;
				}

				//#coinearningchange
				Grid.comp.logoValterix.localPositionY = -380f;

				Grid.comp.logoFacebook.localPositionX = -160f;
				Grid.comp.logoTwitter.localPositionX = 160f;

				newy = Grid.comp.logoFacebook.localPositionY;
				newy += logospeed3;
				if (newy > -290f)
				{
					newy = -290f;
					logospeed3 *= -0.2f;
				}
			}

			{
				// Both buttons start hidden. Unless the build flag checked here is set, exactly
				// one of them shows, chosen by the sign-in state.
				Grid.comp.googleSignIn.hidden = true;
				Grid.comp.googleAchievements.hidden = true;

				if (!(AndroidUtils.isAmazonBuild))
				{
					if (Prime31.PlayGameServices.isSignedIn())
					{
						Grid.comp.googleAchievements.hidden = false;
						Grid.comp.googleSignIn.hidden = true;
					}
					else
					{
						Grid.comp.googleAchievements.hidden = true;
						Grid.comp.googleSignIn.hidden = false;
					}
				}
			}
			
			var b = PlayerProgress.GetPromoOrSocial();
			var n = PlayerProgress.GetNumberOfSectionsCompleted();

			{
				//#coinearningchange
				newy = -390;
				var oldy = -414f;
				
				Grid.comp.logoFacebook.localPositionY = newy-40;
				Grid.comp.logoTwitter.localPositionY = newy-40;
				Grid.comp.likethistrythese.localPositionY = oldy-46-4;

				//#coinearningchange
				Grid.comp.logoValterix.hidden = true;
				// Hides the in-puzzle HUD controls while the map is shown and sets the bottom
				// HUD's target to 0.
				Info.comp.MapOfferBarBanner.hiddenRecursive = true;

				Info.comp.RevealButton.hiddenRecursive = true;
				Info.comp.XButton.hiddenRecursive = true;
				Info.comp.FullButton.hiddenRecursive = true;
				for (int h = 0; h < 6; h++)
				{
					//#coinearningchange
					Info.comp.ColourButtons[h].hiddenRecursive = true;
				}
				
				Info.comp.HUDtick.hiddenRecursive = true;
				Info.comp.bottomhudonoffaim = 0f;
			}

			{
				// A social button is hidden once its action has been recorded. Before the first
				// puzzle is beaten, both buttons and the caption are hidden.
				if (PlayerProgress.Getlikedonfacebook())
				{
				Grid.comp.logoFacebook.hiddenRecursive = true;
				}
				if (PlayerProgress.Getfollowedontwitter())
				{
				Grid.comp.logoTwitter.hiddenRecursive = true;
				}
				//#coinearningchange
				if (PlayerProgress.HasPlayerBeatenFirstPuzzle()==false)
				{
				Grid.comp.logoFacebook.hiddenRecursive = true;
				Grid.comp.logoTwitter.hiddenRecursive = true;
				Grid.comp.likethistrythese.hiddenRecursive = true;
				}
			}
        }
    }
}
