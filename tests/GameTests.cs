/*
 * Drives the example end to end: play runs it as a separate dotnet process on a given data
 * directory, feeds the commands to its standard input and returns all it printed. shows cuts that
 * output at each "scene ", so every piece is one show plus whatever printed after it, and lines
 * counts whole lines in a piece. Runs on the same directory share saved progress and sound
 * settings, which lets a test carry state from one run to the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Each test plays the example from the title screen, with its commands on standard input and an
/// empty DATA_DIR of its own, and reads what it prints and saves.
/// </summary>
public class GameTests
{
	static string newDataDir()
	{
		return Directory.CreateTempSubdirectory().FullName;
	}

	/// <summary>
	/// Runs the example with the commands, one a line; a ';' inside a command also starts a line.
	/// </summary>
	static string play(string dataDir, params string[] commands)
	{
		// The data directory is the only argument, and example.dll is looked for beside the test
		// assembly.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "example.dll"), dataDir });
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		using(Process process = Process.Start(start))
		{
			// For example "click Play;click bg 1" and "show" become three lines, and the final
			// newline ends the last command.
			process.StandardInput.Write(string.Join("\n", commands).Replace(';', '\n') + "\n");
			// Closing input ends the command list, and reading all output before WaitForExit keeps
			// the child from blocking on a full output pipe.
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}
	}

	/// <summary>
	/// What each "show" printed, in order.
	/// </summary>
	static string[] shows(string output)
	{
		// Skip(1) drops what came before the first show, so each piece starts at a scene name such
		// as "LevelScene".
		return output.Split("scene ").Skip(1).ToArray();
	}

	static int lines(string show, string line)
	{
		// Only whole trimmed lines equal to the text count, so "bg" matches an indented "bg" but
		// not a longer line starting with it.
		return show.Split('\n').Count(l => l.Trim() == line);
	}

	/// <summary>
	/// The 0.3-second wait takes the level past its opening state; LevelStartBuildsTheStoredLevel
	/// shows the pieces get their dynamic bodies only after it.
	/// </summary>
	const string OPEN_LEVEL_ONE = "click Play;click bg 1;wait 0.3";

	/// <summary>
	/// The saved progress with every level unlocked.
	/// </summary>
	static string allUnlocked()
	{
		string dataDir = newDataDir();
		// One trip to the level list leaves level_data.txt in the directory for the next line to
		// rewrite.
		play(dataDir, "click Play");
		string path = Path.Combine(dataDir, "level_data.txt");
		// A plain text replace, so it relies on the file holding "isLocked":true with no spaces
		// around the colon.
		File.WriteAllText(path, File.ReadAllText(path).Replace("\"isLocked\":true", "\"isLocked\":false"));
		return dataDir;
	}

	[Fact]
	public void TitlePlayOpensTheLevelListAndEscapeQuits()
	{
		// Escape on the title ends the run before its show, so no scene is printed.
		Assert.StartsWith("LevelScene", shows(play(newDataDir(), "click Play", "show")).Single());
		Assert.Empty(shows(play(newDataDir(), "key Escape", "show")));
	}

	[Fact]
	public void LevelListShowsSavedProgressAndOpensOnlyUnlockedLevels()
	{
		string dataDir = newDataDir();
		// Level 2 is locked on a fresh list, so clicking it leaves the list in place: 25 levels,
		// 24 locks, no stars.
		string list = shows(play(dataDir, "click Play", "click bg 2", "show")).Single();
		Assert.StartsWith("LevelScene", list);
		Assert.Equal(25, lines(list, "bg"));
		Assert.Contains("level_num \"25\"", list);
		Assert.Equal(24, lines(list, "lock"));
		Assert.Equal(0, lines(list, "star_1"));

		// A win in a separate run on the same directory; the next run's first show is the list,
		// before level 1 is entered.
		play(dataDir, OPEN_LEVEL_ONE, "fall enemy", "wait 5");
		list = shows(play(dataDir, "click Play", "show", "click bg 1", "show")).First();
		Assert.Equal(23, lines(list, "lock"));
		Assert.Equal(1, lines(list, "star_3"));
		Assert.StartsWith("GameScene", shows(play(dataDir, "click Play", "click bg 2", "show")).Single());
	}

	[Fact]
	public void LevelStartBuildsTheStoredLevel()
	{
		// Shows right after entering, after 0.3 seconds, and 3 seconds later, by when hint_0 has
		// gone.
		string[] game = shows(play(newDataDir(), "click Play", "click bg 1", "show", "wait 0.3", "show", "wait 3", "show"));
		Assert.StartsWith("GameScene, volume 1, music music_", game[0]);
		Assert.Contains("hint_0", game[0]);
		Assert.Contains("plat sprite platform_0 at -0.75,-0.4 scale 1.5,1\n", game[0]);
		Assert.Contains("hero round sprite hero0_square at -0.75,-0.2 scale 1,1\n", game[0]);
		Assert.Contains("enemy square sprite enemy0_square at 0.75,-0.2 scale 1,1\n", game[0]);
		Assert.Contains("hinge\n", game[0]);
		Assert.Contains("hero round sprite hero0_round at -0.75,-0.2 scale 1,1 circle dynamic", game[1]);
		Assert.Contains("enemy square sprite enemy0_square at 0.75,-0.2 scale 1,1 box dynamic", game[1]);
		Assert.Contains("hinge box dynamic", game[1]);
		Assert.Contains("hint_0", game[1]);
		Assert.DoesNotContain("hint_0", game[2]);

		string level2 = shows(play(allUnlocked(), "click Play", "click bg 2", "wait 0.5", "show")).Single();
		Assert.Contains("enemy round sprite enemy0_round at 0.6,-0.4 scale 1,1 circle dynamic", level2);
		Assert.Matches("plat sprite platform_1 at .* rot -", level2);
	}

	[Fact]
	public void TappingACharacterFlipsItsShapeAndOnlySquareToRoundPlaysItsSound()
	{
		string output = play(newDataDir(), OPEN_LEVEL_ONE, "tap hero", "show", "tap hero", "show");
		// Nothing is skipped here, so parts[1] is the first show and parts[2] the second.
		string[] parts = output.Split("scene ");
		Assert.DoesNotContain("sound hero0_flip", parts[0]);
		Assert.Matches("hero square sprite hero0_land_. at .* box dynamic", parts[1]);
		// The second tap comes after the first show.
		Assert.Contains("sound hero0_flip at volume 1", parts[1]);
		Assert.Matches("hero round sprite hero0_roll_. at .* circle dynamic", parts[2]);

		// A second finger flips only what it touches.
		string game = shows(play(newDataDir(), OPEN_LEVEL_ONE, "hold hero", "tap enemy", "show")).Single();
		// The hold flips the hero from round to square, and the tap flips only the enemy, from
		// square to round.
		Assert.Contains("hero square", game);
		Assert.Contains("enemy round", game);
	}

	[Fact]
	public void AClickablePlatformVanishesWhenClicked()
	{
		string game = shows(play(newDataDir(), OPEN_LEVEL_ONE, "click plat 1", "click plat 2", "show")).Single();
		Assert.Contains("plat sprite platform_0", game);
		Assert.DoesNotContain("plat sprite platform_2", game);
	}

	[Fact]
	public void TheLastEnemyDownCountsToZeroThenWinsSavesAndShowsAnAdEveryThirdLoad()
	{
		string dataDir = newDataDir();
		// After the enemy falls the counter shows 3, 2 and 1 a second apart, and two seconds later
		// the win.
		string output = play(dataDir, OPEN_LEVEL_ONE, "fall enemy", "wait 1", "show", "wait 1", "show", "wait 1", "show", "wait 2", "show");
		string[] game = shows(output);
		Assert.Contains("Counter \"3\"", game[0]);
		Assert.Contains("Counter \"2\"", game[1]);
		Assert.Contains("Counter \"1\"", game[2]);
		Assert.Contains("Title \"Wow, Awesome!\"", game[3]);
		Assert.Equal(1, lines(game[3], "star_3"));
		Assert.Contains("interstitial interstitial shown\nsound success at volume 1", output);
		JsonNode levels = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "level_data.txt")))["data"]["levels"];
		Assert.Equal(3, (int)levels[0]["stars"]);
		Assert.Equal(24, (int)levels[0]["score"]);
		Assert.Equal(1, (int)levels[0]["retries"]);
		Assert.False((bool)levels[1]["isLocked"]);

		// One win and three replays in one run: four successes but two ads.
		string replays = play(newDataDir(), OPEN_LEVEL_ONE + ";fall enemy;wait 5" + string.Concat(Enumerable.Repeat(";click Replay;wait 0.3;fall enemy;wait 5", 3)));
		Assert.Equal(4, replays.Split("sound success").Length - 1);
		Assert.Equal(2, replays.Split("interstitial interstitial shown").Length - 1);
	}

	[Theory]
	[InlineData("fall hero;wait 1")]
	[InlineData("fall enemy;wait 1.5;fall hero;wait 1")]
	[InlineData("wait 31")]
	public void AHeroDownOrTheTimeRunningOutLosesTheLevel(string moves)
	{
		// The hero falling at once, the hero falling during the enemy's countdown, and waiting 31
		// seconds each end in the losing title.
		string output = play(newDataDir(), OPEN_LEVEL_ONE + ";" + moves + ";show");
		string game = shows(output).Single();
		Assert.Contains("Title \"Nooo...!\\nTry Again\"", game);
		Assert.Contains("Replay", game);
		Assert.DoesNotContain("Next", game);
		Assert.Contains("sound failure", output);
		Assert.DoesNotContain("sound success", output);
	}

	[Theory]
	[InlineData(10, "Cool")]
	[InlineData(20, "Not Bad!")]
	[InlineData(26, "Just Did It!!!")]
	public void StarsFollowTheShareOfTimeLeft(int secondsBeforeWin, string title)
	{
		// Waiting 10, 20 or 26 seconds before the enemy falls leaves less time at the win each
		// step, each with its own title; wait 6 covers the countdown.
		string game = shows(play(newDataDir(), OPEN_LEVEL_ONE + ";wait " + secondsBeforeWin + ";fall enemy;wait 6;show")).Single();
		Assert.Contains("Title \"" + title + "\"", game);
	}

	[Theory]
	[InlineData("1", "platform_1(Clone)")]
	[InlineData("25", "hint_0")]
	public void NextOpensTheFollowingLevelAndAfterTheLastComesTheFirst(string level, string shownInNext)
	{
		// After level 1, Next loads level 2, known by its platform_1 clone; after level 25 it goes
		// to level 1, whose hint_0 shows on a first visit.
		string game = shows(play(allUnlocked(), "click Play", "click bg " + level, "wait 0.3", "fall enemy", "wait 5", "click Next", "show")).Single();
		Assert.StartsWith("GameScene", game);
		Assert.Contains(shownInNext, game);
	}

	[Fact]
	public void FirstTimeHintsShowOnce()
	{
		// Level 10 shows hint_1 on its first visit, level 1 shows hint_0 on its first and nothing
		// on its second.
		string[] game = shows(play(allUnlocked(), "click Play", "click bg 10", "show", "key Escape", "click bg 1", "show", "key Escape", "click bg 1", "show"));
		Assert.Contains("hint_1", game[0]);
		Assert.Contains("hint_0", game[1]);
		Assert.DoesNotContain("hint_", game[2]);
	}

	[Fact]
	public void SoundToggleMutesAndIsKeptAcrossRuns()
	{
		string dataDir = newDataDir();
		string game = shows(play(dataDir, OPEN_LEVEL_ONE, "click Sound", "show")).Single();
		Assert.Contains("volume 0", game);
		Assert.Contains("Sound sprite Sound_off", game);

		// Same directory, so this run starts muted until Sound is clicked again.
		string[] again = shows(play(dataDir, OPEN_LEVEL_ONE, "show", "click Sound", "show"));
		Assert.Contains("volume 0", again[0]);
		Assert.Contains("Sound sprite Sound_off", again[0]);
		Assert.Contains("volume 1", again[1]);
		Assert.Contains("Sound sprite Sound_on", again[1]);
	}

	[Fact]
	public void EscapeInTheGameReturnsToTheLevelListAndStopsTheMusic()
	{
		string output = play(newDataDir(), OPEN_LEVEL_ONE, "key Escape", "show");
		Assert.StartsWith("LevelScene, volume 1, music none", shows(output).Single());
		Assert.Contains("stop music_", output);
	}

	[Theory]
	[InlineData("snap", "fill")]
	[InlineData("pause", "resume")]
	public void SnappingOrPausingStopsTheClockAndTheSoundUntilResumed(string stop, string resume)
	{
		// After 1.2 seconds the clock stops; the 2-second wait leaves the timer at 59, and a
		// second after resuming it has moved.
		string[] game = shows(play(newDataDir(), OPEN_LEVEL_ONE, "wait 1.2", stop, "wait 2", "show", resume, "show", "wait 1", "show"));
		Assert.Contains("volume 0", game[0]);
		Assert.Contains("volume 1", game[1]);
		Assert.Contains("Timer \"59\"", game[1]);
		Assert.DoesNotContain("Timer \"59\"", game[2]);
	}
}
