/// <summary>
/// Event handed to data listeners; data is what the dispatcher was given.
/// </summary>
public class CEvent
{
	public object data;

	public CEvent(object data){
		this.data = data;
	}
}
