/*
 * Copies target's position and rotation in LateUpdate, after that frame's Update movement has run.
 */
using UnityEngine;

[System.Serializable]
public class followObject : MonoBehaviour {
    public GameObject target;

	public virtual void LateUpdate () {
        transform.position = target.transform.position;
        transform.rotation = target.transform.rotation;
	}
}
