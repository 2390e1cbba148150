/*
 * One window serves as a settings panel over the menu and as a pause menu over the game, depending
 * on the type of Game. init hides the parts that do not apply, and WindowsIn attaches the matching
 * listeners. The music and sound toggles flip the global flags in GameData, update their
 * checkmarks and tell the owning page to apply the change. Closing goes through Hide with "play"
 * or "menu", and WindowsOut turns that into a call on the owning page.
 */
using UnityEngine;

public class Pausewins : WindowsBase
{
    public GameButton ReumseBtn;

    public GameButton MoreBtn;

    public GameButton MenuBtn;

    public GameObject MusicSelectOk;

    public GameObject SoundSelectOk;

    public GameButton MusicSelect;

    public GameButton SoundSelect;

    public GameObject Settxt;

    public GameObject PauseTxt;

    public void init()
    {
        // The checkmarks start from the stored flags before the window appears.
        MusicSelectOk.SetActive(GameData.music);
        SoundSelectOk.SetActive(GameData.sound);
        if (Game is MenuPage)
        {
            PauseTxt.SetActive(false);
            MenuBtn.gameObject.SetActive(false);
            // The More button takes the Menu button's position, read from the Menu button that was
            // just hidden.
            MoreBtn.transform.position = new Vector3(MenuBtn.transform.position.x, MenuBtn.transform.position.y, MenuBtn.transform.position.z);
        }
        else
        {
            Settxt.SetActive(false);
        }
        base.init();
    }

    protected void WindowsIn()
    {
        MusicSelect.addEventListener(Event.EVENT_MOUSE_UP, MusicSelectHandle);
        SoundSelect.addEventListener(Event.EVENT_MOUSE_UP, SoundSelectHandle);
        ReumseBtn.addEventListener(Event.EVENT_MOUSE_UP, PlayHandle);
        MoreBtn.addEventListener(Event.EVENT_MOUSE_UP, MoreHandle);
        // The Menu listener is added only for MainPage, which matches the Menu button being hidden
        // under MenuPage.
        if (Game is MainPage)
        {
            MenuBtn.addEventListener(Event.EVENT_MOUSE_UP, MenuHandle);
        }
    }

    public void MusicSelectHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        // The flag is flipped first so that the checkmark and the page's handler both see the new
        // value.
        GameData.music = !GameData.music;
        MusicSelectOk.SetActive(GameData.music);
        if (Game is MenuPage)
        {
            (Game as MenuPage).MusicSelectHandle();
        }
        else if (Game is MainPage)
        {
            (Game as MainPage).MusicSelectHandle();
        }
    }

    public void SoundSelectHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        GameData.sound = !GameData.sound;
        SoundSelectOk.SetActive(GameData.sound);
        if (Game is MenuPage)
        {
            (Game as MenuPage).SoundSelectHandle();
        }
        else if (Game is MainPage)
        {
            (Game as MainPage).SoundSelectHandle();
        }
    }

    public void PlayHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        Hide("play");
    }

    public void MenuHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        Hide("menu");
    }

    protected void WindowsOut(string Type)
    {
        // Under MenuPage every close ends in ColseSet, which disposes this window and clears the
        // page's reference, whatever Type was passed.
        if (Game is MenuPage)
        {
            (Game as MenuPage).ColseSet();
            return;
        }
        // Under MainPage, "play" resumes the game and "menu" saves the high score before leaving.
        // Any other Type does nothing.
        if (Type.Equals("play"))
        {
            (Game as MainPage).ResumeHandle();
        }
        else if (Type.Equals("menu"))
        {
            (Game as MainPage).SaveHighScore();
            (Game as MainPage).MenuHandle();
        }
    }

    public void MoreHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        GameData.ShowMoreGame();
    }

    public void Dispose()
    {
        base.Dispose();
        Object.Destroy(gameObject);
    }
}
