/*
 * Enumerates analog input kinds: left, right, D-pad, LTRT or none.
 */
using UnityEngine;

public enum AnalogTypes
{
	Left,
	Right,
	DPad,
	LTRT,
    none
}
