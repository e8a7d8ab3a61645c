/*
 * Wave subclass with an empty constructor, so it behaves exactly like Wave.
 */
using UnityEngine;

public class WaveDesert : Wave 
{
	public WaveDesert()
	{
	}
}
