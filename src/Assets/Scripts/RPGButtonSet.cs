// The six buttons the RPG scene shows at a time: three down the left, three down the right.
public class RPGButtonSet
{
	public RPGButton[] buttons;

	public RPGButtonSet()
	{
		buttons = new RPGButton[6];
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i] = new RPGButton();
		}
		reset();
	}

	// back off screen, ready to slide in, keeping what they show
	public void reset()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].x = ScreenFitter.getInstance().rpgButtonHiddenXs[i];
			buttons[i].y = ScreenFitter.getInstance().rpgButtonHiddenYs[i];
		}
	}
}
