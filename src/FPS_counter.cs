/*
 * Measures the frame rate over fixed real-time windows and shows it in a top bar while F1 is held.
 * Update counts frames, and once updateInterval seconds have passed it divides that count by the
 * elapsed time and starts a new window. OnGUI only shows the last result.
 */
using UnityEngine;

[System.Serializable]
public class FPS_counter : MonoBehaviour {

    public float updateInterval = 0.5f;

    private double lastInterval;
    private int frames = 0;
    private float fps;

    public virtual void Start() {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    public virtual void OnGUI() {
        if (Input.GetKey(KeyCode.F1)) {
            GUILayout.BeginArea(new Rect(0, 0, Screen.width, 60));
            GUILayout.BeginHorizontal();
            GUILayout.Box("Sample Studio Inc.");
            GUILayout.FlexibleSpace();
            GUILayout.Box("Frame rate: " + fps.ToString("f2"));
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
        }
    }

    public virtual void Update() {
        ++frames;

        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval) {
            // Example: 31 frames over 0.52 s gives about 59.62.
            fps = (float) (frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
