/*
 * Drives a full-screen veil for scene fades by recoloring the 1x1 texture behind veilStyle. fadeIn
 * or fadeOut starts a timed linear alpha ramp, and update advances it. When a fade-out with a
 * non-empty scene name completes, update loads that scene.
 */
using UnityEngine;

public class SceneFadeManager {
	public Texture2D veilTexture;
	private Color veilColor;
	public float veilAlpha;
	public GUIStyle veilStyle;
	
	private bool fadingIn;
	private bool fadingOut;
	
	private float totalTimeElapsed;
	private float fadeTime;
	
	private string nextScene;
	
	public SceneFadeManager() {
		fadingIn = false;
		fadingOut = false;
		veilAlpha = 0;
		veilTexture = new Texture2D(1, 1);
		veilColor = new Color(0, 0, 0, 0);
		veilStyle = new GUIStyle();
		veilStyle.normal.background = veilTexture;
	}
	
	public void setVeilAlpha(float newValue) {
		veilAlpha = newValue;
		veilColor.a = newValue;
		// Apply is needed after SetPixel so the new alpha reaches the texture that veilStyle
		// draws.
		veilTexture.SetPixel(0, 0, veilColor);
		veilTexture.Apply();
	}
	
	public void fadeIn(float newFadeTime) {
		fadeTime = newFadeTime * (1000 * 10000); // secs to ticks
		setVeilAlpha(1);
		fadingIn = true;
		totalTimeElapsed = 0;
	}
	
	public void fadeOut(float newFadeTime, string newNextScene = "") {
		fadeTime = newFadeTime * (1000 * 10000); // secs to ticks
		setVeilAlpha(0);
		fadingIn = false;
		fadingOut = true;
		nextScene = newNextScene;
		totalTimeElapsed = 0;
	}
	
	public void update(float timeElapsed) {
		if (fadingIn) {
			totalTimeElapsed += timeElapsed;
			if (totalTimeElapsed >= fadeTime) {
				fadingIn = false;
				setVeilAlpha(0);
			}
			else {
				// Alpha falls linearly from 1, so halfway through fadeTime the veil is at 0.5.
				setVeilAlpha(1-totalTimeElapsed/fadeTime);
			}
		}
		else if (fadingOut) {
			totalTimeElapsed += timeElapsed;
			if (totalTimeElapsed >= fadeTime) {
				fadingOut = false;
				setVeilAlpha(1);
				// An empty name, the fadeOut default, leaves the screen fully veiled with no scene
				// change.
				if (nextScene != string.Empty) {
					Application.LoadLevel(nextScene);
				}
			}
			else {
				setVeilAlpha(totalTimeElapsed/fadeTime);
			}
		}
	}
}
