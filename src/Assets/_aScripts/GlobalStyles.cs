/*
 * Keeps one shared set of IMGUI styles and fonts, created lazily by getInstance. The constructor
 * scales six font sizes from the screen height and builds the invisible and near-white styles.
 * init then builds the per-size style arrays from fonts that callers must assign beforehand. The
 * size constants SMALL through SPEECH_BUBBLE index every six-slot array.
 */
using System;
using UnityEngine;

public class GlobalStyles
{
	private static GlobalStyles instance;
	
	public GUIStyle buttonStyle = null;
	public Font buttonFont = null;
	
	/// <summary>
	/// These are indices 0 to 5 into the six-element size, font and style arrays. They are plain
	/// static fields, so reassigning one would change which slot every caller reads.
	/// </summary>
	public static int SMALL = 0;
	public static int SMALL_MEDIUM =1;
	public static int MEDIUM = 2;
	public static int MEDIUM_LARGE = 3;
	public static int LARGE = 4;
	public static int SPEECH_BUBBLE = 5;
	
	public GUIStyle[] buttonStyles = new GUIStyle[6];
	public GUIStyle[] normalStyles = new GUIStyle[6];
	public GUIStyle[] whiteStyles = new GUIStyle[6];
	public GUIStyle[] yellowStyles = new GUIStyle[6];
	public GUIStyle[] blackStyles = new GUIStyle[6];
	public GUIStyle[] redStyles = new GUIStyle[6];
	public GUIStyle[] leftButtonStyles = new GUIStyle[6];
	public GUIStyle[] specialStyles = new GUIStyle[6];
	public GUIStyle[] comicStyles = new GUIStyle[6];
	public GUIStyle[] speechBubbleStyles = new GUIStyle[6];
	
	public GUIStyle nearWhiteBoxStyle;
	
	
	public Font[] fonts = new Font[6];
	public Font[] specialFonts = new Font[6];
	public Font[] comicFonts = new Font[6];
	
	public int[] fontSizes = new int[6];
	
	public GUIStyle invisibleButtonStyle = new GUIStyle();
	
	public GlobalStyles()
	{
		
		Texture2D trans = new Texture2D(1,1);
		Color transCol = new Color(0,0,0,0);
		trans.SetPixel(0,0,transCol);
		trans.Apply();
		
		// The normal and hover backgrounds, both on and off, are set to a fully transparent pixel,
		// so a button using this style shows only its text while still taking clicks.
		invisibleButtonStyle.normal.background = trans;
		invisibleButtonStyle.onNormal.background = trans;
		invisibleButtonStyle.hover.background = trans;
		invisibleButtonStyle.onHover.background = trans;
		invisibleButtonStyle.alignment = TextAnchor.MiddleCenter;

		
		// Sizes are authored for a 450-pixel-tall screen: at 900 pixels the ratio is 2, so MEDIUM
		// becomes 30 and LARGE 92; at 225 pixels SMALL becomes 4. Screen.height is read only here,
		// so the sizes stay fixed at the height seen on the first getInstance call.
		float ratio = Screen.height / 450.0f;
		
		fontSizes[SMALL] = (int)Math.Round( ratio * 8 );
		fontSizes[SMALL_MEDIUM] = (int)Math.Round( ratio * 12 );
		fontSizes[MEDIUM] = (int)Math.Round( ratio * 15 );
		fontSizes[MEDIUM_LARGE] = (int)Math.Round( ratio * 32 );
		fontSizes[LARGE] = (int)Math.Round( ratio * 46 );
		fontSizes[SPEECH_BUBBLE] = (int)Math.Round( ratio * 17 );
		
		// Clamps each size into 1..200. For example, a ratio of 0.05 makes SMALL 0.4, which rounds
		// to 0 and is raised to 1.
		for ( int i = 0; i < fontSizes.Length; ++i )
		{
			if ( fontSizes[i] < 1 ) { fontSizes[i] = 1; }
			else if ( fontSizes[i] > 200 ) { fontSizes[i] = 200; }
		}
		
		Texture2D niceNearWhite = new Texture2D(1,1);
		niceNearWhite.SetPixel(0,0,new Color(.9f,.9f,.9f));
		niceNearWhite.Apply();
		
		nearWhiteBoxStyle = new GUIStyle();
		nearWhiteBoxStyle.normal.background = niceNearWhite;
	}
	
	/// <summary>
	/// Call this only after buttonFont and comicFonts are assigned, because each style copies the
	/// font reference at this moment. Until it runs, the style arrays hold nulls. getInstance does
	/// not call it, and calling it again replaces every style with new objects.
	/// </summary>
	public void init()
	{
		// One-pixel, 80% opaque black texture, shared as the background of buttonStyle and of
		// every leftButtonStyles entry.
		Texture2D buttonColor = new Texture2D(1,1);
		Color buttonCol = new Color(0,0,0,.8f);
		buttonColor.SetPixel(0,0,buttonCol);
		buttonColor.Apply();
		
		buttonStyle = new GUIStyle();
		buttonStyle.normal.textColor = new Color(1,1,1);
		buttonStyle.onNormal.textColor = new Color(1,1,1);
		buttonStyle.onHover.textColor = new Color(.6f,.6f,.6f);
		buttonStyle.hover.textColor = new Color(.6f,.6f,.6f);
		buttonStyle.normal.background = buttonColor;
		buttonStyle.onNormal.background = buttonColor;
		buttonStyle.hover.background = buttonColor;
		buttonStyle.onHover.background = buttonColor;
		buttonStyle.alignment = TextAnchor.MiddleCenter;
		buttonStyle.font = buttonFont;
		
		// fontSizes has six slots, so this fills slots 0 to 5 of every style array, each paired
		// with the comicFonts entry at the same index.
		for ( int i = 0; i < fontSizes.Length; ++i )
		{
			// Dark grey text that turns mid grey on hover, with no background set, so these
			// buttons draw text only.
			buttonStyles[i] = new GUIStyle();
			buttonStyles[i].normal.textColor = new Color(.2f,.2f,.2f);
			buttonStyles[i].onNormal.textColor = new Color(.2f,.2f,.2f);
			buttonStyles[i].onHover.textColor = new Color(.5f,.5f,.5f);
			buttonStyles[i].hover.textColor = new Color(.5f,.5f,.5f);
			buttonStyles[i].alignment = TextAnchor.MiddleCenter;
			buttonStyles[i].font = comicFonts[i];
			
			leftButtonStyles[i] = new GUIStyle();
			leftButtonStyles[i].normal.textColor = new Color(.9f,.9f,.9f);
			leftButtonStyles[i].onNormal.textColor = new Color(.9f,.9f,.9f);
			leftButtonStyles[i].onHover.textColor = new Color(.7f,.7f,0);
			leftButtonStyles[i].hover.textColor = new Color(.7f,.7f,0);
			leftButtonStyles[i].normal.background = buttonColor;
			leftButtonStyles[i].onNormal.background = buttonColor;
			leftButtonStyles[i].hover.background = buttonColor;
			leftButtonStyles[i].onHover.background = buttonColor;
			leftButtonStyles[i].alignment = TextAnchor.MiddleLeft;
			leftButtonStyles[i].font = comicFonts[i];
			
			normalStyles[i] = new GUIStyle();
			normalStyles[i].normal.textColor = new Color(.2f,.2f,.2f,1.0f);
			normalStyles[i].alignment = TextAnchor.MiddleCenter;
			normalStyles[i].font = comicFonts[i];
			
			specialStyles[i] = new GUIStyle();
			specialStyles[i].normal.textColor = new Color(.2f,.2f,.2f,1.0f);
			specialStyles[i].alignment = TextAnchor.MiddleCenter;
			specialStyles[i].font = comicFonts[i];
			
			comicStyles[i] = new GUIStyle();
			comicStyles[i].normal.textColor = new Color(.2f,.2f,.2f,1.0f);
			comicStyles[i].alignment = TextAnchor.UpperLeft;
			comicStyles[i].font = comicFonts[i];
			
			speechBubbleStyles[i] = new GUIStyle();
			speechBubbleStyles[i].normal.textColor = new Color(.2f,.2f,.2f,1.0f);
			speechBubbleStyles[i].alignment = TextAnchor.UpperLeft;
			speechBubbleStyles[i].font = comicFonts[i];
			
			whiteStyles[i] = new GUIStyle();
			whiteStyles[i].normal.textColor = new Color(.9f,.9f,.9f,1.0f);
			whiteStyles[i].alignment = TextAnchor.MiddleCenter;
			whiteStyles[i].font = comicFonts[i];
			
			yellowStyles[i] = new GUIStyle();
			yellowStyles[i].normal.textColor = new Color(1f,1f,0,1.0f);
			yellowStyles[i].alignment = TextAnchor.MiddleCenter;
			yellowStyles[i].font = comicFonts[i];
			
			blackStyles[i] = new GUIStyle();
			blackStyles[i].normal.textColor = new Color(0,0,0,1.0f);
			blackStyles[i].alignment = TextAnchor.MiddleCenter;
			blackStyles[i].font = comicFonts[i];
			
			redStyles[i] = new GUIStyle();
			redStyles[i].normal.textColor = new Color(1,0,0,1.0f);
			redStyles[i].alignment = TextAnchor.MiddleCenter;
			redStyles[i].font = comicFonts[i];
		}
	}
	
	/// <summary>
	/// Creates the single instance on the first call and returns that same object afterwards; the
	/// constructor, and its read of Screen.height, runs only then.
	/// </summary>
	public static GlobalStyles getInstance()
	{
		if ( instance == null )
		{
			instance = new GlobalStyles();
		}
		return instance;
	}

}
