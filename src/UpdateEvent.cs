/// <summary>
/// Pairs a state string with an integer type, both set on construction.
/// </summary>
public class UpdateEvent
{
    public int type;

    public string state = string.Empty;

    public UpdateEvent(string state, int type)
    {
        this.type = type;
        this.state = state;
    }
}
