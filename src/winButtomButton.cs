/*
 * Bottom button part: init clones the title art picked by title_id and registers ButtonHandle for
 * mouse-up on ButtonBG, which passes ButtonName to Popup_Root.DoButtonHandle to start the popup's
 * hide.
 */
using System.Collections;
using UnityEngine;

public class winButtomButton : MonoBehaviour
{
	public GameObject[] title;
	[HideInInspector]
	public int height=40;

	[HideInInspector]
	public Popup Popup_Root;
	private string ButtonName;
	public GameButton ButtonBG;
	
	public winButtomButton ()
	{
	}

	public void init (Hashtable para)
	{
		ButtonName= (string)para ["ButtonName"];	
		int title_id=(int)para["title_id"];
		GameObject aobj = (GameObject) UnityEngine.Object.Instantiate (title [title_id]);
		aobj.transform.parent = transform;
		// Art goes half the 40 height down, 40/200 = 0.2 world units, and 1.1 right, which Popup's
		// centring cancels.
		aobj.transform.position = new Vector3 (transform.position.x + 1.1f, transform.position.y - height / 200f, transform.position.z);
		ButtonBG.addEventListener(Event.EVENT_MOUSE_UP, new EventHandlerFunction(ButtonHandle));
	}

	void ButtonHandle(){
		Popup_Root.DoButtonHandle(ButtonName);
	}
	
	public void Dispose ()
	{
		Popup_Root = null;
		Destroy (gameObject);
		
	}


}
