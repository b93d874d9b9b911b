// The formats the game's data arrives in: the downloaded text wad, the config and text tables,
// TexturePacker atlases and BMFont sheets, read by the game's own parsers.
using System.Collections.Generic;
using Supersonic;
using Toolbox;
using Xunit;

[Collection("Game")]
public class DataFormatTests
{
	[Fact]
	public void WadParsesBackWithAnEmptyTextAndRejectsAWrongChecksum()
	{
		var texts = new Dictionary<string, string> { { "config", "InitialCoins\t100" }, { "empty", "" }, { "WBPC_Quests", "#q\t1" } };
		var made = TextWad.CreateWad(texts);
		var parsed = TextWad.ParseWad(made.wad);
		// The expected round trip gives back every input text under its own key, plus a version
		// entry equal to the one CreateWad reported.
		Assert.Equal(made.version, parsed["version"]);
		Assert.Equal("InitialCoins\t100", parsed["config"]);
		Assert.Equal("", parsed["empty"]);
		Assert.Equal("#q\t1", parsed["WBPC_Quests"]);

		// Editing one value in place leaves the wad's checksum describing the old text, and the
		// test expects ParseWad to answer that mismatch with null rather than with a partial
		// result.
		string tampered = made.wad.Replace("InitialCoins\t100", "InitialCoins\t900");
		Assert.Null(TextWad.ParseWad(tampered));
	}

	[Fact]
	public void ConfigTableSkipsCommentsAndDropsEmptyCells()
	{
		// Expected reading of this table: the // line is skipped, the empty cell after
		// CostPerReveal is dropped so that 25 becomes value 0, keys match regardless of case,
		// PromoText's value 1 is world, and lonely, which has no value, is not kept as a key.
		ConfigHandler.Init("// a comment\tline\nCostPerReveal\t\t25\nPromoText\thello\tworld\nlonely\n");
		Assert.Equal(25, ConfigHandler.GetInt("costperreveal"));
		Assert.Equal("world", ConfigHandler.GetString("PromoText", 1));
		Assert.False(ConfigHandler.KeyExists("lonely"));
		Assert.False(ConfigHandler.KeyExists("// a comment"));
	}

	[Fact]
	public void TextTablePicksTheLanguageColumnAndMarksUnknownKeys()
	{
		// The languagefilenames row names the language columns: French picks column 2, and German,
		// which that row does not list, is expected to fall back to the English column.
		string table = "languagefilenames\tEnglish\tFrench\t1\nokMess\tOK\tD'accord\nnotatext\tx\ty\n";
		TextHandler.SetUpTextFile(table, "French");
		Assert.Equal("D'accord", TextHandler.GetString("OKMESS"));
		Assert.Equal("@@@@", TextHandler.GetString("notatext"));
		TextHandler.SetUpTextFile(table, "German");
		Assert.Equal("OK", TextHandler.GetString("okMess"));
	}

	[Fact]
	public void AtlasFramesBecomeFlippedUVs()
	{
		// On this 256 by 256 sheet the frame at x 32 with w 32 gives u from 32/256 = 0.125 to
		// 64/256 = 0.25, and y 0 with h 64 is flipped to give v from 1 - 64/256 = 0.75 up to 1 -
		// 0/256 = 1.
		var atlas = new TextureAtlas("{\"frames\":{\"A1.png\":{\"frame\":{\"x\":32,\"y\":0,\"w\":32,\"h\":64}}},\"meta\":{\"size\":{\"w\":256,\"h\":256}}}");
		var sub = atlas.GetSubTexture("A1.png");
		Assert.Equal(0.125f, sub.uvMin.x, 4);
		Assert.Equal(0.25f, sub.uvMax.x, 4);
		Assert.Equal(0.75f, sub.uvMin.y, 4);
		Assert.Equal(1f, sub.uvMax.y, 4);
		Assert.Null(atlas.GetSubTexture("missing.png"));
	}

	[Fact]
	public void FontSheetReadsCommonAndCharacters()
	{
		// The char line is padded with extra spaces, which the parser is expected to skip; id 65
		// is 'A', and scaleW feeds font.width.
		var font = new FontSheet("info face=\"x\" size=32\ncommon lineHeight=64 base=50 scaleW=256 scaleH=128 pages=1\nchar id=65   x=10 y=20 width=30 height=40 xoffset=1 yoffset=2 xadvance=33 page=0 chnl=15\n");
		Assert.Equal(64, font.common.lineHeight);
		Assert.Equal(256, font.width);
		var a = font.GetChar('A');
		Assert.Equal(33, a.xadvance);
		Assert.Equal(30, a.width);
	}
}
