/*
 * Wave subclass that adds nothing, so it behaves exactly like Wave.
 */
using UnityEngine;

public class WaveCity : Wave 
{
	public WaveCity()
	{

	}
}
