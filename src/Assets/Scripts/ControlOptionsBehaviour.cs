/*
 * Title screen script. Start fades in, builds two centred text styles from fonts loaded from
 * Resources and resets ScoreKeeper.score to 0. Update feeds elapsed DateTime ticks to the fade
 * manager. OnGUI draws the title, the footer and the start prompt, and turns a tap anywhere into a
 * fade out to the tutorial scene.
 */
using UnityEngine;
using System;

public class ControlOptionsBehaviour : MonoBehaviour {
    
    private Texture2D texture2D;
    private GUIStyle guiStyle;
    private GUIStyle bigStyle;
    private Font font;
    private Font bigFont;
    private SceneFadeManager fadeManager;
    
    private long lastTime;    
    private long totalTimeElapsed;
    
    private void Start() {
        fadeManager = new SceneFadeManager();
        fadeManager.fadeIn(0.5f);
        
        font = Instantiate(Resources.Load("ethnocentric rg")) as Font;
        
        bigFont = Instantiate(Resources.Load("ethnocentric rg 1")) as Font;
        
        guiStyle = new GUIStyle();
        guiStyle.normal.textColor = new Color(255, 255, 255);
        guiStyle.alignment = TextAnchor.MiddleCenter;
        guiStyle.font = font;
        
        bigStyle = new GUIStyle();
        bigStyle.normal.textColor = new Color(255, 255, 255);
        bigStyle.alignment = TextAnchor.MiddleCenter;
        bigStyle.font = bigFont;
        
        // Each visit to this screen starts a new run with a score of zero.
        ScoreKeeper.score = 0;
        
        lastTime = DateTime.Now.Ticks;
    }
    
    private void Update() {
        long currentTime = DateTime.Now.Ticks;
        long timeElapsed = currentTime - lastTime;
        lastTime = currentTime;
        
        fadeManager.update(timeElapsed);
    }
    
    private void OnGUI() {
        // The rects are fractions of screen height, so on a 720-pixel screen the title band spans
        // y 160 to 320 and the start prompt spans y 512 to 560.
        GUI.Label(new Rect(0, Screen.height * 0.22222222f, Screen.width, Screen.height * 0.22222222f), "INFINITE CITY", GlobalStyles.getInstance().normalStyles[GlobalStyles.LARGE]);
        
        GUI.Label(new Rect(0, Screen.height * 0.86670000f, Screen.width, Screen.height * 0.06670000f), "(C) 2012 BLUE HARBOR STUDIOS", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
        GUI.Label(new Rect(0, Screen.height * 0.93330000f, Screen.width, Screen.height * 0.06670000f), "www.blueharbor.example", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);

        // The prompt wording follows ScoreKeeper.TOUCH_SCREEN; the click area is the same either
        // way.
        if (ScoreKeeper.TOUCH_SCREEN){
            GUI.Label(new Rect(0, Screen.height * 0.71110000f, Screen.width, Screen.height * 0.06670000f), "TOUCH SCREEN TO START", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
        } else {
            GUI.Label(new Rect(0, Screen.height * 0.71110000f, Screen.width, Screen.height * 0.06670000f), "CLICK HERE TO START", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
            
        }
        // Tapping anywhere on the screen starts the game.
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", GlobalStyles.getInstance().invisibleButtonStyle)){
            // A half-second fade, matching the fade in; it is requested on every click.
            fadeManager.fadeOut(0.5f, "tutorial");
        }
        
        // The veil is drawn last, so it covers the text while fading.
        if (fadeManager != null){
            if (fadeManager.veilAlpha > 0){
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", fadeManager.veilStyle);
            }
        }
    }
}
