/*
 * Image part: init starts a coroutine that downloads a PNG from an address built from GameData,
 * then puts the texture on the Images renderer in the PopWin1 sorting layer.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class winImageload : MonoBehaviour
{

	[HideInInspector]
	public int height=80;

	[HideInInspector]
	public Popup Popup_Root;

	public GameObject Images;

	public winImageload ()
	{
	}

	public void init (Hashtable para)
	{

		downloadPicture();
	}
	
	public void downloadPicture()
	{
		StartCoroutine( GETTexture( GameData.ServerHost+GameData.image_Path+GameData.tujian_icon+".png") );
	}

	IEnumerator GETTexture(string picURL) {
		WWW wwwTexture = new WWW(picURL);
		yield return wwwTexture;
		// On failure only a log line is written and Images keeps its current texture.
		if (wwwTexture.error != null) {
			Debug.Log("error :" + wwwTexture.error);
		} else {
			Texture2D mPicture = wwwTexture.texture;
			Images.renderer.sortingLayerName = "PopWin1";
			Images.renderer.material.mainTexture = mPicture;
		}
	}
	
	public void Dispose ()
	{
		Popup_Root = null;
		Destroy (gameObject);
		
	}


}
