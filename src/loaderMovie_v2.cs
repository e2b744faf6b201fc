/*
 * Shows a full-screen loading image and a progress bar that slides in over delay seconds, then
 * starts loading build scene 1 asynchronously. Update moves the bar and starts the load only once.
 * OnGUI draws the bar inside the background's one-pixel border.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loaderMovie_v2 : MonoBehaviour {

    public Texture loaderScreen;
    public Texture pBar;
    public Texture pBarBG;
    bool isLoading = false;
    public bool loadScene = true;
    public GUIStyle emptyStyle;
    public float xPos = 200 + 10;
    public float yPos = 520 - 61;
    private float pBarHstart;
    public int xSize = 100;
    public int ySize = 30;
    public float delay = 5;
    public AsyncOperation async;

	// Use this for initialization
    public virtual void Start() {
        // The bar starts hidden left of the clip area and moves at pBar.width / delay pixels per
        // second; with width 200 and delay 5, it goes from -199 at 40 px/s.
        pBarHstart = -pBar.width + 1;
        // This is integer division: with a screen width of 1024 and a background width of 300, the
        // bar is centred at 362.
        xPos = (Screen.width - pBarBG.width) / 2;
    }

    public virtual void Update() {
        if (Time.time > delay && !isLoading) {
            isLoading = true;
            if (loadScene) StartCoroutine( loadSimulation() );

        }
        else if (pBarHstart < -1) pBarHstart += Time.deltaTime * (pBar.width / delay);
    }

    public virtual void OnGUI() {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loaderScreen, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(xPos, yPos, pBarBG.width, pBarBG.height), pBarBG);
        GUI.BeginGroup(new Rect(1, 1, pBarBG.width - 2, pBarBG.height - 2));
        GUI.Label(new Rect(pBarHstart, 0, pBar.width, pBar.height), pBar, emptyStyle);
        GUI.EndGroup();
        GUI.EndGroup();

    }

    public virtual IEnumerator loadSimulation() {
        async = Application.LoadLevelAsync(1);
        if (async.progress == 1) yield return async;

    }
}
