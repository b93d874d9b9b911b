// The start: Boot shows the welcome toast and fetches the data wad from the data server, then Main
// opens the front end's pack carousel; later starts use the cached wad, with or without the server.
using System.IO;
using Xunit;

[Collection("Game")]
public class BootTests
{
	[Fact]
	public void BootDownloadsTheWadThenStartsFromTheCacheWithoutTheServer()
	{
		using (var game = new GameDriver(withServer: true))
		{
			Assert.Equal("Welcome", Prime31.EtceteraAndroid.toasts[Prime31.EtceteraAndroid.toasts.Count - 1]);
			string served = File.ReadAllText(Path.Combine(game.settings.serverFolder, "data/android/WBPCData/live/dv.txt")).Trim();
			Assert.Equal(served, Data.instance.GetVersion());
			string cache = Path.Combine(game.settings.persistentDataPath, "WBPCData");
			Assert.True(File.Exists(cache));
			Assert.Equal(0, Example.gameStatus);
			Assert.NotNull(game.Find<NuiTouchArea>("frontendtouch"));
			Assert.NotNull(game.Find<NuiMultiPicture>("tutorialPicture"));

			var written = File.GetLastWriteTimeUtc(cache);
			game.Restart();
			Assert.Equal(served, Data.instance.GetVersion());
			Assert.Equal(written, File.GetLastWriteTimeUtc(cache));

			game.settings.serverEnabled = false;
			game.Restart();
			Assert.Equal(served, Data.instance.GetVersion());
			Assert.Equal(0, Example.gameStatus);
			Assert.NotNull(game.Find<NuiTouchArea>("frontendtouch"));
			Assert.Equal("", game.Exceptions());
		}
	}
}
