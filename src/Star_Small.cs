/// <summary>
/// A Sprite subclass with no members beyond an empty constructor.
/// </summary>
public class Star_Small : Sprite
{
	public Star_Small(){
		
	}
}
