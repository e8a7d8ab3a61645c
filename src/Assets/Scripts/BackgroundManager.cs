/*
 * Scrolls a list of background blocks by a shared velocity each frame. When a block passes a bound
 * on x or z, its slot is replaced with the block that GetNextBackgroundBlock returns, at a
 * position one full grid span back toward the opposite side.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundManager {
    private bool _townArrivalPending = false;
    private List<BackgroundBlock> _backgroundBlocks;
    private Vector3 _movementVelocity;
    private float _spawnMinX;
    private float _spawnMaxX;
    private float _spawnMinZ;
    private float _spawnMaxZ;
    private float _dieMinX;
    private float _dieMaxX;
    private float _dieMinZ;
    private float _dieMaxZ;
    private float _standardBlockWidth;
    private float _standardBlockGridWidth;
    private float _standardBlockHeight;
    private float _standardBlockGridHeight;
    
    public BackgroundManager(){
        _backgroundBlocks = new List<BackgroundBlock>();
    }
    
    public void Update(float deltaTime){
        Vector3 position;
        int i;
        // Passed by reference to each replacement request and cleared by the first one, so any
        // later request in the same Update sees false.
        bool newStrip = true;
        
        for (i = 0; i < _backgroundBlocks.Count; i++){
            position = _backgroundBlocks[i].transform.position;
            
            position += _movementVelocity * deltaTime;
            
            _backgroundBlocks[i].transform.position = position;
            
            // Every bound test uses this moved position, not the replacement block, so a block
            // past both an x and a z bound triggers two requests and the later result stays in the
            // slot.
            if (position.x < _dieMinX){
                // The new position is one grid span further along x, that is block width times
                // grid width.
                _backgroundBlocks[i] = GetNextBackgroundBlock(position.x + _standardBlockWidth * _standardBlockGridWidth, 
                                                     position.y, 
                                                     position.z, 
                                                     ref newStrip);
            }
            
            if (position.x > _dieMaxX){
                _backgroundBlocks[i] = GetNextBackgroundBlock(position.x - _standardBlockWidth * _standardBlockGridWidth, 
                                                     position.y, 
                                                     position.z, 
                                                     ref newStrip);
            }
            
            // The z bounds work the same way, with block height times grid height as the span.
            if (position.z < _dieMinZ){
                _backgroundBlocks[i] = GetNextBackgroundBlock(position.x, 
                                                              position.y, 
                                                              position.z + _standardBlockHeight * _standardBlockGridHeight, 
                                                              ref newStrip);
            }
            
            if (position.z > _dieMaxZ){
                _backgroundBlocks[i] = GetNextBackgroundBlock(position.x, 
                                                     position.y, 
                                                     position.z - _standardBlockHeight * _standardBlockGridHeight, 
                                                     ref newStrip);
            }
        }


    }
    
    private BackgroundBlock GetNextBackgroundBlock(float newX, float newY, float newZ, ref bool newStrip){
        newStrip = false;
        
        return null;
    }
}
