/*
 * Plays the attached Animation at random moments. Start schedules start() five seconds later. From
 * then on, Update rolls a number each frame and plays the clip when the roll falls under rate.
 * stop() halts both the clip and the rolling, and start() turns the rolling back on.
 */
using UnityEngine;
using System.Collections;

public class PlayBtnAnimation : MonoBehaviour {

    Animation target;
	// Use this for initialization
	void Start () {
        if (target == null)
        {
            // An Animation component on this object is required; isPlaying, play and stop all
            // dereference target.
            target = this.GetComponent<Animation>();
        }
        StartCoroutine(waitToAnim());
	}
    IEnumerator waitToAnim()
    {
        yield return new WaitForSeconds(5f);
        start();
    }
	public bool isPlaying()
    {
        return this.target.isPlaying;
    }
    public void stop()
    {
        if (this.isPlaying())
        {
            this.target.Stop();
        }
        this.mStop = true;
    }
    public void start()
    {
        this.mStop = false;
    }
    public void play()
    {
        if(!this.isPlaying())
        {
            this.target.Play();
            this.target.Sample();
        }
    }
    /// <summary>
    /// Starts true, so Update does nothing until the coroutine calls start() after its five-second
    /// wait.
    /// </summary>
    private bool mStop = true;
    public int rate = 2;
	// Update is called once per frame
	void Update () {
        if (this.mStop)
        {
            return;
        }
        // The int overload of Random.Range excludes its upper bound, so the roll is 1 to 999. With
        // rate 2, only a roll of 1 passes, about one frame in 999.
        if (Random.Range(1, 1000) < this.rate)
        {
            this.play();
        }
	}
}
