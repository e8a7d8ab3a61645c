/*
 * Builds a grid of identical background planes centred on a base position and scrolls them at a
 * fixed velocity. Any plane that drifts past the grid limits is moved by one full grid span, so
 * the tiling repeats without end. Init creates and places every plane and records the wrap limits.
 * Update must only be called after Init, since it reads the array and the limits set there.
 */
using UnityEngine;

public class BGLevel {
    private GameObject[,] bgPlanes;
    private Vector3 minPositionLimit;
    private Vector3 maxPositionLimit;
    private Vector3 velocity;
    private Vector3 basePosition;
    private float planeWidth;
    private float planeHeight;
    private int levelWidth;
    private int levelHeight;

    public BGLevel(){
    }

    public void Init(int iLevelWidth, int iLevelHeight, float iPlaneWidth, float iPlaneHeight, Vector3 iVelocity, Vector3 iBasePosition, string iResourceName){
        int i, j;
        levelWidth = iLevelWidth;
        levelHeight = iLevelHeight;
        planeWidth = iPlaneWidth;
        planeHeight = iPlaneHeight;
        basePosition = iBasePosition;
        velocity = iVelocity;
  
        bgPlanes = new GameObject[iLevelWidth, iLevelHeight];
        
        // Half the grid extent minus half a plane, used to centre the grid on basePosition; with 3
        // planes of width 10, minX is 10 and the planes sit at base.x -10, 0 and +10.
        float minX = (levelWidth - 1) / 2f * planeWidth;
        float minY = (levelHeight - 1) / 2f * planeHeight;
        
        minPositionLimit = new Vector3();
        maxPositionLimit = new Vector3();
        
        minPositionLimit.z = basePosition.z;
        maxPositionLimit.z = basePosition.z;
        
        for (i = 0; i < levelWidth; i++){
            for (j = 0; j < levelHeight; j++){
                bgPlanes[i, j] = Object.Instantiate(Resources.Load(iResourceName)) as GameObject;
                
                Vector3 currentPosition = new Vector3();
                
                currentPosition.x = basePosition.x - minX + i * planeWidth;
                currentPosition.y = basePosition.y - minY + j * planeHeight;
                currentPosition.z = basePosition.z;
                
                bgPlanes[i, j].transform.position = currentPosition;
                
                // The limits sit two plane widths outside the outermost planes, so in the 3-wide
                // example they are -30 and +30 around base.x.
                if (i == 0){
                    minPositionLimit.x = currentPosition.x - planeWidth * 2f;
                }
                
                if (j == 0){
                    minPositionLimit.y = currentPosition.y - planeHeight * 2f;
                }
                
                if (i == levelWidth - 1){
                    maxPositionLimit.x = currentPosition.x + planeWidth * 2f;
                }
                
                if (j == levelHeight - 1){
                    maxPositionLimit.y = currentPosition.y + planeHeight * 2f;
                }
            }
        }
    }
    
    public void Update(float timeElapsed) {
        for(int i = 0; i < levelWidth; i++){
            for (int j = 0; j < levelHeight; j++){
                // Each axis is checked on its own and shifted at most once per call; z is moved by
                // the velocity but never wrapped.
                bgPlanes[i, j].transform.position += velocity * timeElapsed;
                
                if (bgPlanes[i, j].transform.position.x < minPositionLimit.x){
                    // Shifting by the full grid width keeps the spacing intact: in the example, a
                    // plane that reaches -31 jumps to -1.
                    bgPlanes[i, j].transform.position += new Vector3(levelWidth * planeWidth, 0f, 0f);
                } else if (bgPlanes[i, j].transform.position.x > maxPositionLimit.x){
                    bgPlanes[i, j].transform.position += new Vector3(-levelWidth * planeWidth, 0f, 0f);
                }
                
                if (bgPlanes[i, j].transform.position.y < minPositionLimit.y){
                    bgPlanes[i, j].transform.position += new Vector3(0f, levelHeight * planeHeight, 0f);
                } else if (bgPlanes[i, j].transform.position.y > maxPositionLimit.y){
                    bgPlanes[i, j].transform.position += new Vector3(0f, -levelHeight * planeHeight, 0f);                
                }
            }
        }
    }
}
