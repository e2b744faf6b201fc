using UnityEngine;

[System.Serializable]
public class TouchInput_GameDemo : MonoBehaviour {

    public ParticleEmitter particle;
    public GameObject cannon;
    public Vector3 shakeDirection;
    public float shakeTime = 0.5f;
    private Vector3 startPos;

    public float tapDelay = 0.2f;
    private float startTouchTime;


    public string sep = "_________________________________";

    //for debug
    public float touchPositionX;
    public float touchPositionY;

    //for horizontal rotation
    public float y;
    public float x;
    public float startSwipeX;
    public float startSwipeY;
    public float lastSwipeX;
    public float lastSwipeY;

    public bool nowSwipingX;
    public bool nowSwipingY;
    private int swipeFinger = -1;

    public int minXSwipe = 30;
    public int minYSwipe = 30;
    public float factorX = 0.5f;
    public float factorY = 0.5f;
    public GameObject horizRotationObject;
    public GameObject vertRotationObject;
    public float vertLimit;




    public virtual void Start() {
        startPos = cannon.transform.position;

        // starting position,  look through zero on the horizontal orientation
        y = 0;
        x = 180;

    }

    public virtual void Update() {

        // Swipe fields follow one finger at a time, so multiple fingers do not overwrite each other.
        for (int i = 0; i < Input.touches.Length; i++) {
            // store the position of the touch to the variable.
            touchPositionX = Input.touches[i].position.x;
            touchPositionY = Input.touches[i].position.y;



            if (Input.touches[i].phase == TouchPhase.Began) {
                print("Touch Began");
                startSwipeX = Input.touches[i].position.x;
                startSwipeY = Input.touches[i].position.y;
                nowSwipingX = false;
                nowSwipingY = false;
                startTouchTime = Time.time;
                swipeFinger = Input.touches[i].fingerId;
            }
            // The swipe fields follow one finger, the last to touch; when a finger lifts, the next
            // one seen takes them over.
            if (swipeFinger < 0)
                swipeFinger = Input.touches[i].fingerId;


            if (Input.touches[i].phase != TouchPhase.Ended && Input.touches[i].phase != TouchPhase.Canceled && Input.touches[i].fingerId == swipeFinger) {
                // check if the touch is a swipe motion

                // horizontal swipe
                float difX = Mathf.Abs(Input.touches[i].position.x - startSwipeX);
                // The threshold has to be crossed before rotation starts; lastSwipeX is set here
                // to avoid a jump.
                if (difX > minXSwipe && !nowSwipingX) {
                    // it is a swipe !
                    nowSwipingX = true;
                    lastSwipeX = Input.touches[i].position.x;


                }
                if (nowSwipingX) {
                    // rotate the cannon
                    x += (Input.touches[i].position.x - lastSwipeX) * factorX;

                    Quaternion rotation = Quaternion.Euler(0, x, 0);
                    horizRotationObject.transform.rotation = rotation;
                    lastSwipeX = Input.touches[i].position.x;
                }

                // vertical movement
                float difY = Mathf.Abs(Input.touches[i].position.y - startSwipeY);
                if (difY > minYSwipe && !nowSwipingY) {
                    // it is a swipe !
                    nowSwipingY = true;

                    lastSwipeY = Input.touches[i].position.y;


                }
                if (nowSwipingY) {
                    // rotate the cannon
                    y -= (Input.touches[i].position.y - lastSwipeY) * factorY;
                    // Clamps 1 degree inside ±vertLimit.
                    if (y < vertLimit * -1)
                        y = (vertLimit * -1) + 1;
                    if (y > vertLimit)
                        y = vertLimit - 1;

                    Quaternion rotation = Quaternion.Euler(0, 0, y);
                    vertRotationObject.transform.localRotation = rotation;
                    lastSwipeY = Input.touches[i].position.y;
                }



            }
            //check if the phase of touch equals Ended
            if (Input.touches[i].phase == TouchPhase.Ended) {

                if (Time.time - startTouchTime < tapDelay) {
                    // optional - check that you are not clicking on the GUI.
                    if (Input.touches[i].position.x > 60) {
                        audio.Play();
                        particle.Emit();
                    }
                }


                print("Touch ended");
                nowSwipingX = false;
                nowSwipingY = false;
                swipeFinger = -1;

            }
        }

    }

    public virtual void shake() {
        Debug.Log("in shake");
        cannon.transform.position = cannon.transform.position - shakeDirection;
    }
}
