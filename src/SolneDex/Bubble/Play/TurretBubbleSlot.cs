/*
 * An ammo slot that hands a bubble to its target slot by animating it along a curved path.
 * FillTargetSlot checks that no drop is running and that the target is empty, then chooses the
 * bubble to move. It marks the slot as dropping and starts _DropBubble, which notifies the target,
 * waits for the path tween and calls OnDropComplete before clearing the flag. IsBusy stays true
 * for the whole drop.
 */
using UnityEngine;
using System.Collections;
using SolneDex.Bubble;
using SolneDex.Bubble.Audio;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;

namespace SolneDex.Bubble.Play
{
	public class TurretBubbleSlot : BaseAmmoSlot
	{
    	[SerializeField]
    	private BubbleSlotName _order;
		public override BubbleSlotName order {
			get { return _order; }
		}

    	[SerializeField]
    	private float _dropSpeed = 4f;

        public override bool IsBusy
        {
            get
            {
				return base.IsBusy || m_isDroping;
            }
        }

		public bool m_isDroping { get; protected set; }

        public override void FillSlot(BubbleLogicEntity ammo, float speed = -1f)
		{
            base.FillSlot(ammo, speed);
		}

		IEnumerator _DropingBubbleToTarget()
		{
			var pos1 = m_dropingBubble.transform.position;
			var pos3 = m_targetBubbleSlot.transform.position;
			var pos2 = default(Vector3);
			pos2.y = pos1.y+0.5f;
			// The middle control point lies halfway between start and end in x and 0.5 above the
			// start, which makes the arc; e.g. moving from (0,0) to (2,-1) gives a midpoint of
			// (1,0.5).
			pos2.x = pos1.x + (pos3.x - pos1.x) / 2f;
			pos2.z = pos3.z;
			var tween = m_dropingBubble.transform.DOPath (new[]{pos1, pos2, pos3}, _dropSpeed, PathType.CatmullRom, PathMode.Full3D)
				.SetSpeedBased (true);
			yield return tween.WaitForCompletion ();
		}

        IEnumerator _DropBubble()
        {
			m_targetBubbleSlot.OnStartDropBubble(m_dropingBubble);
            yield return StartCoroutine(_DropingBubbleToTarget());
			OnDropComplete();
            m_isDroping = false;
        }

        public override void FillTargetSlot(BubbleLogicEntity bubble = null, float speed = -1f)
        {
            
			if (m_dropingBubble != null || m_isDroping)
			{
				Debug.LogError("error");
				return;
			}

			if (m_targetBubbleSlot.m_bubble != null || m_targetBubbleSlot.m_incomingBubble != null)
			{
				return;
			}

			if (bubble != null && m_bubble != null)
			{
			    Debug.LogError("Error");
			    return;
			}
            

			// If the slot holds a bubble, that bubble moves and the slot is emptied; otherwise the
			// passed bubble is used. With neither, the call logs an error and starts nothing.
			if (m_bubble != null)
			{
				m_dropingBubble = m_bubble;
				m_bubble = null;
			}
			else if (bubble != null)
			{
				m_dropingBubble = bubble;
			}
			else
			{
				Debug.LogError("error");
				return;
			}

			m_isDroping = true;
			StartCoroutine(_DropBubble());
        }
    }
}
