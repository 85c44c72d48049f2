/*
 * Calls Utils directly in the test process, with storage pointed at a fresh directory, checking
 * its score, flag, colour, file and total-score helpers.
 */
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>
/// Utils' helpers, in this process over the engine stand-in's PlayerPrefs.
/// </summary>
public class UtilsTests
{
	[Fact]
	public void HelpersKeepTheBestScoreFlagsColoursAndFiles()
	{
		string dataDir = Directory.CreateTempSubdirectory().FullName;
		Host.SetDataPath(dataDir);
		Utils.updateScore(10);
		// A lower score leaves the best at 10.
		Utils.updateScore(5);
		Assert.Equal(10, Utils.getScore());

		Assert.True(Utils.isFirstLaunch());
		Assert.True(Utils.isLevel1FirstTime());
		Assert.False(Utils.isHelpShown());
		Utils.setHelpSeen();
		Assert.True(Utils.isHelpShown());

		Color orange = Utils.HexToColor("FF8000");
		Assert.Equal(new[] { 1f, 128 / 255f, 0f, 1f }, new[] { orange.r, orange.g, orange.b, orange.a });

		string path = Path.Combine(dataDir, "file.txt");
		Utils.writeToFile("a longer first text", path);
		// The shorter second text replaces the whole file rather than overwriting its start.
		Utils.writeToFile("second", path);
		Assert.Equal("second", Utils.readFromFile(path));

		Utils.mLevelData = null;
		Assert.Equal(0, Utils.getTotalScore());
		// Total 7 is 5 from level 1 plus 2 from level 3, which has no isLocked; the locked level's
		// 7 is left out.
		Utils.mLevelData = JSONNode.Parse("{\"data\":{\"levels\":[{\"id\":1,\"isLocked\":false,\"score\":5},{\"id\":2,\"isLocked\":true,\"score\":7},{\"id\":3,\"score\":2}]}}");
		Assert.Equal(7, Utils.getTotalScore());
	}
}
