/*
 * Base for ships and other moving actors on a 400 by 300 internal play area. It keeps the position
 * in internal units and maps it to Unity world coordinates for its GameObject. It moves along a
 * direction, tilts the model while moving sideways, and works out coarse grid buckets and box
 * overlaps for collisions. setGameObject must be called before the tilt and colour methods, since
 * it supplies the GameObject and builds the per-renderer colour records that they iterate.
 */
using UnityEngine;
using System;

public class BaseShip {
    public GameObject gameObject;
    /// <summary>
    /// 80 buckets matches the 40-unit grid: 10 columns across 400 and 8 rows covering 0 to 300.
    /// </summary>
    public static int MAX_HASH_BUCKETS = 80;
    protected float tiltSpeed = 0.00003f;
    protected float maxTilt = 30f;

    protected float internalXMin;
    protected float internalYMin;
    protected float internalXMax;
    protected float internalYMax;
    protected float unityXMin;
    protected float unityYMin;
    protected float unityXMax;
    protected float unityYMax;
    public float x;
    public float y;
    protected float lastX;
    protected float lastY;

    public float hitBoxX;
    public float hitBoxY;
    public float hitBoxWidth;
    public float hitBoxHeight;
    protected int gridCellSize;
    protected int gridWidth;
    public int topLeftHash;
    public int topRightHash;
    public int bottomLeftHash;
    public int bottomRightHash;
    float hashConversionFactor;
    public bool moving;
    public bool alive;
    public int health;
    protected float speed;
    public float direction; // 0 for right, 0.5 for up, 1 for left, 1.5 for down.
    protected float originalTilt;
    protected float tiltAdjustment;
    protected bool tiltUpdatedOnce;
    
    protected ShipElementRecord[] shipElementRecords;
    
    public int index;
    
    private float guiXOffset;
    private float guiYOffset;
    private float guiRatio;
    
    /// <summary>
    /// Bullet calls this first and then sets its own hit box, speed and position.
    /// </summary>
    public virtual void init(){
        moving = false;
        
        internalXMin = 0;
        internalYMin = 0;
        internalXMax = 400;
        internalYMax = 300;
        
        // The 400 by 300 internal area maps to 22 by 16.5 world units divided by 1.5, centred on
        // the origin.
        unityXMin = -11f / 1.5f;
        unityYMin = -8.25f / 1.5f;
        unityXMax = 11f / 1.5f;
        unityYMax = 8.25f / 1.5f;
        
        x = 0f;
        y = 0f;
        
        hitBoxX = 0f;
        hitBoxY = 0f;
        hitBoxWidth = 0f;
        hitBoxHeight = 0f;
        
        gridCellSize = 40;
        gridWidth = 10;
        hashConversionFactor = 1f / gridCellSize;
        
        topLeftHash = 0;
        topRightHash = 0;
        bottomLeftHash = 0;
        bottomRightHash = 0;
        
        health = 1;
        
        alive = true;
    }
    
    /// <summary>
    /// The first call only records the model's starting yaw. Later calls tilt by tiltSpeed times
    /// timeElapsed while x changes, clamped to plus or minus maxTilt, and ease back to zero without
    /// overshooting when x stays the same.
    /// </summary>
    public void updateTilt(float timeElapsed){
        Vector3 tempVect = new Vector3();
        
        if (tiltUpdatedOnce == false){
            originalTilt = gameObject.transform.localEulerAngles.y;
            lastX = x;
            lastY = y;
            tiltUpdatedOnce = true;
        } else {            
            if (x > lastX){
                // Moving right tilts negatively and moving left positively; the Math.Abs check is
                // enough because each branch only pushes the value toward its own sign.
                tiltAdjustment -= tiltSpeed * timeElapsed;
                if (Math.Abs(tiltAdjustment) > maxTilt){ 
                    tiltAdjustment = -1 * maxTilt;
                }
            } else if (x < lastX){
                tiltAdjustment += tiltSpeed * timeElapsed;
                if (Math.Abs(tiltAdjustment) > maxTilt){ 
                    tiltAdjustment = maxTilt;
                }
            } else {
                if (tiltAdjustment > 0){
                    tiltAdjustment -= tiltSpeed * timeElapsed;
                    if (tiltAdjustment < 0){ 
                        tiltAdjustment = 0;
                    }
                } else if (tiltAdjustment < 0){
                    tiltAdjustment += tiltSpeed * timeElapsed;
                    if (tiltAdjustment > 0){ 
                        tiltAdjustment = 0;
                    }
                }
            }
        }
        
        // Only the y Euler angle is rewritten; x and z are copied back unchanged.
        tempVect.x = gameObject.transform.localEulerAngles.x;
        tempVect.y = originalTilt + tiltAdjustment;
        tempVect.z = gameObject.transform.localEulerAngles.z;
        
        lastX = x;
        lastY = y;
        
        gameObject.transform.localEulerAngles = tempVect;
    }
    
    /// <summary>
    /// Activates the whole hierarchy, rebuilds the colour records from its renderers and snaps the
    /// object to the current internal position at z 0.
    /// </summary>
    public void setGameObject(GameObject newObject){
        gameObject = newObject;
        gameObject.SetActiveRecursively(true);
        resetElementRecords();
        gameObject.transform.position = new Vector3(getUnityX(), getUnityY(), 0f);
    }
    
    public virtual float getUnityX(){
        // Linear map from internal to world units: x 200 gives (200/400)*14.67-7.33 = 0, the
        // centre, and x 400 gives 7.33.
        return (internalXMin + x) / (internalXMax - internalXMin) * (unityXMax - unityXMin) + unityXMin;
    }
    
    public virtual float getUnityY(){
        return (internalYMin + y) / (internalYMax - internalYMin) * (unityYMax - unityYMin) + unityYMin;
    }
    
    /// <summary>
    /// Each hash is column plus row times gridWidth for one corner of the hit box. With x 200, y
    /// 150 and a 10-unit box offset by -5, the bottom left corner (195,145) gives 4+3*10 = 34 and
    /// the top right corner (205,155) gives 5+3*10 = 35.
    /// </summary>
    public virtual void updateHashes(){
        bottomLeftHash =  (int)Math.Floor((x + hitBoxX) * hashConversionFactor) + 
                         ((int)Math.Floor((y + hitBoxY) * hashConversionFactor) * gridWidth);
        
        bottomRightHash = (int)Math.Floor((x + hitBoxX + hitBoxWidth) * hashConversionFactor) + 
                         ((int)Math.Floor((y + hitBoxY) * hashConversionFactor) * gridWidth);
        
        topLeftHash =     (int)Math.Floor((x + hitBoxX) * hashConversionFactor) + 
                         ((int)Math.Floor((y + hitBoxY + hitBoxHeight) * hashConversionFactor) * gridWidth);
        
        topRightHash =    (int)Math.Floor((x + hitBoxX + hitBoxWidth) * hashConversionFactor) + 
                         ((int)Math.Floor((y + hitBoxY + hitBoxHeight) * hashConversionFactor) * gridWidth);
        
        // Clamping keeps every hash within 0..79, so corners outside the area land in an edge
        // bucket.
        if (bottomLeftHash < 0) bottomLeftHash = 0;
        if (bottomLeftHash >= MAX_HASH_BUCKETS) bottomLeftHash = MAX_HASH_BUCKETS - 1;
        if (topLeftHash < 0) topLeftHash = 0;
        if (topLeftHash >= MAX_HASH_BUCKETS) topLeftHash = MAX_HASH_BUCKETS - 1;
        if (bottomRightHash < 0) bottomRightHash = 0;
        if (bottomRightHash >= MAX_HASH_BUCKETS) bottomRightHash = MAX_HASH_BUCKETS - 1;
        if (topRightHash < 0) topRightHash = 0;
        if (topRightHash >= MAX_HASH_BUCKETS) topRightHash = MAX_HASH_BUCKETS - 1;
    }
    
    public virtual void updatePosition(float timeElapsed){
        if (moving){
            // The exact values 0, 0.5, 1 and 1.5 are read as right, up, left and down codes. Any
            // other value is taken as an angle in radians, so Math.PI moves left through the
            // cosine.
            if (direction == 0){
                x += speed * timeElapsed;
            } else if (direction == 0.5){
                y += speed * timeElapsed;   
            } else if (direction == 1){
                x -= speed * timeElapsed;
            } else if (direction == 1.5){
                y -= speed * timeElapsed;
            } else {
                y += (float)(speed * Math.Sin(direction) * timeElapsed);
                x += (float)(speed * Math.Cos(direction) * timeElapsed);   
            }
        }
    }
    
    public virtual void updateDirection(){}
    
    public bool hitTest(BaseShip otherShip){
        // Axis-aligned box test in internal units; boxes whose edges just touch still count as a
        // hit, because only a strict gap returns false.
        if (x + hitBoxX > otherShip.x + otherShip.hitBoxX + otherShip.hitBoxWidth){
            return false;
        }
        if (otherShip.x + otherShip.hitBoxX > x + hitBoxX + hitBoxWidth){
            return false;
        }
        if (y + hitBoxY > otherShip.y + otherShip.hitBoxY + otherShip.hitBoxHeight){
            return false;
        }
        if (otherShip.y + otherShip.hitBoxY > y + hitBoxY + hitBoxHeight){
            return false;
        }
        return true;
    }
    
    public void resetElementRecords(){
        int i;
        int arrayLength;
        
        if (shipElementRecords != null){
            for (i = 0; i < shipElementRecords.Length; i++){
                shipElementRecords[i] = null;
            }
        }
        
        // The first pass counts renderers to size the array. Grandchildren are only counted under
        // children that have a renderer, and the second pass follows the same rule, so the indices
        // match.
        arrayLength = 0;
        foreach (Transform child in gameObject.transform){
            if(child.renderer != null){
                arrayLength++;
                foreach (Transform grandchild in child){
                    if(grandchild.renderer != null){
                        arrayLength++;
                    }
                }
            }
        }
        
        i = 0;
        shipElementRecords = new ShipElementRecord[arrayLength];
        
        foreach (Transform child in gameObject.transform){
            if(child.renderer != null){
                shipElementRecords[i] = new ShipElementRecord();
                shipElementRecords[i].transform = child;
                // storeOriginalColors runs once per record, right after its transform is set.
                shipElementRecords[i].storeOriginalColors();
                i++;
                foreach (Transform grandchild in child){
                    if(grandchild.renderer != null){
                        shipElementRecords[i] = new ShipElementRecord();
                        shipElementRecords[i].transform = grandchild;
                        shipElementRecords[i].storeOriginalColors();
                        i++;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Applies the same change to every recorded element; this throws if no GameObject has been
    /// set, since the record array is then null.
    /// </summary>
    public void addToColors(float r, float g, float b){
        int i;
        
        for (i = 0; i < shipElementRecords.Length; i++){
            shipElementRecords[i].addToColors(r, g, b);
        }
    }
    
    public void subtractFromColors(float r, float g, float b){
        int i;
        
        for (i = 0; i < shipElementRecords.Length; i++){
            shipElementRecords[i].subtractFromColors(r, g, b);
        }
    }
    
    public void resetToOriginalColors(){
        int i;
        
        for (i = 0; i < shipElementRecords.Length; i++){
            shipElementRecords[i].resetToOriginalColors();
        }
    }
    
    /// <summary>
    /// The screen mapping is left to ScreenFitter, which receives internal coordinates.
    /// </summary>
    public float getGUIX(){
        return ScreenFitter.getInstance().getGUIX(x);

    }
    
    public float getGUIY(){
        return ScreenFitter.getInstance().getGUIY(y);
    }
}
