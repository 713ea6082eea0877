/*
 * Moves the dragon actor in world space and switches its Spine animation between idle and fly.
 * DragonLogic drives it. FlyToBubble starts a coroutine that follows a shield bubble's grid cell
 * until arrival, then reports to the logic and the bubble. Hide stops any flight and flies the
 * dragon past the side of the camera view, where it despawns, and Recyle despawns at once. The
 * private State guards these calls, and a target bubble is released only while its m_dragonLogic
 * is still this dragon's logic.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using System;
using System.Collections.Generic;
using Dest.Math;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
    public class DragonActorEntity : ActorEntity {
        [SerializeField, SpineAnimation("", "skeletonAnimation")]
        string idleAnimationName;
        [SerializeField, SpineAnimation("", "skeletonAnimation")]
        string flyAnimationName;
        public DragonLogic m_logic;
        GamePlayScene playScene;
        /// <summary>
        /// FlyToBubble is accepted only in Idle, and Hide refuses to run while already in Hide.
        /// </summary>
        enum State
        {
            Fly,
            Idle,
            Hide,
        }
        State _curState;
        DragonShieldBubbleLogic _targetBubble;
        public override EntityType.Type entityType
        {
            get{
                return EntityType.Type.DragonActor;
            }
        }
        /// <summary>
        /// Each spawn starts idle with no target, clearing anything left from an earlier use.
        /// </summary>
        public override void OnSpawn() 
        {
            base.OnSpawn();
            playScene = GamePlayScene.Instance;
            skeletonAnimation.state.SetAnimation(0, idleAnimationName, true);
            _curState = State.Idle;
            _targetBubble = null;
        }
        [SerializeField]
        float _flySpeed;
        
        IEnumerator _FlyBehavior()
        {
            skeletonAnimation.state.SetAnimation(0, flyAnimationName, true);
            {
                // The dragon is faced once, at the start. The x scale keeps its size and takes the
                // sign of the direction's x, so a target to the left flips it, and straight up or
                // down gives sign +1.
                Vector3 direction = (_targetBubble.transform.position - this.transform.position).normalized;
                float lScaleX = Mathf.Abs(transform.localScale.x);
                lScaleX = Mathf.Sign(direction.x) * lScaleX;
                transform.localScale = new Vector3(lScaleX, transform.localScale.y, 1);
            }
            while (true)
            {
                // The target is recomputed from the bubble's hex cell every frame, so the dragon
                // follows the cell's current world position.
                var pos = playScene.gameLevel.CubicToWorldPosition(_targetBubble.m_bubbleDef.hexPoint);
                Vector2 curPos = transform.position;
                float distance = Vector2.Distance(pos, curPos);
                // Within 0.01 units it snaps to the cell and becomes Idle. DragonLogic is told
                // before the bubble.
                if(distance <= 0.01)
                {
                    //reach
                    transform.position = pos;
                    _curState = State.Idle;
                    m_logic.OnReachBubble();
                    _targetBubble.OnDragonFlyIn(m_logic);
                    skeletonAnimation.state.SetAnimation(0, idleAnimationName, true);
                    yield break;
                }
                //not reach
                var nextPos = Vector2.MoveTowards(curPos, pos, Time.deltaTime * _flySpeed);
                // z is held at -1 during flight, while the arrival snap takes the target's own z.
                transform.position = new Vector3(nextPos.x, nextPos.y, -1);
                yield return null;
            }
        }
        Vector3 GetHideTargetPosition()
        {
            var curPos = transform.position;

            // Half the visible width plus one unit lands past the screen edge, so orthographicSize
            // 5 and aspect 0.5625 give dx 3.8125. The dragon exits on the side of x = 0 it is
            // already on, rising 1 to 5 units.
            float dx = playScene.mainCamera.orthographicSize * playScene.mainCamera.aspect + 1f;
            var y = Rand.Instance.NextFloat(curPos.y + 1, curPos.y + 5);
            Vector3 targetPosition;
            if(curPos.x < 0)
            {
                targetPosition = new Vector3(-dx, y, 0);
            }
            else
            {
                targetPosition = new Vector3(dx, y, 0);
            }
            return targetPosition;
        }
        
        IEnumerator _HideBehavior()
        {
            var targetPosition = GetHideTargetPosition();
            skeletonAnimation.state.SetAnimation(0, flyAnimationName, true);
            {
                Vector3 direction = (targetPosition - this.transform.position).normalized;
                float lScaleX = Mathf.Abs(transform.localScale.x);
                lScaleX = Mathf.Sign(direction.x) * lScaleX;
                transform.localScale = new Vector3(lScaleX, transform.localScale.y, 1);
            }
            while (true)
            {
                Vector2 pos = new Vector2(targetPosition.x, targetPosition.y);
                Vector2 curPos = transform.position;
                float distance = Vector2.Distance(pos, curPos);
                if(distance <= 0.01)
                {
                    //reach
                    transform.position = pos;
                    skeletonAnimation.state.SetAnimation(0, idleAnimationName, true);
                    // The entity despawns on arrival, so a hidden dragon is not flown again.
                    Despawn();
                    yield break;
                }
                //not reach
                var nextPos = Vector2.MoveTowards(curPos, pos, Time.deltaTime * _flySpeed);
                transform.position = new Vector3(nextPos.x, nextPos.y, -1);
                yield return null;
            }
        }

        /// <summary>
        /// A second Hide is logged and ignored. The bubble is released only if it still belongs to
        /// this dragon's logic.
        /// </summary>
        internal void Hide()
        {
            if(_curState == State.Hide)
            {
                Debug.LogError("error");
                return;
            }
            if(_targetBubble != null && _targetBubble.m_dragonLogic == m_logic)
            {
                _targetBubble.OnDragonFlyAway();
                _targetBubble = null;
            }
            _curState = State.Hide;
            // A flight toward a bubble stops here, so only the hide moves the dragon.
            StopAllCoroutines();
            StartCoroutine(_HideBehavior());
        }

        /// <summary>
        /// Despawns immediately with no flight out, releasing the bubble under the same check as
        /// Hide.
        /// </summary>
        internal void Recyle()
        {
            if(_targetBubble != null && _targetBubble.m_dragonLogic == m_logic)
            {
                _targetBubble.OnDragonFlyAway();
                _targetBubble = null;
            }
            Despawn();
        }

        /// <summary>
        /// Refused and logged unless Idle. The old bubble is told the dragon left before the new
        /// target is stored.
        /// </summary>
        internal void FlyToBubble(DragonShieldBubbleLogic target)
        {
            if(_curState != State.Idle)
            {
                Debug.LogError("error");
                return;
            }
            //when go Another position
            if(_targetBubble != null && _targetBubble.m_dragonLogic == m_logic)
            {
                _targetBubble.OnDragonFlyAway();
            }
            AudioManager.Instance.PlaySound(SfxSoundType.Sfx_Dragon_Fly);
            _targetBubble = target;
            _curState = State.Fly;
            StartCoroutine(_FlyBehavior());
        }
    }
}
