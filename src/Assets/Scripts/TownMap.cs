/*
 * Declares an empty TownMap class with no fields or methods.
 */
using UnityEngine;

public class TownMap
{
}
