/*
 * Holds the game's shared static state: the platform interface, settings, high score, per-level
 * progress and ad and rating values. GameControl.Start calls InitGameData once, after the platform
 * interface exists. That call reads the saved values from PlayerPrefs, counts launches, builds the
 * hint and level arrays and decides VerifyGame. The static wrappers pass leaderboard, ad and
 * more-games calls to the native interface, casting GameInterface to the Android or iPhone type
 * chosen by Platform, so the two must match and GameInterface must be set first. The high score
 * lives both in HIGHSCORE and under a PlayerPrefs key, and getHighScore keeps the two in step.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏数据统计 
/// </summary>
public class GameData : MonoBehaviour
{
    /// <summary>
    /// 用户设备抽象
    /// </summary>
    public static PhoneInterface GameInterface;
    /// <summary>
    /// 是否需要显示广告
    /// </summary>
    public static bool ShowMainAd = true;
    public static bool music = true;
    public static bool sound = true;
    /// <summary>
    /// 滑动终点到起点的最小长度
    /// </summary>
    public static float Step = 10;
    /// <summary>
    /// 用户排行榜部分
    /// </summary>
    public static int Platform = GameConfig.ANDROID;
    
    public static string leaderboardName = string.Empty;
    public static string leaderboardID = string.Empty;
    /// <summary>
    /// The best score in memory. getHighScore raises it to the stored value but never lowers it.
    /// </summary>
    public static int HIGHSCORE = 0;
    public static int SubmitHighScore = 0;
    /// <summary>
    /// Checked and set in GameControl.Start so the interface and InitGameData are set up once per
    /// process.
    /// </summary>
    public static bool Init = false;
    
    /// <summary>
    /// 包验证
    /// </summary>
    public static bool VerifyGame = false;
    //收集的关卡星级和分数
    public static ArrayList levelStarAry;
    public static ArrayList levelScoreAry;
    public static ArrayList HintArr;
    public static int ScreenWidth;
    public static int ScreeHeight;
    //更多游戏地址
    public static string more_url = "https://itunes.apple.com/us/artist/example-dev/id000000000";
    public static string develop_Name = "example-dev";
    //更新地址
    public static string ServerHost = "http://203.0.113.10/";
    public static string image_Path = "tpl/white/AppIcon/";
    //调试查看
    public static bool IsDebug = false;
    //主场景适应模式
    public static bool AdaptionMain = false;

    //推荐游戏iconURL
    public static string tujian_icon = string.Empty;
    //推荐游戏payspaly
    public static string tujian_appId = string.Empty;
    //推荐率
    public static int tuijian_Rate = 0;
    //服务端手机唯一值
    public static string Phone_UUID = string.Empty;
    //手机屏幕尺寸
    public static string PhoneRatio = string.Empty;
    //手机名称
    public static string Phone_Name = string.Empty;
    /// <summary>
    /// None of these update and request values is read by the methods below.
    /// </summary>
    public static bool canRequest = true;
    public static int update_time = 0;
    public static int update_time_cha = 1;
    public static int appId = 12;
    public static bool needUpdateOnline = true;
    //游戏版本更新
    public static float GameVersion = 1.01f;
    public static int updateVersion;
    public static bool updateData = false;
    //苹果IAd
    public static string IAd_Unit = string.Empty;
    public static int InAdShow = 0;
    public static int IAd_Show = 0;
    //插页广告
    public static string IAd_InterId = string.Empty;
    //插页广告出现概率
    public static int InterAd_rate = 5;
    //评分机制
    public static bool CanSubmitToServer = false;
    public static int showhelp = 0;
    public static string RateAppId = string.Empty;
    public static int logTime = 0;
    public static int Rated = 0;

    public static void InitGameData()
    {
        //手机屏幕比例
        ScreenWidth = Screen.width;
        ScreeHeight = Screen.height;
        PhoneRatio = Screen.width + "x" + Screen.height;
        // Float division gives width / 54; for example 1080 / 9 = 120, then 60, then 20.
        Step = ScreenWidth / 9f / 2 / 3f;
        // When the screen reports zero size, the stored size falls back to 800 by 480.
        if (ScreenWidth == 0 || ScreeHeight == 0)
        {
            ScreenWidth = 800;
            ScreeHeight = 480;
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so the first launch falls back to 5
        // chances in 10 (see ShowInterstitial).
        InterAd_rate = PlayerPrefs.GetInt("InterAd_rate");
        if (InterAd_rate <= 0)
        {
            InterAd_rate = 5;
        }

        showhelp = PlayerPrefs.GetInt("showhelp");
        if (showhelp <= 0)
        {
            showhelp = 0;
        }

        //启动次数
        logTime = PlayerPrefs.GetInt("logTime");
        if (logTime <= 0)
        {
            logTime = 0;
        }
        logTime++;
        PlayerPrefs.SetInt("logTime", logTime);
        if (logTime < 3 && getHighScore() == 0 && Platform == GameConfig.IPHONE)
        {
        }

        string tmpName = PlayerPrefs.GetString("PhoneName");
        if (tmpName != null)
        {
            Phone_Name = tmpName;
        }

        //从存储区域读取信息
        string HintString = PlayerPrefs.GetString("HintString");
        string levelStarString = PlayerPrefs.GetString("levelStarString");
        string levelScoreString = PlayerPrefs.GetString("levelScoreString");

        //需要更新的版本
        updateVersion = PlayerPrefs.GetInt("updateVersion");
        // Kept at 1 or more, since a missing key reads as 0.
        update_time_cha = PlayerPrefs.GetInt("updateTimeCha");
        if(update_time_cha <=0){
            update_time_cha = 1;
        }

        //插屏广告
        InAdShow = PlayerPrefs.GetInt("InAdShow");
        if (InAdShow <= 0)
        {
            InAdShow = 0; 
        }

        //苹果广告
        IAd_Show = PlayerPrefs.GetInt("IAdShow");
        if (IAd_Show <= 0)
        {
            IAd_Show = 0;
        }
        IAd_Unit = PlayerPrefs.GetString("IAdUnit");
        // These string values are replaced with an empty string only when PlayerPrefs gives back
        // null.
        if (IAd_Unit == null)
        {
            IAd_Unit = string.Empty;
        }

        RateAppId = PlayerPrefs.GetString("RateAppId");
        if (RateAppId == null)
        {
            RateAppId = string.Empty;
        }

        Rated = PlayerPrefs.GetInt("Rated");
        if (Rated <= 0)
        {
            Rated = 0;
        }

        //推荐游戏图标
        tujian_icon = PlayerPrefs.GetString("tujian_icon");
        if (tujian_icon == null)
        {
            tujian_icon = string.Empty;
        }

        tujian_appId = PlayerPrefs.GetString("tujian_appId");
        if (tujian_appId == null)
        {
            tujian_appId = string.Empty;
        }

        tuijian_Rate = PlayerPrefs.GetInt("tuijian_Rate");
        if (tuijian_Rate <= 0)
        {
            tuijian_Rate = 0;
        }

        // Makes 15 hint slots set to 2. A saved string overwrites slot i with field i, but only
        // when it splits into more than 10 fields.
        HintArr = new ArrayList();
        for (int i = 0; i < 15; i++)
        {
            HintArr.Add(2);
        }
        if (HintString != null)
        {
            string[] tmpArray = HintString.Split('|');
            if (tmpArray.Length > 10)
            {
                for (int i = 0; i < tmpArray.Length; i++)
                {
                    HintArr[i] = int.Parse(tmpArray[i]);
                }
            }
        }

        // Makes one zero per level for both stars and scores, sized by LevelConfig.total_level.
        // LoadGameData can fill them in later.
        levelStarAry = new ArrayList();
        for (int i = 0; i < LevelConfig.total_level; i++)
        {
            levelStarAry.Add(0);
        }
        levelScoreAry = new ArrayList();
        for (int i = 0; i < LevelConfig.total_level; i++)
        {
            levelScoreAry.Add(0);
        }

        //包验证
        if (Platform == GameConfig.ANDROID)
        {
            // A stored 1 means an earlier CheckPackageInfo call matched, so the check is skipped.
            int v = PlayerPrefs.GetInt("VerifyGame");
            if (v == 1)
            {
                VerifyGame = true;
            }
            else
            {
                if (GameInterface !=null)
                {
                    (GameInterface as AndroidInterface).VerifyPackageId();
                }
                // logTime has already been incremented, so launches 1 to 4 are let through
                // whatever the package check finds.
                if (logTime < 5)
                {
                    VerifyGame = true;
                }
            }
            if (IsDebug)
            {
                // Debug builds always pass.
                VerifyGame = true;
            }
        }
        else
        {
            // Any platform other than Android is always verified.
            VerifyGame = true;
        }

       

    }

    /// <summary>
    /// Saved progress from the phone: '|'-separated numbers, one a level, into levelStarAry
    /// ("star") or levelScoreAry ("score").
    /// </summary>
    public static void LoadGameData(string Type, string Data)
    {
        // An unknown Type, or arrays not yet built by InitGameData, leaves everything unchanged.
        ArrayList tmpAry = Type.Equals("star") ? levelStarAry : Type.Equals("score") ? levelScoreAry : null;
        if (tmpAry == null)
        {
            return;
        }
        string[] tmpArray = Data.Split('|');
        // Stops at whichever is shorter, the saved fields or the levels. A field that is not a
        // number keeps that level's current value.
        for (int i = 0; i < tmpArray.Length && i < tmpAry.Count; i++)
        {
            int value;
            if (int.TryParse(tmpArray[i], out value))
            {
                tmpAry[i] = value;
            }
        }
    }

    public static void CheckPackageInfo(string package)
    {
        // Matching the interface's packId verifies the game and saves a 1, so the next
        // InitGameData accepts it without asking the interface. A mismatch changes nothing.
        if (package.Equals((GameInterface as AndroidInterface).packId))
        {
            VerifyGame = true;
            PlayerPrefs.SetInt("VerifyGame", 1);
        }
    }

    /// <summary>
    /// 保存分数
    /// </summary>
    public static void saveHighSore(bool submit = true)
    {
        // Saves the larger of the stored and in-memory scores, because getHighScore returns that
        // maximum.
        PlayerPrefs.SetInt("HIGHSCORES", getHighScore());
        if (submit && GameInterface != null)
        {
            if (Platform == GameConfig.ANDROID)
            {
                (GameInterface as AndroidInterface).SubmitScoreAuto();
            }
            else if (Platform == GameConfig.IPHONE)
            {
                (GameInterface as IphoneInterface).SubmitScoreAuto();
            }
        }
    }

    /// <summary>
    /// 获取分数
    /// </summary>
    public static int getHighScore()
    {
        // Reading the stored value first lets a score saved in an earlier run take over from a
        // lower in-memory value.
        int tmpScore = PlayerPrefs.GetInt("HIGHSCORES");
        if (tmpScore > HIGHSCORE)
        {
            HIGHSCORE = tmpScore;
        }
        return HIGHSCORE;
    }

    /// <summary>
    /// 保存分数
    /// </summary>
    public static void saveHighSore(int tempHigh, bool submit = true)
    {
        // The new score is stored only when it beats the current best; for example 120 against a
        // stored 150 is ignored.
        if (tempHigh > getHighScore())
        {
            HIGHSCORE = tempHigh;
            PlayerPrefs.SetInt("HIGHSCORES", HIGHSCORE);
        }
        if (submit && GameInterface != null)
        {
            // This overload submits only on platforms other than iPhone, through the Android
            // interface.
            if (Platform != GameConfig.IPHONE)
            {
                (GameInterface as AndroidInterface).SubmitScoreAuto();
            }
        }
    }

    public static void ShowLeaderBoard()
    {
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).ShowLeaderBoard();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).ShowLeaderBoard();
        }
    }

    public static void ShowMoreGame()
    {
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).ShowMoreGame();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).ShowMoreGame();
        }
    }

    public static void HideAd()
    {

        // When IsDebug is on, the call is logged before it is passed on.
        if (IsDebug)
        {
            print("HideAd");
        }
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).HideAd();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).HideAd();
        }
    }

    public static void ShowAd()
    {
        if (IsDebug)
        {
            print("ShowAd");
        }
        if (Platform == GameConfig.ANDROID)
        {
            (GameInterface as AndroidInterface).ShowAd();
        }
        else if (Platform == GameConfig.IPHONE)
        {
            (GameInterface as IphoneInterface).ShowAd();
        }
    }

    public static void ShowInterstitial()
    {
        // Random.Range with integers leaves out the upper bound, so it gives 0 to 9 and the ad
        // shows with a chance of InterAd_rate in 10. The default 5 gives half the time, and 10 or
        // more gives every time.
        if (UnityEngine.Random.Range(0, 10) < InterAd_rate)
        {
            if (Platform == GameConfig.ANDROID)
            {
                (GameInterface as AndroidInterface).ShowInterstitial();
            }
            else if (Platform == GameConfig.IPHONE)
            {
                (GameInterface as IphoneInterface).ShowInterstitial();
            }
        }
    }

}
