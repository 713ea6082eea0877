using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

namespace SolneDex.Bubble.Play {
    public abstract class BubbleCollectorManagerBase : BaseGameService {

        protected GamePlayScene playScene;

        [SerializeField]
        private GameObject ScoreIndicator;

        // Maximum timeout for the Score Indicator to timeout
        public int scoreIndicatorMaxTimeout;

        private float Delay = 0f;
        private bool _timerRunning = false;

        /// <summary>
        /// Get a size of Bound using for checking anything is inside in a collector
        /// </summary>
        /// <returns>
        /// A found bound
        /// </returns>
        public abstract Bounds getBounds();
        /// <summary>
        /// Get a size of Bound using for checking anything is inside in a collector
        /// </summary>
        /// <returns>
        /// A found bound
        /// </returns>
        public abstract Bounds getBoundsWorld();

        /// <summary>
        /// Do layouting
        /// </summary>
        public abstract void DoLayout();

        /// <summary>
        /// Get a collector bound by using an index
        /// </summary>
        /// <param name="i">Collector index</param>
        /// <returns>Collector bound</returns>
        public abstract Bounds getBucketBounds(int i);

        /// <summary>
        /// Get a collector bound by using a collector
        /// </summary>
        /// <param name="bucket">collector game object</param>
        /// <returns>Collector bound</returns>
        public abstract Bounds getBucketBounds(GameObject bucket);

        /// <summary>
        /// A list of collector in the scene
        /// </summary>
        protected List<BubbleCollector> collectors = new List<BubbleCollector>();

        /// <summary>
        /// Do setup
        /// </summary>
        public override void OnFinishSetup() {
            base.OnFinishSetup();
            playScene = GamePlayScene.Instance;
            this.Delay = 0f;
            // finding collectors in scene
            LoadCollectors();

            // Looking for super mode has been change, so we can update UI for BubbleCollector
            this.OnEvent<OnSuperModeEvent>().Subscribe(UpdateIndicatorScore);
        }

        /// <summary>
        /// Loop thorugh all child in a scene to check the class of BubbleCollector
        /// </summary>
        private void LoadCollectors()
        {
            // Setup may run more than once; returning early keeps collectors from being added
            // twice.
            if ( collectors.Count > 0 ) 
            {
                return;
            }

            foreach (BubbleCollector item in this.GetComponentsInChildren<BubbleCollector>())
            {
                collectors.Add(item);
            }

        }

        /// <summary>
        /// Update UI for all collector
        /// </summary>
        /// <param name="e">Super mode event</param>
        private void UpdateIndicatorScore(OnSuperModeEvent e) {
            // Event will be called twice by turning super mode on and off, but after turning off super mode, it has to reset back to normal
            if (e.IsSuper && e.count > 1) {
                return;
            }

            // Loop to set BubbleCollector value by calculating Super mode.
            foreach (var collector in collectors) {
                collector.IndicatorScore.text = GetCollectorScore(collector).ToString();
            }
        }


        /// <summary>
        /// Getting multipier score number by Super mode status
        /// </summary>
        /// <param name="collector">a collector</param>
        /// <returns>a score number</returns>
        private int GetCollectorScore(BubbleCollector collector) {
            // Super mode doubles the collector score, e.g. base 10 gives 20.
            if ( this.playScene.comboTracker.m_isSuperMode) {
                return collector.baseScore * 2;
            }
            return collector.baseScore;
        }

        /// <summary>
        /// Show a earning score at a collector
        /// </summary>
        /// <param name="collector">a Collector</param>
        /// <param name="entity">an Entity</param>
        protected virtual void ShowScore(BubbleCollector collector, EntityBase entity) {
            // Set a score number by calculating Super mode status
            int score = GetCollectorScore(collector);

            // A score text that is fading out is not reused; a new one is spawned so the added
            // points stay visible.
            if (collector.scoreEntity != null && !collector.scoreEntity.IsInFadeOut() ) {
                // There is some score text entity is on the collector, so we can add more score to that text
                collector.scoreEntity.Score += score;
                collector.scoreEntity.PlayAnim();
                this.playScene.scoreManager.AddScore(score);

            } else {
                // No any score text entity on the collector, so we spawn a new object.
                BucketScoreEntity scoreObject = playScene.prefabFactory.SpawnEntity<BucketScoreEntity>(EntityType.Type.BucketScore);

                // Keep spawn score entity at the collector 
                collector.scoreEntity = scoreObject;

                // Setting action when those spawn score entity no longer use
                scoreObject.OnScoreDespawnEvent += () => {
                    // Clear keeping of score entity at collector due to no score entity anymore
                    collector.scoreEntity = null;
                };

                // Setting position and parent for a score entity
                var spawnPos = collector.scoreSpawnPoint.transform.position;
                // Passing false keeps the local transform, then the world position is set after
                // parenting.
                scoreObject.transform.SetParent(collector.scoreSpawnPoint.transform, false);

                scoreObject.Score = score;

                // Update score into system score
                this.playScene.scoreManager.AddScore( score );


                // Changing position of a score entity (Layout)
                scoreObject.transform.position = new Vector3(spawnPos.x, spawnPos.y, spawnPos.z - 1);

                // Start Animation
                scoreObject.PlayAnim();

            }
        }

        /// <summary>
        /// The logic when a collector collect a bubble
        /// </summary>
        /// <param name="collector">a collector</param>
        /// <param name="entity">an entity</param>
        public virtual void OnCollect(BubbleCollector collector, EntityBase entity) {
            // Show how much score a collector earned
            ShowScore(collector, entity);

            // Bubbles are destroyed through their logic object; other entities are despawned
            // directly.
            if (entity.entityType == EntityType.Type.BubbleRender) {
                (entity as BubbleRender).m_logicDef.DestroyBubble(0f, 0.1f);
            } else {
                // An entity is despawned
                entity.Despawn(0f, 1f);
            }

            // Showing Score Indicator
            ShowScoreIndicator(1f, true);

        }


        private IEnumerator Timer()
        {
            // Counts down by frame time until Delay drops to zero, then hides; Delay may be raised
            // while this loop runs.
            while (this.Delay > 0f)
            {
                this.Delay -= Time.deltaTime;
                yield return null;
            }
            // The last frame can take Delay below zero, so it is reset before the next showing
            // adds to it.
            this.Delay = 0f;
            _timerRunning = false;
            this.OnTimeOut();
        }

        /// <summary>
        /// Hide the score indicator when the time runs out
        /// </summary>
        private void OnTimeOut()
        {
            HideScoreIndicator();
        }

        /// <summary>
        /// Show a Score Indicator and timeout by adding count time to it
        /// </summary>
        /// <param name="time">time of a bubble animation time</param>
        /// <param name="clamp">Clamp the time to the maximum timeout</param>
        public void ShowScoreIndicator( float time, bool clamp = true ) 
        {
            // Each collect adds its time to the remaining delay, so rapid collects keep the
            // indicator up longer; with clamp the total stays within 0 to
            // scoreIndicatorMaxTimeout, e.g. max 3 after four calls of 1 gives 3, not 4.
            this.Delay += time;
            if ( clamp ) {
                this.Delay = Mathf.Clamp(this.Delay, 0f, (float) this.scoreIndicatorMaxTimeout);
            }

            // Only the first call while the timer runs starts the slide and the timer, so one
            // Timer coroutine runs per showing; later calls only extend Delay.
            if (_timerRunning) {
                return;
            }

            ScoreIndicator.SetActive( true );

            // Killing the hide tween first stops its OnComplete from deactivating the indicator
            // after it has been shown again.
            ScoreIndicator.transform.DOKill();

            const float SPEED_UP = 6f;

            // With SetSpeedBased the value is units per second, not a duration, so the slide time
            // depends on the distance.
            ScoreIndicator.transform.DOLocalMove(new Vector3(0f, 0f, -3.5f), SPEED_UP).SetSpeedBased();

            _timerRunning = true;
            StartCoroutine(this.Timer());
        }

        /// <summary>
        /// Hide a score indicator
        /// </summary>
        public void HideScoreIndicator() {
            // Hiding an inactive indicator would start a tween on an object already hidden.
            if (!ScoreIndicator.activeSelf) {
                return;
            }
            ScoreIndicator.transform.DOKill();
            // The indicator stays active until the slide down finishes; a ShowScoreIndicator
            // call during that slide kills it and slides the indicator up again.
            ScoreIndicator.transform.DOLocalMove(new Vector3(0f, -1f, -0f), 3f).SetSpeedBased().OnComplete( () => { ScoreIndicator.SetActive( false ); } );
        }


    }

}
