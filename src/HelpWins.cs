/*
 * Help window that plays a click sound and hides itself when its close button is released.
 */
using System;
using UnityEngine;

public class HelpWins : WindowsBase
{
    public GameButton Close;
	public HelpWins ()
	{
	}

    public void init()
    {
        base.init();
    }

    protected void WindowsIn()
    {
        // The close listener is registered each time the window comes in.
        Close.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(CloseHandle));
    }
    public void CloseHandle()
    {
		Game.Control.Sound.PlaySound(GameConfig.BubbleClip, 0.3f, 0);
        // Hides the window with the type "close".
        Hide("close");
    }
    protected void WindowsOut(string Type)
    {
    }

    public new void Dispose()
    {
        base.Dispose();
        // The base cleanup runs before the window's GameObject is destroyed.
        Destroy(this.gameObject);
    }
}
