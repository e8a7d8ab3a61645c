/*
 * Enumerates input axes: horizontal, vertical, two D-pad axes, or none.
 */
using UnityEngine;

public enum AxisTypes
{
	Horizontal,
	Vertical,
	DPadH,
	DPadV,
    none
}
