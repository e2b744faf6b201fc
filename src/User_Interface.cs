/*
 * Draws a column of buttons and slides the matching GUITexture panel in from the right when one is
 * pressed. Start parks every panel at viewport x = 1. moveTexture resets the chosen panel there,
 * lifts it above earlier panels with an increasing zIndex, and tweens it to x = 0 over slideTime.
 * Pressing the current button again does nothing, and a button with no panel sends all panels back
 * to x = 1.
 */
using UnityEngine;

[System.Serializable]
public class User_Interface : MonoBehaviour {

    public GUITexture[] slidingTextures;
    public string[] buttonNames=null;
    public int buttonHeight =60;
    public int curButton = -1;
    public int zIndex;
    public float slideTime=1f;
    public GUIStyle newStyle;

	public virtual void Start () {
	    // set off screen
        foreach(GUITexture tex in slidingTextures) {
            tex.pixelInset = new Rect(0,50,800,380);
            Vector3 tempTransform = tex.transform.position;
            tempTransform.x = 1;
            tex.transform.position = tempTransform;
        }
	}

    public virtual void OnGUI() {
        // make a button for each of the sliding textures
        for (int i = 0; i < buttonNames.Length; i++)
        {
            
            // Buttons are spaced 1.5 heights apart, starting at y = 20; with a height of 60,
            // button 2 sits at y = 200.
            if (GUI.Button(new Rect(0, i * buttonHeight * 1.5f + 20, 100, buttonHeight), buttonNames[i], newStyle))
            {
                print("pressed button " + i);
                moveTexture(i);
                // curButton is set after moveTexture, so its repeat check compares against the
                // panel shown before this press.
                curButton = i;
            }

        }
    }

    public virtual void moveTexture(int index) {
        Debug.Log("in moveTexture, got " + index);
        if (index > buttonNames.Length - 1) {
            print("wrong parameter sent to moveTexture");
            return;
        }
        if (index == curButton)
            return;
        if (index < slidingTextures.Length) { 
		zIndex ++;

		// first off screen
		Vector3 fromPosition = slidingTextures[index].transform.position;
		fromPosition.x = 1;
		slidingTextures[index].transform.position = fromPosition;
		fromPosition.z = zIndex;
		slidingTextures[index].transform.position = fromPosition;
		
		iTween.MoveTo(slidingTextures[index].gameObject,new Vector3(0,0,zIndex), slideTime);
        }else{
            //move all of the textures off screen
            foreach (GUITexture tex in slidingTextures) {
				iTween.MoveTo(tex.gameObject,new Vector3(1,0,zIndex), slideTime);
			}
		}
    }
}
