/*
 * Holds a bubble's latest collision data and launches it: shootBubble stores the launch velocity,
 * makes the Rigidbody2D simulated and dynamic, then applies one impulse.
 */
using UnityEngine;
using DG.Tweening;

public class CollisionInfo : MonoBehaviour
{
	public GameObject hitTarget;
	public Vector2 relativeVelocity;
	public Vector2 contactPoint;
    public Vector2 originalVeclotiy;

	/// <summary>
	/// Clears only the hit data; originalVeclotiy keeps the last launch velocity.
	/// </summary>
	public void reset()
	{
		hitTarget = null;
		relativeVelocity = Vector2.zero;
		contactPoint = Vector2.zero;
	}

    public void shootBubble(Vector2 velocity)
    {
        originalVeclotiy = velocity;
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        body.simulated = true;
        body.isKinematic = false;
        body.AddForce(velocity, ForceMode2D.Impulse);
    }
}
