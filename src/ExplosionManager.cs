/// <summary>
/// Pools up to 99 explosion records, reusing the first dead record before allocating a new one;
/// when all 99 are alive a new request is dropped.
/// </summary>
public class ExplosionManager
{
	ExplosionRecord[] explosions;
	int totalExplosions;
	
	public ExplosionManager()
	{
		explosions = new ExplosionRecord[100];
		totalExplosions = 0;
	}
	
	public void update(float timeElapsed)
	{
		for(int e = 0; e < totalExplosions; e++)
		{
			explosions[e].updatePosition(timeElapsed);
		}
	}
	
	public void createExplosion(float x, float y)
	{
		bool reusedOldRecord = false;
		
		for(int e = 0; e < totalExplosions; e++)
		{
			if(!explosions[e].alive)
			{
				explosions[e].init();
				explosions[e].setPosition(x,y);
				reusedOldRecord = true;
				break;
			}
		}
		
		if(!reusedOldRecord && totalExplosions < 99)
		{
			explosions[totalExplosions] = new ExplosionRecord();
			explosions[totalExplosions].init();
			explosions[totalExplosions].setPosition(x,y);
			totalExplosions++;
		}
	}
}
