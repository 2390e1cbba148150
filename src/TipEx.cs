/*
 * Schedules and shows a hint window after a delay. Start creates a timer and asks for hint 0 at
 * (0, 2) after one second. ShowHint cancels any pending timer and, if no window is open, has the
 * timer call ShowTip, which builds the window. CreateHintWindows disposes any open window before
 * making a new one, and CloseTipHandle removes the current one so a new hint can be scheduled.
 */
using UnityEngine;
using System.Collections;

public class TipEx : PageInterface{
	public TipWIndowsScript Tipwindows_link;
	private TipWIndowsScript TipObj;
	public IntervalTimer TimerLink;
	private IntervalTimer showing_hint;
	
	public TipEx(){
	}
	
	private IntervalTimer CreateInterTime(){
		IntervalTimer tmp = (IntervalTimer)Instantiate(TimerLink);
		tmp.transform.parent = transform;
		tmp.name = "Timer_"+ IntervalTimer.ID;
		tmp.ClearInterval();
		return tmp;
	}
	
	// Use this for initialization
	private void Start () {
		showing_hint = CreateInterTime();
		Hashtable Para = new Hashtable();
		Para.Add("N",0);
		Para.Add("x",0f);
		Para.Add("y",2f);
		Para.Add("DelayTime",1f);
		
		ShowHint(Para);
	}
		
	public void ShowHint(Hashtable Para1){
		int N = (int)Para1["N"];
		float DelayTime = (float)Para1["DelayTime"];
		// Cancelling comes first, so a call with a negative N still stops a pending hint without
		// scheduling a new one.
		if(showing_hint !=null ){
			showing_hint.ClearInterval();
		}
			
		if(N >=0 && TipObj == null){
			Hashtable Para = new Hashtable();
			Para.Add("N",N);
			if(Para1.Contains("x")){
				Para.Add("x",(float)Para1["x"]);
				Para.Add("y",(float)Para1["y"]);
			}
			showing_hint.StartIntervalOneTime("ShowTip",Para,gameObject,DelayTime,0f);
		}
	}
	
	public void ShowTip(Hashtable Para){
		if(showing_hint !=null ){
			showing_hint.ClearInterval();
		}
		int N = (int)Para["N"];
		// Only hint numbers 0 to 11 create a window; any other number does nothing.
		switch(N){
		case 0 :
		case 1 :
		case 2 :
		case 3 :
		case 4 :
		case 5 :
		case 6 :
		case 7 :
		case 8 :
		case 9 :
		case 10 :
		case 11 :
			Hashtable Para1 = new Hashtable();
			Para1.Add("x",(float)Para["x"]);
			Para1.Add("y",(float)Para["y"]);
			Para1.Add("N",N);
			TipObj = CreateHintWindows();
			TipObj.init(Para1);
			break;
		}
	}
		
	private TipWIndowsScript CreateHintWindows(){
		if(TipObj != null){
			TipObj.Dispose();
			TipObj = null;
		}
		
		TipWIndowsScript tmp_obj = (TipWIndowsScript)Instantiate(Tipwindows_link);
		tmp_obj.transform.parent = transform;
		tmp_obj.Game = this;
		return tmp_obj;
	}
	
	public void CloseTipHandle(){
		if(TipObj !=null){
			TipObj.Dispose();
			TipObj = null;
		}
	}
}
