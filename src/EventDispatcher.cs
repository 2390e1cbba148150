/*
 * Keeps listeners in one table keyed by event name or integer ID, each key holding a list of
 * handlers in the order they were added. Adding the same handler twice makes it run twice, and
 * removing it takes out one copy. Dispatching runs a snapshot of the key's list, calling plain
 * handlers with no argument and data handlers with a new CEvent that wraps the data. The dispatch
 * and dispatchEvent methods behave alike.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Flash style event dispatcher. Listeners are kept per key (a name or an ID), plain or taking a
/// CEvent that carries the data.
/// </summary>
public class EventDispatcher : MonoBehaviour, IDispatcher
{
	/// <summary>
	/// String and boxed int keys live side by side; the int 5 and the string "5" are different
	/// keys, while two boxed 5s compare equal.
	/// </summary>
	private Hashtable listeners = new Hashtable();

	private void add(object key, Delegate handler){
		if(!listeners.Contains(key)){
			listeners.Add(key, new ArrayList());
		}
		(listeners[key] as ArrayList).Add(handler);
	}

	private void remove(object key, Delegate handler){
		if(listeners.Contains(key)){
			(listeners[key] as ArrayList).Remove(handler);
		}
	}

	/// <summary>
	/// Calls a copy of the key's list, so a handler may add or remove listeners.
	/// </summary>
	private void call(object key, object data){
		if(!listeners.Contains(key)){
			return;
		}
		ArrayList tmp = new ArrayList(listeners[key] as ArrayList);
		for(int i=0;i<tmp.Count;i++){
			// Only the two handler kinds can be added, so any entry that is not a plain handler is
			// a data handler, and each data handler gets its own CEvent.
			if(tmp[i] is EventHandlerFunction){
				(tmp[i] as EventHandlerFunction)();
			}else{
				(tmp[i] as DataEventHandlerFunction)(new CEvent(data));
			}
		}
	}

	public void addEventListener(String eventName, EventHandlerFunction handler){ add(eventName, handler); }
	public void addEventListener(int eventID, EventHandlerFunction handler){ add(eventID, handler); }
	public void addEventListener(String eventName, DataEventHandlerFunction handler){ add(eventName, handler); }
	public void addEventListener(int eventID, DataEventHandlerFunction handler){ add(eventID, handler); }
	public void removeEventListener(String eventName, EventHandlerFunction handler){ remove(eventName, handler); }
	public void removeEventListener(int eventID, EventHandlerFunction handler){ remove(eventID, handler); }
	public void removeEventListener(String eventName, DataEventHandlerFunction handler){ remove(eventName, handler); }
	public void removeEventListener(int eventID, DataEventHandlerFunction handler){ remove(eventID, handler); }
	public void dispatchEvent(int eventID){ call(eventID, null); }
	public void dispatchEvent(int eventID, object data){ call(eventID, data); }
	public void dispatchEvent(String eventName){ call(eventName, null); }
	public void dispatchEvent(String eventName, object data){ call(eventName, data); }
	public void dispatch(int eventID){ call(eventID, null); }
	public void dispatch(int eventID, object data){ call(eventID, data); }
	public void dispatch(String eventName){ call(eventName, null); }
	public void dispatch(String eventName, object data){ call(eventName, data); }

	public void clearEvents(){
		listeners.Clear();
	}
}
