/*
 * Shows the game-over window. It counts up the final score, then the best score, and only then
 * enables its buttons. init stores the score, resets both counters and saves a new high score
 * before the base init runs. WindowsIn starts a callback chain: the score tween calls
 * ShowBestScore, and the best-score tween calls showInfoComplete, which attaches the button
 * listeners. A zero score or zero high score skips that tween and calls the next step directly.
 */
using System.Collections;
using UnityEngine;

public class OverWins : WindowsBase
{
    public GameScoreScript ScoreNum;

    public GameScoreScript BestNum;

    public GameButton MenuBtn;

    public GameButton MoreBtn;

    public GameButton RankBtn;

    private int Score;

    public void init(int Score)
    {
        this.Score = Score;
        ScoreNum.init();
        BestNum.init();
        int highScore = GameData.getHighScore();
        // The comparison is strict, so a tie does not save. Because the save happens here,
        // ShowBestScore later reads the new value.
        if (Score > highScore)
        {
            highScore = Score;
            GameData.saveHighSore(highScore, true);
        }
        init();
    }

    protected void WindowsIn()
    {
        if (Score > 0)
        {
            // Step is score / 20 with a floor of 5. For example, 300 gives 15, while 60 gives 3,
            // which is raised to 5.
            int addNum = Score / 20;
            if (addNum < 5)
            {
                addNum = 5;
            }
            Hashtable para = new Hashtable();
            para.Add("addNum", addNum);
            // These callbacks are given by name, so they must stay in step with the method names
            // in this class.
            para.Add("updateCallback", "UpdateScore");
            para.Add("callback", "ShowBestScore");
            para.Add("callbackTarget", gameObject);
            ScoreNum.TweenToNumber(Score, para);
        }
        else
        {
            ShowBestScore();
        }
    }

    public void UpdateScore()
    {
        Game.Control.Sound.PlaySound(GameConfig.AddScoreClip, 1f, 0.2f);
    }

    public void ShowBestScore()
    {
        int highScore = GameData.getHighScore();
        if (highScore > 0)
        {
            int addNum = GameData.getHighScore() / 20;
            if (addNum < 5)
            {
                addNum = 5;
            }
            Hashtable para = new Hashtable();
            para.Add("addNum", addNum);
            para.Add("updateCallback", "UpdateScore");
            para.Add("callback", "showInfoComplete");
            para.Add("callbackTarget", gameObject);
            BestNum.TweenToNumber(highScore, para);
        }
        else
        {
            showInfoComplete();
        }
    }

    public void showInfoComplete()
    {
        // The buttons get listeners only after both counts finish, so presses during the animation
        // do nothing.
        MenuBtn.addEventListener(Event.EVENT_MOUSE_UP, MenuHandle);
        MoreBtn.addEventListener(Event.EVENT_MOUSE_UP, MoreHandle);
        RankBtn.addEventListener(Event.EVENT_MOUSE_UP, RankHandle);
    }

    public void MenuHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        Hide("menu");
    }

    /// <summary>
    /// Type is ignored, so hiding for any reason returns to the menu through MainPage. This assumes
    /// Game is a MainPage.
    /// </summary>
    protected void WindowsOut(string Type)
    {
        (Game as MainPage).MenuHandle();
    }

    public void MoreHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        GameData.ShowMoreGame();
    }

    public void RankHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        GameData.ShowLeaderBoard();
    }

    public void Dispose()
    {
        base.Dispose();
        Object.Destroy(gameObject);
    }
}
