/*
 * Base classes for a paged view. PageViewCell is one page: it keeps its index and fades its
 * CanvasGroup out or in, either at once or through a DOTween fade. PageViewDataSource supplies
 * UIPageView with the page count, the page sizes and the page cells. Subclasses override the
 * virtual members; the defaults give no cells, zero sizes and DataSourceType.None.
 */
using System;
using UnityEngine;
using DG.Tweening;


namespace SolneDex.Bubble.Widget
{
    public abstract class PageViewCell : MonoBehaviour
    {
        [SerializeField]
        private RectTransform cellRectTransform;

        [SerializeField]
        private CanvasGroup canvasGroup;
        public RectTransform rectTransform
        {
            get { return this.cellRectTransform; }
            set { this.cellRectTransform = value; }
        }

        /// <summary>
        /// References set in the inspector win; otherwise components on this same object are used.
        /// </summary>
        private void Start()
        {
            if (this.cellRectTransform == null)
            {
                this.cellRectTransform = this.GetComponent<RectTransform>();
            }
            if (this.canvasGroup == null)
            {
                this.canvasGroup = this.GetComponent<CanvasGroup>();
            }
        }

        public virtual void updatePageUI(UIPageView pv, int idx)
        {

        }

        public virtual int getIdx()
        {
            return this._idx;
        }

        public virtual void setIdx(int uIdx)
        {
            this._idx = uIdx;
        }

        /// <summary>
        /// reset 
        /// </summary>
        public virtual void reset()
        {

        }

        /// <summary>
        /// Hiding is instant unless isAnim is passed, whereas FadeToVisible animates by default.
        /// </summary>
        public virtual void FadeToHide(float delayTime = 0.3f, bool isAnim = false,Action onCompleted = null)
        {
            Debug.Log("FadeToHide:=========>isAnim = " + isAnim + " delayTime = "+ delayTime);
            this.DoAnim(delayTime, isAnim, 0, onCompleted);
        }



        /// <summary>
        /// Returns without change when the object is inactive or already at the target alpha.
        /// delayTime is the fade duration, and onCompleted is invoked only on the animated path;
        /// the instant path and the early returns never call it.
        /// </summary>
        private void DoAnim(float delayTime, bool isAnim,float alpha, Action onCompleted)
        {
            if(!this.canvasGroup.gameObject.activeSelf)
            {
                return;
            }
            if (this.canvasGroup.alpha == alpha)
            {
                return;
            }
            if (isAnim == true)
            {
                this.canvasGroup.DOFade(alpha, delayTime).OnComplete(()=>
                {
                    // anim completed call back
                    if (onCompleted != null)
                    {
                        onCompleted();
                    }

                });
            }
            else
            {
                this.canvasGroup.alpha = alpha;
            }
        }

        public virtual void FadeToVisible(float delayTime = 0.3f, bool isAnim = true,Action onCompleted = null)
        {
          
            Debug.Log("FadeToVisible:=========>isAnim = " + isAnim + " delayTime = " + delayTime);
            this.DoAnim(delayTime, isAnim,1, onCompleted);

        }


        private int _idx;
    }

    public abstract class PageViewDataSource : MonoBehaviour
    {

        public virtual DataSourceType DataSourceName
        {
            get
            {
                return DataSourceType.None;
            }
        }

        /// <summary>
        /// The per-page size defaults to cellSizeForPage, so overriding that one method sizes every
        /// page.
        /// </summary>
        public virtual Vector2 pageCellSizeForIndex(UIPageView pageView, int idx)
        {
            return this.cellSizeForPage(pageView);
        }
        public virtual Vector2 cellSizeForPage(UIPageView pageView)
        {
            return Vector2.zero;
        }
        public virtual PageViewCell pageCellAtIndex(UIPageView pageView, int idx)
        {
            return null;
        }

        public virtual int numberOfCellsInPageView(UIPageView pageView)
        {
            return 0;
        }
    }
}
