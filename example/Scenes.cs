// The host's part: builds what a Unity scene and its prefabs would hold. Every prefab template
// sits under an inactive root, so templates never run and their clones do; each object is named
// as the field that holds it, and each piece of art is a blank placeholder.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Parent of every template, set by Build before any helper runs; Template and the Arts(prefix,
    /// count) overload put their objects under it.
    /// </summary>
    private static Transform templates;

    /// <summary>
    /// Program prints these when a name is unknown, so they must match the cases of the switch in
    /// Build.
    /// </summary>
    public static readonly string[] Names = { "game", "effects", "events", "scores", "trail", "tips" };

    public static MonoBehaviour Build(string scene)
    {
        // Each Build makes its own inactive root and points templates at it, so a second Build
        // does not reuse the parts built by the first.
        GameObject root = new GameObject("Templates");
        root.SetActive(false);
        templates = root.transform;
        // Digits and the count-up effect come before the switch because every Score call, in any
        // scene, hands out these same two templates; each digit set has ten arts, such as MainNum0
        // to MainNum9.
        digits = Template<Num>("num");
        digits.MainNum = Arts("MainNum", 10);
        digits.WinNum = Arts("WinNum", 10);
        digits.PopNum = Arts("PopNum", 10);
        counter = Template<ChangeTweenNum>("Effect_Link");
        switch (scene)
        {
            case "game": return Game();
            case "effects": return Effects();
            case "events":
                // The events scene is a single EventEx on an active root node, so it runs from the
                // first frame.
                EventEx events = Node("EventEx", null).AddComponent<EventEx>();
                events.empty_link = Template<Sprite>("empty_link");
                return events;
            case "scores": return Scores();
            case "trail": return Trail();
            case "tips": return Tips();
        }
        // An unknown name still leaves the Templates root and digit sets built, but returns null,
        // which Program reports as a failure.
        return null;
    }

    private static GameObject Node(string name, Transform parent)
    {
        GameObject o = new GameObject(name);
        // Without a parent the node sits at the root and is active, which is how each scene's
        // entry object gets to run.
        if (parent != null) o.transform.parent = parent;
        return o;
    }

    private static T Part<T>(string name, Transform parent) where T : Component, new()
    {
        return Node(name, parent).AddComponent<T>();
    }

    private static T Template<T>(string name) where T : Component, new() { return Part<T>(name, templates); }

    /// <summary>
    /// Placeholder art carries only a MeshRenderer, so it has no behaviour of its own to run.
    /// </summary>
    private static GameObject Art(string name, Transform parent)
    {
        GameObject o = Node(name, parent);
        o.AddComponent<MeshRenderer>();
        return o;
    }

    private static GameObject[] Arts(Transform parent, params string[] names) { return names.Select(n => Art(n, parent)).ToArray(); }

    /// <summary>
    /// Arts("blocks", 5) makes blocks0 to blocks4 under the templates root.
    /// </summary>
    private static GameObject[] Arts(string prefix, int count) { return Arts(templates, Enumerable.Range(0, count).Select(i => prefix + i).ToArray()); }

    private static GameButton Button(string name, Transform parent)
    {
        GameButton button = Part<GameButton>(name, parent);
        // The Collider2D is what lets Engine.Click and the tap command reach the button.
        button.gameObject.AddComponent<Collider2D>();
        button.gameObject.AddComponent<SpriteRenderer>();
        return button;
    }

    private static GameControl Game()
    {
        // Only GameControl, the camera, Music and Sound sit at the root and run; everything else
        // below is a template handed to GameControl through its fields.
        GameControl control = Node("GameControl", null).AddComponent<GameControl>();
        GameObject camera = Node("CameraObject", null);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        control.CameraObject = camera.AddComponent<ScreenAdaptation>();
        control.Music = Part<MusicManage>("Music", null);
        // Naming the clip makes the speaker's printed line read audio: GameMusic.
        control.Music.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "GameMusic" };
        control.Sound = Part<SoundManage>("Sound", null);
        control.Sound.gameObject.AddComponent<AudioSource>();
        // Every public AudioClip field of SoundManage gets a clip named after the field, so each
        // printed sound says which field played, and a new clip field is filled without any change
        // here.
        foreach (var clip in typeof(SoundManage).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            clip.SetValue(control.Sound, new AudioClip { name = clip.Name });
        }
        control.AndInterface = Template<AndroidInterface>("AndInterface").gameObject;
        control.IpInterface = Template<IphoneInterface>("IpInterface").gameObject;
        // Show reports a lock screen once a clone of this art exists.
        control.LockUILink = Art("LockUILink", templates);
        // One popup template is shared by the menu and the main page.
        Popup popup = PopupWindow();
        control.MenuUiLink = MenuView(popup).gameObject;
        control.MainUiLink = MainView(popup).gameObject;
        return control;
    }

    private static Popup PopupWindow()
    {
        Popup popup = Template<Popup>("PopUp_link");
        popup.wintop_link = Template<wintop>("wintop_link");
        popup.wintop_link.title = Arts(templates, "RateTitle", "Title1", "PromoTitle");
        popup.wintopMess_link = Template<wintopMess>("wintopMess_link");
        popup.wintopMess_link.message = Arts(templates, "RateText", "ThanksText");
        popup.wincenterbutton_link = Template<wincenterbutton>("wincenterbutton_link");
        popup.wincenterbutton_link.title = Arts(templates, "Like", "NoLike", "Title2", "View");
        // ButtonBG is a child of its part, so it is cloned along with the part and can be tapped
        // by name.
        popup.wincenterbutton_link.ButtonBG = Button("ButtonBG", popup.wincenterbutton_link.transform);
        popup.winButtomButton_link = Template<winButtomButton>("winButtomButton_link");
        popup.winButtomButton_link.title = Arts(templates, "Title0", "Title1", "Close");
        popup.winButtomButton_link.ButtonBG = Button("ButtonBG", popup.winButtomButton_link.transform);
        popup.winImageload_link = Template<winImageload>("winImageload_link");
        popup.winImageload_link.Images = Art("Images", popup.winImageload_link.transform);
        return popup;
    }

    private static MenuPage MenuView(Popup popup)
    {
        MenuPage page = Template<MenuPage>("MenuUiLink");
        Transform t = page.transform;
        page.PopUp_link = popup;
        page.PlayButton = Button("PlayButton", t);
        page.RankButton = Button("RankButton", t);
        page.MoreButton = Button("MoreButton", t);
        page.SetButton = Button("SetButton", t);
        page.Icon_Anim = Part<BaseSpriteAnim>("Icon_Anim", t);
        // Each button's animation sits under that button rather than under the page.
        page.Play_Anim = Part<BaseSpriteAnim>("Play_Anim", page.PlayButton.transform);
        page.Rank_Anim = Part<BaseSpriteAnim>("Rank_Anim", page.RankButton.transform);
        page.More_Anim = Part<BaseSpriteAnim>("More_Anim", page.MoreButton.transform);
        page.Set_Anim = Part<BaseSpriteAnim>("Set_Anim", page.SetButton.transform);
        // The same pause window layout is built twice: once here as Setwins_link, and once on the
        // main page as Pausewins_link.
        page.Setwins_link = PauseWindow("Setwins_link");
        return page;
    }

    private static Pausewins PauseWindow(string name)
    {
        Pausewins window = Template<Pausewins>(name);
        Transform t = window.transform;
        window.ReumseBtn = Button("ReumseBtn", t);
        window.MoreBtn = Button("MoreBtn", t);
        window.MenuBtn = Button("MenuBtn", t);
        window.MusicSelect = Button("MusicSelect", t);
        window.SoundSelect = Button("SoundSelect", t);
        window.MusicSelectOk = Art("MusicSelectOk", t);
        window.SoundSelectOk = Art("SoundSelectOk", t);
        window.Settxt = Art("Settxt", t);
        window.PauseTxt = Art("PauseTxt", t);
        return window;
    }

    /// <summary>
    /// Set at the start of Build, so Score cannot run before Build has made them.
    /// </summary>
    private static Num digits;
    private static ChangeTweenNum counter;

    /// <summary>
    /// type names one of the Num digit sets filled in Build (MainNum, WinNum or PopNum); wei is
    /// passed through as given, 3 for the level and 6 for scores here.
    /// </summary>
    private static GameScoreScript Score(string name, Transform parent, string type, int wei)
    {
        GameScoreScript score = Part<GameScoreScript>(name, parent);
        score.num = digits;
        score.Effect_Link = counter;
        score.Name = type;
        score.wei = wei;
        return score;
    }

    private static MainPage MainView(Popup popup)
    {
        MainPage page = Template<MainPage>("MainUiLink");
        Transform t = page.transform;
        page.PopUp_link = popup;
        page.LevelNum = Score("LevelNum", t, "MainNum", 3);
        page.ScoreNum = Score("ScoreNum", t, "MainNum", 6);
        page.HighNum = Score("HighNum", t, "MainNum", 6);
        // The record art hangs under the templates root, not under the page, so cloning the page
        // does not clone it.
        page.record_link = Art("record_link", templates).AddComponent<Animator>();
        page.Empty_link = Template<Sprite>("Empty_link");
        page.Block_link = BlockView();
        page.Timer_link = Template<IntervalTimer>("Timer_link");
        page.timeBar = Art("timeBar", t);
        page.KuangBG = Art("KuangBG", t);
        // Five explosion arts, Exp_link0 to Exp_link4, each given an Explosion that runs once a
        // clone is made.
        page.Exp_link = Arts("Exp_link", 5);
        foreach (GameObject exp in page.Exp_link) exp.AddComponent<Explosion>();
        // BombExplosion is held as a MeshRenderer but also gets an Explosion, so a clone of it
        // runs that behaviour.
        page.BombExplosion = Template<MeshRenderer>("BombExplosion");
        page.BombExplosion.gameObject.AddComponent<Explosion>();
        page.RowBomb_link = RowBomb();
        page.PopScore_link = PopScoreView();
        page.Pausewins_link = PauseWindow("Pausewins_link");
        page.PauseButton = Button("PauseButton", t);
        // The game over window is a separate template whose two counters use the WinNum digit set.
        OverWins over = Template<OverWins>("OverWins_link");
        over.ScoreNum = Score("ScoreNum", over.transform, "WinNum", 6);
        over.BestNum = Score("BestNum", over.transform, "WinNum", 6);
        over.MenuBtn = Button("MenuBtn", over.transform);
        over.MoreBtn = Button("MoreBtn", over.transform);
        over.RankBtn = Button("RankBtn", over.transform);
        page.OverWins_link = over;
        return page;
    }

    private static Block BlockView()
    {
        // The block template is clickable, which the tap X Y command needs, and holds five colour
        // arts and three bonus arts.
        Block block = Template<Block>("Block_link");
        block.gameObject.AddComponent<Collider2D>();
        block.gameObject.AddComponent<SpriteRenderer>();
        block.blocks = Arts("blocks", 5);
        block.BounsImgs = Arts(templates, "Bomb", "RowBomb", "ColBomb");
        block.Direct_link = Art("Direct_link", templates).AddComponent<Animator>();
        return block;
    }

    /// <summary>
    /// Each call makes a new TimerLink template, so every part that needs a timer gets its own.
    /// </summary>
    private static IntervalTimer Timer() { return Template<IntervalTimer>("TimerLink"); }

    private static Effect_starDis StarDis()
    {
        // Each call builds a separate StarDis template; RowBomb, Effects and Trail each take their
        // own.
        Effect_starDis star = Template<Effect_starDis>("StarDis_link");
        star.Bg = Arts("Bg", 2);
        return star;
    }

    private static Effect_RowBomb RowBomb()
    {
        Effect_RowBomb bomb = Template<Effect_RowBomb>("RowBomb_link");
        bomb.StarDis_link = StarDis();
        bomb.TimerLink = Timer();
        bomb.RowBomb_BG_link = Template<Sprite>("RowBomb_BG_link");
        bomb.RowBomb_BG_link.gameObject.AddComponent<MeshRenderer>();
        return bomb;
    }

    private static PopScore_style PopScoreView()
    {
        PopScore_style pop = Template<PopScore_style>("PopScore_link");
        pop.Txt = Score("Txt", pop.transform, "PopNum", 3);
        return pop;
    }

    private static Main Effects()
    {
        Main main = Node("Main", null).AddComponent<Main>();
        main.TimerLink = Timer();
        main.Exp1_bouns = Art("Exp1_bouns", templates);
        main.Exp1_bouns.AddComponent<Explosion>();
        main.StarRadius_link = Template<Effect_StarRadius>("StarRadius_link");
        main.StarRadius_link.gameObject.AddComponent<MeshRenderer>();
        main.StarRadius_link.StarObj = Art("StarObj", templates).AddComponent<Star_Small>();
        main.StarDis_link = StarDis();
        main.empty_link = Template<Sprite>("empty_link");
        main.RowBomb_link = RowBomb();
        return main;
    }

    private static PopScore Scores()
    {
        // The scores scene runs a PopScore at the root, with a pop-up score view and a flying
        // score template that has its own timer and PopNum counter.
        PopScore screen = Part<PopScore>("PopScore", null);
        screen.PopScore_link1 = PopScoreView();
        screen.FlyScore_link = Template<FlyScore_style>("FlyScore_link");
        screen.FlyScore_link.TimerLink = Timer();
        screen.FlyScore_link.Txt = Score("Txt", screen.FlyScore_link.transform, "PopNum", 3);
        return screen;
    }

    private static TrailLine_Main Trail()
    {
        TrailLine_Main screen = Node("TrailLine_Main", null).AddComponent<TrailLine_Main>();
        screen.TrailLine_link = Template<TrailLine1>("TrailLine_link");
        screen.TrailLine_link.TimerLink = Timer();
        screen.TrailLine_link.TrailLine_Link = Template<TrailLine_style>("TrailLine_Link");
        screen.TrailLine_link.TrailLine_Link.StarDis_link = StarDis();
        screen.TrailLine_link.TrailLine_Link.TrailHead_link = Art("TrailHead_link", templates);
        return screen;
    }

    private static TipEx Tips()
    {
        TipEx screen = Part<TipEx>("TipEx", null);
        screen.TimerLink = Timer();
        TipWIndowsScript tip = Template<TipWIndowsScript>("Tipwindows_link");
        tip.TipInfo = Node("TipInfo", tip.transform);
        tip.CloseButton = Button("CloseButton", tip.transform).gameObject;
        tip.Top_BG = Art("Top_BG", tip.transform);
        tip.Center_BG = Art("Center_BG", tip.transform);
        tip.Buttom_BG = Art("Buttom_BG", tip.transform);
        tip.Tip_link = Arts("Tip_link", 12);
        // Twelve row numbers cycling 1, 2, 3: tip 0 gets 1, tip 2 gets 3, and tip 3 gets 1 again.
        tip.Tip_row = Enumerable.Range(0, 12).Select(i => i % 3 + 1).ToArray();
        tip.Arrow_link = Art("Arrow_link", templates).AddComponent<Animator>();
        screen.Tipwindows_link = tip;
        return screen;
    }
}
