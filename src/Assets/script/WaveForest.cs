/*
 * Wave subclass with an empty constructor, so it behaves exactly like Wave.
 */
using UnityEngine;

public class WaveForest : Wave 
{
	public WaveForest()
	{

	}
}
