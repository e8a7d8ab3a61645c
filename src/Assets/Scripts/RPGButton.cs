// One button of an RPGButtonSet: its caption, what pressing it does (actionCode, actionArg) and where it is.
public class RPGButton
{
	public string caption = string.Empty;
	public int actionCode;
	public int actionArg;
	public bool visible;
	public float x;
	public float y;

	public void setup(string newCaption, int newActionCode, int newActionArg)
	{
		caption = newCaption;
		actionCode = newActionCode;
		actionArg = newActionArg;
		visible = true;
	}
}
