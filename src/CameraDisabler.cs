/*
 * Turns off this object's Camera component when the object awakes.
 */
using UnityEngine;

public class CameraDisabler : MonoBehaviour {
	
	void Awake () {
		GetComponent<Camera> ().enabled = false;
	}
}
