/*
 * Turns two objects while the mouse drags over this object. Horizontal drag yaws
 * horizRotationObject in world space, and vertical drag tilts vertRotationObject about its local z
 * within ±vertLimit. During the drag, RotateOnMouse.draggingObject is set, which makes that script
 * skip its orbit rotation.
 */
using UnityEngine;

[System.Serializable]
public class Manual_Rotation : MonoBehaviour {


    public float factor = 18f;
    public GameObject horizRotationObject;
    public GameObject vertRotationObject;
    [System.NonSerialized]
    public static float z;
    [System.NonSerialized]
    public static float x;
    public float vertLimit;
    private bool isAntenaRotating;

    public virtual void Start() {
        z = 0f;
        x = 90.0f;
    }

    public virtual void OnMouseDown() {

    }

    public virtual void OnMouseDrag() {
        RotateOnMouse.draggingObject = true;
        x -= Input.GetAxis("Mouse X") * factor;

        Quaternion rotation = Quaternion.Euler(0, x, 0);
        horizRotationObject.transform.rotation = rotation;

        z -= Input.GetAxis("Mouse Y") * factor;
        // Out-of-range values go back one degree inside the limit, so with vertLimit 30, a z of
        // -35 becomes -29.
        if (z < vertLimit * -1)
            z = (vertLimit * -1) + 1;
        if (z > vertLimit)
            z = vertLimit - 1;

        rotation = Quaternion.Euler(0, 0, z);
        vertRotationObject.transform.localRotation = rotation;
    }

    public virtual void OnMouseUp() {
        RotateOnMouse.draggingObject = false;
    }
}
