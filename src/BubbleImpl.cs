/*
 * A plain class, not a MonoBehaviour, whose Start and Update methods are empty.
 */
using UnityEngine;

public class BubbleImpl {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
