/// <summary>
/// One popup part's settings; Popup.init reads type, title_id and ButtonName.
/// </summary>
public class poppara {
	public int type;//窗口类型
	public int title_id;//标题图片id
	public string ButtonName;
	public string imageurl;
	public poppara() {
	}
}
