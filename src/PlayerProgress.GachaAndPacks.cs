/*
 * Converts each paused 15 by 15 puzzle board between a per-cell array and the compact integer
 * words in gridbitwise, and also keeps gacha progress, section completion and pack purchase flags.
 * PreparePuzzleBitWise packs one board into gridbitwise, and DecodePuzzleBitWise unpacks
 * gridbitwise back into the same board. The two methods must therefore visit cells in the same
 * order and use the same slot width: two bits per cell for most packs, and three bits for packs 11
 * and 12. Both methods test FrontEnd.comp.gachaButtonPressed first, which routes them to the
 * single gacha board whatever the pack. The setters store values in shared static fields and OR a
 * flag into the NeedtoSave bitmask.
 */
using UnityEngine;
using UnityEngine.UI; 
using Newtonsoft.Json.Linq;
public partial class PlayerProgress
{
    /// <summary>
    /// Packs one board into gridbitwise, chosen by whichpack and puzzlenum; each pack board is a
    /// run of 225 cells that starts at puzzlenum*225 in that pack's array. A whichpack with no
    /// branch below, such as 6, changes nothing. An out-of-range puzzlenum returns before
    /// gridbitwise is cleared, so gridbitwise keeps its previous contents.
    /// </summary>
    public static void PreparePuzzleBitWise(int puzzlenum, int whichpack)
    {
        // Gacha mode takes priority over whichpack. The gacha board has no puzzle offset, so
        // puzzlenum is ignored and the method returns as soon as that board is packed.
        if ( FrontEnd.comp.gachaButtonPressed == 1)
        {
            int j, kstart, botnum, topnum;
            // Clear first because the loop below only ORs bits in; without this, bits left from a
            // previous board would remain set.
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            // botnum and topnum are the low and high bits of the current cell's two-bit slot,
            // starting at bits 0 and 1 of the first word.
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            // Cells are visited with s as the outer loop and t as the inner loop, so v runs 0, 15,
            // 30 up to 210, then 1, 16 and so on. DecodePuzzleBitWise walks the same order, so
            // each value returns to the cell it came from.
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = PausedGachaPuzzleLockedOnBoard[v];
                // Value 1 sets the low bit and value 2 sets the high bit. Any other value,
                // including 0, leaves both bits clear and decodes as 0.
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                // kstart counts how many bits of the current word are in use.
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    // Once SAVE_MAINTIME bits are used, packing moves to the next word and starts
                    // again at bits 0 and 1.
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    // Multiplying by 4 moves both masks up two bits to the next cell's slot; for
                    // example 1 and 2 become 4 and 8, then 16 and 32.
                    botnum *= 4;
                    topnum *= 4;
                }
            }
            return;
        }
        
        else
        if ( whichpack == 0)
        {
            // Pack 0 accepts puzzle numbers 0 to 399 only.
            if ( puzzlenum < 0 || puzzlenum > 399)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                // Reads the pack 0 board at offset puzzlenum*225; for example, puzzle 2 starts at
                // index 450.
                gg = PausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        // Pack 1 accepts puzzles 0 to 63 and uses the same two-bit packing, reading its own board
        // array.
        if ( whichpack == 1)
        {
            if ( puzzlenum < 0 || puzzlenum > 63)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = SummerPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
    
        
        
    
        // Pack 2 uses the same 0 to 63 range and two-bit packing as pack 1.
        if ( whichpack == 2)
        {
            if ( puzzlenum < 0 || puzzlenum > 63)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = WinterPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        
        // Pack 3 accepts puzzles 0 to 399, like pack 0.
        if ( whichpack == 3)
        {
            if ( puzzlenum < 0 || puzzlenum > 399)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = AfterDarkPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        
        // Packs 4, 5, 7, 8, 9 and 10 each accept puzzles 0 to 99; they differ only in which board
        // array they read.
        if ( whichpack == 4)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = PetStorePausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        // Same two-bit packing, reading the Restaurant board.
        if ( whichpack == 5)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = RestaurantPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        // Same two-bit packing, reading the HomeSweetHome board.
        if ( whichpack == 7)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = HomeSweetHomePausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 8)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = WildAnimalsPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 9)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;

            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = ThemeParkPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 10)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
    
            int j, kstart, botnum, topnum;
            for ( j = 0; j < 15; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            topnum = 2;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = OnTheBeachPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                if (gg == 1)
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | botnum; // or them back together
                if ( gg == 2 )
                    gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | topnum;
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        // Packs 11 and 12 store three bits per cell, so each cell can hold a value from 0 to 7,
        // and they accept puzzles 0 to 224. Ten cells fit in one word, and 225 cells need 22.5
        // words, so 23 words are used.
        if ( whichpack == 11)
        {
            if ( puzzlenum < 0 || puzzlenum > 224)
                return;
    
            int j, kstart, botnum;
 
            // Clears 23 words here rather than 15, because three-bit packing needs more words than
            // two-bit packing.
            for ( j = 0; j < 23; j++)
                gridbitwise[j] = 0;
    
            // botnum is the weight of the current three-bit slot: 1, 8, 64 and so on, up to 8 to
            // the 9th.
            botnum = 1;
             kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = NewYorkPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                // Multiplying by the slot weight shifts the value into its slot; for example,
                // value 5 in the third slot gives 5*64 = 320. A value above 7 would reach into the
                // next slot's bits.
                gg *= botnum; 
                gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | gg;


     
                // Ten slots of three bits fill 30 bits, so packing moves to the next word before
                // bit 31, the sign bit, is touched. The largest value, 7 times 8 to the 9th, is
                // still below 2 to the 30th.
                kstart += 3;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart >= 30 )
                {
                    botnum = 1;
                     
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 8;
                     
                }
            }
        }
        
        // Same three-bit packing as pack 11, reading the Paris board.
        if ( whichpack == 12)
        {
            if ( puzzlenum < 0 || puzzlenum > 224)
                return;
    
            int  kstart, botnum;
            int j;
            for ( j = 0; j < 23; j++)
                gridbitwise[j] = 0;
    
            botnum = 1;
            kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
                
            {
                int v = s + t * 15;
                int gg;
                gg = ParisPausedPuzzleLockedOnBoard[puzzlenum*225+v];
                gg *= botnum; 
                gridbitwise[bitwisenum] = gridbitwise[bitwisenum] | gg;


     
                kstart += 3;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart >= 30 )
                {
                    botnum = 1;
                     
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 8;
                     
                }
            }
        }

    }
    /// <summary>
    /// Reverses PreparePuzzleBitWise by writing gridbitwise back into one board, chosen by
    /// whichpack and puzzlenum. It uses the same visiting order and slot widths as the packing, so
    /// each value lands in the cell it came from. An out-of-range puzzlenum or a pack with no
    /// branch leaves every board untouched.
    /// </summary>
    public static void DecodePuzzleBitWise(int puzzlenum, int whichpack)
    {

        // Gacha mode, or whichpack -1, restores the single gacha board without any puzzle offset
        // and then returns.
        if ( FrontEnd.comp.gachaButtonPressed == 1 || whichpack == -1)
        {
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                // Resets the cell first, so a slot with neither bit set decodes to 0 rather than
                // keeping an old value.
                PausedGachaPuzzleLockedOnBoard[v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    PausedGachaPuzzleLockedOnBoard[v] = (char) 1;
                }
                // The high bit is tested after the low bit, so a slot with both bits set decodes
                // as 2.
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    PausedGachaPuzzleLockedOnBoard[v] = (char) 2;
                }
    
                // Advances kstart and the masks in step with the packing loop, so both methods
                // read the same slot for each cell.
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
            return;
        }
        if ( whichpack == 0)
        {
            // Pack 0 accepts puzzles 0 to 399, and decoded values are written to puzzlenum*225+v,
            // mirroring the index the packing read.
            if ( puzzlenum < 0 || puzzlenum > 399)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                PausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    PausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    PausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 1)
        {
            // Packs 1 and 2 accept puzzles 0 to 63.
            if ( puzzlenum < 0 || puzzlenum > 63)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                SummerPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    SummerPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    SummerPausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
    
    
    
        if ( whichpack == 2)
        {
            if ( puzzlenum < 0 || puzzlenum > 63)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                WinterPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    WinterPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    WinterPausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
    
        if ( whichpack == 3)
        {
            // Pack 3 accepts puzzles 0 to 399.
            if ( puzzlenum < 0 || puzzlenum > 399)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
            int bitwisenum = 0; 
            for( int s = 0; s < 15; s++ )
            for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                AfterDarkPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    AfterDarkPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    AfterDarkPausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
    
        if ( whichpack == 4)
        {
            // Packs 4, 5, 7, 8, 9 and 10 each accept puzzles 0 to 99 and decode the same way into
            // their own board arrays.
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                PetStorePausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    PetStorePausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    PetStorePausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 5)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                RestaurantPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    RestaurantPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    RestaurantPausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 7)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                HomeSweetHomePausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    HomeSweetHomePausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    HomeSweetHomePausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 8)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                WildAnimalsPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    WildAnimalsPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    WildAnimalsPausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 9)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                ThemeParkPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    ThemeParkPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    ThemeParkPausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 10)
        {
            if ( puzzlenum < 0 || puzzlenum > 99)
                return;
            int botnum = 1;
            int topnum = 2;
            int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                OnTheBeachPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 0;
                if ( (gridbitwise[bitwisenum] & botnum) != 0)
                {
                    OnTheBeachPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) 1;
                }
                if ( (gridbitwise[bitwisenum] & topnum) != 0)
                {
                    OnTheBeachPausedPuzzleLockedOnBoard[puzzlenum*225+ v] = (char) 2;
                }
    
                kstart += 2;
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart == SAVE_MAINTIME )
                {
                    botnum = 1;
                    topnum = 2;
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    botnum *= 4;
                    topnum *= 4;
                }
            }
        }
        if ( whichpack == 11)
        {
            // Packs 11 and 12 accept puzzles 0 to 224 and read three-bit slots.
            if ( puzzlenum < 0 || puzzlenum > 224)
                return;
            // top is the three-bit mask of the current slot (7, then 56, then 448 and so on), and
            // bot is that slot's weight (1, 8, 64 and so on).
            int top = (1 << 3) - 1; 
            int bot = 1; 
             int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                // Masking isolates the slot, and dividing by bot shifts it down. For example, with
                // word 320 and the third slot: 320 & 448 = 320, and 320 / 64 = 5.
                int gg = (gridbitwise[bitwisenum] & top);
                 
                gg /= bot; 
                NewYorkPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) gg; 
                kstart += 3; 
    
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart >= 30 )
                {
                    // After ten slots, or 30 bits, decoding returns to the first slot of the next
                    // word, matching the packing loop's kstart >= 30 test.
                    top = (1 << 3) - 1; 
                    bot = 1; 
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    top = top << 3; 
                    bot = bot << 3; 
                }
            }
            // Only packs 11 and 12 request a save in this method. whichgridtosave takes
            // Grid.comp.validGrids[0], and SAVE_JUSTONEPUZZLE is ORed into NeedtoSave without
            // clearing any other pending flags.
            whichgridtosave = Grid.comp.validGrids[0]; 
            NeedtoSave |= SAVE_JUSTONEPUZZLE; 

        }
        // Same three-bit decoding and save request as pack 11, writing the Paris board.
        if ( whichpack == 12)
        {
            if ( puzzlenum < 0 || puzzlenum > 224)
                return;
            int top = (1 << 3) - 1; 
            int bot = 1; 
             int kstart = 0;
    int bitwisenum = 0; 
    for( int s = 0; s < 15; s++ )
    for( int t = 0; t < 15; t ++ )	
            {
                int v = s + t * 15 ;
                int gg = (gridbitwise[bitwisenum] & top);
                 
                gg /= bot; 
                ParisPausedPuzzleLockedOnBoard[puzzlenum*225+v] = (char) gg; 
                kstart += 3; 
    
                // switch the sections of the bits that we store before exceeded signed bit
                if ( kstart >= 30 )
                {
                    top = (1 << 3) - 1; 
                    bot = 1; 
                    bitwisenum++; 
                    kstart = 0; 
                }
                else
                {
                    top = top << 3; 
                    bot = bot << 3; 
                }
            }
                         
             whichgridtosave = Grid.comp.validGrids[0]; 
            NeedtoSave |= SAVE_JUSTONEPUZZLE; 

        }

    }
    
    
    

    /// <summary>
    /// Returns true when at least one cell in a small block of the current pack's puzzle grid has a
    /// locked flag of 0 and a status other than 2.
    /// </summary>
    public static bool SeeIfOnlyInitialPuzzlesOpen()
    {
        // Reads the pack from FrontEnd.comp.whichpuzzlepack instead of from a parameter.
        if ( FrontEnd.comp.whichpuzzlepack == 0)
        {
            int cntr = 0; 
            // z is the first puzzle's index in a grid MAXACHIEVEMENTS cells wide. Subtracting 1
            // and then one row moves z to the top-left corner of the 3 by 3 block centred on that
            // puzzle. For example, a first puzzle at column 4, row 2 gives a block covering
            // columns 3 to 5 and rows 1 to 3.
            int z = firstpuzzleY * MAXACHIEVEMENTS + firstpuzzleX;
            z--; 
            z -= MAXACHIEVEMENTS; 
            // Each cell in the block is at z + j + i*MAXACHIEVEMENTS, where j steps across columns
            // and i steps down rows.
            for ( int i = 0; i < 3; i++)
            for ( int j = 0; j < 3; j++)
                if ( (MiniPuzzlesLocked[z+j+i * MAXACHIEVEMENTS] == 0) && ( MiniPuzzleStatus[z+j+i * MAXACHIEVEMENTS] != 2))
                    cntr++; 
    
            if ( cntr > 0)
                return true; 
            else
                return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 1)
        {
            
            int cntr = 0; 
    
            // Packs 1 and 2 check the 2 by 2 block at the start of a grid 8 cells wide, which is
            // indices 0, 1, 8 and 9.
            int z = 0;
                for ( int i = 0; i < 2; i++)
        for ( int j = 0; j < 2; j++)
            if ( (SummerPuzzlesLocked[z+j+i * 8] == 0) && ( SummerPuzzleStatus[z+j+i * 8] != 2))
                            cntr++; 
    
                if ( cntr > 0)
                return true; 
            else
                return false; 
    
        }
        if ( FrontEnd.comp.whichpuzzlepack == 2)
        {
            int cntr = 0; 
            int z = 0;
            for ( int i = 0; i < 2; i++)
            for ( int j = 0; j < 2; j++)
                if ( (WinterPuzzlesLocked[z+j+i * 8] == 0) && ( WinterPuzzleStatus[z+j+i * 8] != 2))
                    cntr++; 
    
            if ( cntr > 0)
                return true; 
            else
                return false; 
    
        }
        // Every pack other than 0, 1 and 2 returns false, either through these branches or through
        // the final return.
        if ( FrontEnd.comp.whichpuzzlepack == 3)
        {
            return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 4)
        {
            return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 5)
        {
            return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 7)
        {
            return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 8)
        {
            return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 9)
        {
            return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 10)
        {
            return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 11)
        {
            return false; 
        }
        if ( FrontEnd.comp.whichpuzzlepack == 12)
        {
            return false; 
        }
        
        return false; 
    }
    /// <summary>
    /// Returns 1 once the number of completed main sections reaches
    /// ShowLockedAfterDarkAfterXPuzzlesComplete, otherwise 0; a count equal to the threshold
    /// already qualifies.
    /// </summary>
    public static int AfterDarkPackAvailable()
    {
        int numberofsectionsbeaten;
        numberofsectionsbeaten = GetNumberOfMainSectionsCompleted();
  
        if (numberofsectionsbeaten >= ShowLockedAfterDarkAfterXPuzzlesComplete)
            return 1; 
        else
        return 0; 
    }
 
   /// <summary>
   /// Indexes gachaprices directly, so num must be a valid index into that array.
   /// </summary>
   public static int GetGachaPrice(int num)
   {
            return gachaprices[num]; 

   }

   /// <summary>
   /// Records which gacha pack, puzzle, scroll position, button and card are in progress, then
   /// flags SAVE_GACHA.
   /// </summary>
   public static void SetGachaInProgress(int pack, int puzzle, int yscroll, int gbuttonnum, int cnum)
   {

    // ClearPauseLockedFlags(0) runs only when no gacha puzzle was already in progress; calling
    // this method again while the status is 1 skips it.
    if ( GachaPuzzleStatus != 1)
    {
        ClearPauseLockedFlags(0);

    }
       GachaPuzzleStatus = 1;
        GachaWhichPuzzlePack = pack; 
        GachaWhichPuzzle = puzzle; 
        GachaYscroll = yscroll; 
        GachaWhichButtonTouchNum = gbuttonnum; 
        GachaCardNum = cnum; 
       // ORs in SAVE_GACHA and leaves any other pending save flags set.
       NeedtoSave |= SAVE_GACHA; 
   }
   public static int GetGachaWhichPuzzlePack()
   {
    return GachaWhichPuzzlePack; 
   }
    public static int GetGachaWhichPuzzle()
   {
    return GachaWhichPuzzle; 
   }

   public static float GetGachaYscroll()
   {
    return GachaYscroll; 
   }
   public static int GetGachaButtonTouchNum()
   {
    return GachaWhichButtonTouchNum; 
   }
   public static int GetGachaCardNum()
   {
    return GachaCardNum; 
   }

   /// <summary>
   /// Entries 0 to 17 are the ones CalculateGachaSectionsBeaten fills.
   /// </summary>
   public static int GetGachaSectionsBeaten(int num)
   {
        return GachaSectionsBeaten[num]; 
   }
   /// <summary>
   /// Recomputes the beaten flag for each of 18 sections from GachaPuzzlesBeaten. Each set's cards
   /// sit in one contiguous run that begins right after the previous set's cards, and the run
   /// lengths come from FrontEnd.comp.numberofcardsperset.
   /// </summary>
   public static void CalculateGachaSectionsBeaten()
   {
        int j;
        int n = 0; 
        for ( int i = 0; i < 18; i++)
        {
                int sectionwon = 1; 
                // Any zero entry in the run marks the section unbeaten, while a set with 0 cards
                // has an empty run and counts as beaten. For example, set sizes 3 and 4 give runs
                // 0 to 2 and 3 to 6.
                for ( j = n; j < n + FrontEnd.comp.numberofcardsperset[i]; j++)
                {
                        if ( GachaPuzzlesBeaten[j] == 0) 
                        sectionwon = 0; 
                }
                GachaSectionsBeaten[i] = sectionwon; 
                // Moves n past this set, so the next set's run starts immediately after it.
                n += FrontEnd.comp.numberofcardsperset[i]; 
        } 
   }
   

    /// <summary>
    /// Gives the puzzle at Grid.comp.validGrids[0] status 2, the status SeeIfOnlyInitialPuzzlesOpen
    /// leaves out of its count. It also records that puzzle as the last themed puzzle completed and
    /// flags SAVE_LOCKED.
    /// </summary>
    public static void SetTutorialPuzzleComplete()
    {
        MiniPuzzleStatus[Grid.comp.validGrids[0]] = 2; 
        LastThemedPuzzleCompleted = Grid.comp.validGrids[0]; 
        NeedtoSave |= SAVE_LOCKED; 
    }

    /// <summary>
    /// Each purchase getter returns the stored int flag, which the matching setter below sets to 1.
    /// </summary>
    public static int IsRestaurantBought()
    {
        return RestaurantBought; 
    }
    public static int IsHomeSweetHomeBought()
    {
        return HomeSweetHomeBought; 
    }

    public static int IsWildAnimalsBought()
    {
        return WildAnimalsBought; 
    }
    public static int IsThemeParkBought()
    {
        return ThemeParkBought; 
    }
    public static int IsOnTheBeachBought()
    {
        return OnTheBeachBought; 
    }
    public static int IsNewYorkBought()
    {
        return NewYorkBought; 
    }
    public static int IsParisBought()
    {
        return ParisBought; 
    }


    /// <summary>
    /// Each setter stores 1 and ORs SAVESETTINGS into NeedtoSave; calling a setter again simply
    /// repeats both steps.
    /// </summary>
    public static void SetRestaurantBought()
    {
        RestaurantBought = 1; 
        NeedtoSave |= SAVESETTINGS; 
    }
    public static void SetHomeSweetHomeBought()
    {
        HomeSweetHomeBought = 1; 
        NeedtoSave |= SAVESETTINGS; 
    }

    public static void SetWildAnimalsBought()
    {
        WildAnimalsBought = 1; 
        NeedtoSave |= SAVESETTINGS; 
    }
    public static void SetThemeParkBought()
    {
        ThemeParkBought = 1; 
        NeedtoSave |= SAVESETTINGS; 
    }
    public static void SetOnTheBeachBought()
    {
        OnTheBeachBought = 1; 
        NeedtoSave |= SAVESETTINGS; 
    }
    public static void SetNewYorkBought()
    {
        NewYorkBought = 1; 
        NeedtoSave |= SAVESETTINGS; 
    }



}
