using UnityEngine;

public class WaitUnlockAnim : MonoBehaviour {


    /// <summary>
    /// Empty for now: calling it has no effect.
    /// </summary>
    public void StartWaitingAnim()
    {

    }

	// Update is called once per frame
	void Update () {
		
	}
}
