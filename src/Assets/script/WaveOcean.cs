/*
 * A Wave subclass that adds nothing beyond the base constructor.
 */
using UnityEngine;

public class WaveOcean : Wave
{
	public WaveOcean():base()
	{
	}

	
}
