/*
 * Holds one menu button's neighbour indices for each direction and its four textures.
 * GetCurrentTexture picks a texture from the current selection and the two public flags, which
 * callers set.
 */
using UnityEngine;

// One button of a menu that the keys or pad move through: where each direction leads, and how it looks.
public class MenuButtonRecord
{
	/// <summary>
	/// Compared with the current button number; the four neighbour fields hold other records'
	/// indices.
	/// </summary>
	public int index;
	public int nextButtonOnUp;
	public int nextButtonOnDown;
	public int nextButtonOnLeft;
	public int nextButtonOnRight;
	public bool highlighted;
	public bool deHighlighted;

	private Texture2D selectedTexture;
	private Texture2D normalTexture;
	private Texture2D highlightedTexture;
	private Texture2D deHighlightedTexture;

	public MenuButtonRecord(int newIndex, int newNextButtonOnUp, int newNextButtonOnDown, int newNextButtonOnLeft, int newNextButtonOnRight,
	                        Texture2D newSelectedTexture, Texture2D newNormalTexture, Texture2D newHighlightedTexture, Texture2D newDeHighlightedTexture)
	{
		index = newIndex;
		nextButtonOnUp = newNextButtonOnUp;
		nextButtonOnDown = newNextButtonOnDown;
		nextButtonOnLeft = newNextButtonOnLeft;
		nextButtonOnRight = newNextButtonOnRight;
		selectedTexture = newSelectedTexture;
		normalTexture = newNormalTexture;
		highlightedTexture = newHighlightedTexture;
		deHighlightedTexture = newDeHighlightedTexture;
	}

	/// <summary>
	/// Selected wins over highlighted, which wins over deHighlighted; deHighlighted without its own
	/// texture falls back to normal. With currentButton 2, record 2 shows selectedTexture even when
	/// highlighted.
	/// </summary>
	public Texture2D GetCurrentTexture(int currentButton)
	{
		if (currentButton == index)
		{
			return selectedTexture;
		}
		if (highlighted)
		{
			return highlightedTexture;
		}
		if (deHighlighted && deHighlightedTexture != null)
		{
			return deHighlightedTexture;
		}
		return normalTexture;
	}
}
