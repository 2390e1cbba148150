/*
 * Base for popup windows: init moves the window by the clip height and scales it in from zero over
 * 0.4 s, and Hide scales it out over 0.4 s, then calls WindowsOut on the same object with the
 * given name.
 */
using System;
using UnityEngine;

public class WindowsBase : AdapteInterface {
	
	[HideInInspector]
	public PageInterface Game;

	
	public WindowsBase() {
		
	}
	
	public void init () {
		base.MoveBy(transform, ScreenAdaptation.clip_height);
		iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0f,0f,0f), "easeType", "easeOutBack", "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "WindowsIn"));	
	}
	
	protected void WindowsIn() {

	}

	public void Hide(String Type) {
		if(Type==null)
		{
			Type=String.Empty;
		}
		// A null name was already swapped for an empty string, so WindowsOut always gets a string.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f,0f,0f), "easeType", "easeInBack", "time", 0.4f, "oncompleteparams", Type, "oncompletetarget", gameObject, "oncomplete", "WindowsOut"));
	}
	
	protected void WindowsOut(String Type) {
		
	}

	public void Dispose() {
		Game=null;
		Destroy (gameObject);
	}
}
