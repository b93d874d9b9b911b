/*
 * Parses a text font description line by line into info, common and page settings, plus a
 * per-character table used to place glyphs from a texture. The first space-separated word of each
 * line picks a reader. That reader parses the line's name=value pairs and ignores names it does
 * not know. Characters are stored in 256 blocks of 256 slots keyed by character code. Their
 * texture coordinates come from the common scale, so a common line must precede the char lines.
 */
using UnityEngine;
using System.IO;
using System;

[System.Serializable]
public class FontSheet
{
    /// <summary>
    /// Parses the whole string at once; lines with an unknown leading word or no words are skipped,
    /// and a malformed number makes Parse throw, abandoning construction.
    /// </summary>
    public FontSheet(string fntString)
    {
        StringReader reader = new StringReader(fntString);
        // Reads until the reader has no characters left, so a final line without a newline is
        // still parsed.
        while (reader.Peek() != -1)
        {
            string line = reader.ReadLine();
            // Runs of spaces outside quotes count as one separator, so "char   id=65" yields two parts.
            string[] bits = SplitLine(line);
            if (bits.Length > 0)
            {
                if (bits[0] == "info")
                {
                    ReadInfo(bits);
                }
                else if (bits[0] == "common")
                {
                    ReadCommon(bits);
                }
                else if (bits[0] == "page")
                {
                    ReadPage(bits);
                }
                else if (bits[0] == "char")
                {
                    ReadChar(bits);
                }
            }
        }
    }

    private static string[] SplitLine(string line)
    {
        System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
        System.Text.StringBuilder current = new System.Text.StringBuilder();
        bool quoted = false;
        foreach (char ch in line)
        {
            if (ch == '\"')
            {
                quoted = !quoted;
            }
            if (ch == ' ' && !quoted)
            {
                if (current.Length > 0)
                {
                    parts.Add(current.ToString());
                    current.Length = 0;
                }
            }
            else
            {
                current.Append(ch);
            }
        }
        if (current.Length > 0)
        {
            parts.Add(current.ToString());
        }
        return parts.ToArray();
    }

    [Serializable]
    public class Info
    {
        public override string ToString()
        {
            return string.Format("[FontSheet.Info] face={0}, size={1}, bold={2}, italic={3}, charset={4}, unicode={5}, stretchH={6}, smooth={7}, aa={8}, padding={9}, spacing={10}, outline={11}",
                face,
                size,
                bold,
                italic,
                charset,
                unicode,
                stretchH,
                smooth,
                aa,
                padding,
                spacing,
                outline
            );
        }

        public string face;
        public int size;
        public bool bold;
        public bool italic;
        public string charset;
        public bool unicode;
        public int stretchH;
        public bool smooth;
        public int aa;
        public string padding;
        public string spacing;
        public int outline;
    };
    /// <summary>
    /// Later info lines overwrite only the fields they name; fields never named keep their
    /// defaults.
    /// </summary>
    protected Info m_Info = new Info();
    public Info info { get { return m_Info; } }

    [Serializable]
    public class Common
    {
        public override string ToString()
        {
            return string.Format("[FontSheet.Common] lineHeight={0}, baseValue={1}, scaleW={2}, scaleH={3}, pages={4}, packed={5}, alphaChnl={6}, redChnl={7}, greenChnl={8}, blueChnl={9}",
                                 lineHeight,
                                 baseValue,
                                 scaleW,
                                 scaleH,
                                 pages,
                                 packed,
                                 alphaChnl,
                                 redChnl,
                                 greenChnl,
                                 blueChnl
                                 );
        }



        public int lineHeight;
        public int baseValue;
        public int scaleW;
        public int scaleH;
        public int pages;
        public int packed;
        public int alphaChnl;
        public int redChnl;
        public int greenChnl;
        public int blueChnl;
    };
    /// <summary>
    /// Holds the scale values that ReadChar divides by to produce texture coordinates.
    /// </summary>
    protected Common m_Common = new Common();
    public Common common { get { return m_Common; } }

    [Serializable]
    public class Page
    {
        public override string ToString()
        {
            return string.Format("[FontSheet.Page] id={0}, file={1}",
                         id,
                         file
                         );
        }
        public int id;
        public string file;
    };
    /// <summary>
    /// Only one page is held, so a later page line overwrites the id and file read earlier.
    /// </summary>
    protected Page m_Page = new Page();
    public Page page { get { return m_Page; } }

    /// <summary>
    /// Texture width in pixels, taken from the common line's scaleW; it stays zero until that line
    /// is read.
    /// </summary>
    public int width
    {
        get
        {
            return m_Common.scaleW;
        }
    }

    public int height
    {
        get
        {
            return m_Common.scaleH;
        }
    }

    [Serializable]
    public class Char
    {

        public override string ToString()
        {
            return string.Format("[FontSheet.Char] id={0}, x={1}, y={2}, width={3}, height={4}, xoffset={5}, yoffset={6}, xadvance={7}, page={8}, chnl={9}, uvMin={10}, uvMax={11}",
                                 id,
                                 x,
                                 y,
                                 width,
                                 height,
                                 xoffset,
                                 yoffset,
                                 xadvance,
                                 page,
                                 chnl,
                                 uvMin.ToString("F2"),
                                 uvMax.ToString("F2")
                                 );
        }

        public ushort id;
        /// <summary>
        /// Pixel rectangle and placement values from a char line, limited to the short range.
        /// </summary>
        public short x;
        public short y;
        public short width;
        public short height;
        public short xoffset;
        public short yoffset;
        public short xadvance;
        public byte page;
        public byte chnl;

        /// <summary>
        /// Normalised texture coordinates of the glyph rectangle, with v measured from the bottom
        /// of the texture.
        /// </summary>
        public Vector2 uvMin = Vector2.zero;
        public Vector2 uvMax = Vector2.zero;
    };

    [Serializable]
    public class CharArray
    {
        /// <summary>
        /// Slots for 256 consecutive character codes; empty slots stay null.
        /// </summary>
        public Char[] chars = new Char[256];
    }

    /// <summary>
    /// Indexed by code divided by 256; a block is created only when a character in it is read, so
    /// most blocks stay null.
    /// </summary>
    protected CharArray[] m_Chars = new CharArray[256];
    protected Char m_DefaultChar;


    /// <summary>
    /// Splits the code into block and slot: 'A' (65) is block 0, slot 65, and U+0416 (1046) is
    /// block 4, slot 22.
    /// </summary>
    public Char GetChar(char c)
    {
        Char ret = null;

        uint uc = c;

        uint block = uc / 256;
        uint element = uc % 256;

        // Any code without a stored glyph falls back to the glyph for code 32, or to the first
        // glyph read when code 32 was never read.
        if (m_Chars[block] == null || m_Chars[block].chars[element] == null)
        {
            if (m_Chars[0] != null && m_Chars[0].chars[32] != null)
            {
                return m_Chars[0].chars[32];
            }
            return m_DefaultChar;
        }

        ret = m_Chars[block].chars[element];

        if (ret == null)
        {
               ret = m_DefaultChar;
        }

        return ret;
    }

    /// <summary>
    /// Each name=value pair fills one Info field; quoted text loses its surrounding quotes and
    /// integer flags become booleans, so bold=1 sets bold to true.
    /// </summary>
    private void ReadInfo(string[] bits)
    {
        foreach (string bit in bits)
        {
            // A pair splits into exactly two parts only when it holds one '=', so the leading
            // keyword such as "info", empty values and extra '=' signs are all skipped.
            string[] nv = bit.Split(new char[]{'='}, System.StringSplitOptions.RemoveEmptyEntries);
            if (nv.Length == 2)
            {
                string name = nv[0];
                string value = nv[1];
                switch (name)
                {
                    case "face":
                        // Trim removes quotes at both ends only, so "Arial" becomes Arial.
                        m_Info.face = value.Trim(new char[]{'\"'});
                        break;
                    case "size":
                        m_Info.size = int.Parse(value);
                        break;
                    case "bold":
                        // Any nonzero integer counts as true, while non-integer text such as
                        // "true" makes Parse throw.
                        m_Info.bold = (int.Parse(value) != 0);
                        break;
                    case "italic":
                        m_Info.italic = (int.Parse(value) != 0);
                        break;
                    case "charset":
                        m_Info.charset = value.Trim(new char[]{'\"'});
                        break;
                    case "unicode":
                        m_Info.unicode = (int.Parse(value) != 0);
                        break;
                    case "stretchH":
                        m_Info.stretchH = int.Parse(value);
                        break;
                    case "smooth":
                        m_Info.smooth = (int.Parse(value) != 0);
                        break;
                    case "aa":
                        m_Info.aa = int.Parse(value);
                        break;
                    case "padding":
                        // Padding and spacing are kept as raw text and are not parsed.
                        m_Info.padding = value;
                        break;
                    case "spacing":
                        m_Info.spacing = value;
                        break;
                    case "outline":
                        m_Info.outline = int.Parse(value);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Fills Common the same way; the format's "base" key is stored in baseValue.
    /// </summary>
    private void ReadCommon(string[] bits)
    {
        foreach (string bit in bits)
        {
            string[] nv = bit.Split(new char[]{'='}, System.StringSplitOptions.RemoveEmptyEntries);
            if (nv.Length == 2)
            {
                string name = nv[0];
                string value = nv[1];
                switch (name)
                {
                    case "lineHeight":
                        m_Common.lineHeight = int.Parse(value);
                        break;
                    case "base":
                        m_Common.baseValue = int.Parse(value);
                        break;
                    case "scaleW":
                        m_Common.scaleW = int.Parse(value);
                        break;
                    case "scaleH":
                        m_Common.scaleH = int.Parse(value);
                        break;
                    case "pages":
                        m_Common.pages = int.Parse(value);
                        break;
                    case "packed":
                        m_Common.packed = int.Parse(value);
                        break;
                    case "alphaChnl":
                        m_Common.alphaChnl = int.Parse(value);
                        break;
                    case "redChnl":
                        m_Common.redChnl = int.Parse(value);
                        break;
                    case "greenChnl":
                        m_Common.greenChnl = int.Parse(value);
                        break;
                    case "blueChnl":
                        m_Common.blueChnl = int.Parse(value);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reads the page id and its quoted image file name.
    /// </summary>
    private void ReadPage(string[] bits)
    {
        foreach (string bit in bits)
        {
            string[] nv = bit.Split(new char[]{'='}, System.StringSplitOptions.RemoveEmptyEntries);
            if (nv.Length == 2)
            {
                string name = nv[0];
                string value = nv[1];
                switch (name)
                {
                    case "id":
                        m_Page.id = int.Parse(value);
                        break;
                    case "file":
                        m_Page.file = value.Trim(new char[]{'\"'});
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Builds one glyph from its pairs and derives its texture coordinates from the common scale.
    /// It is then stored in the slot for its id, replacing any earlier glyph with the same id.
    /// </summary>
    private void ReadChar(string[] bits)
    {
        Char newChar = new Char();
        foreach (string bit in bits)
        {
            string[] nv = bit.Split(new char[]{'='}, System.StringSplitOptions.RemoveEmptyEntries);
            if (nv.Length == 2)
            {
                string name = nv[0];
                string value = nv[1];
                switch (name)
                {
                    case "id":
                        // Values outside a field's range, such as x=40000 for a short, a negative
                        // id or a page above 255, make Parse throw an OverflowException.
                        newChar.id = ushort.Parse(value);
                        break;
                    case "x":
                        newChar.x = short.Parse(value);
                        break;
                    case "y":
                        newChar.y = short.Parse(value);
                        break;
                    case "width":
                        newChar.width = short.Parse(value);
                        break;
                    case "height":
                        newChar.height = short.Parse(value);
                        break;
                    case "xoffset":
                        newChar.xoffset = short.Parse(value);
                        break;
                    case "yoffset":
                        newChar.yoffset = short.Parse(value);
                        break;
                    case "xadvance":
                        newChar.xadvance = short.Parse(value);
                        break;
                    case "page":
                        newChar.page = byte.Parse(value);
                        break;
                    case "chnl":
                        newChar.chnl = byte.Parse(value);
                        break;
                    default:
                        break;
                }
            }
        }

        // If no common line came first, scaleW and scaleH are zero and these float divisions yield
        // infinity or NaN rather than an exception.
        Vector2 texSize = new Vector2(m_Common.scaleW, m_Common.scaleH);
        // x=10 and width=20 on a 256-wide texture give uvMin.x of about 0.039 and uvMax.x of about
        // 0.117.
        newChar.uvMin.x = newChar.x / texSize.x;
        // Flips y because the description counts rows from the top: y=0 and height=32 in a
        // 128-high texture give uvMin.y 0.75 and uvMax.y 1.
        newChar.uvMin.y = 1.0f - ((newChar.y + newChar.height) / texSize.y);

        newChar.uvMax.x = (newChar.x + newChar.width) / texSize.x;
        newChar.uvMax.y = 1.0f - (newChar.y) / texSize.y;

        ushort uc = newChar.id;

        // An id of 300 goes to block 1, slot 44.
        uint block = (uint)(uc / 256);
        uint element = (uint)(uc % 256);

        {
            if (m_Chars[block] == null)
            {
                m_Chars[block] = new CharArray();
            }

            m_Chars[block].chars[element] = newChar;

            if (m_DefaultChar == null)
            {
                m_DefaultChar = newChar;
            }
        }
    }

}
