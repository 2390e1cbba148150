/*
 * Declares two listener shapes, one with no arguments and one taking a CEvent. Also declares an
 * interface for adding, removing and firing listeners. Each operation can be keyed by a string
 * name or an integer ID, and firing can carry an optional data object.
 */
using System;

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);



public interface IDispatcher
{
	void addEventListener(String eventName, EventHandlerFunction handler);

	void addEventListener(int eventID, EventHandlerFunction handler);

	void addEventListener(String eventName, DataEventHandlerFunction handler);

	void addEventListener(int eventID, DataEventHandlerFunction handler);

	void removeEventListener(String eventName, EventHandlerFunction handler);

	void removeEventListener(int eventID, EventHandlerFunction handler);

	void removeEventListener(String eventName, DataEventHandlerFunction handler);

	void removeEventListener(int eventID, DataEventHandlerFunction handler);
	
	void dispatchEvent (int eventID);
	
	void dispatchEvent (int eventID,object data);
	
	void dispatchEvent (String eventName);
	
	void dispatchEvent (String eventName,object data);

	
	void dispatch (int eventID);
	
	void dispatch (int eventID,object data);
	
	void dispatch (String eventName);
	
	void dispatch (String eventName,object data);
	
	/// <summary>
	/// No overload takes a key, so clearing is not limited to a single event name or ID.
	/// </summary>
	void clearEvents();
	

}
