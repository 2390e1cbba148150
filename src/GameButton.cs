/*
 * Dims the sprite to PressAlpha while pressed, then restores full opacity and dispatches
 * EVENT_MOUSE_UP on release. With onceClick the collider is switched off after each release. It
 * comes back when the object is enabled again, or after ButtonWaitTime seconds if ButtonWait is
 * set.
 */
using UnityEngine;

public class GameButton : EventDispatcher
{
	public bool onceClick;
	public bool ButtonWait;
	public float PressAlpha = 0.8f;
	public float ButtonWaitTime = 1f;
	private SpriteRenderer sr;
	
	private void Start ()
	{
		sr = GetComponent<SpriteRenderer>();
	}
	
	private void OnMouseDown ()
	{
		if (sr != null)
		{
			sr.color = new Color(1f, 1f, 1f, PressAlpha);
		}
	}
	
	private void OnMouseUp ()
	{
		if (sr != null)
		{
			sr.color = new Color(1f, 1f, 1f, 1f);
		}
		dispatch(Event.EVENT_MOUSE_UP);
		if (onceClick && gameObject.activeSelf)
		{
			gameObject.collider2D.enabled = false;
			if (ButtonWait)
			{
				StartCoroutine("Enable");
			}
		}
	}
	
	private void OnEnable ()
	{
		if (onceClick)
		{
			gameObject.collider2D.enabled = true;
		}
	}
	
	private System.Collections.IEnumerator Enable ()
	{
		yield return new WaitForSeconds(ButtonWaitTime);
		gameObject.collider2D.enabled = true;
	}
	
	/// <summary>
	/// Stopping the named coroutine here means a pending re-enable never touches the collider of a
	/// destroyed object.
	/// </summary>
	private void OnDestroy ()
	{
		StopCoroutine("Enable");
	}
}
