/*
 * A trail object with a rotating head child that is moved and steered from outside. ReadyToDispose
 * starts a coroutine that, half a second later, destroys the head and then the trail.
 * CreateDisStar can spawn narrow-scale sparks drifting along y at a given point.
 */
using UnityEngine;
using System.Collections;

public class TrailLine_style : MonoBehaviour
{
	
	public Effect_starDis StarDis_link;
	public GameObject TrailHead_link;
	
	private GameObject TrailHeadObj;

	
	public TrailLine_style ()
	{
		
	}
	
	public void init ()
	{
		// The head is parented to the trail, so it follows ChangePos. Its world z rotation is set
		// directly.
		TrailHeadObj = (GameObject)UnityEngine.Object.Instantiate (TrailHead_link);
		TrailHeadObj.transform.parent = transform;
	}

	public void ChangePos(float pox, float poy)
	{
		transform.position = new Vector3 (pox, poy, 0);
	}

	public void SetHeadEulerAngles(float angle)
	{
		TrailHeadObj.transform.eulerAngles = new Vector3 (0, 0, angle);
	}
	
	public void ReadyToDispose ()
	{	
		StartCoroutine (Dispose ());
	}
	
	public void CreateDisStar(float tmp_x,float tmp_y,float pow_add)
	{
		
		Effect_starDis obj = (Effect_starDis)UnityEngine.Object.Instantiate (StarDis_link);
		obj.transform.position = new Vector3 (tmp_x, tmp_y, 0);
		
		Hashtable has_obj = new Hashtable ();
		has_obj.Add ("Type", 1);
		has_obj.Add ("ShowPer", 0);
		// A Scale_Cha of 0.001 keeps the shrink rate between 0.02 and 0.021, so sparks last a
		// nearly equal time.
		has_obj.Add ("Scale_Cha", 0.001f);
		has_obj.Add ("power_direct", 1);
		has_obj.Add ("power_add", pow_add);
		
		obj.init (has_obj);
	}
	
	IEnumerator Dispose ()
	{
		
		// The wait runs on this component, so it finishes even after the TrailLine1 that started
		// it is destroyed.
		yield return new WaitForSeconds (0.5f);
		Destroy (TrailHeadObj.gameObject);
		Destroy (gameObject);
	}
	
	
}
