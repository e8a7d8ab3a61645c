/*
 * Projectile built on BaseShip: it starts at the centre of the area moving up, can be aimed at a
 * point or given a direction, and sets its health to 0 once it leaves the play area.
 */
using UnityEngine;
using System;

public class Bullet : BaseShip {
    public bool convertToCoin;
    
    private float bulletLastX;
    private float bulletLastY;
    
    public override void init(){
        base.init();
        
        // A 10 by 10 box centred on the bullet's position.
        hitBoxX = -5;
        hitBoxY = -5;
        hitBoxWidth = 10;
        hitBoxHeight = 10;
        
        speed = 0.00005f;
        // Pi over 2 is not one of the cardinal codes, so the bullet moves up through sine and
        // cosine.
        direction = (float)Math.PI * 0.5f;
        
        x = 200;
        y = 150;
        
        health = 1;
        
        alive = true;
        
        convertToCoin = true;
        
        moving = true;
    }
    
    /// <summary>
    /// Works out an angle in radians in 0..2π quadrant by quadrant, like a normalised atan2; from
    /// (200,150) to (100,50) it is π + atan(1) = 5π/4, down and to the left. A target on the same
    /// point gives straight up. The optional adjustment is added afterwards, with no wrap.
    /// </summary>
    public void setTarget(float targetX, float targetY, float adjustment = 0f){
        speed = 0.00001f;
        
        if (targetX > x && targetY > y){
            direction = (float)Math.Atan((targetY - y) / (targetX - x));
        } else if (targetX > x && targetY == y){
            direction = 0;
        } else if (targetX > x && targetY < y){
            direction = (float)((Math.PI * 2.0) - Math.Atan((y - targetY) / (targetX - x)));
        } else if (targetX == x && targetY < y){
            direction = (float)(1.5 * Math.PI);
        } else if (targetX < x && targetY < y){
            direction = (float)(Math.PI + Math.Atan((y - targetY) / (x - targetX)));
        } else if (targetX < x && targetY == y){
            direction = (float)Math.PI;
        } else if (targetX < x && targetY > y){
            direction = (float)(Math.PI - Math.Atan((targetY - y) / (x - targetX)));
        } else if (targetX == x && targetY >= y){
            direction = (float)(0.5 * Math.PI);
        }

        direction += adjustment;
        
    }
    
    public void setDirection(float newDirection){
        speed = 0.00001f;
        direction = newDirection;
    }
    
    public override void updatePosition(float timeElapsed){
        if (alive){
            base.updatePosition(timeElapsed);
            
            if (x == bulletLastX && y == bulletLastY){
                Main.debugPrint("I am a bullet that has not moved. My direction is: " + direction);
            }
            
            // Bullets die 10 units past the left, right or bottom edge but 100 units past the top;
            // only health is set to 0, and alive is left true.
            if (x < internalXMin - 10){
                Main.debugPrint("Killing Enemy Bullet - off left of screen.");
                health = 0;
            } else if (x > internalXMax + 10){
                Main.debugPrint("Killing Enemy Bullet - off right of screen.");
                health = 0;
            } else if (y < internalYMin - 10){
                Main.debugPrint("Killing Enemy Bullet - off bottom of screen.");
                health = 0;
            } else if (y > internalYMax + 100){
                Main.debugPrint("Killing Enemy Bullet - off top of screen.");
                health = 0;
            }
            bulletLastX = x;
            bulletLastY = y;
        }
    }
}
