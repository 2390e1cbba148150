/*
 * Demonstrates the Sprite event system. Start creates one Sprite and registers three handlers on
 * it: two keyed by a string and an int that take no data, and one that receives a CEvent carrying
 * a payload. Two OnGUI buttons dispatch those events, the second with an EventData object, and
 * each handler just prints.
 */
using UnityEngine;

/// <summary>
/// Sample payload object attached to a dispatched event.
/// </summary>
public class EventData
{
	public int id;
	public string Name;
	
	public EventData(int id,string Name){
		this.id = id;
		this.Name = Name;
	}
}

public class EventEx:MonoBehaviour {
	public Sprite empty_link;
	private Sprite event_1_obj;
	private string EVENT_1_CLICK_STRING = "EVENT_1_CLICK";
	private int EVENT_1_CLICK_INT = 1;
	private string EVENT_2_CLICK_STRING_DATA = "EVENT_2_CLICK_STRING_DATA";
	
	public EventEx()
	{
	}
	
	private void Start(){
		//创建一个Sprite的实例
		event_1_obj = (Sprite)Instantiate(empty_link);
		event_1_obj.transform.parent = transform;
		
		//给该事件对象添加3个监听器
		event_1_obj.addEventListener(EVENT_1_CLICK_STRING,new EventHandlerFunction(Event_1_handle_string));
		event_1_obj.addEventListener(EVENT_1_CLICK_INT,new EventHandlerFunction(Event_1_handle_int));
		event_1_obj.addEventListener(EVENT_2_CLICK_STRING_DATA,new DataEventHandlerFunction(Event_2_handle_string_data));
	}
		
	private void OnGUI(){
		// Font size scales with the screen, for example 40 at a height of 800.
		GUI.skin.button.fontSize = (int)(0.05f * Screen.height);
		//测试派发事件1
		Rect push_but1 = new Rect(0.1f*Screen.width,0.05f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but1,"Test Event_1")){
			event_1_obj.dispatch(EVENT_1_CLICK_STRING);
			event_1_obj.dispatch(EVENT_1_CLICK_INT);
		}
				
		//测试派发事件2
		Rect push_but2 = new Rect(0.1f*Screen.width,0.175f*Screen.height,0.8f*Screen.width,0.1f*Screen.height);
		if(GUI.Button(push_but2,"Test Event_2")){
			EventData edata = new EventData(100,"TEST USER");
			event_1_obj.dispatch(EVENT_2_CLICK_STRING_DATA,edata);
		}
	}
	
	/*
	 * 事件接受函数
	 * 
	 */
	private void Event_1_handle_string(){
		print("Event_1_handle_string");
	}
	
	
	private void Event_1_handle_int(){
		print("Event_1_handle_int");
	}
	
	private void Event_2_handle_string_data(CEvent C_data){
		// The payload arrives in the CEvent's data field and is cast back to EventData.
		EventData Edate = C_data.data  as EventData;
		print("Event_2_handle_string_data=="+Edate.id+"====="+Edate.Name);
	}
}
