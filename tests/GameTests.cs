/*
 * Plays the game scene through the Play helper and checks what a player would notice. Each test
 * launches or resets the game, feeds Play.Do command strings (taps on named buttons or on board
 * cells by column and row, waits in seconds of game time, sends to named objects, show) and
 * asserts on the returned text of sounds, pages, windows and phone-bridge calls. Board rows are
 * compared as strings of colour digits with dots for empty cells. PlayerPrefs and GameData are
 * static, so a test sets the values it needs after Play.Reset and before Play.Start.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>What a player does in the game scene, one short test each, as the player would see it.</summary>
public class GameTests
{
    [Fact]
    public void LaunchCountsAndOpensTheMenu()
    {
        string printed = Play.Launch();
        Assert.Contains("android: onEvent VerifyPackageId", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("logTime"));
        // The trailing newline makes the check fail if any page besides MenuPage is listed after
        // it.
        Assert.Contains("pages: MenuPage\n", Play.Do("show"));
    }

    [Fact]
    public void MenuButtonsAndSettingsWindow()
    {
        Play.Launch();
        Assert.Contains("android: onEvent ShowLeaderBoard", Play.Do("tap RankButton"));
        Assert.Contains("android: onEvent MoreGame", Play.Do("tap MoreButton"));
        // Each wait 1 gives a window time to open or close before show lists the open windows, and
        // an empty list after windows: means none is open.
        Assert.Contains("windows: Pausewins", Play.Do("tap SetButton", "wait 1", "show"));
        Play.Do("tap MusicSelect", "tap SoundSelect");
        Assert.True(Play.One<MusicManage>().audio.mute);
        Assert.True(Play.One<SoundManage>().audio.mute);
        Assert.Contains("android: onEvent MoreGame", Play.Do("tap MoreBtn"));
        Assert.Contains("windows: \n", Play.Do("tap ReumseBtn", "wait 1", "show"));
        Assert.Contains("pages: MainPage\n", Play.Do("tap PlayButton", "wait 1", "show"));
    }

    [Fact]
    public void PlayScreenRisesRowByRowAndLevelsUp()
    {
        MainPage main = Play.Game();
        // Rows come top first, one ten-character string each: rows 0 to 6 start empty and every
        // row from 7 down starts full.
        string[] board = Play.Board();
        Assert.All(board.Take(7), row => Assert.Equal("..........", row));
        Assert.All(board.Skip(7), row => Assert.DoesNotContain(".", row));
        Assert.Matches("next: [0-4]{10}", Play.Do("show"));
        Play.Do("wait 2");
        Assert.InRange(main.timeBar.transform.localScale.x, 0.4f, 0.6f);
        Play.Do("wait 3");
        Assert.DoesNotContain(".", Play.Board()[6]);
        // Clearing keeps the board low while ten rows come in.
        for (int i = 0; i < 120 && main.LevelNum.crrrentScore == 1; i++) Play.Do(Play.AnyGroup(), "wait 0.5");
        // The loop ends once the shown level leaves 1, after at most 120 taps and 60 seconds.
        Assert.Equal(2, main.level);
        Assert.Equal(2, main.LevelNum.crrrentScore);
    }

    [Fact]
    public void TappingAGroupClearsScoresAndCloses()
    {
        MainPage main = Play.Game();
        // Paint fills the bottom rows, so the six strings land on rows 7 to 12 and row 12 reads
        // 2220101010.
        Play.Paint(Play.Checker.Take(5).Append("2220101010").ToArray());
        // Column 4 of row 12 holds a 1 and gives the error sound, while column 0 starts a run of
        // three 2s.
        Assert.Contains("audio: ErrorClip", Play.Do("tap 4 12"));
        Assert.Contains("audio: CrushClip", Play.Do("tap 0 12"));
        Assert.StartsWith("...", Play.Board()[12]);
        Play.Do("wait 2");
        Assert.Equal(10, main.ScoreNum.crrrentScore);
        // Three blocks score 10, and columns 0 to 2 each drop by one: row 7 loses its first three,
        // and row 12 takes what was above them.
        Assert.Equal("...1010101", Play.Board()[7]);
        Assert.Equal("0100101010", Play.Board()[12]);
    }

    [Fact]
    public void BonusBlockAfterALargeGroupAndItsBlast()
    {
        MainPage main = Play.Game();
        Play.Paint("2222222010", "2222221010", "0101010101", "1010101010", "0101010101", "1010101010");
        // Seven 2s in row 7 and six touching them in row 8 make a group of thirteen, which gives a
        // bonus block.
        Assert.Contains("audio: BounsClip", Play.Do("tap 0 7"));
        Play.Do("wait 2");
        // Single fails unless exactly one bonus block exists after the board settles; tapping it
        // scores 100.
        Block bomb = Object.FindObjectsOfType<Block>().Single(b => b.isBouns);
        Assert.Equal(GameConfig.Bomb_Color, bomb.colour);
        int before = main.score;
        string printed = Play.Do("tap " + bomb.indexX + " " + bomb.indexY);
        Assert.Contains("audio: BombClip", printed);
        Assert.True(Play.Live("BombExplosion(Clone)"));
        Play.Do("wait 2");
        Assert.Equal(before + 100, main.ScoreNum.crrrentScore);
    }

    [Fact]
    public void NewBestFollowsTheScoreWithOneRecordBanner()
    {
        Play.Reset();
        PlayerPrefs.SetInt("HIGHSCORES", 5);
        Play.Start();
        Play.Do("tap PlayButton", "wait 1");
        MainPage main = Play.One<MainPage>();
        Play.Paint(Play.Checker.Take(4).Append("2220101010").Append("3331010101").ToArray());
        // Row 11 opens with three 2s: clearing them scores 10, which passes the stored 5, and the
        // record banner is gone within two seconds.
        Assert.Contains("audio: HighScoreClip", Play.Do("tap 0 11"));
        Assert.True(Play.Live("record_link(Clone)"));
        Play.Do("wait 2");
        Assert.False(Play.Live("record_link(Clone)"));
        Assert.Equal(10, main.HighNum.crrrentScore);
        Assert.DoesNotContain("audio: HighScoreClip", Play.Do(Play.AnyGroup(), "wait 2"));
        Assert.Equal(main.ScoreNum.crrrentScore, main.HighNum.crrrentScore);
    }

    [Fact]
    public void PauseResumeMenuMoreMusicAndSound()
    {
        MainPage main = Play.Game();
        // Paused while a new row slides up, the board waits for the resume.
        string slid = "";
        for (int i = 0; i < 600 && !slid.Contains("audio: AddRowClip"); i++) slid = Play.Do("wait 0");
        Play.Do("tap PauseButton");
        Assert.DoesNotContain("audio: AddRowClip", Play.Do("wait 30"));
        Play.Do("tap ReumseBtn", "wait 1");
        Assert.Contains("android: onEvent ShowAds", Play.Do("tap PauseButton"));
        float bar = main.timeBar.transform.localScale.x;
        Assert.Contains("windows: Pausewins", Play.Do("wait 3", "show"));
        // Three paused seconds leave the bar's length unchanged, and board taps are refused while
        // the pause window is open.
        Assert.Equal(bar, main.timeBar.transform.localScale.x);
        Assert.Contains("nothing to tap", Play.Do("tap 0 12"));
        Assert.Contains("android: onEvent MoreGame", Play.Do("tap MoreBtn"));
        Play.Do("tap MusicSelect", "tap SoundSelect");
        Assert.False(GameData.music);
        Assert.False(GameData.sound);
        Play.Do("tap ReumseBtn", "wait 1");
        // A second after resuming, the bar is no shorter and at most 0.25 longer.
        Assert.InRange(main.timeBar.transform.localScale.x, bar, bar + 0.25f);
        Play.Do(Play.AnyGroup(), "wait 2", "tap PauseButton", "wait 1", "tap MenuBtn", "wait 2");
        Assert.True(main.score > 0);
        Assert.Equal(main.score, PlayerPrefs.GetInt("HIGHSCORES"));
        Assert.Contains("pages: MenuPage\n", Play.Do("show"));
    }

    [Fact]
    public void GameOverCountsUpAndItsButtonsWork()
    {
        MainPage main = Play.Game();
        Play.Do(Play.AnyGroup(), "wait 2");
        int score = main.score;
        string printed = Play.Do("wait 45");
        // The eighth new row finds a block in the top row.
        Assert.Equal(8, printed.Split("audio: GameOverClip")[0].Split("audio: AddRowClip").Length - 1);
        Assert.Contains("android: onEvent SubmitScoreAuto", printed);
        Assert.Equal(score, PlayerPrefs.GetInt("HIGHSCORES"));
        Assert.Contains("game over: score " + score + " best " + score, Play.Do("wait 3", "show"));
        Assert.DoesNotContain(Object.FindObjectsOfType<Block>(), b => !b.IsNext);
        Assert.Contains("android: onEvent MoreGame", Play.Do("tap MoreBtn"));
        Assert.Contains("android: onEvent ShowLeaderBoard", Play.Do("tap RankBtn"));
        Assert.Contains("pages: MenuPage\n", Play.Do("tap MenuBtn", "wait 2", "show"));
    }

    [Fact]
    public void GoingToTheBackgroundSavesTheBest()
    {
        MainPage main = Play.Game();
        Play.Do(Play.AnyGroup(), "wait 1");
        // Clearing a group does not store the best by itself; going to the background does.
        Assert.Equal(0, PlayerPrefs.GetInt("HIGHSCORES"));
        Play.Do("background");
        Assert.Equal(main.score, PlayerPrefs.GetInt("HIGHSCORES"));
    }

    [Fact]
    public void BridgeToThePhoneBothWays()
    {
        Play.Reset();
        // With InterAd_rate at 10 and the level set to 2, a pause asks the phone for both ads and
        // an interstitial.
        PlayerPrefs.SetInt("InterAd_rate", 10);
        Play.Start();
        Assert.Contains("android: onEvent HideAds", Play.Do("tap PlayButton", "wait 1"));
        Play.One<MainPage>().level = 2;
        string printed = Play.Do("tap PauseButton");
        Assert.Contains("android: onEvent ShowAds", printed);
        Assert.Contains("android: onEvent Interstitial", printed);
        // Each send passes a text argument to AndroidManager; the | lists fill the star and score
        // arrays from slot 0, and later slots stay 0.
        Play.Do("send AndroidManager LeaderBoardScoreCallback 900",
                "send AndroidManager LoadStarDataCallBack 3|2|1",
                "send AndroidManager LoadScoreDataCallBack 500|400",
                "send AndroidManager LoadVerifyInfo com.example.other");
        Assert.Equal(900, PlayerPrefs.GetInt("HIGHSCORES"));
        Assert.Equal(new object[] { 3, 2, 1, 0 }, GameData.levelStarAry.GetRange(0, 4).ToArray());
        Assert.Equal(new object[] { 500, 400, 0 }, GameData.levelScoreAry.GetRange(0, 3).ToArray());
        Assert.Equal(0, PlayerPrefs.GetInt("VerifyGame"));
        // A debug build fetches no activity and sends nothing.
        Play.Reset();
        GameData.IsDebug = true;
        PlayerPrefs.SetInt("InterAd_rate", 10);
        PlayerPrefs.SetInt("HIGHSCORES", 50);
        Play.Start();
        Play.Do("tap PlayButton", "wait 1");
        Play.One<MainPage>().level = 2;
        printed = Play.Do("tap PauseButton", "send AndroidManager SubmitHighScore", "send AndroidManager TostMessage hi",
                          "send AndroidManager ShowFeedBack", "send AndroidManager ShowFaceBook", "send AndroidManager ShowTwitter",
                          "send AndroidManager ShowShare");
        Assert.Contains("ShowAd", printed);
        Assert.DoesNotContain("android:", printed);
        // The debug build prints ShowAd without reaching the phone bridge, and its submit copies
        // the stored 50.
        Assert.Equal(50, GameData.SubmitHighScore);
    }

    [Fact]
    public void IphonePopupsRateThanksAndPromotion()
    {
        byte[] icon = { 1, 2, 3, 4 };
        // Port 0 lets the system choose a free port, which is released again for the HttpListener
        // that serves the icon.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        string asked = null;
        // The task answers one request, recording its path and replying with the four icon bytes.
        Task.Run(() => {
            HttpListenerContext c = server.GetContext();
            asked = c.Request.Url.AbsolutePath;
            c.Response.OutputStream.Write(icon);
            c.Response.Close();
        });
        bool rated = false, promoted = false;
        try
        {
            // The menu opens one of the two at random: launch until each has been answered.
            for (int seed = 0; seed < 30 && !(rated && promoted); seed++)
            {
                Play.IphonePrefs(seed);
                Play.Start("--iphone", "--server", url);
                string shown = Play.Do("show");
                if (!rated && shown.Contains("windows: Popup(RateTitle RateText Like NoLike Close)"))
                {
                    // Button 2 turns the rate popup into the thanks popup and stores Rated.
                    Assert.Contains("windows: Popup(RateTitle ThanksText Close)", Play.Do("tap ButtonBG 2", "wait 1", "show"));
                    Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
                    rated = true;
                }
                else if (!promoted && shown.Contains("windows: Popup(PromoTitle View Close)"))
                {
                    Assert.Equal("/tpl/white/AppIcon/promo.png", asked);
                    // The promotion image holds exactly the served bytes, and button 1 closes it
                    // and stores 777_tui.
                    Assert.Equal(icon, Play.One<winImageload>().Images.renderer.material.mainTexture.data);
                    Assert.Contains("windows: \n", Play.Do("tap ButtonBG 1", "wait 1", "show"));
                    Assert.Equal(1, PlayerPrefs.GetInt("777_tui"));
                    promoted = true;
                }
            }
        }
        finally
        {
            // Stopping in finally frees the port even when an assertion fails.
            server.Stop();
        }
        Assert.True(rated && promoted);
    }

    [Fact]
    public void WiderScreenAdaptsCameraAndOffsets()
    {
        Play.Launch("--screen", "600x800");
        Play.Do("wait 0.1");
        Camera camera = Play.One<Camera>();
        // For a 600 by 800 screen the expected size is 480 / 0.605 / 200, about 3.967, and the 800
        // - 793.4 pixels left over, divided by 200, give a clip_height near 0.033.
        Assert.Equal(480 / 0.605f / 200, camera.orthographicSize, 3);
        Assert.Equal(0.605f, camera.aspect, 3);
        Assert.Equal((800 - 480 / 0.605f) / 200, ScreenAdaptation.clip_height, 3);
        Assert.Equal(127 - Mathf.FloorToInt(ScreenAdaptation.main_off_y * 100), GameConfig.BHOLD_OFF_Y);
        Assert.Equal(ScreenAdaptation.clip_height * 1.5f, GameObject.Find("PlayButton").transform.localPosition.y, 3);
    }
}
