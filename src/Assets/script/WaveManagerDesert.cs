/*
 * Uses WaveManager's update unchanged, so its waves follow the base progression.
 */
using UnityEngine;

public class WaveManagerDesert : WaveManager
{
	public WaveManagerDesert()
	{
	}
}
