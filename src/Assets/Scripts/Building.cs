/*
 * Holds a building's size, placement and the GameObject shown for it; generateDisplayOffsets picks
 * random x and y display offsets, each from -4 up to but not including 4, as NextDouble times 8
 * minus 4.
 */
using UnityEngine;
using System;

public class Building {
    public int width;
    public int depth;
    public float height;
    public float x;
    public int gridY;
    public GameObject gameObject;
    
    public float displayXOffset;
    public float displayYOffset;
    
    private System.Random myRandom;
    
    public Building(){
        myRandom = new System.Random();
    }
    
    public void generateDisplayOffsets(){
        displayXOffset = (float)myRandom.NextDouble() * 8f - 4f;
        displayYOffset = (float)myRandom.NextDouble() * 8f - 4f;
    }
}
