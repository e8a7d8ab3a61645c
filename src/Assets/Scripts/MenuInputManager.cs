using UnityEngine;

public class MenuInputManager
{
	public static bool upPressed;
	public static bool downPressed;
	public static bool leftPressed;
	public static bool rightPressed;
	public static bool selectPressed;
	public static bool backPressed;
	public static bool startPressed;

	// true once a key or pad is used, false again when the mouse is clicked
	public static bool physicalControlsActive;

	public static readonly string[] buttonNames = { "Ouya DPad Up", "Ouya DPad Down", "Ouya DPad Left", "Ouya DPad Right" };

	// Reads this frame's input; each flag is true on the frame its key or button goes down.
	public static void Update()
	{
		upPressed = Input.GetKeyDown(KeyCode.UpArrow) || Input.GetButtonDown(buttonNames[0]);
		downPressed = Input.GetKeyDown(KeyCode.DownArrow) || Input.GetButtonDown(buttonNames[1]);
		leftPressed = Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetButtonDown(buttonNames[2]);
		rightPressed = Input.GetKeyDown(KeyCode.RightArrow) || Input.GetButtonDown(buttonNames[3]);
		selectPressed = Input.GetKeyDown(KeyCode.Space);
		backPressed = Input.GetKeyDown(KeyCode.Escape);
		startPressed = Input.GetKeyDown(KeyCode.Return);

		if (upPressed || downPressed || leftPressed || rightPressed || selectPressed || backPressed || startPressed)
		{
			physicalControlsActive = true;
		}
		else if (Input.GetMouseButtonDown(0))
		{
			physicalControlsActive = false;
		}
	}

	public static void ClearStatus()
	{
		upPressed = false;
		downPressed = false;
		leftPressed = false;
		rightPressed = false;
		selectPressed = false;
		backPressed = false;
		startPressed = false;
	}
}
