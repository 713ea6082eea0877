/*
 * Diamond pickup that flies from the board to the UI target. OnSpawn clears its references, so
 * Init must run after each spawn and before DoCollection. On arrival it notifies the target and
 * despawns.
 */
using UnityEngine;
using DG.Tweening;

namespace SolneDex.Bubble.Play
{
	public class CollectionEntity : EntityBase
    {
        private GamePlayScene gamePlay;
        private CollectionGameTarget gameTarget;

        internal HexPoint hexPoint { get; set;}

        public override EntityType.Type entityType
        {
            get { return EntityType.Type.CollectionDiamond; }
        }

        public void Init(CollectionGameTarget target, GamePlayScene gamePlay)
        {
            this.gameTarget = target;
            this.gamePlay = gamePlay;
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            gamePlay = null;
            gameTarget = null;
        }
			
        public void DoCollection()
        {
			// calculate the position and scale
			Vector3 targetPos = gamePlay.playSceneUI.uiTarget.GetTargetPosition();
			Vector3 selfPos = this.transform.position;
			selfPos.z = targetPos.z;
            // Starts at double size and scales to the target's default scale over the flight.
            float startScale = 2f;

			this.transform.position = selfPos;
			this.transform.localScale = new Vector3(startScale, startScale, 1f);

			Vector3 midlePos = selfPos;
			// The path dips four cell radii below the start, halfway across in x; with cellRadius
			// 0.5 the midpoint is 2 units lower.
			midlePos.y = midlePos.y - gamePlay.gameLevel.cellRadius * 2 * 2;
			midlePos.x = (targetPos.x - selfPos.x) / 2 + selfPos.x;
			float time = 2f;
			Vector3[] paths = {selfPos, midlePos, targetPos};
			var tween = this.transform.DOPath (paths, time).SetEase(Ease.OutSine);
			var tweenScale = this.transform.DOScale (this.gameTarget.TargetDefaultScale, time);
			var sequence = DOTween.Sequence ();
			sequence.Append (tween);
			// Path and scale run together, and the completion callback is attached to the whole
			// sequence.
			sequence.Join (tweenScale).OnComplete(onPathComplete);
		}

		void onPathComplete() {
            gameTarget.OnDropToTarget();
			Despawn (0f, 0f);
		}
    }
}
