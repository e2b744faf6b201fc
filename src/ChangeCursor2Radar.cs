/*
 * Hides the system cursor while the pointer is over this object and draws linkImage at the pointer
 * instead; the mouse events toggle customCursor, which OnGUI checks on each GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class ChangeCursor2Radar : MonoBehaviour {

    private bool customCursor = false;
    public GUITexture linkImage;

    public virtual void Start() {
    }

    public virtual void OnMouseOver() {
        Screen.showCursor = false;
        customCursor = true;
    }

    public virtual void OnMouseExit() {
        Screen.showCursor = true;
        customCursor = false;
    }

    public virtual void OnGUI() {
        // Move the image to the mouse position.
        if (customCursor) {
            // Input.mousePosition counts y from the bottom, while GUI counts from the top, so y is
            // flipped against Screen.height.
            GUI.Label(new Rect(Input.mousePosition.x - 5, Screen.height - Input.mousePosition.y - 11, 23f, 33f), linkImage.texture);
        }

    }
}
