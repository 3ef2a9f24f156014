/*
 * Drives the main scene through its buttons and tiles, using the base class's fresh state, Play to
 * deal a board, and Layout to force the tiles a test needs. Each test then checks the board,
 * texts, saved best score or log after letting simulated time pass with Host.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs a player does in the main scene, through its buttons and tiles.</summary>
public class PlayTests : Game {
	static string Text(string name) { return Host.Find(name).GetComponent<Text>().text; }

	[Fact]
	public void StartFadesInToTheHomeScreen() {
		Load();
		var mask = Host.Find("Mask").GetComponent<CanvasGroup>();
		// The mask starts mostly opaque and must be fully faded and let clicks through within half
		// a second.
		Assert.True(mask.alpha > 0.5f);
		Host.Run(0.5f);
		Assert.Equal(0f, mask.alpha);
		Assert.False(mask.blocksRaycasts);
		Assert.NotNull(Host.Find("PlayBtn"));
		Assert.Null(Host.Find("MainMenu"));
		Assert.Contains("Control Center state Home", Log.ToString());
	}

	[Fact]
	public void HelpOpensAndCloses() {
		Load();
		Host.Run(1);
		Click("HelpBtn", 0.1f);
		Assert.Contains("Link two equal tiles", Host.Show("PopupHolder"));
		Click("CloseButton", 0.5f);
		Assert.Null(Host.Find("CloseButton"));
		Assert.Null(Host.Find("PopupHolder"));
	}

	[Fact]
	public void PlayDealsARingedBoardWithPairsAndStartsTheTimer() {
		var game = Play();
		var cells = Cells();
		// The board is 18 by 10 cells (indices 0 to 17 and 0 to 9) with a blocked ring, leaving 16
		// by 8 = 128 tiles; the test expects every picture to be dealt an even number of times.
		Assert.Equal(180, cells.Length);
		Assert.All(GamePanelLoader.GetRingRect(17, 9), p => Assert.True(At(p.X, p.Y).Wall));
		Assert.Equal(128, cells.Count(c => !c.Wall));
		Assert.All(cells.Where(c => !c.Wall).GroupBy(c => c.Image.sprite), g => Assert.True(g.Count() % 2 == 0));
		Assert.Equal(225f, Host.Find("Progressbar").GetComponent<Slider>().maxValue);
		// The timer starts at 225 and has already run during the seconds Play waits.
		Assert.InRange(game.PlayTime, 220f, 224.9f);
		Assert.Equal("Level 1", Text("LevelTxt"));
		Assert.Equal(" x5", Text("LifeTxt"));
		Assert.Equal("x3", Text("HintNumberTxt"));
		Assert.Equal("0", Text("ScoreText"));
	}

	[Fact]
	public void BelowHdTheBoardIs16By9() {
		Screen.width = 1280; Screen.height = 720;
		Play();
		// 16 by 9 cells with a ring of 15 by 8, so 14 by 7 tiles inside.
		Assert.Equal(144, Cells().Length);
		Assert.All(GamePanelLoader.GetRingRect(15, 8), p => Assert.True(At(p.X, p.Y).Wall));
	}

	[Fact]
	public void LinkingTwoEqualTilesDrawsTheLineRemovesThemAndScoresThePath() {
		var game = Play();
		Layout("BB", "A..A");
		Click("(1, 1)");
		Click("(4, 1)");
		// The straight path over four cells draws four line pieces, and the score of 4 matches
		// that count.
		Assert.Equal(4, Host.Find("LineTransform").transform.childCount);
		Assert.True(At(1, 1).PrepairAnimation);
		Host.Run(0.3f);
		Assert.Equal(0, Host.Find("LineTransform").transform.childCount);
		Assert.True(At(1, 1).Wall && At(4, 1).Wall);
		Assert.Equal(4f, game.Score);
		Assert.Equal("4", Text("ScoreText"));
		// The B pair is still on the board, so the game is not won.
		Assert.False(game.IsSolved);
	}

	[Fact]
	public void UnequalOrUnlinkableTilesAreOnlyUnselected() {
		var game = Play();
		Layout("A#A", "BCB");
		Click("(1, 1)");
		Assert.True(At(1, 1).Selected);
		Click("(1, 1)");
		Assert.False(At(1, 1).Selected);
		Assert.Empty(game.ListSelected);
		Click("(1, 1)");
		Click("(2, 1)");
		Click("(1, 2)");
		Click("(3, 2)");
		Host.Run(0.5f);
		Assert.Empty(game.ListSelected);
		// B and C are unequal, and the two A tiles have a block between them and blocks above, so
		// no tile is removed or left selected.
		Assert.All(new[] { At(1, 1), At(2, 1), At(1, 2), At(3, 2) }, c => Assert.False(c.Wall || c.Selected || c.Open));
		Assert.Equal(0f, game.Score);
	}

	[Theory]
	[InlineData("A|.|A", 3)]
	[InlineData("#A|#.|A.", 4)]
	[InlineData("##A|...|A##", 7)]
	[InlineData("A#A", 5)]
	[InlineData("A#A|###", 0)]
	public void PathRules(string rows, int length) {
		var game = Play();
		Layout(rows.Split('|'));
		var tiles = Cells().Where(c => !c.Wall).ToArray();
		Click(tiles[0].name);
		Click(tiles[1].name);
		Assert.Equal(length, game.Score);
		Host.Run(0.3f);
		// A score of 0 means the tiles stay on the board.
		Assert.Equal(length > 0, tiles[0].Wall && tiles[1].Wall);
	}

	[Fact]
	public void WithNoLinkablePairALifeIsTakenAndTheBoardReshuffled() {
		var game = Play();
		// After CC is removed, A B A B sit in one row walled in by blocks, so no pair can link;
		// the expected result is one life lost and a reshuffled board where a hint finds a pair.
		Layout("####ABAB", "", "", "CC");
		Click("(1, 1)");
		Click("(2, 1)");
		Host.Run(0.5f);
		Assert.Equal(4, Vars.CurrentLife);
		Assert.Equal(" x4", Text("LifeTxt"));
		Click("HintBtn");
		Assert.Equal(2, Cells().Count(c => c.HighLight.enabled));
	}

	[Fact]
	public void HintHighlightsALinkablePairAndRunsOut() {
		Play();
		Click("HintBtn");
		var lit = Cells().Where(c => c.HighLight.enabled).ToArray();
		Assert.Equal(2, lit.Length);
		Assert.Same(lit[0].Image.sprite, lit[1].Image.sprite);
		Assert.Equal("x2", Text("HintNumberTxt"));
		Click("HintBtn");
		Click("HintBtn");
		Assert.Equal("x0", Text("HintNumberTxt"));
		// With no hints left, the button shows its off sprite.
		Assert.Contains("HintBtn: sprite hint_off, button (off)", Host.Show("HintBtn"));
	}

	[Fact]
	public void PauseStopsTheTimerUntilResumeAndReplayDealsAgain() {
		var game = Play();
		Click("PauseBtn", 0.1f);
		var time = game.PlayTime;
		Host.Run(1);
		Assert.Equal(time, game.PlayTime);
		Click("ResumeBtn", 0.5f);
		Assert.Null(Host.Find("ResumeBtn"));
		// The half-second the resume popup takes is counted, so time has gone down.
		Assert.True(game.PlayTime < time);
		Vars.CurrentLevel = 3;
		Click("PauseBtn", 0.1f);
		Click("ReplayBtn", 2);
		Assert.NotSame(game, GamePanelLoader.Instance);
		// The test expects Level 1 after replay even though CurrentLevel was set to 3.
		Assert.Equal("Level 1", Text("LevelTxt"));
		Assert.Null(Host.Find("PopupHolder"));
	}

	[Fact]
	public void TimeOutShowsGameOverWithScoreAndBest() {
		var game = Play();
		game.Score = 12;
		game.PlayTime = 0.5f;
		// Half a second was left, so one second runs the timer out.
		Host.Run(1);
		Assert.Equal("Score: 12", Text("ScoreTxt"));
		Assert.Equal("Best: 12", Text("BestScoreTxt"));
		Assert.Equal(12f, ExtendedPlayerPrefs.GetFloat("best_score", 0));
	}

	[Fact]
	public void ClearingTheBoardWinsWithTheTimeBonusAndNextGoesUp() {
		var game = Play();
		Layout("AA");
		Click("(1, 1)");
		Click("(2, 1)");
		var left = (int)game.PlayTime;
		Host.Run(0.5f);
		Assert.True(game.IsSolved);
		// The bonus is 100 per whole second left, on top of the 2 for the pair; time passes during
		// the run, so with 221 seconds left the score lies between 22002 and 22102.
		Assert.InRange(game.Score, 2 + (left - 1) * 100, 2 + left * 100);
		Assert.Equal("Score: " + game.Score, Text("ScoreTxt"));
		Assert.Equal(game.Score, ExtendedPlayerPrefs.GetFloat("best_score", 0));
		Click("NextBtn", 2);
		Assert.Equal("Level 2", Text("LevelTxt"));
		Assert.Equal(" x6", Text("LifeTxt"));
		Assert.Equal("x6", Text("HintNumberTxt"));
	}

	[Fact]
	public void WinAtTheLastLevelHidesNextAndReplayStartsOver() {
		Play(9);
		Click("WinButton", 0.2f);
		Assert.NotNull(Host.Find("ReplayBtn"));
		Assert.Null(Host.Find("NextBtn"));
		Click("ReplayBtn", 2);
		Assert.Equal("Level 1", Text("LevelTxt"));
	}

	[Fact]
	public void HomeFromAPopupReturnsToTheHomeScreen() {
		Play();
		Click("LoseButton", 0.1f);
		Click("HomeBtn", 2);
		Assert.NotNull(Host.Find("PlayBtn"));
		Assert.Null(Host.Find("MainMenu"));
		Assert.Null(GamePanelLoader.Instance);
	}

	[Theory]
	[InlineData(2, 4, 8, 4, 7)]
	[InlineData(3, 4, 1, 4, 2)]
	[InlineData(4, 16, 3, 14, 3)]
	[InlineData(5, 1, 3, 3, 3)]
	[InlineData(6, 9, 3, 7, 3)]
	[InlineData(7, 1, 3, 3, 3)]
	[InlineData(8, 4, 4, 4, 3)]
	[InlineData(9, 4, 1, 4, 2)]
	public void LevelsMoveTilesIntoTheGap(int level, int x, int y, int toX, int toY) {
		Play(level);
		var pair = new Sprite("pair");
		At(4, 3).Image.sprite = At(5, 3).Image.sprite = pair;
		var tile = At(x, y);
		var tiles = Cells().Count(c => !c.Wall);
		Click("(4, 3)");
		Click("(5, 3)");
		Host.Run(0.4f);
		Assert.Equal(new Gamelogic.Grids.RectPoint(toX, toY), tile.IdCell);
		Assert.Same(tile, At(toX, toY));
		Assert.Equal(180, Cells().Length);
		Assert.Equal(tiles - 2, Cells().Count(c => !c.Wall));
		Assert.All(GamePanelLoader.GetRingRect(17, 9), p => Assert.True(At(p.X, p.Y).Wall));
	}

	[Fact]
	public void APairAmongFourEqualTilesIsFound() {
		Play();
		// The A tiles at (1,3) and (1,4) are adjacent, while (5,3) and (10,1) cannot link, so the
		// hint must pick the adjacent pair.
		Layout("", "", "", "A", "A###A", "", "#########A");
		Click("HintBtn");
		Assert.True(At(1, 3).HighLight.enabled && At(1, 4).HighLight.enabled);
	}
}
