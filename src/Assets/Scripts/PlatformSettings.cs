public class PlatformSettings
{
	public const int WEB = 0;
	public const int IOS = 1;
	public const int ANDROID = 2;

	// Which platform this build is for: keyboard and mouse on the web.
	public static int TARGET = WEB;
	public static bool FOR_OUYA = false;

	// Set while an ad is up; the shop and the RPG scene take it down.
	public static bool showingAd = false;
}
