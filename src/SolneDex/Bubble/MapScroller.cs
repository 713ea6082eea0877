/*
 * Scrolls a level map container along one axis with touch drags, then glides on with inertia and
 * pulls back elastically when the content leaves the visible area. init reads the visible area
 * from the box collider, derives the swipe threshold and places the container; vertically it uses
 * the position PipiMap saved. init2 must follow: it sends the first scroll callback and unlocks
 * the pointer handlers. During a drag the handlers shift the container's local position by pointer
 * deltas converted to world units, and LateUpdate samples the drag velocity. After release,
 * LateUpdate either smooth-damps the content back into bounds or decays the velocity, and each
 * applied move passes the visible area to LevelGame.scroll.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace SolneDex.Bubble
{
    public class MapScroller : MonoBehaviour
    {
        /// <summary>
        /// This collider serves two roles: setTouchFrame sets its offset and size as the touch
        /// frame, and calcVisibleAreaSize turns that offset and size into the visible area;
        /// EnableMap switches the collider on and off.
        /// </summary>
        public BoxCollider2D boxCollider2D;
        public LevelMapContainer container;
        private bool _isScrolling;
        /// <summary>
        /// A fraction of the visible size along the scroll axis; a visible height of 10 gives a
        /// threshold of 0.01, which isSwipeDragging compares against.
        /// </summary>
        private const float SWIPE_VELOCITY_THRESHOLD = 0.001f;
        public bool allowSwipeScrolling = true;
        /// <summary>
        /// The last container world position sampled during a drag; updateDragSpeed measures each
        /// frame's movement from it.
        /// </summary>
        private Vector3 _prevPosition = Vector2.zero;

        /// <summary>
        /// Set only by init2; until then the pointer and drag handlers return at once.
        /// </summary>
        private bool _inited;
        public float decelerationRate
        {
            get { return this._decelerationRate; }
            set { this._decelerationRate = value; }
        }

        [SerializeField]
        private float _decelerationRate = 0.0085f;

        private bool _testMode;
        public bool isDebug;
        public enum Orientation
        {
            VERTICAL,
            HORIZONTAL
        }
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }
        public Orientation scrollDirection = Orientation.VERTICAL;
        private Dictionary<int, GameObject> _mapObjList = new Dictionary<int, GameObject>();
        private LevelGame _levelGame;


        private float _velocityThreshold;

        /// <summary>
        /// World-space bounds built from the collider's offset and size around this transform's
        /// position; the size is not scaled by the transform.
        /// </summary>
        private Bounds _visibleArea;

        private Bounds _containArea;

        /// <summary>
        /// Must run before init2 and before any input arrives, because the visible area, the
        /// threshold and the LevelGame reference are all set here.
        /// </summary>
        public void init(LevelGame levelGame)
        {
            this._isScrolling = false;
            this._levelGame = levelGame;
            this.registEvent();

            // The visible area must exist before the threshold and the starting position are
            // derived from it below.
            this.calcVisibleAreaSize();
            if (this.scrollDirection == Orientation.HORIZONTAL)
            {
                this._velocityThreshold = this._visibleArea.size.x * SWIPE_VELOCITY_THRESHOLD;
                // Horizontally, the container's world x is put on the right edge of the visible
                // area.
                this.containerPos = new Vector3(this._visibleArea.max.x, this.containerPos.y, this.containerPos.z);
            }
            else
            {
                this._velocityThreshold = this._visibleArea.size.y * SWIPE_VELOCITY_THRESHOLD;
                this.containerPos = new Vector3(this.containerPos.x, this._visibleArea.min.y, this.containerPos.z);
                // getRecordPos falls back to the container's current y when nothing is saved. That
                // y was just set to the visible area's bottom edge, so a first run starts there
                // and a later run starts at the saved y.
                this.containerPos = levelGame.pipiMap.getRecordPos();
            }
            // Snapshots the content's world bounds after the starting position has been applied.
            this.calcContentSize();
        }

        public bool EnableMap
        {
            get
            {
                return this.boxCollider2D.enabled;
            }

            set
            {
                this.boxCollider2D.enabled = value;
            }
        }

        /// <summary>
        /// Sends the visible area to listeners once before any scroll happens; only after this do
        /// drags take effect.
        /// </summary>
        public void init2()
        {
            this.onScroll();
            this._inited = true;
        }
        Vector3 containerPos
        {
            get { return this.container.transform.position; }
            set { this.container.transform.position = value; }
        }

        public bool IsActive()
        {
            return this.container != null;
        }

        public void OnPointerDown(BaseEventData eventData)
        {
            if (this._testMode || !this._inited)
            {
                return;
            }
            // Zeroing velocity stops an inertial glide on touch. An elastic pull-back still
            // continues in LateUpdate while the content is out of bounds.
            this._swipeVelocity = Vector2.zero;
            this._isScrolling = false;
        }

        public void OnBeginDrag(BaseEventData eventData)
        {
            if (!this.allowSwipeScrolling || !this._inited || this._testMode)
            {
                return;
            }
            if (!this.IsActive()) { return; }
            this._swipeVelocity = Vector2.zero;
            // Starting the velocity samples from the current position keeps the first frame of the
            // drag from measuring a jump.
            this._prevPosition = this.containerPos;
            this._isScrolling = true;
        }

        public void OnDrag(BaseEventData data)
        {
            if (!this.allowSwipeScrolling || !this._inited || this._testMode)
            {
                return;
            }
            if (!this.IsActive()) { return; }
            var eventData = data as PointerEventData;
            var delta = this.calculatePointerDataToLocalOffset(eventData);

            // The drag step is refused once the content moved by delta would sit at least
            // restrictedLength beyond an edge. With restrictedLength 2, overscroll stops just
            // short of 2 units.
            if(this.isArrivedDragedLimitForPos(delta))
            {
                return;
            }
            // The offset is in world units per pixel but is added to the local position; the two
            // agree only while the container's parent is unscaled and unrotated.
            this.containerLocalPos = this.containerLocalPos + delta;

            this.onScroll();
        }

        public void OnEndDrag(BaseEventData eventData)
        {
            if (!this.allowSwipeScrolling || !this._inited || this._testMode)
            {
                return;
            }

            // Hands the motion to LateUpdate, which continues from the velocity sampled during the
            // drag.
            this._isScrolling = false;
        }

      


        private void LateUpdate()
        {

            // The index into Vector2/Vector3: 1 is y for vertical scrolling, 0 is x for
            // horizontal.
            int axis = 1;
            if (this.scrollDirection == Orientation.HORIZONTAL)
            {
                axis = 0;
            }
            // Unscaled time keeps scrolling and gliding running when Time.timeScale is changed or
            // zero.
            float deltaTime = Time.unscaledDeltaTime;
            Vector3 position = this.containerPos;
            Vector2 offset = this.calculateOffset(Vector2.zero);

            if (this._isScrolling == false)
            {

                // Nothing moves once the content is inside the bounds and at rest.
                if (offset != Vector2.zero || _swipeVelocity != Vector2.zero)
                {
                    if (offset != Vector2.zero && m_MovementType == MovementType.Elastic)
                    {

                        var newPos = position[axis] + offset[axis];

                        var velocity = _swipeVelocity[axis];

                        // Eases towards the in-bounds position, with elasticity as the smoothing
                        // time. SmoothDamp's velocity is stored in _swipeVelocity so the easing
                        // carries over from frame to frame.
                        position[axis] = Mathf.SmoothDamp(position[axis], newPos, ref velocity, this._elasticity, Mathf.Infinity, deltaTime);

                        _swipeVelocity[axis] = velocity;
                        if (this.isDebug)
                        {
                            Debug.Log("update offset distance v = " + _swipeVelocity + " offset = " +string.Format("{0:0.000000000}", offset.y));
                        }
                     
                    }
                    else if (_swipeVelocity != Vector2.zero && _Inertia == true)
                    {
                        // Exponential decay of the glide, followed by a snap to zero below 1 unit
                        // per second so the glide ends instead of creeping.
                        _swipeVelocity[axis] *= Mathf.Pow(this._decelerationRate, deltaTime);
                        if (Mathf.Abs(_swipeVelocity[axis]) < 1)
                            _swipeVelocity = Vector2.zero;
                        position[axis] += _swipeVelocity[axis] * deltaTime;
                    }
                    else
                    {
                        // Every other case stops motion. With Clamped, content that is out of
                        // bounds is not corrected here, and with inertia off a release stops at
                        // once.
                        _swipeVelocity = Vector2.zero;
                    }

                    // A frame whose velocity ended at zero leaves the container untouched, so
                    // onScroll fires only while something is moving.
                    if (this._swipeVelocity != Vector2.zero)
                    {
                        this.setContentPosition(position);
                    }
                }
            }

            if (this._isScrolling == true && !this._testMode)
            {
                this.updateDragSpeed(deltaTime);
            }
        }

        public float elasticity
        {
            get { return this._elasticity; }
            set { this._elasticity = value; }
        }
        [SerializeField]
        private float _elasticity = 0.1f;
        /// <summary>
        /// Returns the world-space shift along the scroll axis that would bring content, moved by
        /// delta, back inside the visible area, or zero when it already fits or movement is
        /// Unrestricted. Vertically, with the visible y from -5 to 5 and content from -40 to 3, the
        /// top 3 is under 5, so offset.y is 2.
        /// </summary>
        private Vector2 calculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            if (this.movementType == MovementType.Unrestricted)
                return offset;

            Vector2 contentMin, contentMax;

            var bounds = this.container.getBoundsWorld();
            contentMin = bounds.min;
            contentMax = this.container.getBoundsWorld().max;
            

            float maxX = (float)System.Math.Round(this._visibleArea.min.x, 3);
            float maxY = (float)System.Math.Round(this._visibleArea.min.y, 3);
            float minX = (float)System.Math.Round(this._visibleArea.max.x, 3);
            float minY = (float)System.Math.Round(this._visibleArea.max.y, 3);

            if (this.scrollDirection == Orientation.HORIZONTAL )
            {
                contentMin.x = (float)System.Math.Round(contentMin.x, 3);
                contentMax.x = (float)System.Math.Round(contentMax.x, 3);

                contentMin.x += delta.x;
                contentMax.x += delta.x;

                // Horizontally, the left edge is checked first: content starting right of the
                // visible left edge is pulled back left by the gap.
                if (contentMin.x > this._visibleArea.min.x)
                    offset.x = this._visibleArea.min.x - contentMin.x;
                else if (contentMax.x < this._visibleArea.max.x)
                    offset.x = this._visibleArea.max.x - contentMax.x;
            }



            if (this.scrollDirection == Orientation.VERTICAL )
            {
                // Both sides of the vertical comparison are rounded to three decimals, so
                // differences below 0.0005 count as no offset.
                contentMin.y = (float)System.Math.Round(contentMin.y, 3);
                contentMax.y = (float)System.Math.Round(contentMax.y, 3);

                contentMin.y += delta.y;
                contentMax.y += delta.y;

                // The content top below the visible top is checked before the content bottom above
                // the visible bottom.
                if (contentMax.y < minY)
                    offset.y = minY - contentMax.y;
                else if (contentMin.y > maxY)
                    offset.y = maxY - contentMin.y;
            }


            return offset;
        }

       

        /// <summary>
        /// Each frame's velocity sample is the displacement divided by deltaTime, blended in with a
        /// factor of deltaTime × 10. At 60 fps that is about 0.17, so the stored velocity moves 17%
        /// of the way towards each new sample.
        /// </summary>
        public void updateDragSpeed(float deltaTime)
        {
            var newPos = this.containerPos;

            if (this._Inertia)
            {
                var deltaMove = newPos - this._prevPosition;
                Vector3 newVelocity = deltaMove / deltaTime;
                this._swipeVelocity = Vector3.Lerp(this._swipeVelocity, newVelocity, deltaTime * 10);
            }

            // _prevPosition changes only when the container actually moved.
            if (newPos != this._prevPosition)
            {
                this._prevPosition = newPos;
            }
        }


        public bool inertia
        {
            get { return this._Inertia; }
            set { this._Inertia = value; }
        }

        [SerializeField]
        private bool _Inertia = true;

        /// <summary>
        /// Writes the position and calls onScroll only when the position really changes.
        /// </summary>
        private void setContentPosition(Vector3 destPos)
        {
            if (this.containerPos != destPos)
            {
                this.containerPos = new Vector3(destPos.x, destPos.y, destPos.z);
                this.onScroll();
            }
        }

        /// <summary>
        /// The visible area is computed from the collider only in init, so a new touch frame
        /// changes scrolling limits only if set before init.
        /// </summary>
        public void setTouchFrame(Rect rect)
        {
            this.boxCollider2D.offset = new Vector2(rect.x, rect.y);
            this.boxCollider2D.size = new Vector2(rect.width, rect.height);
        }


        /// <summary>
        /// Picks one map among those intersecting the visible area and refreshes its neighbours
        /// when it changes. With two hits, for example keys [4, 5], the default is the larger key
        /// 5, and delta.y &gt; 0 picks the smaller key 4; entries after the first two are ignored.
        /// </summary>
        void updateMapStatus(Vector2 delta)
        {
            int[] selectedMapIndexs = this._levelGame.pipiMap.getIntersectLevelMap(this._visibleArea);
            if (selectedMapIndexs.Length > 0)
            {
                var selectruIndex = 0;
                if (selectedMapIndexs.Length > 1)
                {
                    selectruIndex = selectedMapIndexs[0] >= selectedMapIndexs[1] ? 0 : 1;
                    if (delta.y > 0)
                    {
                        selectruIndex = selectedMapIndexs[0] <= selectedMapIndexs[1] ? 0 : 1;
                    }
                }
                var newIdx = selectedMapIndexs[selectruIndex];
                if (this._enteredMapIndex != newIdx)
                {
                    this.updateNearbyMapByIndex(newIdx);
                    this._enteredMapIndex = newIdx;
                }
            }
        }

        public MovementType movementType
        {
            get { return this.m_MovementType; }
            set { this.m_MovementType = value; }
        }

        [SerializeField]
        private MovementType m_MovementType = MovementType.Elastic;

        bool isArrivedDragedLimitForPos(Vector3 pos)
        {
            var offset = this.calculateOffset(pos);
            var axis = 1;
            if (this.scrollDirection == Orientation.HORIZONTAL)
            {
                axis = 0;
            }
            // PipiMap.restrictedLength is the overshoot distance, in world units, at which drag
            // steps are refused.
            var restrictedLength = this._levelGame.pipiMap.getRestrictedLength();
            return Mathf.Abs(offset[axis]) >= restrictedLength;
        }

        /// <summary>
        /// Map keys start at 1; index 0 and below are rejected by the range checks below.
        /// </summary>
        int _enteredMapIndex = 1;

        /// <summary>
        /// Keeps a window of maps active around index: for index 5, maps 3 to 7 are shown and maps
        /// 2 and 8 are hidden. Maps further away are left as they were, and indices outside
        /// 1..count are skipped.
        /// </summary>
        void updateNearbyMapByIndex(int index)
        {

            var index_3 = index - 3;
            this.loadMapImageForIndex(index_3, true);
            this.changeMapVisibleForIndex(index_3, false);


            var index3 = index + 3;
            this.loadMapImageForIndex(index3, true);
            this.changeMapVisibleForIndex(index3, false);

            var index_2 = index - 2;
            this.loadMapImageForIndex(index_2, false);
            this.changeMapVisibleForIndex(index_2, true);

            var index2 = index + 2;
            this.loadMapImageForIndex(index2, false);
            this.changeMapVisibleForIndex(index2, true);

            var index_1 = index - 1;
            this.loadMapImageForIndex(index_1, false);
            this.changeMapVisibleForIndex(index_1, true);

            var index1 = index + 1;
            this.loadMapImageForIndex(index1, false);
            this.changeMapVisibleForIndex(index1, true);

            var cur = index;
            this.loadMapImageForIndex(cur, false);
            this.changeMapVisibleForIndex(cur, true);
        }

        void loadMapImageForIndex(int index, bool needRemove)
        {
            var count = this._levelGame.pipiMap.levelMaps.Count;
            if (index <= 0 || index > count)
            {
                return;
            }

         
        }

        void changeMapVisibleForIndex(int index, bool isShow)
        {

            var count = this._levelGame.pipiMap.levelMaps.Count;
            // Valid indices run from 1 to count, so the map keys must be exactly 1..count. A key
            // missing from that range makes the dictionary lookup throw KeyNotFoundException.
            if (index <= 0 || index > count)
            {
                return;
            }

            var map = this._levelGame.pipiMap.levelMaps[index];

            if (map == null)
            {
                Debug.Log("update map " + index + " obj visible for inde fail!!");
                return;
            }
            var obj = map.gameObject;

            // SetActive is called only on a change of state.
            if (obj.activeSelf != isShow)
            {
                obj.SetActive(isShow);
            }

        }

        public Vector2 swipeVelocity
        {
            get
            {
                return new Vector2(this._swipeVelocity.x, this._swipeVelocity.y);
            }

            set
            {
                this._swipeVelocity = value;
            }
        }


        Vector2 _swipeVelocity = Vector2.zero;
        public bool testMode
        {
            get
            {
                return _testMode;
            }

            set
            {
                this._testMode = value;
            }
        }


        /// <summary>
        /// Sets the local position to minus destVal on the scroll axis and zero on the other axes,
        /// so a larger destVal moves the content further back.
        /// </summary>
        void updateDestValue(float destVal)
        {
            if (this.scrollDirection == Orientation.HORIZONTAL)
            {
                this.containerLocalPos = new Vector3(-destVal, 0, 0);
            }
            else
            {
                this.containerLocalPos = new Vector3(0, -destVal, 0);
            }
        }

        /// <summary>
        /// True when the y velocity is beyond the threshold in either direction; x is not examined.
        /// </summary>
        bool isSwipeDragging()
        {
            return this.swipeVelocity.y > this._velocityThreshold || this.swipeVelocity.y < -this._velocityThreshold;
        }

        bool isDeviatedOutsid()
        {
            // A nonzero offset means the content currently lies past an edge of the visible area.
            var offset = this.calculateOffset(Vector2.zero);
            return offset != Vector2.zero;
        }

        public Vector3 containerLocalPos
        {
            get { return new Vector3(this.container.transform.localPosition.x, this.container.transform.localPosition.y, this.container.transform.localPosition.z); }
            set { this.container.transform.localPosition = value; }
        }

        /// <summary>
        /// Converts a pointer delta in pixels to world units for an orthographic main camera. With
        /// orthographicSize 5 and a pixelHeight of 1000, one pixel is 0.01 units, so a 30 px drag
        /// moves the content 0.3.
        /// </summary>
        Vector3 calculatePointerDataToLocalOffset(PointerEventData eventData)
        {
            var offset = Vector3.zero;
            var cam = Camera.main;
            if (this.scrollDirection == Orientation.HORIZONTAL)
            {
                // The full orthographic width over the pixel width, the same scale as vertical drags.
                float unitsPerPixel = cam.orthographicSize * 2.0f * cam.aspect / cam.pixelWidth;

                offset = new Vector3(eventData.delta.x * unitsPerPixel, 0, 0);
            }
            else
            {
                float unitsPerPixel = cam.orthographicSize * 2.0f / cam.pixelHeight;

                offset = new Vector3(0, eventData.delta.y * unitsPerPixel, 0);
            }


            return offset;
        }

        void calcVisibleAreaSize()
        {
            var center = this.transform.position + new Vector3(this.boxCollider2D.offset.x, this.boxCollider2D.offset.y, 0);
            // The area is flattened onto z = 0.
            center.z = 0;

            this._visibleArea = new Bounds(center, this.boxCollider2D.size);
        }

        void registEvent()
        {
            this._levelGame.registerAllEvent();
        }

        void onScroll()
        {
            // scroll may be unset, in which case moves happen without notification.
            if (this._levelGame.scroll != null)
            {
                this._levelGame.scroll(this._visibleArea);
            }
        }

        void calcContentSize()
        {
            this._containArea = this.container.getBoundsWorld();
        }

        public int getEnteredMapIndex
        {
            get
            {
                return this._enteredMapIndex;
            }
        }

        /// <summary>
        /// Finds the container position that would bring world point pos to the collider's y,
        /// shifting only y. With the container at -20, the collider at 0 and pos.y 3, the result is
        /// -23. The result is used only strictly between -81.79 and -5.69; otherwise the current
        /// container position is returned.
        /// </summary>
        public Vector3 getCenterPosFormPos(Vector3 pos)
        {
            var diffY = pos.y - this.boxCollider2D.transform.position.y;
            var destY = this.container.transform.position.y - diffY;
            Vector3 destPos = new Vector3(this.container.transform.position.x, destY, this.container.transform.position.z);
            var minY = -81.79f;
            var maxY = -5.69f;
            if (destY > minY && destY < maxY)
            {
                return destPos;
            }
            return this.container.transform.position;


        }

        public bool isInited
        {
            get
            {
                return _inited; ;
            }
        }

        public bool isScrolling
        {
            get { return _isScrolling; }
            set { _isScrolling = value; }
        }
    }
}
