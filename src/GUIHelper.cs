/*
 * Static helpers that derive GUI rectangles from a containing rectangle.
 */
using UnityEngine;

public class GUIHelper
{
	public GUIHelper ()
	{
	}
	
	/// <summary>
	/// Insets each side by the tab outline width. For example, (10, 10, 100, 50) with width 4 gives
	/// (14, 14, 92, 42).
	/// </summary>
	public static Rect InnerTabRectFromOuter(Rect outerRect)
	{
		return new Rect(){
				x = outerRect.x + ScreenFitter.getInstance().tabOutlineWidth, 
				width = outerRect.width - ScreenFitter.getInstance().tabOutlineWidth*2, 
				y = outerRect.y + ScreenFitter.getInstance().tabOutlineWidth, 
				height = outerRect.height - ScreenFitter.getInstance().tabOutlineWidth*2};
		
	}
	
	public static Rect TextRectFromCaptionRect(Rect captionRect)
	{
		Rect textRect = new Rect(captionRect);
		
		// Moves the rectangle down by 5% of its height while keeping its size.
		textRect.y += textRect.height*0.05f;
		
		return textRect;
	}
}
