/*
 * Player data and a list type whose dumps go through the internal Helper, which the Score types
 * share.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SocialGaming
{
    public class Player
    {
        public string id;
        public string alias;
        public string name;
        public bool isFriend;

        public override string ToString()
        {
            return Helper.ToString("SocialGaming.Player", id, alias, name, isFriend);
        }
    }

    public class PlayerList : List<Player>
    {
        public override string ToString()
        {
            return Helper.ListToString("SocialGaming.PlayerList", this);
        }
    }

    #region HELPERS
    internal static class Helper
    {
        /// <summary>
        /// Quotes strings and prints other values bare. A null is not a string, so it prints as
        /// nothing. For example, ("X", "7", true) gives [X "7" True].
        /// </summary>
        public static string ToString(string label, params object[] p)
        {
            var s = "[" + label;

            foreach(var i in p)
            {
                s += string.Format(i is string ? " \"{0}\"" : " {0}", i);
            }

            s += "]";

            return s;
        }

        /// <summary>
        /// Pads each item's own ToString with a space on each side, and an empty list yields just
        /// [label].
        /// </summary>
        public static string ListToString<T>(string label, List<T> list)
        {
            var s = "[" + label;

            foreach(var i in list)
            {
                s += string.Format(" {0} ", i);
            }

            s += "]";

            return s;
        }
    }
    #endregion
}
