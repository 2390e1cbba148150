/*
 * Runs the main menu screen. Start calls Adaptation, which shifts the four menu buttons by one and
 * a half times the screen's clip height. OnInit runs once, guarded by the init flag. It attaches
 * the button handlers, starts five sprite animations with staggered settings, and shows one of two
 * popups at random. Setwins_Obj works as a modal flag: while the settings window exists, the Play,
 * Rank and More presses are ignored, and ColseSet clears it again.
 */
using System.Collections;
using UnityEngine;

public class MenuPage : PageInterface
{
    public GameButton PlayButton;

    public GameButton MoreButton;

    public GameButton RankButton;

    public GameButton SetButton;

    public Pausewins Setwins_link;

    /// <summary>
    /// Non-null only between SetHandle creating the settings window and ColseSet disposing it.
    /// </summary>
    private Pausewins Setwins_Obj;

    public BaseSpriteAnim Icon_Anim;

    public BaseSpriteAnim Rank_Anim;

    public BaseSpriteAnim More_Anim;

    public BaseSpriteAnim Set_Anim;

    public BaseSpriteAnim Play_Anim;

    private void Start()
    {
        Adaptation();
    }

    public void Adaptation()
    {
        base.Adaptation();
        if (GameData.IsDebug)
        {
            GameData.InAdShow = 1;
        }
        // Each button gets the same offset, clip_height × 3 / 2, so a clip height of 40 gives 60.
        MoveLocalBy(PlayButton.transform, ScreenAdaptation.clip_height * 3f / 2f);
        MoveLocalBy(RankButton.transform, ScreenAdaptation.clip_height * 3f / 2f);
        MoveLocalBy(MoreButton.transform, ScreenAdaptation.clip_height * 3f / 2f);
        MoveLocalBy(SetButton.transform, ScreenAdaptation.clip_height * 3f / 2f);
    }

    public void OnInit(GameControl game)
    {
        // The flag makes later OnInit calls do nothing, so the listeners are never attached twice.
        if (!init)
        {
            PageName = "MenuPage";
            init = true;
            base.OnInit(game);
            PlayButton.addEventListener(Event.EVENT_MOUSE_UP, PlayHandle);
            RankButton.addEventListener(Event.EVENT_MOUSE_UP, RankHandle);
            // The More listener is wired only if the button is active at this moment. Activating
            // it later leaves it without a handler.
            if (MoreButton.gameObject.activeSelf)
            {
                MoreButton.addEventListener(Event.EVENT_MOUSE_UP, MoreHandle);
            }
            SetButton.addEventListener(Event.EVENT_MOUSE_UP, SetHandle);
            // Play uses Type 3 with no other settings. The other four use Type 4 with StartDelay
            // values of 0.2, 0.5, 0.9 and 2 and different CenterPaused values, so they do not move
            // in step.
            Hashtable playPara = new Hashtable();
            playPara.Add("Type", 3);
            Play_Anim.init(playPara);
            Hashtable iconPara = new Hashtable();
            iconPara.Add("Type", 4);
            iconPara.Add("StartDelay", 0.5f);
            iconPara.Add("CenterPaused", 8f);
            Icon_Anim.init(iconPara);
            Hashtable rankPara = new Hashtable();
            rankPara.Add("Type", 4);
            rankPara.Add("StartDelay", 0.2f);
            rankPara.Add("CenterPaused", 4f);
            Rank_Anim.init(rankPara);
            Hashtable morePara = new Hashtable();
            morePara.Add("Type", 4);
            morePara.Add("StartDelay", 0.9f);
            morePara.Add("CenterPaused", 5f);
            More_Anim.init(morePara);
            Hashtable setPara = new Hashtable();
            setPara.Add("Type", 4);
            setPara.Add("StartDelay", 2f);
            setPara.Add("CenterPaused", 6f);
            Set_Anim.init(setPara);
            // Random.Range with ints excludes the upper bound, so roll is 0 to 9 and each popup has
            // an even five-in-ten chance.
            int roll = Random.Range(0, 10);
            if (roll < 5)
            {
                ShowPopUpRate(false);
            }
            else
            {
                showTuijianApp(false);
            }
        }
    }

    public void RankHandle()
    {
        // Ignored while the settings window is open.
        if (Setwins_Obj == null)
        {
            Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
            GameData.ShowLeaderBoard();
        }
    }

    public void MoreHandle()
    {
        if (Setwins_Obj == null)
        {
            Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
            GameData.ShowMoreGame();
        }
    }

    public void PlayHandle()
    {
        if (Setwins_Obj == null)
        {
            Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
            Control.MenuPlayHandle();
        }
    }

    public void SetHandle()
    {
        Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        // The click sound plays on every press, but the guard keeps it to a single settings
        // window.
        if (Setwins_Obj == null)
        {
            Setwins_Obj = (Pausewins)Object.Instantiate(Setwins_link);
            Setwins_Obj.transform.parent = transform;
            // Game is set before init because Pausewins.init checks whether Game is a MenuPage to
            // choose its layout.
            Setwins_Obj.Game = this;
            Setwins_Obj.init();
        }
    }

    /// <summary>
    /// Precondition: Setwins_Obj must be non-null. It is reached from Pausewins.WindowsOut when the
    /// owning page is a MenuPage.
    /// </summary>
    public void ColseSet()
    {
        Setwins_Obj.Dispose();
        Setwins_Obj = null;
    }

    public void Dispose()
    {
        // Detaches the Play listener, runs the base cleanup, then destroys the page's GameObject.
        PlayButton.removeEventListener(Event.EVENT_MOUSE_UP, PlayHandle);
        base.Dispose();
        Object.Destroy(gameObject);
    }
}
