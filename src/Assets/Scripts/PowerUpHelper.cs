using UnityEngine;

public class PowerUpHelper {
	// As Main does for each kind of power-up: brings back a dead one at (newX, newY), or adds a new one with its prefab while there is room.
	public static void SpawnPowerUp(float newX, float newY, PowerUp[] powerUps, GameObject[] gfx, string resourceName, ref int total, int max) {
		for (int j = 0; j < total; j++) {
			if (powerUps[j].alive == false) {
				powerUps[j].init();
				powerUps[j].x = newX;
				powerUps[j].y = newY;
				gfx[j].SetActiveRecursively(true);
				gfx[j].transform.position = new Vector3(powerUps[j].getUnityX(), powerUps[j].getUnityY(), 0.0f);
				return;
			}
		}
		if (total < max) {
			powerUps[total] = new PowerUp();
			powerUps[total].init();
			powerUps[total].x = newX;
			powerUps[total].y = newY;
			gfx[total] = Object.Instantiate(Resources.Load(resourceName)) as GameObject;
			gfx[total].SetActiveRecursively(true);
			gfx[total].transform.position = new Vector3(powerUps[total].getUnityX(), powerUps[total].getUnityY(), 0.0f);
			total++;
		}
	}
}
