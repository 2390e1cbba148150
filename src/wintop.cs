/*
 * Title part: init clones the title art chosen by title_id under itself; height 42 is what Popup
 * stacks by.
 */
using System.Collections;
using UnityEngine;

public class wintop : MonoBehaviour
{
	public GameObject[] title;
	[HideInInspector]
	public int height=42;

	public wintop ()
	{
	}

	public void init (Hashtable para)
	{		
		int title_id=(int)para["title_id"];

		GameObject aobj = (GameObject) UnityEngine.Object.Instantiate (title [title_id]);
		aobj.transform.parent = transform;
		// height / 3 is integer division: 42/3 = 14, and 14/200 * 4 = 0.28 down.
		aobj.transform.position = new Vector3 (transform.position.x + 1.1f, transform.position.y - height / 3 / 200f * 4, transform.position.z);
	}
	
	public void Dispose ()
	{
		Destroy (gameObject);
		
	}
}
