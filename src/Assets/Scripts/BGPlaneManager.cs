/*
 * Keeps a list of scrolling background grids and advances them together on each Update; Init must
 * run before AddLevel or Update, because the list is only created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGPlaneManager {
    private List<BGLevel> bgLevels;

    public BGPlaneManager(){
    }

    public void Init(){
        bgLevels = new List<BGLevel>();
    }
    
    public void Update(float timeElapsed) {
        for (int i = 0; i < bgLevels.Count; i++){
            bgLevels[i].Update(timeElapsed);
        }
    }
    
    /// <summary>
    /// The new grid instantiates and places its planes right away.
    /// </summary>
    public void AddLevel(int iLevelWidth, int iLevelHeight, float iPlaneWidth, float iPlaneHeight, Vector3 iVelocity, Vector3 iBasePosition, string iResourceName){
        BGLevel newBGLevel = new BGLevel();
        
        newBGLevel.Init(iLevelWidth, iLevelHeight, iPlaneWidth, iPlaneHeight, iVelocity, iBasePosition, iResourceName);
        
        bgLevels.Add(newBGLevel);
    }
}
