/// <summary>
/// Holds a static full-version flag, set to true, and an empty Init.
/// </summary>
public class GameVersionManager
{
	public static bool fullVersionEnabled = true;
	
	public static void Init() {}
}
