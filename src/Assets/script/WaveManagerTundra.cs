/*
 * A WaveManager subclass that adds nothing beyond the base constructor.
 */
using UnityEngine;

public class WaveManagerTundra : WaveManager
{
	public WaveManagerTundra():base()
	{
	}

}
