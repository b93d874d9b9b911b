/*
 * Packs named texts into one string and unpacks them again. After a header of version stamp and
 * entry count, each entry is written as key, value and checksum, each followed by the separator.
 * ParseWad walks the tokens in that order and recomputes each checksum, returning null on any
 * mismatch or parse error. Both sides must use the same separator and checksum function.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Toolbox
{
    public static class TextWad
    {
        public static CreateWadOutput CreateWad(TextAsset[] textAssets, string separator = null, ChecksumFunc checksumFunc = null)
        {
            var dic = new Dictionary<string, string>(textAssets.Length);
            foreach(var ta in textAssets)
            {
                // Asset names become keys, so two assets with the same name throw
                // ArgumentException.
                dic.Add(ta.name, ta.text);
            }

            return CreateWad(dic, separator, checksumFunc);
        }

        public static CreateWadOutput CreateWad(Dictionary<string, string> dic, string separator = null, ChecksumFunc checksumFunc = null)
        {
            if(separator == null)
            {
                separator = DefaultSeparator;
            }

            if(checksumFunc == null)
            {
                checksumFunc = DefaultChecksumFunc;
            }

            int count = dic.Count;
            var now = DateTime.Now;
            // Builds five two-digit fields from local time: years since 2000, month, day, hour and
            // minute.
            var version = string.Format("{0:00}{1:00}{2:00}{3:00}{4:00}", now.Year - 2000, now.Month, now.Day, now.Hour, now.Minute);

            var sb = new StringBuilder();

            sb.Append(version);
            sb.Append(separator);
            sb.Append(count);
            sb.Append(separator);

            foreach(var kv in dic)
            {
                var key = kv.Key;
                var val = kv.Value;

                // A value holding the separator would split into extra tokens when parsed, so the
                // whole wad is refused with null. Keys are not checked.
                if(val.IndexOf(separator) >= 0)
                {
                    return null;
                }

                var csum = checksumFunc.Invoke(val);

                sb.Append(key);
                sb.Append(separator);
                sb.Append(val);
                sb.Append(separator);
                sb.Append(csum);
                sb.Append(separator);
            }

            return new CreateWadOutput
            {
                version = version,
                wad = sb.ToString()
            };
        }

        public static Dictionary<string, string> ParseWad(string wad, string separator = null, ChecksumFunc checksumFunc = null)
        {
            try
            {
                if(separator == null)
                {
                    separator = DefaultSeparator;
                }

                if(checksumFunc == null)
                {
                    checksumFunc = DefaultChecksumFunc;
                }

                // StringSplitOptions.None keeps empty tokens, so empty values survive and the
                // trailing separator only adds an unused last token.
                var tokens = wad.Split(new string[] { separator }, StringSplitOptions.None);

                var version = tokens[0];
                var count = int.Parse(tokens[1]);

                var dic = new Dictionary<string, string>(count + 1);

                // These two entries go in first, so a wad with a key named version or count throws
                // on Add and the catch returns null.
                dic.Add("version", version);
                dic.Add("count", count.ToString());

                int ti = 2;
                for(int i = 0; i < count; i++)
                {
                    var key = tokens[ti++];
                    var val = tokens[ti++];

                    Debug.Log($"Parsing index = {ti} Text - {val}");

                    var csum = checksumFunc.Invoke(val);

                    // A single bad checksum discards every entry already parsed.
                    if(uint.Parse(tokens[ti++]) != csum)
                    {
                        return null;
                    }
                    else
                    {
                        dic.Add(key, val);
                    }
                }

                return dic;
            }
            catch(Exception e)
            {
                e.Log();
                return null;
            }
        }

        #region PRIVATE METHODS
        private static readonly string DefaultSeparator = "\n####\n";

        private static uint DefaultChecksumFunc(string text)
        {
            uint p0 = 5;
            uint p1 = 7;
            uint p2 = 11;
            uint p3 = 13;

            return Checksum(text, p0, p1, p2, p3);
        }

        private static uint Checksum(string text, uint p0, uint p1, uint p2, uint p3)
        {
            var chars = text.ToCharArray();
            uint len = (uint)chars.Length;

            uint total = len * p0;
            for(uint i = 0; i < len; ++i)
            {
                // For "A" (code 65), total starts at 1*5=5 and a = (65%7+11)*(0%11+7) = 13*7 = 91.
                // That makes total 96, and multiplying by 13 gives 1248. The arithmetic is uint
                // and wraps on overflow, and empty text gives 0.
                uint a = ((chars[i] % p1) + p2) * ((i % p2) + p1);
                total += a;
            }

            total *= p3;

            return total;
        }
        #endregion

        public delegate uint ChecksumFunc(string text);

        public class CreateWadOutput
        {
            public string version;
            public string wad;
        }
    }
}
