/*
 * Shows a settings window with music and sound toggles plus Close, More and Rank buttons. init
 * sets the checkmarks from GameData before the base init, and WindowsIn attaches all five
 * listeners. The toggles flip the global flags in GameData, then notify the owning page if it is a
 * MenuPage or MainPage. Close hides the window with "close", and WindowsOut takes no action
 * afterwards.
 */
using UnityEngine;

public class Setwins : WindowsBase
{
    public GameObject MusicSelectOk;

    public GameObject SoundSelectOk;

    public GameButton MusicSelect;

    public GameButton SoundSelect;

    public GameButton Close;

    public GameButton More;

    public GameButton Rank;

    public void init()
    {
        MusicSelectOk.SetActive(GameData.music);
        SoundSelectOk.SetActive(GameData.sound);
        base.init();
    }

    protected void WindowsIn()
    {
        MusicSelect.addEventListener(Event.EVENT_MOUSE_UP, MusicSelectHandle);
        SoundSelect.addEventListener(Event.EVENT_MOUSE_UP, SoundSelectHandle);
        Close.addEventListener(Event.EVENT_MOUSE_UP, CloseHandle);
        More.addEventListener(Event.EVENT_MOUSE_UP, MoreHandle);
        Rank.addEventListener(Event.EVENT_MOUSE_UP, RankHandle);
    }

    public void MusicSelectHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        // Flipping before the checkmark and page call keeps all three in agreement on the new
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
        // Owners of any other type get only the flag change and checkmark, with no page callback.
        if (Game is MenuPage)
        {
            (Game as MenuPage).SoundSelectHandle();
        }
        else if (Game is MainPage)
        {
            (Game as MainPage).SoundSelectHandle();
        }
    }

    public void CloseHandle()
    {
        Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0f);
        Hide("close");
    }

    /// <summary>
    /// Every Type is ignored, so closing this window sends no callback to the owning page.
    /// </summary>
    protected void WindowsOut(string Type)
    {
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
