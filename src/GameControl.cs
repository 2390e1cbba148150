/*
 * Runs the app's screen flow. Start sets up the static config and, once per process, the platform
 * interface and saved data, then shows either the menu or the lock view depending on
 * GameData.VerifyGame. A page change moves the current page into PreGameView, stores the new state
 * in GAME_STATE and calls MoveScene, which creates the new page from its prefab one screen width
 * to the side and tweens the camera over to it. When the tween ends, ChangeSceneComplete disposes
 * the old page, moves the new page and the camera back to x 0 and calls the page's OnInit. The
 * very first page has no previous view, so it is set up at once without animation.
 */
using System;
using UnityEngine;
/// <summary>
/// 游戏管理者
/// </summary>
public class GameControl : MonoBehaviour
{
    //开始界面
    public GameObject AndInterface;
    public GameObject IpInterface;

    public GameObject MenuUiLink;
    public GameObject MainUiLink;
    public GameObject LockUILink;

    public ScreenAdaptation CameraObject;

    public MusicManage Music;
    public SoundManage Sound;

    /// <summary>
    /// The outgoing page stays alive during the camera tween and is disposed only when the tween
    /// completes.
    /// </summary>
    GameObject PreGameView = null;
    GameObject CurGameView = null;

    public IntervalTimer Time_link;
    private IntervalTimer UpdateEventTimer;
    //广告视图
    public AdS adView_link;
    private AdS adViewObj;


    /// <summary>
    /// Holds one of the STATE values and picks the prefab in getViewLink. It is static, so it is
    /// shared by every GameControl.
    /// </summary>
    public static int GAME_STATE;
    /// <summary>
    /// Set to the previous GAME_STATE on each page change.
    /// </summary>
    public static int GAME_BEFORE_STATE = 0;
    public enum STATE
    {
        MENUVIEW = 1,
        MAINVIEW = 3,
    }

    private void Start()
    {
        GameConfig.init();
        LevelConfig.init();
        // GameData.Init is static, so a later Start skips creating the interface and reloading the
        // data.
        if (!GameData.Init)
        {
            GameData.Init = true;
            if (GameData.Platform == GameConfig.IPHONE)
            {
                GameObject Link = Instantiate(IpInterface) as GameObject;
                GameData.GameInterface = Link.GetComponent("IphoneInterface") as IphoneInterface;
                (GameData.GameInterface as IphoneInterface).Control = this;
                (GameData.GameInterface as IphoneInterface).init();
            }
            else
            {
                GameObject Link = Instantiate(AndInterface) as GameObject;
                GameData.GameInterface = Link.GetComponent("AndroidInterface") as AndroidInterface;
                (GameData.GameInterface as AndroidInterface).Control = this;
                (GameData.GameInterface as AndroidInterface).init();
            }
            // Runs after GameInterface is assigned, because the Android verification path in
            // InitGameData calls into that interface.
            GameData.InitGameData();
           
        }
        CameraObject.init();
        if (GameData.VerifyGame)
        {
            GAME_STATE = (int)STATE.MENUVIEW;
            // PreGameView is null here, so MoveScene creates the menu and initializes it at once.
            ChangeScene(true, "Come");
        } else
            ShowLockView();
    }
    public void ShowLockView()
    {
        GameObject go = (GameObject)Instantiate(LockUILink);
        go.transform.parent = transform;
    }

    /// <summary>
    /// 获取对应的视图链接
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private GameObject getViewLink(int type)
    {
        switch (type)
        {
            case (int)STATE.MENUVIEW:
                return MenuUiLink;
            case (int)STATE.MAINVIEW:
                return MainUiLink;
            default:
                return null;
        }
    }


    /// <summary>
    /// 显示广告条
    /// </summary>
    public void ShowAd()
    {
    }

    /// <summary>
    /// 隐藏广告条
    /// </summary>
    public void HideAd()
    {
    }

    /// <summary>
    /// 全屏广告
    /// </summary>
    public void ShowInterstitial()
    {
    }


    /// <summary>
    /// 清除之前的场景
    /// </summary>
    private void ChearBeforeScene()
    {
        if (PreGameView != null)
        {
            // Casts to each known page type so that type's own Dispose is the one called.
            PageInterface tmp = PreGameView.GetComponent("PageInterface") as PageInterface;
            //删除之前的场景
            if (tmp is MenuPage)
            {
                (tmp as MenuPage).Dispose();
            }
            else if (tmp is LevelPage)
            {
                (tmp as LevelPage).Dispose();
            }
            else if (tmp is MainPage)
            {
                (tmp as MainPage).Dispose();
            }
            else
            {
                tmp.Dispose();
            }

            // Cleared so a second completion call cannot dispose the same page twice.
            PreGameView = null;
        }
    }

    /// <summary>
    /// 初始化场景
    /// </summary>
    private void InitCurentScene()
    {
        if (CurGameView != null)
        {
            PageInterface tmp = CurGameView.GetComponent("PageInterface") as PageInterface;
            //初始化当前场景
            if (tmp is MenuPage)
            {
                (tmp as MenuPage).OnInit(this);
            }
            else if (tmp is LevelPage)
            {
                (tmp as LevelPage).OnInit(this);
            }
            else if (tmp is MainPage)
            {
                (tmp as MainPage).OnInit(this);
            }
            else
            {
                // A page that is not one of the three known types is disposed rather than
                // initialized.
                tmp.Dispose();
            }
        }
    }

    /// <summary>
    /// 场景变化
    /// </summary>
    /// <param name="move"></param>
    /// <param name="MoveDirect"></param>
    private void ChangeScene(bool move,string MoveDirect)
    {
        if (move)
        {
            // Only starts the transition. Setup finishes later in the branch below, either
            // directly from MoveScene or from ChangeSceneComplete.
            MoveScene(MoveDirect);
        }
        else
        {
            ChearBeforeScene();
            // The new page was placed one screen width to the side and the camera was tweened to
            // it. Moving both back to x 0 keeps the picture the same and puts the next transition
            // back at the origin. The camera keeps its y and sits at z -10.
            CurGameView.transform.position = new Vector3(0, 0, 0);
            CameraObject.gameObject.transform.position = new Vector3(0, CameraObject.gameObject.transform.position.y, -10);
            InitCurentScene();
        }
    }
    public void ChangeSceneComplete()
    {
        // iTween calls this by its method name through the oncomplete entry, so renaming it stops
        // every animated transition from finishing. The direction string is not used when move is
        // false.
        ChangeScene(false,"Come");
    }
    /// <summary>
    /// 场景动画
    /// </summary>
    private void MoveScene(string direct)
    {
        // Uses the GAME_STATE already set by GoToPage or BackToPage.
        GameObject Page = getViewLink(GAME_STATE);
        if (CurGameView == null)
        {
            // A page is created only when CurGameView is null, which GoToPage and BackToPage
            // ensure before calling in.
            CurGameView = Instantiate(Page) as GameObject;
            CurGameView.transform.parent = transform;
        }
        if (direct.Equals("Come"))
        {
            if (PreGameView == null)
            {
                ChangeScene(false, "Come");
            }
            else
            {
                // Going forward, the new page sits one width to the right and the camera moves
                // right over 0.5 seconds.
                CurGameView.transform.position = new Vector3(CoordinateSystem.Game_Width, 0, CurGameView.transform.position.z);
                iTween.MoveTo(CameraObject.gameObject, iTween.Hash("x", CoordinateSystem.Game_Width, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "ChangeSceneComplete"));
            }
        }
        else if (direct.Equals("Back"))
        {
            CurGameView.transform.position = new Vector3(-CoordinateSystem.Game_Width, 0, CurGameView.transform.position.z);
            // Going back mirrors this to the left, with no null check on PreGameView.
            iTween.MoveTo(CameraObject.gameObject, iTween.Hash("x", -CoordinateSystem.Game_Width, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "ChangeSceneComplete"));
        }
    }


    /// <summary>
    /// 前往目标场景
    /// </summary>
    /// <param name="Page_id"></param>
    private void GoToPage(int Page_id)
    {
        // The current view must be saved before it is cleared, otherwise the old page would never
        // be disposed.
        PreGameView = CurGameView;
        CurGameView = null;
        GAME_BEFORE_STATE = GAME_STATE;
        GAME_STATE = Page_id;
        ChangeScene(true,"Come");
    }

    /// <summary>
    /// 前往上一个场景
    /// </summary>
    /// <param name="Page_id"></param>
    private void BackToPage(int Page_id)
    {
        PreGameView = CurGameView;
        CurGameView = null;
        GAME_BEFORE_STATE = GAME_STATE;
        GAME_STATE = Page_id;
        ChangeScene(true,"Back");
    }

    /// <summary>
    /// 前往返回场景
    /// </summary>
    /// <param name="page"></param>
    public void BackChangePage(string page)
    {
        // Only "menu" is handled; any other value does nothing.
        if (page.Equals("menu"))
        {
            BackToPage((int)STATE.MENUVIEW);
        }
    }
    

    /// <summary>
    /// 按钮事件
    /// </summary>
    public void MenuPlayHandle()
    {
        // Opens the main game view with the forward animation.
        GoToPage((int)STATE.MAINVIEW);
    }
}
