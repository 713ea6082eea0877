/*
 * Turns pointer input on the turret into aiming, firing and swapping. Each pointer event converts
 * the screen position to world space and flags swap-zone hits. It then derives the touch angle,
 * the clamped shooter angle and the aim direction, decides whether the current drag can fire, and
 * finally rotates the barrel. On release, a valid drag fires, while a tap in a swap zone swaps the
 * ammo. After layout the turret also sizes its own box collider to the play area, and it plays a
 * one-shot Spine shoot animation, disabling itself again once that ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace SolneDex.Bubble.Play
{
    public class BubbleTurret : BaseBubbleTurret
    {
        [SerializeField]
        private GameObject _rotater;

        [SerializeField]
        private float _shootSpeed;

        [SerializeField]
        private SkeletonAnimation _turretSpine;

        [SerializeField]
        [SpineAnimation("", "_turretSpine")]
        private string _shootAnim;

        [SerializeField]
        private BoxCollider2D _boundsCollider;

        public override void OnFinishSetup()
        {
            _playScene = GamePlayScene.Instance;

            // Layout must finish before AddCollision runs, since that reads the collector bounds
            // and the play area.
            OnEvent<OnSceneLayoutFinishEvent>().Subscribe(OnSceneLayoutFinish);
            OnEvent<OnGameStartEvent>().Subscribe(OnGameStart);
            OnEvent<OnPlayResultChangedEvent>().Subscribe(OnPlayResultChanged);
            
            base.OnFinishSetup();
        }

        void OnPlayResultChanged (OnPlayResultChangedEvent e)
        {
            if (e.result == GameState.Playing) {
                // Eases the barrel back to straight up over 0.2 seconds when play resumes.
                _rotater.transform.DOLocalRotate(Vector3.zero, 0.2f);
            }
        }

        void OnGameStart (OnGameStartEvent e)
        {
            _rotater.transform.eulerAngles = new Vector3(0f,0f,0f);
        }

        void OnSceneLayoutFinish (OnSceneLayoutFinishEvent e)
        {
            AddCollision();
        }

        private void CaculateDirection(BaseEventData baseEventData)
        {
            BaseAmmoSlot bubbleAmmoSlot = _playScene.bubbleShooter.GetBubbleAmmoSlot(BubbleSlotName.First);
            Vector2 launchPosition = bubbleAmmoSlot.m_position;
            // The aim is measured from the first ammo slot to the touch, not from the turret
            // origin.
            Vector2 dirVecor = (m_touchPos - launchPosition).normalized;
            //search for angle
            float angle = Vector2.Angle (dirVecor, Vector2.up); // rotate clockwise
            // Vector2.Angle is unsigned (0 to 180), so rightward touches become 360 minus the
            // angle. Up-left at 45 degrees stays 45, and up-right at 45 degrees becomes 315,
            // matching Unity's counterclockwise z rotation.
            if (dirVecor.x > 0) {
                angle = (360f - angle);
            }
            m_touchAngle = angle;
            m_shooterAngle = _playScene.bubbleShooter.ClampAngle(m_touchAngle);
            
            
            float reflectAngle;
            // The shifted angle's tangent is the slope of the aim line: 45 becomes 135 with slope
            // -1, and 315 becomes 45 with slope 1.
            if( angle < 180f) {
                reflectAngle = angle + 90f;
            } else {
                reflectAngle = angle - 180f - 90f;
            }
            
            // given the angle, generate unit vector of a line.
            // y = k*x   (k = reflect angle's tan)
            if( reflectAngle != 90f)
            {
                float k = Mathf.Tan(reflectAngle * Mathf.Deg2Rad);
                // The sign of the touch x picks the side, so 45 gives (-1, 1) and 315 gives (1, 1)
                // before normalizing; both point along the touch direction.
                _shooterDir = (new Vector2(Mathf.Sign(dirVecor.x), Mathf.Sign(dirVecor.x) * k)).normalized;
            } else {
                // Straight up (angle 0) shifts to 90, where the tangent is undefined.
                _shooterDir = Vector2.up;
            }
        }

        // check if touch position is out the shootable range
        private bool IsTouchOutside()
        {
            // Compares the world touch position against the play area top and against y zero.
            if( m_touchPos.y > this._playScene.gameLevel.m_playArea.yMax ||
                m_touchPos.y < 0f)
            {
                return true;
            }

            return false;
        }

        /** debug tools, drawing a sphere at the second ammo slot while the game runs */
        void OnDrawGizmos()
        {
            if(this._playScene == null || !this._playScene.IsGameRunning)
                return;

            Gizmos.color = Color.red;
            Vector3 initPos = _playScene.bubbleShooter.GetBubbleAmmoSlot (BubbleSlotName.Second).m_position;
            Gizmos.DrawSphere(initPos, 0.5f);
        }

        void UpdateTouchState(BaseEventData baseEventData)
        {
            PointerEventData eventData = baseEventData as PointerEventData;
            m_touchPos = Camera.main.ScreenToWorldPoint(eventData.position);
            
            Vector3 center = new Vector3(m_touchPos.x, m_touchPos.y);
            m_isDraging = eventData.dragging;
            // Both swap flags are recomputed on every event. Zone 2, a 0.5-unit circle around the
            // second ammo slot, is tested only outside the bounds collider, so at most one flag is
            // set.
            _isTouchSwapArea1 = false;
            _isTouchSwapArea2 = false;
            if (_boundsCollider.OverlapPoint(center)) {
                _isTouchSwapArea1 = true;
            } else {
                Vector3 swapPosition = _playScene.bubbleShooter.GetBubbleAmmoSlot(BubbleSlotName.Second).m_position;
                if (Vector2.Distance(swapPosition, center) <= 0.5f) {
                    _isTouchSwapArea2 = true;
                }
            }
        }

        void UpdateTouchEvent()
        {
            bool mayTouchOutside = IsTouchOutside();
            // A shot needs the touch inside the vertical range, outside swap zone 1, at a valid
            // angle and with bubbles queued.
            bool firebleState = !mayTouchOutside && 
                                !_isTouchSwapArea1 &&
                                _playScene.bubbleShooter.IsAngleValid (m_touchAngle) &&
                                _playScene.bubbleShooter.GetBubbleQueueCount() > 0;
            
            // Swap zone 2 blocks a shot only for a tap; a drag passing over the second slot still
            // aims.
            if (firebleState && !m_isDraging) {
                if (_isTouchSwapArea2) {
                    firebleState = false;
                }
            }
            
            // OnDragBubbleStateEvent is published only when validity flips, while OnDragTurret
            // runs on every move that stays valid.
            bool isMessageChanged = false;
            
            if (firebleState)
            {
                if (!m_isValidDrag) {
                    m_isValidDrag = true;
                    isMessageChanged = true;
                }
            }
            else
            {
                if (m_isValidDrag) {
                    m_isValidDrag = false;
                    isMessageChanged = true;
                }
            }
            
            if (m_isValidDrag) {
                _playScene.bubbleShooter.OnDragTurret();
            }
            
            if (isMessageChanged)
            {
                Publish(new OnDragBubbleStateEvent());
            }
        }
        
        public void OnPointerMove(BaseEventData baseEventData)
        {
            // Ignores moves until OnPointerDown has accepted a touch.
            if (!m_isTouchDown)
            {
                return;
            }
            // Order matters: the direction needs the new touch position, validity needs the new
            // angle, and rotation needs both the validity and the clamped angle.
            UpdateTouchState(baseEventData);
            CaculateDirection(baseEventData);
            UpdateTouchEvent();
            
            UpdateRotation();
        }
        
        private void UpdateRotation()
        {
            if (m_isValidDrag)
            {
                this._rotater.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, m_shooterAngle));
            }
        }
        
        public void OnPointerDown(BaseEventData baseEventData)
        {
            // No touch starts when shooting is disallowed or the first slot is empty, so the later
            // move and up events are ignored too.
            if (!_playScene.CanPlayerShoot()) {
                return;
            }
            BaseAmmoSlot firstSlot = _playScene.bubbleShooter.GetBubbleAmmoSlot(BubbleSlotName.First);
            if (firstSlot.m_bubble == null) {
                return;
            }
            m_isTouchDown = true;
            m_isDraging = false;
            m_isValidDrag = false;
            _isTouchSwapArea1 = false;
            // Runs a move pass at once, so a plain tap is aimed and validated from the press
            // position.
            OnPointerMove (baseEventData);
        }

        void Update() {
            // Works only while the Spine component is enabled. Once track 0 has no current entry,
            // it applies one final Spine update and late update, then disables both the Spine
            // component and this one until PlayShootAnim re-enables them.
            if (_turretSpine.enabled) {
                if (_turretSpine.state.GetCurrent(0) == null) {
                    _turretSpine.Update ();
                    _turretSpine.LateUpdate ();
                    _turretSpine.enabled = false;
                    this.enabled = false;
                }
            }
        }

        public void OnPointerUp(BaseEventData baseEventData)
        {
            if (!m_isTouchDown)
            {
                return;
            }
            // Re-evaluates at the release position, so the shot uses the final aim.
            OnPointerMove (baseEventData);
            
            if (m_isValidDrag)
            {
                if (_playScene.CanPlayerShoot ()) {
                    _playScene.bubbleShooter.FireBubble ();
                }
            }
            else if(_isTouchSwapArea1 || _isTouchSwapArea2)
            {
                // A release in a swap zone swaps only when it was not a drag; a drag that ends
                // there without a valid shot does nothing.
                if (!m_isDraging) {
                    _playScene.bubbleShooter.SwapBubble();
                }
            }
            
            // Clears the valid drag after release and announces it, matching the event sent when
            // it became valid.
            if (m_isValidDrag)
            {
                m_isValidDrag = false;
                Publish(new OnDragBubbleStateEvent());
            }
            
            
            m_isTouchDown = false;
            m_isDraging = false;
        }
        
        public override Bounds GetLocalBounds()
        {
            // Renderer bounds are in world space; the center and size are mapped into the turret's
            // local space.
            Bounds wBounds = GetWorldBounds();
            wBounds.center = this.transform.InverseTransformPoint(wBounds.center);
            wBounds.size = this.transform.InverseTransformVector(wBounds.size);
            return wBounds;
        }
        
        public override Bounds GetWorldBounds()
        {
            return _turretSpine.GetComponent<MeshRenderer>().bounds;
        }
        
        private void AddCollision()
        {
            // Only the x scale is read, and it divides both width and height below.
            float scale = this.transform.localScale.x;
            Rect playArea = _playScene.gameLevel.m_playArea;
            BubbleCollectorManagerBase collecter = _playScene.bubbleCollector;
            Bounds collectorBounds = collecter.getBounds();
            collectorBounds.center = collecter.transform.TransformPoint(collectorBounds.center);
            collectorBounds.size = collecter.transform.TransformVector(collectorBounds.size);
            
            // Raising yMin keeps yMax, so the collider spans from the bottom of the collector,
            // moved into world space above, up to the play area top.
            playArea.yMin = collectorBounds.min.y;
            
            // convert world bounds to local bounds
            playArea.position = transform.InverseTransformPoint(playArea.position);
            playArea.size = playArea.size / scale;
            
            
            // Reuses a box collider already on this object or adds one; offset and size are set in
            // local units.
            BoxCollider2D collider = this.gameObject.GetComponent< BoxCollider2D >();
            if (collider == null) {
                collider = this.gameObject.AddComponent<BoxCollider2D> ();
            }
            collider.offset = playArea.center;
            collider.size = playArea.size;
        }

        void Awake()
        {
        }

        public override void PlayShootAnim()
        {
            // Re-enables this component so Update can watch for the animation end.
            this.enabled = true;
            _turretSpine.enabled = true;
            _turretSpine.state.SetAnimation(0, _shootAnim, false);
        }
    }
}
