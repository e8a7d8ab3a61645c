/*
 * Picks which in-game promotion to show and draws it with immediate-mode GUI. Init must run first:
 * it restores currentAdIndex from PlayerPrefs and loads the textures that OnGUI draws. NextAd and
 * SetupForFollowAdOnly change nothing but currentAdIndex, reading the saved like and follow flags
 * to do so. OnGUI reads that index each frame to decide what to draw.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds an ad type constant together with a minimum and a maximum index.
/// </summary>
public class AdRecord{
    public int adType;
    public int minIndex;
    public int maxIndex;
    public AdRecord(int aT, int minI, int maxI){
        adType = aT;
        minIndex = minI;
        maxIndex = maxI;
    }
}

public class AdManager
{
    public const int FACEBOOK_LIKE = 0;
    public const int GAME_TIP = 1;
    public const int STANDARD_AD = 2;
    public const int NUM_AD_TYPES = 3;

    private static AdRecord[] adAllocations = { new AdRecord(FACEBOOK_LIKE, 0, 0), new AdRecord(STANDARD_AD, 1, 9) };

    private static Texture2D blackTexture = null;
    private static Texture2D whiteTexture = null;
    private static Texture2D facebookLikeTexture = null;
    private static Texture2D gameTipTexture = null;

    private static int currentAdIndex;

    public static bool likingOnFacebook = false;

    public static void Init(){
        // With no saved key the index starts at -1, so the first NextAd call lands on 0.
        currentAdIndex = PlayerPrefs.GetInt("LastAdIndex", -1);
        blackTexture = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/BlackTab")) as Texture2D;
        whiteTexture = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/WhiteTab")) as Texture2D;
        facebookLikeTexture = UnityEngine.Object.Instantiate(Resources.Load("AdAssets/FacebookLike")) as Texture2D;
        gameTipTexture = UnityEngine.Object.Instantiate(Resources.Load("AdAssets/Tip")) as Texture2D;
    }
    
    public static void NextAd(){
        
        // Cycles 0, 1, 2 and back to 0; for example, from 2 it becomes 3 and wraps to
        // FACEBOOK_LIKE.
        currentAdIndex++;
        if (currentAdIndex >= NUM_AD_TYPES){
            currentAdIndex = FACEBOOK_LIKE;
        }
        
        // Once the saved like flag is 1, the like prompt is skipped and the game tip takes its
        // place.
        if (currentAdIndex == FACEBOOK_LIKE && PlayerPrefs.GetInt("LikedOnFacebook", 0) == 1){
            currentAdIndex = GAME_TIP;
        }
    }

    public static void SetupForFollowAdOnly(){
        // The like prompt stays unless both the Twitter and the Facebook flags are saved as 1.
        if (PlayerPrefs.GetInt("FollowedOnTwitter", 0) == 0 ||
            PlayerPrefs.GetInt("LikedOnFacebook", 0) == 0){
            currentAdIndex = FACEBOOK_LIKE;
        } else {
            currentAdIndex = STANDARD_AD;
        }
    }

    public static void OnGUI(){
        if (PlatformSettings.FOR_OUYA){
            return;
        }
        // Only FACEBOOK_LIKE draws anything here; any other index leaves the ad box empty.
        switch (currentAdIndex){
            case FACEBOOK_LIKE:
                GUI.DrawTexture(ScreenFitter.getInstance().internalAdBox, blackTexture);
                
                GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().internalAdBox), 
                                whiteTexture);
                
                GUI.DrawTexture(ScreenFitter.getInstance().internalAdBoxImage, facebookLikeTexture);
                GUI.Label(ScreenFitter.getInstance().internalAdBoxCaption, 
                          "" +
                          "Like us on Facebook or follow us on Twitter\nand get 500 coins!",
                          GlobalStyles.getInstance().normalStyles[GlobalStyles.SPEECH_BUBBLE]);
                
                // Drawn last and covering the whole ad box, so a click anywhere on the box opens
                // the like scene.
                if (GUI.Button(ScreenFitter.getInstance().internalAdBox, "", GUIStyle.none)){
                    Application.LoadLevel("FacebookLikeScene");
                }
                break;
        }
    }
}
