using UnityEngine;

[System.Serializable]
public class KeyboardInput : MonoBehaviour {

    public ParticleEmitter particle;
    public GameObject cannon;
    public Vector3 shakeDirection;
    public float shakeTime=0.5f;
    private Vector3 startPos;
	// Use this for initialization
	public virtual void Start () {
        startPos = cannon.transform.position;
	}
	
	// Update is called once per frame
	public virtual void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
        if (Input.GetKeyDown(KeyCode.Space))
        {
            //play sound  
            audio.Play();
			//animation
			particle.Emit();
			//animation
            shake();
        }
        //return to original position
        cannon.transform.position = Vector3.Lerp(cannon.transform.position,startPos,0.5f);
	}

    public virtual void shake() {
        Debug.Log("in shake");
        cannon.transform.position -= shakeDirection;
    }
}
