using UnityEngine;
using System.Collections;

[System.Serializable]
public class RotateOnMouse : MonoBehaviour {

    public Camera[] otherCameras;
    public float secondCamFactor;
    public Transform secondCamBoundsObj;
    public Transform cockpitCamBoundsObj;
    public float distance = 10.0f;
    public Transform target;

    [System.NonSerialized]
    public static GameObject self;
    [System.NonSerialized]
    public static bool draggingObject = false;

    public GameObject camProxy; // needed to move the camera in a precise xyz values 
    public int minimumDistance = 100;
    public float forwardSpeed = 1.0f;
    public float cameraNose = 10.0f; // the minimum distance of the camera from the object
    public float maxZoomOut = 20f; // distance of camera from the object
    public float xSpeed = 500.0f;
    public float ySpeed = 240.0f;
    public int yMinLimit = -20;
    public int yMaxLimit = 80;
    public float panFactor = 0.5f;
    public float heightLimit = 0.1f;
    public float doubleClickZoomFactor = 0.5f;
    [System.NonSerialized]
    public static float x = 220f;
    [System.NonSerialized]
    public static float y = 330f;
    /// <summary>
    /// Counts left clicks inside the 0.2 second window that mCheckMouseClick waits for a second
    /// click.
    /// </summary>
    private int intClickCount = 0;
    public float minCameraPosition = 0.01f;
    public float absoluteMinCameraPosition = 0.25f;
    public object toolTipText;
    public Font font_name;
    string currentToolTipText = string.Empty;
    private GUIStyle guiStyleFore, guiStyleBack;
    object clickedObject;
    Vector3 lastParentPosition, lastCameraPosition;
    Quaternion lastParentRotation, lastCameraRotation;
    float lastX;
    float lastY;

    public virtual void Start() {
        x = transform.rotation.eulerAngles.y;
        y = transform.rotation.eulerAngles.x;
    }

    public virtual void Update() {

        if (!target)
            return;
        // The bottom 50 pixels of the screen hold the menu, so input there never moves the camera.
        if (Input.mousePosition.y > 50) { // check for mouse click in menu
            // Copies of this frame's pivot, camera and angles, for moveCameraToProxy to restore.
            lastParentPosition = transform.position;
            lastParentRotation = transform.rotation;
            lastCameraPosition = Camera.main.transform.position;
            lastCameraRotation = Camera.main.transform.rotation;
            lastX = x;
            lastY = y;

            // on mouse scroll up - zoom in...
            float key = Input.GetAxis("Mouse ScrollWheel");
            // Zoom in is refused when anything lies within cameraNose units of the screen centre
            // ray.
            if (key > 0 && !CheckObstacleAhead(new Vector3(Screen.width / 2, Screen.height / 2, 0), cameraNose)) { // check that the camera is not close to an  obstacle
                // localPosition.z is negative behind the pivot, so a value below -cameraNose means
                // the camera is still farther than the nose distance.
                if (Camera.main.transform.localPosition.z < cameraNose * -1) { // camera is farther than the nose - move the camera proxy
                    if (!(camProxy.transform.localPosition.z >= cameraNose * -1))
                        camProxy.transform.Translate(0, 0, key * -(Camera.main.transform.localPosition.z));
                }
                else { // camera is within the nose - move parent

                    transform.Translate(Vector3.forward * key * forwardSpeed);

                }
            }
            // on mouse scroll down - zoom out...
            if (key < 0 && !(Vector3.Distance(Vector3.zero, Camera.main.transform.position) >= maxZoomOut)) { // check that i am not too far from the object
                camProxy.transform.Translate(0, 0, key * -(Camera.main.transform.localPosition.z)); // decrease the camera position by "key" units of distance
                }

            if (Input.GetMouseButton(0)) { //rotate camera mode
                // on left button click - (rotate camera around object)...
                if (!(Input.mousePosition.y <= 50 || draggingObject == true)) {
                    // start rotating only when the mouse is not on the main menu

                    x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                    // When the ground lies within heightLimit below the camera, the pitch is
                    // nudged up instead of following the mouse, so the camera cannot sink into the
                    // floor.
                    if (CheckObstacle(Camera.main.transform.position, Vector3.down, heightLimit))
                         y += minCameraPosition;
                    else
                         y -= Input.GetAxis("Mouse Y");

                    // Keeps the pitch inside yMinLimit..yMaxLimit, for example -20..80 by default.
                    y = ClampAngle(y, yMinLimit, yMaxLimit);
                    Quaternion rotation = Quaternion.Euler(y, x, 0);
                    transform.rotation = rotation;

                }
            }
            if (Input.GetMouseButton(1)) {// pan camera mode  - right button
                if (!(Vector3.Distance(Vector3.zero, Camera.main.transform.position) >= maxZoomOut)) { // check that i am not too far from the object

                    // on right button click - (pan around the object)...
                    if (CheckObstacle(Camera.main.transform.position, Vector3.down, heightLimit)) { // if there is an obstacle down than you are on the floor - move up
                        // we need to locate the object relative to whatever it is attached to.
                        // lock this script to the rotated object - to create a relative pan

                        float h = transform.position.y + minCameraPosition;
                        Vector3 t = transform.position;
                        t.y = h;
                        transform.position = t;
                    }
                    else { // if there is no obstacle then move normally
                        float h = transform.position.y - Input.GetAxis("Mouse Y") * panFactor;
                        Vector3 t = transform.position;
                        t.y = h;
                        transform.position = t;
                    }
                    // Negated so the scene follows the drag direction.
                    transform.Translate((-1) * Vector3.right * Input.GetAxis("Mouse X") * panFactor);
                }
            }
            // Only the first click starts the coroutine; later clicks just raise the count it
            // checks after waiting.
            if (Input.GetMouseButtonDown(0)) {
                if (intClickCount == 0) {
                    intClickCount += 1;
                    StartCoroutine("mCheckMouseClick");
                }
                else {
                    intClickCount += 1;
                }
            }
            // Runs every frame so the camera follows camProxy, including while iTween animates it.
            moveCameraToProxy();
        }
    }

    /// <summary>
    /// The two if tests already clamp, so Mathf.Clamp returns the same value.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max) {
        if (angle < min)
            angle = min;
        if (angle > max)
            angle = max;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// A second click within 0.2 seconds counts as a double click; the counter is reset either way
    /// so the next click starts fresh.
    /// </summary>
    public virtual IEnumerator mCheckMouseClick() {
        if (intClickCount == 1) {
            yield return new WaitForSeconds(0.2f);
            if (intClickCount > 1) {
                intClickCount = 0;
                OnDoubleClick();
            }
            else {
                intClickCount = 0;
            }
        }
    }

    public virtual void OnDoubleClick() {
        // find the point that was clicked on..
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Hits on the object named "Plane" or without a renderer are ignored, and so is any click
        // while an obstacle is within cameraNose of the screen centre.
        if ((Physics.Raycast(ray.origin, ray.direction, out hit)) && (hit.transform.name != "Plane") && (hit.collider.gameObject.renderer) && !(CheckObstacleAhead(new Vector3(Screen.width / 2, Screen.height / 2, 0), cameraNose))) {
            // move towards the point that was clicked on.
            float cameraDistance = -(Camera.main.transform.localPosition.z);
            float pointDistance = Vector3.Distance(transform.position, hit.point);
            // Example: camera 10 back, point 6 away, factor 0.5 gives proxyDistance 2, so the proxy
            // ends 2 units behind the pivot after the 2 second move.
            float proxyDistance = (cameraDistance - pointDistance) * doubleClickZoomFactor;
            iTween.MoveTo(gameObject, hit.point, 2);
            iTween.MoveTo(camProxy, new Boo.Lang.Hash() { { "x", 0 }, { "y", 0 }, { "z", -proxyDistance },{"time", 2},{"islocal", true } });

        }
        moveCameraToProxy();
    }

    /// <summary>
    /// Below absoluteMinCameraPosition the pivot, camera and orbit angles go back to what Update
    /// stored this frame.
    /// </summary>
    public virtual void moveCameraToProxy() {
        if (camProxy.transform.position.y <= absoluteMinCameraPosition) {
            // minimum height reached , return to last position.
            transform.position = lastParentPosition;
            transform.rotation = lastParentRotation;
            Camera.main.transform.position = lastCameraPosition;
            Camera.main.transform.rotation = lastCameraRotation;
            x = lastX;
            y = lastY;
        }
        else {
            Camera.main.transform.position = camProxy.transform.position;
        }

    }

    public virtual bool CheckObstacleAhead(Vector3 screenPoint, float dist) {
        Ray ray = Camera.main.ScreenPointToRay(screenPoint);
        RaycastHit hit;
        return Physics.Raycast(ray.origin, ray.direction, out hit, dist);
    }

    public virtual bool CheckObstacle(Vector3 pos, Vector3 direction, float dist) {
        RaycastHit hit;
        return Physics.Raycast(pos, direction, out hit, dist);
    }

    /// <summary>
    /// Takes an object so it can be called with a boxed Vector3, for example from a message; any
    /// other type throws InvalidCastException.
    /// </summary>
    public virtual void setPos(object pos) {
        transform.position = (Vector3)pos;
    }
}
