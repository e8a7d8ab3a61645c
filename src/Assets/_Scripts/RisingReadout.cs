/*
 * Text that drifts along y at a fixed rate from where init places it, and marks itself not alive
 * once enough elapsed time accumulates.
 */
using UnityEngine;

public class RisingReadout {
	public string message;
	
	private float x;
	private float y;
	private float speed;
	
	private float guiXOffset;
	private float guiYOffset;
	private float guiRatio;
	
	private float totalTimeElapsed;
	
	public bool alive;
	
	public RisingReadout() {
	}
	
	public void init(float newX, float newY, string newMessage) {
		x = newX;
		y = newY;
		message = newMessage;
		// 0.01 * 0.001 = 0.00001 per unit of elapsed time, so one update with timeElapsed 100000
		// moves y by 1.
		speed = .01f * 0.001f;
		totalTimeElapsed = 0f;
		alive = true;
	}
	
	public float getGUIX() {
		return ScreenFitter.getInstance().getGUIX(x);
	}
	
	public float getGUIY() {
		return ScreenFitter.getInstance().getGUIY(y);
	}
	
	public void update(float timeElapsed) {
		if (alive) {
			totalTimeElapsed += timeElapsed;
			
			y += timeElapsed * speed;
			
			if (totalTimeElapsed >= 7500*1000) {
				alive = false;
			}
		}
	}
}
