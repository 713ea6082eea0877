/*
 * Runs a flying creature that enters the screen, idles as a physical obstacle, scores on hits and
 * flies off to a screen edge before despawning. A nested state machine drives Spine animation
 * tracks and the Rigidbody2D from Update, GotoState keeps currentState in step with it, and
 * DOTween moves the body between spawnPoint and edge points. Callers set spawnPoint, then call the
 * OnSpawn overload taking a reason to pick the starting position, and later OnFlyAway to leave;
 * hits in Idle raise m_onCollision.
 */
using Spine;
using UnityEngine;
using Dest.Math;
using DG.Tweening;
using Fabric;
using System;

namespace SolneDex.Bubble.Play
{
    public class DragonFlyEntity : EntityBase
    {

        /// <summary>
        /// Handler names pair a state name registered in Awake with OnEnter, OnUpdate or OnExit;
        /// they reach the entity's private fields through the stored entity reference.
        /// </summary>
        private class FSM : FiniteStateMachine
        {

            public FSM(DragonFlyEntity entity):base("DragonFlyEntity", null)
            {
                this.entity = entity;
                skeletonAnimation = entity.skeletonAnimation;

            }

            private void Entering_OnEnter()
            {
                // Physics stays off while entering, so bubbles pass through the creature until it
                // settles.
                entity._rigidBody.simulated = false;
                skeletonAnimation.state.SetAnimation(0, entity.flyAnimation, true);   //冲入屏幕中
            }
            private void Entering_OnExit()
            {

            }
            private void Entering_OnUpdate()
            {
                // Entering lasts a single update: the first tick switches to Idle.
                entity.GotoState(State.Idle);
            }

            private void Idle_OnEnter()
            {
                entity._rigidBody.simulated = true;
                this.lastBlinkTime = 0; 
                TrackEntry current = this.skeletonAnimation.state.GetCurrent(0);
                // Ending the loop lets the entering fly animation on track 0 run out, while track
                // 1 carries the looping fly animation; Idle_OnUpdate waits for track 0 to be empty
                // before blinking.
                current.Loop = false;
                this.skeletonAnimation.state.SetAnimation(1, this.entity.flyAnimation, true);
            }

            private void Idle_OnUpdate()
            {
                // Blinks only while track 0 is empty, so a running collision or idle animation is
                // never cut off.
                if (skeletonAnimation.state.GetCurrent(0) == null)
                {
                    if (lastBlinkTime > nextBlinkTime)
                    {
                        // A draw not above 0.1 skips this blink, though the timer and the next
                        // wait are still reset.
                        if (Rand.Instance.NextFloat() > 0.1f)
                        {
                            this.skeletonAnimation.state.SetAnimation(0, this.entity.idleAnimation, false);
                        }
                        lastBlinkTime = 0;
                        // The next wait is a fresh draw scaled by 5, counted in seconds through
                        // Time.deltaTime.
                        nextBlinkTime = Rand.Instance.NextFloat() * 5;
                    }
                    else
                    {
                        lastBlinkTime += Time.deltaTime;
                    }
                }
            }
            private void Idle_OnExit()
            {
                // Track 1's fly loop belongs to Idle only; leaving Idle removes it.
                this.skeletonAnimation.state.ClearTrack(1);
            }

            private void Exiting_OnUpdate()
            {
                // While exiting, the fly animation is replayed once on track 0 whenever that track
                // is empty.
                if (skeletonAnimation.state.GetCurrent(0) == null)
                {
                    skeletonAnimation.state.SetAnimation(0, entity.flyAnimation, false);
                }
            }


            private DragonFlyEntity entity;
            private SkeletonAnimation skeletonAnimation;

            private float nextBlinkTime;
            private float lastBlinkTime;
        };

        public enum State
        {
            Idle,
            Entering,
            Exiting,
            Sleep,
        };

        public DragonFlyEntity() : base() { }

		public override EntityType.Type entityType{ get{ return EntityType.Type.DragonFly; } }
        public Vector3 spawnPoint { get; protected set; }

        [SpineAnimation("", "skeletonAnimation")] [SerializeField] private string collisionAnimation;
        [SpineAnimation("", "skeletonAnimation")] [SerializeField] private string flyAnimation;
        [SpineAnimation("", "skeletonAnimation")] [SerializeField] private string idleAnimation;
        [SerializeField] SkeletonAnimation skeletonAnimation;
		/// <summary>
		/// Used with SetSpeedBased, so this is units per second rather than a duration: 10 units at
		/// 5.0 takes 2 seconds.
		/// </summary>
		[SerializeField] private float flySpeed = 5.0f;
        private GadagetScoreEntity scoreEntity;
        private Tweener moveToTween = null;
        [SerializeField] private Rigidbody2D _rigidBody;

        private GamePlayScene gamePlay;

        private FSM _fsm;

        protected override void Awake()
        {
            base.Awake();

            // The FSM copies the skeletonAnimation reference in its constructor, so the serialized
            // field must be set before Awake.
            _fsm = new FSM(this);

			_fsm.AddState(State.Idle.ToString());

			_fsm.AddState(State.Entering.ToString());

			_fsm.AddState(State.Exiting.ToString());

			_fsm.AddState(State.Sleep.ToString());
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            GotoState(State.Entering);
            scoreEntity = null;
            // Subscribers from an earlier life are dropped on each spawn; listeners must subscribe
            // after spawning.
            m_onCollision = null;
        }

        public event Action<DragonFlyEntity> m_onCollision;

        private State currentState;
		private void GotoState( State newState ){
			// OnCollisionEnter2D and OnFlyAway read currentState rather than asking the state
			// machine.
			currentState = newState;
			_fsm.TriggerState(newState.ToString());
		}

        public override void Reset()
        {
            base.Reset();

            scoreEntity = null;
            moveToTween = null;

            // Reset runs from base OnSpawn, so the scene is cached before any movement code reads
            // gamePlay.
            gamePlay = GamePlayScene.Instance;

        }

        private void OnScoreTimeout()
        {
            // Dropping the reference once the score display times out makes the next hit spawn a
            // fresh one.
            scoreEntity = null;
        }

        private void ShowScore()
        {
            if (scoreEntity == null)
            {
                // First hit: spawn a score display as a child, one unit lower in z than the
                // creature, starting at 100; later hits before it times out add 100 to it instead.
                scoreEntity = SingletonMonoBehavior<BubbleEntityFactory>.Instance.SpawnEntity<GadagetScoreEntity>(EntityType.Type.GadagetScore);
                scoreEntity.OnTimeoutEvent += OnScoreTimeout;


                var position = transform.position;

                scoreEntity.transform.SetParent(this.transform, false);
                scoreEntity.transform.position = new Vector3(position.x, position.y, position.z - 1);
                scoreEntity.Score = 100;
                scoreEntity.PlayAnim();
            }
            else
            {
                scoreEntity.AddScore(100);
            }

            // Each hit adds 100 to the scene score, whichever branch ran.
            gamePlay.scoreManager.AddScore(100);

        }

        void OnCollisionEnter2D(Collision2D col)
        {

            // Hits count only in Idle, so entering, exiting and sleeping creatures neither score
            // nor notify.
            if (currentState != State.Idle)
            {
                return;
            }

			skeletonAnimation.state.SetAnimation( 0, collisionAnimation, false );   //碰撞
            ShowScore();

            if( m_onCollision != null )
            {
                m_onCollision( this );
            }
        }
        void OnCollisionStay2D(Collision2D coll)
        {
            BubbleColliderProxy proxy = coll.collider.GetComponent<BubbleColliderProxy>();
            if (proxy == null)
                return;

            // A bubble that rests on the creature with a speed under 2 (squared speed under 4)
            // gets a random nudge: x between -1 and 1, and the bubble is always pushed upward.
            if (coll.rigidbody.velocity.sqrMagnitude < 4) coll.rigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-1f, 1f), 1) * 5f, ForceMode2D.Impulse);
        }

        /// <summary>
        ///  寻找消失的随机地点
        /// </summary>
        /// <returns></returns>
        Vector3 GetRandomDespawnPoint()
        {
            // For an orthographic camera, orthographicSize times aspect is half the visible width:
            // size 5 and aspect 0.6 give 3, so the point lies at x = -3 or 3.
            float halfWidth = gamePlay.mainCamera.orthographicSize * gamePlay.mainCamera.aspect;
            float halfHeight = 1.0f;
            float y = Rand.Instance.NextFloat(-halfHeight, halfHeight);

            Vector3 cameraPosition;
            // The side follows the sign of local x: negative goes left, zero or positive goes
            // right.
            if (transform.localPosition.x < 0)
            {
                cameraPosition = new Vector3(-halfWidth, y, 0);
            }
            else
            {
                cameraPosition = new Vector3(halfWidth, y, 0);
            }
            
            // The point is built as world coordinates, then converted into the parent's space
            // because the tweens move localPosition; z is zeroed after.
            cameraPosition = transform.parent.InverseTransformPoint(cameraPosition);
            cameraPosition.z = 0;
            return cameraPosition;
        }


        public void OnFlyAway(float speed = -1)
        {
            if (moveToTween != null)
            {
                // The running tween is killed with complete set to true, so its OnComplete runs
                // before the new tween is set up; a flight away that completes so has despawned
                // the creature already.
                moveToTween.Kill(true);
                if (currentState == State.Sleep)
                {
                    return;
                }
            }

            if (scoreEntity != null)
            {
                // The score display is reparented to the scene's object root and ended at once as
                // the creature leaves.
                scoreEntity.OnGadageExit();
            }

            // speed matters only when it is exactly 0, which despawns at once; any other value,
            // including the default -1, flies off at flySpeed.
            if (speed==0)
            {
                GotoState(State.Sleep);
                Despawn();
                return;
            }
            Vector3 cameraPosition = GetRandomDespawnPoint();
            moveToTween = transform.DOLocalMove(cameraPosition, flySpeed).SetSpeedBased().OnComplete(() =>
            {
                moveToTween = null;
                GotoState(State.Sleep);
                Despawn();
            });
            GotoState(State.Exiting);
        }

        public void SetSpawnPoint(Vector3 point)
        {
            this.spawnPoint = point;
        }


        /// <summary>
        /// Moves from the given point to spawnPoint, so SetSpawnPoint must come first.
        /// </summary>
        void playAnimMoveTo(Vector3 from)
        {
            transform.localPosition = from;

            moveToTween = transform.DOLocalMove(spawnPoint, flySpeed).SetSpeedBased().OnComplete(() =>
            {
                moveToTween = null;
            });

        }

        /// <summary>
        /// Both reasons end at spawnPoint: Match starts at the match position, FirstGame at a
        /// random screen-edge point; any other reason leaves the position as it is and starts no
        /// tween.
        /// </summary>
        public void OnSpawn(BubbleGadgetManager.SpawnReason reason, Vector2 matchPos)
        {
            if (reason == BubbleGadgetManager.SpawnReason.Match)
            {
                playAnimMoveTo(matchPos);
            }
            else if (reason == BubbleGadgetManager.SpawnReason.FirstGame)
            {
                Vector3 cameraPosition = GetRandomDespawnPoint();
                transform.localPosition = cameraPosition;
                moveToTween = transform.DOLocalMove(spawnPoint, flySpeed).SetSpeedBased().OnComplete(() =>
                {
                    moveToTween = null;
                });
            }
        }

        void Update()
        {
            _fsm.Update();
        }
    }
}
