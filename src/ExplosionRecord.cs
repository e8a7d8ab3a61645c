/*
 * Plays a one-shot 16-frame explosion from a 4-column sprite sheet at 30 frames per second. init
 * creates a fresh GameObject and plays the sound, so a reused record gets a new object.
 * updatePosition advances frames by tick count and destroys the object after the last frame.
 */
using UnityEngine;

public class ExplosionRecord : BaseShip
{
	private float visibleTime;
	private float fadeOutTime;
	private float timeSinceBirth;
	
	private int currentFrame, lastFrame;
	
	private float ticksPerFrame, frameTicker, frameRate = 30;
	
	public void assignGFX(GameObject go)
	{
		gameObject = go;
	}

	public ExplosionRecord ()
	{
	}
	
	public override void init()
	{
		base.init();
		
		timeSinceBirth = 0;
		
		visibleTime = 1.25f*10000000;
		fadeOutTime = 1.25f*10000000;
		
		currentFrame = 0;
		// Starting lastFrame at 15 makes the first update differ from frame 0, so the offset for
		// frame 0 is applied.
		lastFrame = 15;
		
		// 10,000,000 / 30 gives about 333,333 ticks per frame.
		ticksPerFrame = 10000000f / frameRate;
		
		gameObject = Main.MakeExplosion();
		gameObject.active = true;
		
		currentFrame = 0;
		
		Main.instance.playExplosionSFX();
	}
	
	public void setPosition(float newX, float newY)
	{
		gameObject.transform.position = new Vector3(newX, newY, 0);
	}
	
	public override void updatePosition(float timeElapsed)
	{	
		if(alive == true)
		{
			frameTicker += timeElapsed;
			
			// Long frames can advance several animation frames in one call.
			while(frameTicker > ticksPerFrame)
			{
				frameTicker -= ticksPerFrame;
				
				currentFrame++;
				
				if(currentFrame >= 16)
				{
					alive = false;
					Main.DestroyGameObject(gameObject);
				}
			}
			
			float offsetAmountForOneFrame = 0.146f;
			
			// Integer division picks the row. For example, frame 6 gives row 1 and column 2, so
			// the offset is (0.292, 1 - 2 × 0.195 = 0.61).
			float currentYOffset =  1f-((currentFrame - (currentFrame%4))/4 + 1)*0.195f;
			//The 1.0f is the top, because the standard offset is 0 at the bottom.
			float currentXOffset = ((currentFrame%4)*offsetAmountForOneFrame);
			//no (frame-1), because currentFrame starts at 0, limits at numTotalFrames - 1.
			
			if(currentFrame != lastFrame)
			{
				gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(currentXOffset, currentYOffset));
				lastFrame = currentFrame;
			}
		}
	}
}
