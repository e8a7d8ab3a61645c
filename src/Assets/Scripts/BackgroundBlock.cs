/*
 * Attaches integer grid coordinates to a background block object.
 */
using UnityEngine;

public class BackgroundBlock : MonoBehaviour {
    public int gridX;
    public int gridY;
}
