/*
 * Shows a bubble's score as text. When OnAnimOver is called it waits delay seconds, then moves the
 * text up, fades it and shrinks it together, and despawns when done. Update keeps the text
 * upright.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace SolneDex.Bubble.Play
{   
    public class BubbleScoreEntity : BubbleScoreEntityBase
    {
        [SerializeField]
        float yDelta;
        [SerializeField]
        float duration;
        [SerializeField]
        float delay;
        [SerializeField]
        float targetAlpha;
        Sequence sequence;

        public override EntityType.Type entityType{
        	get
        	{
        		return EntityType.Type.BubbleScore;
        	}
        }

        public void OnAnimOver()
        {
        	// The move target is relative, so a local y of 0 with a yDelta of 1.5 ends at 1.5. The
        	// fade goes from 1 to targetAlpha with an out-sine ease.
        	var moveTween = textMesh.transform.DOLocalMoveY(textMesh.transform.localPosition.y + yDelta, duration);
        	var fadeTween = DOVirtual.Float(1, targetAlpha, duration, (value) => {
        		var color = textMesh.color;
        		textMesh.color = new Color(color.r, color.g, color.b, value);
        	}).SetEase(Ease.OutSine);
        	var scaleTween = textMesh.transform.DOScale(new Vector3(.5f, .5f, 1), duration);
			// The stored sequence lets OnDespawn kill it before the completion callback despawns
			// the entity a second time.
			sequence = DOTween.Sequence()
				 .Append(moveTween)
				 .Join(fadeTween)
                 .Join(scaleTween)
				 .OnComplete(()=>{
				 	Despawn();
				 })
				 .SetDelay(delay);
        }

        public override void OnDespawn()
        {
            // Stops the rise and fade so a pooled instance does not keep moving or despawn again.
            textMesh.transform.DOKill();
            sequence.Kill();
            base.OnDespawn();
        }

    	// Update is called once per frame
    	void Update () {
            // Resets world rotation every frame, so a rotating parent never tilts the number.
            transform.rotation = Quaternion.identity;
    	}

        public override void Reset()
        {
            base.Reset();
        }
    }
}
