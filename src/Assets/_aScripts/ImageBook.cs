/*
 * Shows a paged picture book through IMGUI: one page texture at a time, loaded from Resources by
 * its path in pages, plus Previous, Done and Next tabs whose rectangles come from ScreenFitter.
 * Only the current page is kept; turning a page destroys the old copy and instantiates the next
 * one, wrapping at both ends. This is a plain class, so its OnGUI has to be called from a host's
 * OnGUI every frame.
 */
using System;
using UnityEngine;

public class ImageBook
{
	private string[] pages;
	
	private Texture2D currentPageTexture = null;
	private Texture2D blackTexture;
	private Texture2D whiteTexture;
	
	private int currentPage = 0;
	
	private string doneScene;
	
	public ImageBook( string[] thePages, string theDoneScene )
	{
		pages = thePages;
		doneScene = theDoneScene;
		
		// pages must have at least one entry, because page 0 is loaded immediately.
		currentPageTexture = ( UnityEngine.Object.Instantiate( Resources.Load( pages[0] ) ) as Texture2D );
		blackTexture = ( UnityEngine.Object.Instantiate( Resources.Load( "RPGAssets/BlackTab" ) ) as Texture2D );
		whiteTexture = ( UnityEngine.Object.Instantiate( Resources.Load( "RPGAssets/WhiteTab" ) ) as Texture2D );
	}
	
	private void OnNextPageClick()
	{
		// Wraps to the first page: with three pages, Next from index 2 gives 3, which is reset to
		// 0.
		currentPage++;
		if ( currentPage >= pages.Length )
		{
			currentPage = 0;
		}
		
		// Destroys the instantiated copy of the old page before loading the new one, so page
		// textures do not pile up.
		UnityEngine.Object.Destroy( currentPageTexture );
		currentPageTexture = ( UnityEngine.Object.Instantiate( Resources.Load( pages[currentPage] ) ) as Texture2D );
	}
	
	private void OnPreviousPageClick()
	{
		currentPage--;
		// Wraps to the last page: with three pages, Previous from index 0 gives -1, which becomes
		// 2.
		if ( currentPage < 0 )
		{
			currentPage = pages.Length - 1;
		}
		
		UnityEngine.Object.Destroy( currentPageTexture );
		currentPageTexture = ( UnityEngine.Object.Instantiate( Resources.Load( pages[currentPage] ) ) as Texture2D );
	}
	
	public void OnGUI()
	{
		
		GUI.DrawTexture( ScreenFitter.getInstance().imageBookPageRect, currentPageTexture, ScaleMode.StretchToFill);
		
		

	
		// Each tab is drawn as a black outer rectangle, then a white inner rectangle derived by
		// GUIHelper, then its label. A textless button with GUIStyle.none over the same rectangle
		// takes the click.
		GUI.DrawTexture( ScreenFitter.getInstance().imageBookPreviousPageButtonRect, blackTexture, ScaleMode.StretchToFill, true );
		GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().imageBookPreviousPageButtonRect), whiteTexture, ScaleMode.StretchToFill, true );
		
		GUI.Label( ScreenFitter.getInstance().imageBookPreviousPageButtonRect, "Previous", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE] );
		
		if( GUI.Button( ScreenFitter.getInstance().imageBookPreviousPageButtonRect, "", GUIStyle.none ) )
		{
			OnPreviousPageClick();
		}
		
		
		
		
		
		GUI.DrawTexture( ScreenFitter.getInstance().imageBookDonePageButtonRect, blackTexture, ScaleMode.StretchToFill, true );
		GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().imageBookDonePageButtonRect), whiteTexture, ScaleMode.StretchToFill, true );
		
		GUI.Label( ScreenFitter.getInstance().imageBookDonePageButtonRect, "Done", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE] );
		
		if( GUI.Button( ScreenFitter.getInstance().imageBookDonePageButtonRect, "", GUIStyle.none ) )
		{
			// Leaves the book by loading doneScene directly by name.
			Application.LoadLevel( doneScene );
		}
		
		
		
		
		
		GUI.DrawTexture( ScreenFitter.getInstance().imageBookNextPageButtonRect, blackTexture, ScaleMode.StretchToFill, true );
		GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().imageBookNextPageButtonRect), whiteTexture, ScaleMode.StretchToFill, true );
		
		GUI.Label( ScreenFitter.getInstance().imageBookNextPageButtonRect, "Next", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM_LARGE] );
		
		if( GUI.Button( ScreenFitter.getInstance().imageBookNextPageButtonRect, "", GUIStyle.none ) )
		{
			OnNextPageClick();
		}
	}
}
