using UnityEngine;

public class OuyaInputDebugger
{
	public static bool on = false;
	public static string lastInputString = string.Empty;

	// Keeps the last controller input seen, to show it on screen.
	public static void Update()
	{
		foreach (string button in MenuInputManager.buttonNames)
		{
			if (Input.GetButton(button))
			{
				lastInputString = button;
			}
		}
	}
}
