/*
 * Keeps one renderer's original material RGB so its tint can be lightened toward white from that
 * snapshot, darkened from the current color, and later restored. Assign transform and call
 * storeOriginalColors before the other methods; alpha is never changed.
 */
using UnityEngine;

public class ShipElementRecord {

	public Transform transform;
	private float originalR;
	private float originalG;
	private float originalB;

	public ShipElementRecord() {
	}
	
	public void storeOriginalColors() {
		Color newColor = transform.renderer.material.color;
		originalR = newColor.r;
		originalG = newColor.g;
		originalB = newColor.b;
	}
	
	public void resetToOriginalColors() {
		Color newColor = transform.renderer.material.color;
		newColor.r = originalR;
		newColor.g = originalG;
		newColor.b = originalB;
		transform.renderer.material.color = newColor;
	}
	
	/// <summary>
	/// Each channel moves toward 1 by the given fraction of the gap left above the stored original.
	/// For example, an original of 0.2 with r of 0.5 gives 0.6.
	/// </summary>
	public void addToColors(float r, float g, float b){
		Color newColor = transform.renderer.material.color;
		newColor.r = originalR + (1 - originalR) * r;
		newColor.g = originalG + (1 - originalG) * g;
		newColor.b = originalB + (1 - originalB) * b;
		transform.renderer.material.color = newColor;
	}
	
	/// <summary>
	/// Works from the current color rather than the original, so repeated calls keep darkening;
	/// each channel stops at 0.
	/// </summary>
	public void subtractFromColors(float r, float g, float b){
		Color newColor = transform.renderer.material.color;
		float tempR = newColor.r - r;
		if (tempR < 0) {
			tempR = 0;
		}
		newColor.r = tempR;
		float tempG = newColor.g - g;
		if (tempG < 0) {
			tempG = 0;
		}
		newColor.g = tempG;
		float tempB = newColor.b - b;
		if (tempB < 0) {
			tempB = 0;
		}
		newColor.b = tempB;
		transform.renderer.material.color = newColor;
	}	
}
