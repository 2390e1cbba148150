/// <summary>
/// Holds a string constant that names the mouse-up event; instances carry no state.
/// </summary>
public class Event
{
	public static string EVENT_MOUSE_UP = "mouse_up";
	
	
	public Event ()
	{
	}
	
	
}
