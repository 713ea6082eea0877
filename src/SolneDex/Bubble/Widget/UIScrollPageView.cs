/*
 * Turns a list of RectTransform pages into a paged view that follows drags and snaps to a page on
 * release. The pages sit under Content one viewport size apart, either side by side or stacked
 * upward. Init sets it up: it zeroes Content, records that as the start position and offsets
 * Content so the current page fills the viewport. Drags go through handleMoveLogic and
 * scrollPages, which clamp against boundaries from doLayout. On release handleReleaseLogic picks a
 * page, scrollToPage arms an auto scroll that LateUpdate steps, and EventCallback gets TURNING
 * when it ends; Update reruns layout whenever _doLayoutDirty is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

namespace SolneDex.Bubble.Widget
{ 
    /// <summary>
    /// 專案先保留滑到末頁後的bounce效果
    /// </summary>
    // 選中Root組件元素後，SceneView界面中Root默認就被選中，而非其子對象
    [SelectionBase]
    [RequireComponent(typeof(RectTransform)), AddComponentMenu("UI/Page View", 34)]
    public class UIScrollPageView : MonoBehaviour
    {
        /// <summary>
        /// 動畫類型
        /// </summary>
        public enum Direction { HORIZONTAL, VERTICAL }
        /// <summary>
        /// The only event is TURNING, raised by pageTurningEvent when an auto scroll reaches its
        /// target.
        /// </summary>
        public enum EventType
        {
            TURNING
        }

        /// <summary>
        /// LEFT and UP mean the remaining auto-scroll distance is negative and shrinks toward zero
        /// by adding each step; RIGHT and DOWN mean it is positive and shrinks by subtracting.
        /// </summary>
        private enum AutoScrollDirection
        {
            LEFT,
            RIGHT,
            UP,
            DOWN
        }

        /// <summary>
        /// Set by handleMoveLogic from the sign of each nonzero drag offset; scrollPages picks its
        /// boundary test from it.
        /// </summary>
        private enum TouchDirection
        {
            LEFT,
            RIGHT,
            UP,
            DOWN
        }

        /// <summary>
        /// 翻頁類型
        /// </summary>
        [SerializeField]
        Direction direction;         
        private AutoScrollDirection _autoScrollDirection;
        /// <summary>
        /// 當前顯示的頁數
        /// </summary>
        private int _curPageIdx;
        /// <summary>
        /// 所有的頁數
        /// </summary>
        [SerializeField] private List<RectTransform> _pages;
        /// <summary>
        /// 移動方向
        /// </summary>
        private TouchDirection _touchMoveDirection;

        private Vector2 _leftBoundaryChild;
        private Vector2 _rightBoundaryChild;



        /// <summary>
        /// 左borderpos
        /// </summary>
        private float _leftBoundary;
        /// <summary>
        /// 右borderpos
        /// </summary>
        private float _rightBoundary;
        /// <summary>
        /// 超過強制scroll的閥值
        /// </summary>
        private float _customScrollThreshold;

        private float _childFocusCancelOffset;
        /// <summary>
        /// 自動移動的距離
        /// </summary>
        private float _autoScrollDistance;
        /// <summary>
        /// 自動移動速度
        /// </summary>
        private float _autoScrollSpeed;
        /// <summary>
        /// While true, OnBeginDrag, OnDrag and OnEndDrag return at once, so pages neither follow
        /// the pointer nor snap.
        /// </summary>
        private bool _isFading;

        /// <summary>
        /// Until setCustomScrollThreshold sets this, handleReleaseLogic overwrites
        /// _customScrollThreshold with half the viewport on every release.
        /// </summary>
        private bool _usingCustomScrollThreshold;
        /// <summary>
        /// Set by Init, reset and page changes; Update then runs doLayout once, which recomputes
        /// boundaries, page positions and sizes and clears the flag.
        /// </summary>
        protected          bool _doLayoutDirty;

        [SerializeField] private RectTransform _Content;

        public RectTransform Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
            }
        }
        [SerializeField] private RectTransform _Viewport;
        public RectTransform Viewport
        {
            get
            {
                return _Viewport;
            }
            set
            {
                _Viewport = value;
            }
        }
        /// <summary>
        /// Multiplies each drag offset in handleMoveLogic; a value of 2 makes a 10-unit drag move
        /// the content 20.
        /// </summary>
        [SerializeField] private float m_ScrollSensitivity = 1.0f;
        public float scrollSensitivity
        {
            get
            {
                return m_ScrollSensitivity;
            }
            set
            {
                m_ScrollSensitivity = value;
            }
        }

        private bool _enable = true;
        /// <summary>
        /// When cleared, the drag handlers ignore input; an auto scroll already running still
        /// finishes, since LateUpdate does not check it.
        /// </summary>
        public bool Enable
        {
            get
            {
                return _enable;
            }
            set
            {
                _enable = value;
            }
        }

        public bool IsFading
        {
            get
            {
                return _isFading;
            }
            set
            {
                _isFading = value;
            }
        }

        /// <summary>
        /// 判斷是否初始化
        /// </summary>
        private bool _inited = false;
        public bool IsInited
        {
            get { return _inited; }
            private set { _inited = value; }
        }
        /// <summary>
        /// 是否正跟隨手指移動
        /// </summary>
        private bool _Dragging;
        /// <summary>
        /// 是否自動移動
        /// </summary>
        private bool _isAutoScrolling;
        [System.NonSerialized] private bool m_HasRebuiltLayout = false;

        /// <summary>
        /// Turns pixel drag deltas into content units through its orthographicSize; Init falls back
        /// to Camera.main when this is unset.
        /// </summary>
        public Camera cam;

        private Vector2 _pointerStartLocalCursor = Vector2.zero;

        /// <summary>
        /// Content position recorded by Init and reset right after zeroing Content; getCellPosByIdx
        /// and the left boundary measure from it.
        /// </summary>
        private Vector2 _contentStartPos;

        /// <summary>
        /// Cached Content size; getContentSize rereads the rect while this is zero.
        /// </summary>
        private Vector2 _contentSize;
        /// <summary>
        /// Only the CanvasUpdate.PostLayout pass marks the layout as rebuilt; OnDisable clears the
        /// mark again.
        /// </summary>
        public virtual void Rebuild(CanvasUpdate executing)
        {
            if (executing != CanvasUpdate.PostLayout)
                return;

            m_HasRebuiltLayout = true;
        }

        /// <summary>
        /// Guarantees a page list and starts with input enabled and no fade; positioning waits for
        /// Init.
        /// </summary>
        protected virtual void Awake()
        {
            if (_pages == null)
            {
                _pages = new List<RectTransform>();
            }
            Enable = true;
            IsFading = false;
        }

        protected void OnEnable()
        {
        }

        /// <summary>
        /// Negative indices become 0; there is no upper clamp here, but updateAllPagesPosition
        /// pulls an index past the end back to the last page on the next layout.
        /// </summary>
        public void setupDefaultPage(int idx)
        {
            _curPageIdx = System.Math.Max(idx, 0);
        }
        /// <summary>
        /// 初始化并移動到指定頁數
        /// </summary>
        /// <param name="defaultIdx">Default index.</param>
        public virtual void Init(int defaultIdx = 0)
        {

            // Without Content nothing is set up and _inited stays false, so a later reset calls
            // Init again.
            if (_Content == null){return;}
             
            setupDefaultPage(defaultIdx); 
            cam = (cam == null) ? Camera.main : cam;
            _contentSize = _Content.rect.size;
            // Passing the viewport's current size leaves its height unchanged, because
            // setViewportSize adds only the difference from the current height.
            setViewportSize(getViewportSize());
            // Content must be at zero before its position is recorded as the start and before
            // setupCurContentPos runs, because getCellPosByIdx adds the current Content position
            // to its result.
            setContentPos(Vector2.zero);
            setContentStartOffset(getContentPos());   
            setupCurContentPos();


            if (NavigationBar != null)
            {                     
                NavigationBar.Inite(this);
            }
            _inited = true;
            _doLayoutDirty = true;
        }
        /// <summary>
        /// Places Content so the current page fills the viewport: with Content at zero and width
        /// 100, page 2 has cell x 200, so Content moves to x -200. The cross-axis coordinate keeps
        /// its value.
        /// </summary>
        public void setupCurContentPos()
        {
            Vector2 pos = getCellPosByIdx(_curPageIdx);

            Vector2 newpos = new Vector2( (-1 )* pos.x,getContentPos().y);
            if (getDirection() == Direction.VERTICAL)
            {
                newpos = new Vector2(getContentPos().x,  (-1) * pos.y );
            }                 
            setContentPos(newpos); 
        }
        /// <summary>
        /// Before a completed Init this just runs Init with the page. Otherwise it repeats Init's
        /// positioning steps but keeps the cached content size and camera, and refreshes the
        /// navigation bar.
        /// </summary>
        public virtual void reset(int defultPage = 0, bool isAnim = true)
        {
            // Not clamped on the initialized path; getCellPosByIdx treats a negative index as 0,
            // and the next layout clamps an index past the end.
            _curPageIdx = defultPage;
            if (!_inited)
            {
                Init(defultPage);
                return;
            }
             
             setContentPos(Vector2.zero);
            setContentStartOffset(getContentPos());   
            setupCurContentPos();
            setViewportSize(getViewportSize());
            if (NavigationBar != null)
            {
                if (!NavigationBar.IsInited)
                {
                    NavigationBar.Inite(this);
                }
                else
                {
                    NavigationBar.reLayout();
                }
            }
            _doLayoutDirty = true;
        }

        void TestScrollIndex()
        { 
            scrollToPage(1);
        }
        public Direction getDirection()
        {
            return direction;
        }

        /// <summary>
        /// Reparents without keeping the world position, then resets local position and scale;
        /// doLayout later sets the anchored position and size.
        /// </summary>
        private void addChildPage(RectTransform subPage)
        {
            subPage.transform.SetParent(_Content, false);
            subPage.transform.localPosition = Vector3.zero;
            subPage.transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// 添加一頁
        /// </summary>
        /// <param name="page">Page.</param>
        private void addPage(RectTransform page)
        {
            // Null pages and pages already in the list are ignored, so a page is never added
            // twice.
            if (page == null ||  _pages.Contains(page))
            {
                return;
            }
            addChildPage(page);
            _pages.Add(page);
            // -1 is the empty state left by removeAllPages.
            if (_curPageIdx == -1)
            {
                _curPageIdx = 0;
            }
            _doLayoutDirty = true;
        }
        private void insertPage(RectTransform page, int idx)
        {
            if (idx < 0 ||page == null || _pages.Contains(page))
            {
                return;
            }
            int pageCount = getPageCount();
            // An index at or past the end appends through addPage.
            if (idx >= pageCount)
            {
                addPage(page);
            }
            else
            {
                _pages.Insert(idx, page);
                addChildPage(page);
                if (_curPageIdx == -1)
                {
                    _curPageIdx = 0;
                }
            }

            _doLayoutDirty = true;
        }

        private void removePage(RectTransform page)
        {
            if (page == null)
            {
                return;
            }

            DestroyImmediate(page);

            _pages.Remove(page);
            int pageCount = _pages.Count;
            // Keeps the current index on a real page; removing the only remaining page leaves -1.
            if (_curPageIdx >= pageCount)
            {
                _curPageIdx = pageCount - 1;
            }
            _doLayoutDirty = true;
        }

        private void removePageAtIndex(int index)
        {
            if (index < 0 || index >= getPages().Count)
            {
                return;
            }
            RectTransform page = _pages[index];
            DestroyImmediate(page);
        }

        private void removeAllPages()
        {
            foreach (RectTransform page in _pages)
            {
                DestroyImmediate(page);
            }
            _pages.Clear();
            _curPageIdx = -1;
        }
        /// <summary>
        /// 根據index獲取X座標
		/// 會多計算統一尺寸的間距間距（eg. 總共三頁 中間顯示第二頁 根據offset算 第一頁就是-width * 2, 第二頁是-width，第三頁是0）
        /// </summary>
        /// <returns>The position by index.</returns>
        /// <param name="idx">Index.</param>
        public float getPositionXByIndex(int idx)
        {
            // Offset of page idx from the current page in viewport widths: with three pages, page
            // 1 current and width 100, page 0 gives -100, page 1 gives 0 and page 2 gives 100.
            return getViewportSize().x * (idx - _curPageIdx);
        }

        public float getPositionYByIndex(int idx)
        {
            return getViewportSize().y * (idx - _curPageIdx);
        }

        /// <summary>
        /// Out-of-range indices leave everything unchanged. The current index changes at once,
        /// while the motion happens later in LateUpdate.
        /// </summary>
        public void scrollToPage(int idx)
        {
            if (idx < 0 || idx >= getPageCount())
            {
                return;
            }
            _curPageIdx = idx;

            // The cell position already includes Content's position, so its negation is the
            // distance still to travel: width 100, Content at -200 and target page 3 give cell x
            // 100 and a distance of -100, to the left.
            Vector2 dis = getCellPosByIdx(idx);

            if (direction == Direction.HORIZONTAL)
            {
                _autoScrollDistance = -(dis.x);
                if (_autoScrollDistance > 0.0f)
                {
                    _autoScrollDirection = AutoScrollDirection.RIGHT;
                }
                else
                {
                    _autoScrollDirection = AutoScrollDirection.LEFT;
                }
            }
            else if (direction == Direction.VERTICAL)
            {
                _autoScrollDistance = -(dis.y);
                if (_autoScrollDistance > 0.0f)
                {
                    _autoScrollDirection = AutoScrollDirection.DOWN;
                }
                else
                {
                    _autoScrollDirection = AutoScrollDirection.UP;
                }
            }

            // Every scroll takes 0.2 seconds: a 100-unit move runs at 500 units per second. A zero
            // distance still arms one step, so snapping back to the same page also raises TURNING.
            _autoScrollSpeed = Mathf.Abs(_autoScrollDistance) / 0.2f;
            _isAutoScrolling = true;
        }           
        /// <summary>
        /// 獲取當前頁數
        /// </summary>
        /// <returns>The current index.</returns>
        public int getCurPageIndex()
        {
            return _curPageIdx;
        }

        private RectTransform getPage(int index)
        {
            if (index < 0 || index >= getPages().Count)
            {
                return null;
            }
            return _pages[index];
        }        

        private string getDescription()
        {
            return "PageView";
        }

        /// <summary>
        /// Fixes the release threshold in content units; handleReleaseLogic then stops resetting it
        /// to half the viewport.
        /// </summary>
        private void setCustomScrollThreshold(float threshold)
        {
            _customScrollThreshold = threshold;
            setUsingCustomScrollThreshold(true);
        }
        private float getCustomScrollThreshold()
        {
            return _customScrollThreshold;
        }
        private void setUsingCustomScrollThreshold(bool flag)
        {
            _usingCustomScrollThreshold = flag;
        }
        private bool isUsingCustomScrollThreshold()
        {
            return _usingCustomScrollThreshold;
        }

        /// <summary>
        /// Ignores out-of-range indices and moves nothing itself; it only marks the layout dirty.
        /// </summary>
        private void setCurPageIndex(int index)
        {
            if (index < 0 || index >= getPageCount())
            {
                return;
            }

            _curPageIdx = index;
            _doLayoutDirty = true;
        }
        /// <summary>
        /// Moves one frame's share of the remaining distance. When that step would pass the target,
        /// it moves exactly the remainder and stops, so content never overshoots: with -100 left at
        /// 500 units per second and 0.02-second frames, each step moves 10 until the last one lands
        /// on the page.
        /// </summary>
        private void autoScroll(float dt)
        {
            float dis = _autoScrollSpeed * dt;
            int dir = 1;

            switch (_autoScrollDirection)
            {
                case AutoScrollDirection.LEFT:
                case AutoScrollDirection.UP:
                    if (_autoScrollDistance + dis >= 0)
                    {
                        dis = -_autoScrollDistance;
                        _isAutoScrolling = false;
                        _autoScrollDistance = 0;
                    }
                    else
                    {
                        _autoScrollDistance += dis;
                    }
                    // LEFT and UP move content toward negative coordinates, so the positive step
                    // size is flipped.
                    dir = -1;
                    break;
                case AutoScrollDirection.RIGHT:
                case AutoScrollDirection.DOWN:
                    if (_autoScrollDistance - dis <= 0)
                    {
                        dis = _autoScrollDistance;
                        _autoScrollDistance = 0;
                        _isAutoScrolling = false;
                    }
                    else
                    {
                        _autoScrollDistance -= dis;
                    }
                    break;
                default:
                    break; // 可選的
            }

            // The move goes through scrollPages, whose boundary test uses the last drag direction
            // in _touchMoveDirection, not _autoScrollDirection.
            if (this.direction == Direction.HORIZONTAL)
            {
                scrollPages(new Vector2(dis * dir, 0f));
            }
            else
            {
                scrollPages(new Vector2(0, dis * dir));
            }

            // The event is raised once, on the step that finishes the scroll.
            if (!_isAutoScrolling)
            {
                pageTurningEvent();
            }
        }


        protected void pageTurningEvent()
        {
            if (EventCallback != null)
            {
                EventCallback(this, EventType.TURNING);
            }
        }

        protected void OnDisable()
        {
            m_HasRebuiltLayout = false;
        }

        /// <summary>
        /// Update, LateUpdate, OnBeginDrag and OnDrag all require this to be true.
        /// </summary>
        public bool IsActive()
        {
            return gameObject.activeInHierarchy && _Content != null;    
        }

        /// <summary>
        /// Because Update runs before LateUpdate, a dirty layout is applied before any auto-scroll
        /// step in the same frame.
        /// </summary>
        void Update()
        {
            if (!IsActive() )
            {
                return;
            }
            doLayout();            
        }
        protected virtual void LateUpdate()
        {
            if (_isAutoScrolling && IsActive())
            {
                autoScroll(Time.deltaTime);
            }
        }

        /// <summary>
        /// Virtual count used by scrollToPage, setCurPageIndex, insertPage, scrollPages and the
        /// release logic; page positioning and removal read _pages directly.
        /// </summary>
        public virtual int getPageCount()
        {
            return _pages.Count;
        }

        /// <summary>
        /// Gets the pages.
        /// </summary>
        /// <returns>The pages.</returns>
        public List<RectTransform> getPages()
        {
            return _pages;
        }                
        /// <summary>
        /// 設置content坐標
        /// </summary>
        /// <param name="pos">Position.</param>
        protected void setContentPos(Vector2 pos)
        {
            Content.anchoredPosition = (pos);
        }

        /// <summary>
        /// 獲取content坐標
        /// </summary>
        /// <returns>The content position.</returns>
        protected Vector2 getContentPos()
        {
            return Content.anchoredPosition; 
        }
        /// <summary>
        /// 獲取content偏移
        /// </summary>
        /// <returns>The content offset.</returns>
        protected Vector2 getContentOffset()
        {
            return getContentPos() - _contentStartPos;
        }
        /// <summary>
        /// 設置content偏移
        /// </summary>
        /// <param name="offset">Offset.</param>
        protected void setContentOffset(Vector2 offset)
        {
            setContentPos(getContentPos() + offset);
        }
        /// <summary>
        /// 獲取content尺寸
        /// </summary>
        /// <returns>The content size.</returns>
        public Vector2 getContentSize()
        {
            // Cached after the first nonzero read; setContentSize updates the cache along with the
            // sizeDelta it sets.
            if (_contentSize == Vector2.zero)
            {
                _contentSize = _Content.rect.size;
            }
            return _contentSize;
        }
        /// <summary>
        /// 設置content尺寸
        /// </summary>
        /// <param name="size">Size.</param>
        protected void setContentSize(Vector2 size)
        {
            Content.sizeDelta = size;
            _contentSize = size;
        }
        /// <summary>
        /// 設置可視文本框尺寸
        /// </summary>
        /// <param name="size">Size.</param>
        public void setViewportSize(Vector2 size)
        {
            // Only the height comes from the argument and the current width is kept. sizeDelta adds
            // to what stretched anchors take from the parent, so it changes by the height's change.
            Vector2 viewportSize = _Viewport.sizeDelta;
            _Viewport.sizeDelta = new Vector2(viewportSize.x, viewportSize.y + size.y - _Viewport.rect.height);
        }
        /// <summary>
        /// 獲取可視文本框尺寸
        /// </summary>
        /// <returns>The viewport size.</returns>
        public virtual Vector2 getViewportSize()
        {
            return _Viewport.rect.size;
        }

        void handleReleaseLogic()
        {
            // With no pages there is nothing to snap to.
            if (getPageCount() <= 0)
            {
                return;
            }

            // Cell position of the current page relative to the viewport after the drag: 0 when
            // aligned, -60 after dragging 60 units left at width 100.
            Vector2 curPageLocation = getCellPosByIdx(_curPageIdx);
            Vector2 targetPageLocation = curPageLocation;
            int pageCount = getPageCount();
            Vector2 viewSize = getViewportSize();
            float moveDis = 0;
            float pageDim = 0;


            //left and right movements
            if (direction == Direction.HORIZONTAL)
            {
                targetPageLocation.y = 0;
                moveDis = targetPageLocation.x;
                pageDim = viewSize.x / 2;
            }
            //up and down movements
            else if (direction == Direction.VERTICAL)
            {
                targetPageLocation.x = 0;
                moveDis = targetPageLocation.y;
                pageDim = viewSize.y / 2;
            }
            // The default threshold is half a page: width 100 gives 50, so the -60 drag above
            // turns to the next page and a -40 drag snaps back.
            if (!_usingCustomScrollThreshold)
            {
                _customScrollThreshold = pageDim;
            }
            float threShold = _customScrollThreshold;

            if (direction == Direction.HORIZONTAL)
            {
                if (moveDis <= -threShold)
                { 
                    // On the last or first page, a drag past the threshold scrolls back by the
                    // target cell offset instead of turning to a page that does not exist.
                    if (_curPageIdx >= pageCount - 1)
                    {
                        scrollPages(-targetPageLocation);
                    }
                    else
                    {
                        scrollToPage(_curPageIdx + 1);
                    }
                }
                else if (moveDis >= threShold)
                { 
                    if (_curPageIdx <= 0)
                    {
                        scrollPages(-targetPageLocation);
                    }
                    else
                    {
                        scrollToPage(_curPageIdx - 1);
                    }
                }
                else
                {
                    // Below the threshold, scrolling to the current page moves back by the dragged
                    // distance.
                    scrollToPage(_curPageIdx);
                }                    

            }
            else if (direction == Direction.VERTICAL)
            {
                // The pages are stacked upward, so as horizontally a negative move goes to the
                // next page.
                if (moveDis <= -threShold)
                {
                    if (_curPageIdx >= pageCount - 1)
                    {
                        scrollPages(-targetPageLocation);
                    }
                    else
                    {
                        scrollToPage(_curPageIdx + 1);
                    }
                }
                else if (moveDis >= threShold)
                {
                    if (_curPageIdx <= 0)
                    {
                        scrollPages(-targetPageLocation);
                    }
                    else
                    {
                        scrollToPage(_curPageIdx - 1);
                    }
                }
                else
                {
                    scrollToPage(_curPageIdx);
                }
            }
        }
        /// <summary>
        /// 處理移動滑動
        /// </summary>
        /// <param name="offset">Offset.</param>
        void handleMoveLogic(Vector2 offset)
        {
            // Sensitivity scales the offset, and only the paging-axis component is kept. A zero
            // offset leaves the previous touch direction in place.
            offset *= m_ScrollSensitivity;
            if (direction == Direction.HORIZONTAL)
            {
                if (offset.x < 0)
                {
                    _touchMoveDirection = TouchDirection.LEFT;
                }
                else if (offset.x > 0)
                {
                    _touchMoveDirection = TouchDirection.RIGHT;
                }
                offset.y = 0;
            }
            else
            {
                offset.x = 0;
                if (offset.y > 0)
                {
                    _touchMoveDirection = TouchDirection.UP;
                }
                else if (offset.y < 0)
                {
                    _touchMoveDirection = TouchDirection.DOWN;
                }
            }

            scrollPages(offset);
        }

        /// <summary>
        /// Reads the wheel delta from scrollDelta with y inverted; if the cross-axis component is
        /// larger, it is used as the paging-axis value, and the result is scaled by the
        /// sensitivity.
        /// </summary>
        private Vector2 getTouchOffset(PointerEventData data)
        {
            Vector2 currentMousePosition = data.scrollDelta;
            currentMousePosition.y *= -1;
            if (direction == Direction.HORIZONTAL)
            {
                if (Mathf.Abs(currentMousePosition.y) > Mathf.Abs(currentMousePosition.x))
                {
                    currentMousePosition.x = currentMousePosition.y;
                }
                currentMousePosition.y = 0;
            }
            else
            {
                if (Mathf.Abs(currentMousePosition.x) > Mathf.Abs(currentMousePosition.y))
                {
                    currentMousePosition.y = currentMousePosition.x; ;
                }
                currentMousePosition.x = 0;
            }
            Vector2 pointerDelta = currentMousePosition * m_ScrollSensitivity;
            return pointerDelta;
        }
        /// <summary>
        /// 轉換移動數據
        /// </summary>
        /// <returns>The local cursor offset from mouse event.</returns>
        /// <param name="eventData">Event data.</param>
        private Vector2 calculatePointerDataToLocalOffset(PointerEventData eventData)
        {
            Vector2 location = Vector2.zero;

            if (direction == Direction.HORIZONTAL)
            {
                // An orthographic camera sees orthographicSize*2 world units vertically, and that
                // times aspect horizontally; dividing by the pixel width gives units per pixel.
                // With size 5, aspect 16/9 and 1920 pixels, a 10-pixel drag is about 0.093 units,
                // or 9.3 after the factor of 100.
                float unitsPerPixel = (this.cam.orthographicSize * 2 * this.cam.aspect) / this.cam.pixelWidth;
                float dx = eventData.delta.x * unitsPerPixel;
                // Both deltas are scaled by a further 100, from world units to the content's.
                location = new Vector2(dx * 100, 0);
            }
            else
            {
                float unitsPerPixel = (this.cam.orthographicSize * 2) / this.cam.pixelHeight;
                float dy = eventData.delta.y * unitsPerPixel;
                location = new Vector2(0, dy * 100);
            }

            return location;
        }

        public void OnBeginDrag(BaseEventData data)
        {
            if (!IsActive() || !Enable || IsFading){ return;  }
            _Dragging = true;
        }

        /// <summary>
        /// Each drag event moves Content by the converted pointer delta right away; snapping waits
        /// for OnEndDrag.
        /// </summary>
        public void OnDrag(BaseEventData data)
        {
            if (!IsActive() || !Enable || IsFading){ return; } 
            handleMoveLogic(calculatePointerDataToLocalOffset(data as PointerEventData));
        }

        /// <summary>
        /// Release logic runs even if the view has gone inactive, as long as input is enabled and
        /// no fade is running.
        /// </summary>
        public void OnEndDrag(BaseEventData eventData)
        {
            if (!Enable || IsFading) { return; }
            _Dragging = false;
            handleReleaseLogic();
        }

        /// <summary>
        /// Moves by the offset unless that would carry the content past a boundary, with 40% of the
        /// viewport as slack horizontally. Past the limit it returns false; horizontally it then moves
        /// by zero, vertically (no slack) up to the boundary.
        /// </summary>
        private bool scrollPages(Vector2 touchOffset)
        {
            if (getPageCount() <= 0)
            {
                return false;
            }

            Vector2 realOffset = touchOffset;
            Vector2 viewSize = getViewportSize();
 
            switch (_touchMoveDirection)
            {
                case TouchDirection.LEFT:
                    // Example: Content 300 wide and viewport 100 give a right boundary of -200, so
                    // a left drag stops once Content would pass -240; right drags stop at 40 past
                    // the left boundary.
                    if (this.getContentPos().x + touchOffset.x <= (this._rightBoundary - viewSize.x * 0.4))
                    {
                        realOffset.x = 0;
                        realOffset.y = 0;
                        this.movePages(realOffset);
                        return false;
                    }
                    break;
                case TouchDirection.RIGHT:
                    if (this.getContentPos().x + touchOffset.x >= (this._leftBoundary + viewSize.x * 0.4))
                    {
                        realOffset.x = 0;
                        realOffset.y = 0;
                        this.movePages(realOffset);
                        return false;
                    }
                    break;           
                case TouchDirection.UP:
                    Vector2 contentPos = this.getContentPos(); 
                    // Vertical moves clamp exactly at the boundary: Content at -10, an upward
                    // offset of 30 and a boundary of 0 give a move of only 10.
                    if (contentPos.y + touchOffset.y >= (this._leftBoundary))
                    {
                        realOffset.y = this._leftBoundary - contentPos.y;
                        realOffset.x = 0;
                        this.movePages(realOffset);
                        return false;
                    }
                    break;
                case TouchDirection.DOWN:
                    if (this.getContentPos().y + touchOffset.y <= (this._rightBoundary ))
                    {
                        realOffset.y = this._rightBoundary - this.getContentPos().y;
                        realOffset.x = 0;
                        this.movePages(realOffset);
                        return false;
                    }
                    break;
            }
            // Inside the limits the full offset is applied and true is returned.
            this.movePages(realOffset);
            return true;
        }

        /// <summary>
        /// Moves the content by the offset; the pages are its children, so they move with it.
        /// </summary>
        private void movePages(Vector2 offset)
        {
            // scrollViewDidScroll runs after every move, whether from a drag or an auto scroll, so
            // subclasses can react.
            setContentOffset(offset);
            scrollViewDidScroll();
        }
        /// <summary>
        /// 更新右邊界
        /// </summary>
        private void updateRightBoundary()
        {
            if (this.direction == Direction.HORIZONTAL)
            {
                // The negated overflow of Content over the viewport: Content 300 wide with a
                // viewport of 100 gives -200, the position that shows the last page.
                this._rightBoundary = -1 * (this.getContentSize().x - this.getViewportSize().x);
            }
            else
            {
                this._rightBoundary = -1 * (this.getContentSize().y - this.getViewportSize().y);
            }
        }
        /// <summary>
        /// 更新左邊界
        /// </summary>
        private void updateLeftBoundary()
        {
            if (this.direction == Direction.HORIZONTAL)
            {
                // The start position recorded by Init, which is 0 because Init zeroes Content
                // first.
                this._leftBoundary = _contentStartPos.x;
            }
            else
            {
                this._leftBoundary = _contentStartPos.y;
            }
        }

        protected Vector2 getCellPosByIdx(int idx)
        {
            idx = System.Math.Max(idx, 0); 
            // The cell position is the start position plus idx page sizes, with the current
            // content position added, on the paging axis.
            Vector2 pos = new Vector2(_contentStartPos.x + idx * pageCellSizeForIndex(idx).x, 0); 
            if (getDirection() == Direction.VERTICAL)
            {
                pos = new Vector2(0, _contentStartPos.y + idx * pageCellSizeForIndex(idx).y); 
            }
            // With start 0 and Content at -200, page 3 at width 100 lands at 100, one page to the
            // right of the viewport.
            return pos + getContentPos();
        }


        protected void setContentStartOffset(Vector2 offset)
        {
            _contentStartPos = offset;
        }

        /// <summary>
        /// Boundaries come first, then positions and sizes of all pages, all derived from the
        /// viewport size.
        /// </summary>
        void doLayout()
        {
            if (!_doLayoutDirty)
            {
                return;
            }

            this.updateRightBoundary();
            this.updateLeftBoundary();
            this.updateAllPagesPosition();
            this.updateAllPagesSize();

            _doLayoutDirty = false;
        }
        /// <summary>
        /// 更新所有頁面尺寸
        /// </summary>
        private void updateAllPagesSize()
        {
            Vector2 size = getViewportSize();
            foreach (RectTransform child in _pages)
            {
                child.sizeDelta = size;
            }
        }
        /// <summary>
        /// 更新所有頁面坐標
        /// </summary>
        private void updateAllPagesPosition()
        {
            int pageCount = _pages.Count;
            if (pageCount <= 0)
            {
                return;
            }

            // An index past the end is pulled back to the last page.
            if (_curPageIdx >= pageCount)
            {
                _curPageIdx = pageCount - 1;
            }

            // A layout pass stops any auto scroll in progress without raising TURNING.
            _isAutoScrolling = false;

            for (int i = 0; i < pageCount; i++)
            {
                Vector2 pos = Vector2.zero;
                RectTransform child = null;

                if (_pages.Count != 0)
                {
                    child = _pages[i];
                    pos = child.anchoredPosition;
                }

                float viewpageSizeWidth, viewpageSizeHeight;
                if (this.direction == Direction.HORIZONTAL)
                {
                    viewpageSizeWidth = getViewportSize().x;

                    // Page i sits i viewport widths to the right, so page 2 at width 100 is at x
                    // 200.
                    pos = new Vector2(i * viewpageSizeWidth, 0);
                }
                else if (this.direction == Direction.VERTICAL)
                {
                    viewpageSizeHeight = getViewportSize().y;

                    // Vertical pages are stacked upward, as getCellPosByIdx counts them.
                    pos = new Vector2(0, i * viewpageSizeHeight);
                }

                if (child != null)
                {
                    child.anchoredPosition = pos;
                }
            }
        }
        /// <summary>
        /// Empty hook called by movePages after each move.
        /// </summary>
        protected virtual void scrollViewDidScroll()
        {

        }
        /// <summary>
        /// Step from one cell to the next in getCellPosByIdx; the base class uses the viewport size
        /// for every page.
        /// </summary>
        protected virtual Vector2 pageCellSizeForIndex(int idx)
        {
            return this.getViewportSize();
        }


        public void LayoutComplete(){}
        public void GraphicUpdateComplete(){}

        /// <summary>
        /// Called with this view and TURNING when an auto scroll finishes; a null value means no
        /// listener.
        /// </summary>
        public System.Action<UIScrollPageView, EventType> EventCallback;
        /// <summary>
        /// 導覽列 
        /// </summary>
        [SerializeField]
        UINavigationBar NavigationBar;
    }
}
