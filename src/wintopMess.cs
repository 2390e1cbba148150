/*
 * Message part: init clones the message art chosen by title_id under itself; height 40 feeds
 * Popup's stacking.
 */
using System.Collections;
using UnityEngine;

public class wintopMess : MonoBehaviour
{
	public GameObject[] message;
	[HideInInspector]
	public int height=40;


	public wintopMess ()
	{
	}

	public void init (Hashtable para)
	{		
		int title_id=(int)para["title_id"];
		
		GameObject aobj = (GameObject) UnityEngine.Object.Instantiate (message [title_id]);
		aobj.transform.parent = transform;
		// Integer division truncates: 40/3 = 13, and 13/200 * 4 = 0.26 down.
		aobj.transform.position = new Vector3 (transform.position.x + 1.1f, transform.position.y - height / 3 / 200f * 4, transform.position.z);
	}



	
	public void Dispose ()
	{

		Destroy (gameObject);
		
	}


}
