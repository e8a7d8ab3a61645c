/*
 * Declares an empty SocialManager class with no fields or methods.
 */
using TouchScript.Gestures;
using UnityEngine;

public class SocialManager
{
}
