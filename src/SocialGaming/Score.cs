/*
 * Leaderboard score record and list, dumped through the shared SocialGaming Helper.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SocialGaming
{
    public class Score
    {
        public long intValue;
        public string formattedValue;
        public string playerId;
        public int rank;

        public override string ToString()
        {
            // Only formattedValue and playerId appear quoted, while intValue and rank print as
            // bare numbers.
            return Helper.ToString("SocialGaming.Score", intValue, formattedValue, playerId, rank);
        }
    }

    public class ScoreList : List<Score>
    {
        public override string ToString()
        {
            return Helper.ListToString("SocialGaming.ScoreList", this);
        }
    }
}
