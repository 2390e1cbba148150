/*
 * Hiding the light deactivates its object. Showing it reactivates the object and scales it up from
 * zero over 0.4 seconds with iTween.
 */
using UnityEngine;

public class LevelIcon : Sprite
{
	public Animator light;
	
	public void SetLightGone (bool BOOL)
	{
		if (BOOL)
		{
			light.gameObject.SetActive(false);
		}
		else
		{
			light.gameObject.SetActive(true);
			iTween.ScaleFrom(light.gameObject, iTween.Hash(new object[] {"scale", new Vector3(0, 0, 0), "time", 0.4}));
		}
	}
	
	/// <summary>
	/// Runs the base Sprite disposal before destroying the GameObject.
	/// </summary>
	public new void Dispose ()
	{
		base.Dispose();
		Destroy(gameObject);
	}
}
