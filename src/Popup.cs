/*
 * Builds a popup from a list of part settings: each entry clones one of five part prefabs, stacks
 * it under the parts before it and passes it its art index and button name. A second pass shifts
 * every part so the stack is centred, then the base init plays the scale-in tween. Button parts
 * hold a reference back to this popup, and a click calls DoButtonHandle, which starts the base
 * hide tween. Dispose destroys each part and then the popup.
 */
using System;
using System.Collections;
using UnityEngine;

public class Popup : WindowsBase {

	private int window_width = 220;
	private int window_height;
	private float init_x;
	/// <summary>
	/// Running height of the parts stacked so far, in units of 1/100 world unit; it starts at 0 and
	/// grows by each part's height in entry order.
	/// </summary>
	private float init_y;
	/// <summary>
	/// Prefabs cloned by init: this one for type 0, the next three for types 1 to 3,
	/// winImageload_link for type 4.
	/// </summary>
	public wintop wintop_link;
	public wintopMess wintopMess_link;
	public wincenterbutton wincenterbutton_link;

	public winButtomButton winButtomButton_link;

	/// <summary>
	/// Parts in creation order; both the centring pass and Dispose walk it.
	/// </summary>
	private ArrayList ObjAry;
	public winImageload winImageload_link;

	
	public Popup() {
		
	}

	/// <summary>
	/// popAry holds poppara entries, and a type outside 0 to 4 adds nothing; the popup's transform
	/// needs a parent, since every part is placed from the parent's position.
	/// </summary>
	public void init (ArrayList popAry) {
		ObjAry = new ArrayList();
		for(int i=0;i<popAry.Count;i++){
			poppara para = popAry[i] as poppara;
			if(para.type == 0){
				wintop aWintop = (wintop) UnityEngine.Object.Instantiate(wintop_link);
	            aWintop.transform.parent = transform;
		   		// A part's top goes init_y/100 below the parent before its own height is added:
		   		// after a 42 title, the next part starts 0.42 lower.
		   		aWintop.transform.position = new Vector3(transform.parent.position.x,transform.parent.position.y - init_y/100,transform.parent.position.z);
		   		init_y += aWintop.height;
				Hashtable para2 = new Hashtable();
				para2.Add("title_id",para.title_id);
				aWintop.init(para2);
				ObjAry.Add(aWintop);
			}else if(para.type == 1){
				wintopMess aWintopMess = (wintopMess) UnityEngine.Object.Instantiate(wintopMess_link);
	            aWintopMess.transform.parent = transform;
				aWintopMess.transform.parent = transform;
		   		aWintopMess.transform.position = new Vector3(transform.parent.position.x,transform.parent.position.y - init_y/100,transform.parent.position.z);
		   		init_y += aWintopMess.height;
				Hashtable para2 = new Hashtable();
				para2.Add("title_id",para.title_id);
				para2.Add("ButtonName",para.ButtonName);
				aWintopMess.init(para2);
				ObjAry.Add(aWintopMess);
			}else if (para.type == 2){
				wincenterbutton aWincenterbutton = (wincenterbutton) UnityEngine.Object.Instantiate(wincenterbutton_link);
	            aWincenterbutton.transform.parent = transform;
		   		aWincenterbutton.transform.position = new Vector3(transform.parent.position.x,transform.parent.position.y - init_y/100,transform.parent.position.z);
		   		init_y += aWincenterbutton.height;
				Hashtable para2 = new Hashtable();
				para2.Add("title_id",para.title_id);
				para2.Add("ButtonName",para.ButtonName);
				// Popup_Root lets the button call DoButtonHandle on this popup when clicked.
				aWincenterbutton.Popup_Root = this;
				aWincenterbutton.init(para2);
				ObjAry.Add(aWincenterbutton);
			}else if (para.type == 3){
				winButtomButton aWinButtomButton = (winButtomButton) UnityEngine.Object.Instantiate(winButtomButton_link);
	            aWinButtomButton.transform.parent = transform;
		   		aWinButtomButton.transform.position = new Vector3(transform.parent.position.x,transform.parent.position.y - init_y/100,transform.parent.position.z);
		   		init_y += aWinButtomButton.height;
				Hashtable para2 = new Hashtable();
				para2.Add("title_id",para.title_id);
				para2.Add("ButtonName",para.ButtonName);
				aWinButtomButton.Popup_Root = this;
				aWinButtomButton.init(para2);
				ObjAry.Add(aWinButtomButton);
			}else if (para.type == 4){
				winImageload aWinImageload = (winImageload) UnityEngine.Object.Instantiate(winImageload_link);
	            aWinImageload.transform.parent = transform;
		   		aWinImageload.transform.position = new Vector3(transform.parent.position.x,transform.parent.position.y - init_y/100,transform.parent.position.z);
		   		init_y += aWinImageload.height;
				Hashtable para2 = new Hashtable();
				aWinImageload.init(para2);
				ObjAry.Add(aWinImageload);
			}
		}
		// Centring pass runs after all heights are summed, so every part shifts by the same
		// amount. Example: title 42 plus message 40 plus bottom button 40 gives init_y 122, and
		// each part moves up 0.61 world units and left 1.1.
		for(int i=0;i<ObjAry.Count;i++){
			if(ObjAry[i] is wintop){
				wintop aWintop = ObjAry[i] as wintop;
		   		// The child art placed 1.1 right in each part's init moves with its part, so this
		   		// 1.1 left shift returns the art to the parent's x.
		   		aWintop.transform.position = new Vector3(aWintop.transform.position.x-1.1f,aWintop.transform.position.y + init_y/2/100,aWintop.transform.position.z);
			}else if(ObjAry[i] is wintopMess){
				wintopMess aWintopMess = ObjAry[i] as wintopMess;
		   		aWintopMess.transform.position = new Vector3(aWintopMess.transform.position.x-1.1f,aWintopMess.transform.position.y + init_y/2/100,aWintopMess.transform.position.z);
			}else if(ObjAry[i] is wincenterbutton){
				wincenterbutton aWincenterbutton = ObjAry[i] as wincenterbutton;
		   		aWincenterbutton.transform.position = new Vector3(aWincenterbutton.transform.position.x-1.1f,aWincenterbutton.transform.position.y + init_y/2/100,aWincenterbutton.transform.position.z);
			}else if(ObjAry[i] is winButtomButton){
				winButtomButton aWinButtomButton = ObjAry[i] as winButtomButton;
				aWinButtomButton.transform.position = new Vector3(aWinButtomButton.transform.position.x-1.1f,aWinButtomButton.transform.position.y + init_y/2/100,aWinButtomButton.transform.position.z);
			}else if (ObjAry[i] is winImageload){
				winImageload aWinImageload = ObjAry[i] as winImageload;
				aWinImageload.transform.position = new Vector3(aWinImageload.transform.position.x-1.1f,aWinImageload.transform.position.y + init_y/2/100,aWinImageload.transform.position.z);
			}
		}
		// Layout finishes before the scale-from-zero tween starts, so parts are placed against the
		// popup's full scale.
		init();
	}

	/// <summary>
	/// Called by a button part with its ButtonName, which rides through Hide to the tween's
	/// completion.
	/// </summary>
	public void DoButtonHandle(string Name){
		Hide(Name);
	}

	/// <summary>
	/// Forwards the name from Hide to Game.PopUpCloseHandle; Game must be assigned by then.
	/// </summary>
	protected void WindowsOut(string Type) {

		Game.PopUpCloseHandle(Type);
	}

	/// <summary>
	/// Each part destroys its own object, then base.Dispose clears Game.
	/// </summary>
	public void Dispose() {
		for(int i=0;i<ObjAry.Count;i++){
			if(ObjAry[i] is wintop){
				wintop aWintop = ObjAry[i] as wintop;
				aWintop.Dispose();
			}else if(ObjAry[i] is wintopMess){
				wintopMess aWintopMess = ObjAry[i] as wintopMess;
				aWintopMess.Dispose();
			}else if(ObjAry[i] is wincenterbutton){
				wincenterbutton aWincenterbutton = ObjAry[i] as wincenterbutton;
				aWincenterbutton.Dispose();
			}else if(ObjAry[i] is winButtomButton){
				winButtomButton aWinButtomButton = ObjAry[i] as winButtomButton;
				aWinButtomButton.Dispose();
			}else if(ObjAry[i] is winImageload){
				winImageload aWinImageload = ObjAry[i] as winImageload;
				aWinImageload.Dispose();
			}
		}
		ObjAry=null;
		base.Dispose();
		Destroy (gameObject);
	}
}
