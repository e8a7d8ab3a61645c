/*
 * A Wave subclass that adds nothing beyond the base constructor.
 */
using UnityEngine;

public class WaveTundra : Wave
{

	public WaveTundra():base()
	{
	}

}
