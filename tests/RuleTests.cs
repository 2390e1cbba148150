/*
 * Each test starts fresh engine and game state through Play, then drives the game by printed
 * commands (tap, wait, send, show) and reads the result back from the printed board, the score
 * displays or PlayerPrefs. Play.Game or Play.Reset must come first, since painting and commands
 * act on whatever scene is live. The last three tests build or reach a single component directly
 * (the interval timer, a score display, a spline) and check its numbers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Painted onto rows 7 to 12, this board places R at (4,9), B at (5,11) and C at (7,12) in a
    /// 0/1 checkerboard.
    /// </summary>
    private static readonly string[] Bombs =
    {
        "0101010101",
        "1010101010",
        "0101R10101",
        "1010101010",
        "01010B0101",
        "1010101C10",
    };

    [Fact]
    public void GroupsAreSameColourNeighboursWithoutBonusBlocksAndScoreTenPlusFour()
    {
        MainPage main = Play.Game();
        // The 2s at (0,11), (0,12), (1,12) and (2,12) touch side by side and form a group of four.
        // The 2 at (3,11) only meets (2,12) corner to corner, so it stays outside the group.
        Play.Paint("0101010101", "1010101010", "0101010101", "1010101010", "2B02010101", "2221010101");
        Play.Do("tap 0 12");
        string[] board = Play.Board();
        // Only (0,11) clears in this row. B stays even though it touches the group, and the lone 2
        // stays too.
        Assert.Equal(".B02010101", board[11]);
        Assert.Equal("...1010101", board[12]);
        // The score is read only after the wait. Four cleared blocks give the expected 14.
        Play.Do("wait 2");
        Assert.Equal(14, main.ScoreNum.crrrentScore);
    }

    /// <summary>
    /// Tapping B at (5,11) clears every cell within two steps of it: one cell in row 9, three in
    /// row 10, five in row 11 and three in row 12. R at (4,9) and C at (7,12) are three steps away,
    /// so they survive. Tapping R clears all of row 9, and tapping C clears all of column 7.
    /// </summary>
    [Theory]
    [InlineData(5, 11, "0101010101|1010101010|0101R.0101|1010...010|010.....01|1010...C10")]
    [InlineData(4, 9, "0101010101|1010101010|..........|1010101010|01010B0101|1010101C10")]
    [InlineData(7, 12, "0101010.01|1010101.10|0101R10.01|1010101.10|01010B0.01|1010101.10")]
    public void BombClearsADiamondRowBombItsRowColumnBombItsColumn(int x, int y, string left)
    {
        MainPage main = Play.Game();
        Play.Paint(Bombs);
        Play.Do("tap " + x + " " + y);
        Assert.Equal(left.Split('|'), Play.Board().Skip(7));
        Play.Do("wait 2");
        Assert.Equal(100, main.ScoreNum.crrrentScore);
    }

    [Fact]
    public void BlocksFallAndColumnsCloseUp()
    {
        Play.Game();
        // Column 4 becomes six 2s stacked, one group that empties the whole column.
        string[] rows = Play.Checker.Select(r => r.Substring(0, 4) + "2" + r.Substring(5)).ToArray();
        Play.Paint(rows);
        Play.Do("tap 4 12", "wait 3");
        // Once column 4 is empty, columns 5 to 9 each shift left by one and column 9 ends up
        // empty.
        Assert.Equal(rows.Select(r => r.Remove(4, 1) + "."), Play.Board().Skip(7));
    }

    [Fact]
    public void LevelSetsTheRowIntervalAndTheColours()
    {
        MainPage main = Play.Game();
        // A new game starts with exactly three colours on the board.
        Assert.Equal(3, string.Concat(Play.Board()).Where(char.IsDigit).Distinct().Count());
        main.level = 50;
        Assert.Equal(50, main.LevelNum.crrrentScore);
        // 5000 ms less 200 a level, never under 2000.
        Play.Do("wait 1.3");
        Assert.Equal("..........", Play.Board()[6]);
        Play.Do("wait 0.5");
        Assert.DoesNotContain(".", Play.Board()[6]);
        string next = "";
        // The slice skips the six-character "next: " prefix. Four samples taken 2 s apart must
        // together show five colours.
        for (int i = 0; i < 4; i++) next += Play.Do("wait 2", "show").Split('\n').Single(l => l.StartsWith("next:")).Substring(6);
        Assert.Equal(5, next.Distinct().Count());
    }

    [Fact]
    public void TrialRunsFourLaunchesAndThePhoneNeverVerifies()
    {
        Play.Reset();
        // With logTime at 3 the menu still opens. At 4, the fifth launch, no page opens and the
        // lock screen shows, even after a verify reply naming another package.
        PlayerPrefs.SetInt("logTime", 3);
        Play.Start();
        Assert.Contains("pages: MenuPage\n", Play.Do("show"));
        Play.Reset();
        PlayerPrefs.SetInt("logTime", 4);
        Play.Start();
        string shown = Play.Do("send AndroidManager LoadVerifyInfo com.example.other", "show");
        Assert.Contains("pages: \n", shown);
        Assert.Contains("lock screen", shown);
        Assert.False(GameData.VerifyGame);
    }

    [Fact]
    public void BestScoreOnlyRises()
    {
        Play.Reset();
        PlayerPrefs.SetInt("HIGHSCORES", 500);
        Play.Start();
        Play.Do("tap PlayButton", "wait 1");
        // Clearing one group and then waiting long enough ends the game. The lower score leaves
        // the stored best at 500.
        Play.Do(Play.AnyGroup(), "wait 50");
        Assert.Contains("game over: score " + Play.One<MainPage>().score + " best 500", Play.Do("show"));
        Assert.Equal(500, PlayerPrefs.GetInt("HIGHSCORES"));
        // A leaderboard score of 300 is lower than the best and "many" is not a number, so neither
        // changes the best. 900 then replaces it.
        Play.Do("send AndroidManager LeaderBoardScoreCallback 300", "send AndroidManager LeaderBoardScoreCallback many");
        Assert.Equal(500, GameData.getHighScore());
        Play.Do("send AndroidManager LeaderBoardScoreCallback 900");
        Assert.Equal(900, PlayerPrefs.GetInt("HIGHSCORES"));
    }

    [Fact]
    public void PopupsKeepToPlatformLaunchCountRateAndAnswers()
    {
        // Each case is a launch argument followed by pairs of preference overrides. Each pair
        // turns off the popups that IphonePrefs would otherwise allow, and the test checks this
        // across four random seeds.
        string[][] cases =
        {
            new[] { "game" },
            new[] { "--iphone", "logTime", "0" },
            new[] { "--iphone", "tuijian_Rate", "0" },
            new[] { "--iphone", "Rated", "1", "777_tui", "1" },
        };
        foreach (string[] gate in cases)
        {
            for (int seed = 0; seed < 4; seed++)
            {
                Play.IphonePrefs(seed);
                for (int i = 1; i + 1 < gate.Length; i += 2) PlayerPrefs.SetString(gate[i], gate[i + 1]);
                Play.Start(gate[0]);
                Assert.Contains("windows: \n", Play.Do("show"));
            }
        }
    }

    /// <summary>
    /// The timer receives the names "Tick" and "Done" with this holder, so these private methods
    /// are reached by name. Tick records each Percent, and Done counts finishes.
    /// </summary>
    public class Receiver : MonoBehaviour
    {
        public List<float> percents = new List<float>();
        public int done;
        private void Tick(Hashtable para) { percents.Add((float)para["Percent"]); }
        private void Done() { done++; }
    }

    [Fact]
    public void TimerReportsPercentAndPausesAndResumes()
    {
        Play.Reset();
        GameObject holder = new GameObject("timer");
        IntervalTimer timer = holder.AddComponent<IntervalTimer>();
        Receiver receiver = holder.AddComponent<Receiver>();
        // The period is 1 s with no delay. Time spent paused does not count: 0.5 s before the
        // pause plus 0.4 s after gives 0.9, so Percent sits near 0.85 to 0.9. Another 0.2 s passes
        // the full second and fires Done once.
        timer.StartIntervalLoopInTimer("Tick", null, holder, "Done", null, 1f, 0f);
        Engine.Run(0.5f);
        Assert.InRange(receiver.percents.Last(), 0.45f, 0.5f);
        timer.PauseTimer();
        Engine.Run(1f);
        int ticks = receiver.percents.Count;
        Engine.Run(0.1f);
        Assert.Equal(ticks, receiver.percents.Count);
        timer.ResumeTimer();
        Engine.Run(0.4f);
        Assert.InRange(receiver.percents.Last(), 0.85f, 0.9f);
        Assert.Equal(0, receiver.done);
        Engine.Run(0.2f);
        Assert.Equal(1, receiver.done);
        Assert.False(timer.isRunning());
        // Reading the final Percent twice returns the same value.
        Assert.Equal(receiver.percents.Last(), timer.GetCompleteParavalue("Percent"));
        Assert.Equal(receiver.percents.Last(), timer.GetCompleteParavalue("Percent"));
        // Started again once finished, it counts its new period afresh.
        timer.StartIntervalOneTime("Done", null, holder, 0.5f, 0f);
        Engine.Run(0.3f);
        Assert.Equal(1, receiver.done);
        Engine.Run(0.3f);
        Assert.Equal(2, receiver.done);
    }

    /// <summary>The digits a display shows, highest first, and their offsets from it.</summary>
    private static string Digits(GameScoreScript display)
    {
        // Nums are reversed so the highest digit comes first. A digit counts as shown when its
        // child sits below y 999. Offsets are each shown Num's x relative to the display.
        Num[] nums = display.transform.Cast<Transform>().Select(t => t.GetComponent<Num>()).Where(n => n != null).Reverse().ToArray();
        int[] shown = nums.Select(n => n.transform.Cast<Transform>().ToList().FindIndex(d => d.position.y < 999)).Where(d => d >= 0).ToArray();
        float[] offsets = nums.Skip(nums.Length - shown.Length).Select(n => n.transform.position.x - display.transform.position.x).ToArray();
        return string.Concat(shown) + " " + string.Join(",", offsets.Select(o => o.ToString(CultureInfo.InvariantCulture)));
    }

    [Fact]
    public void ScoreDisplayShowsDigitsAligned()
    {
        GameScoreScript display = Play.Game().LevelNum;
        display.setNumber(305);
        // Digits sit 0.5 apart. Centred, 305 lands at -0.5, 0 and 0.5, and left or right alignment
        // shifts 42 to either side.
        Assert.Equal("305 -0.5,0,0.5", Digits(display));
        display.setNumber(7);
        Assert.Equal("7 0", Digits(display));
        display.align = "left";
        display.setNumber(42);
        Assert.Equal("42 0.25,0.75", Digits(display));
        display.align = "right";
        display.setNumber(42);
        Assert.Equal("42 -0.75,-0.25", Digits(display));
    }

    [Fact]
    public void SplineRunsFromTheFirstKeyThroughTheMiddleToTheLast()
    {
        Spline spline = new Spline(0f, 5f, 10f);
        Assert.Equal(0f, spline.getPoint(0f));
        Assert.Equal(5f, spline.getPoint(0.5f));
        Assert.Equal(10f, spline.getPoint(1f));
        // A time past 1 returns the last key.
        Assert.Equal(10f, spline.getPoint(1.5f));
    }
}
