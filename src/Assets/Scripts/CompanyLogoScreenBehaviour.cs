/*
 * Splash screen that fades in, shows a logo scaled to fit the screen for five seconds, then fades
 * out to the title scene. Timing uses DateTime ticks, fed to the fade manager each frame.
 */
using UnityEngine;
using System;

public class CompanyLogoScreenBehaviour : MonoBehaviour {
    
    private Texture2D texture2D;
    private GUIStyle guiStyle;
    private Font font;
    private bool finished;
    private long lastTime;    
    private long totalTimeElapsed;
    private SceneFadeManager fadeManager;
    
    private void Start() {
        finished = false;
        
        fadeManager = new SceneFadeManager();
        fadeManager.fadeIn(1.0f);
        
        texture2D = Instantiate(Resources.Load("CYVARELLogo")) as Texture2D;
        
        lastTime = DateTime.Now.Ticks;
    }
    
    private void Update() {
        long currentTime = DateTime.Now.Ticks;
        long timeElapsed = currentTime - lastTime;
        lastTime = currentTime;
      
        totalTimeElapsed += timeElapsed;
        
        fadeManager.update(timeElapsed);
        
        // A tick is 100 ns, so 50,000,000 ticks is 5 seconds; the finished flag makes fadeOut run
        // only once.
        if (totalTimeElapsed >= 5000000 * 10){
            if (!finished){
                finished = true;
                fadeManager.fadeOut(1.0f, "title scene");
            }
        }
    }
    
    private void OnGUI() {
        GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), texture2D, ScaleMode.ScaleToFit, true, 0f);
        
        if (fadeManager != null){
            // The veil is drawn after the logo, so it covers the logo while fading.
            if (fadeManager.veilAlpha > 0){
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", fadeManager.veilStyle);
            }
        }
    }
}
