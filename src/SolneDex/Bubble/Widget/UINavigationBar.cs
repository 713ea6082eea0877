/*
 * Draws one dot per page of a UIScrollPageView, with the current page's dot in onColor and the
 * rest in offColor. Inite stores the view and subscribes to its events, and every event, whatever
 * its type, rebuilds the dots. reLayout reads the stored view, so Inite has to come first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Widget
{
    /// <summary>
    /// The dots under a page view: one a page, the current page's lit. It follows the page turns.
    /// </summary>
    public class UINavigationBar : MonoBehaviour
    {
        public Image dotTemplate;
        public Color onColor = Color.white;
        public Color offColor = new Color(0.5f, 0.5f, 0.5f, 1f);

        private UIScrollPageView _view;
        private readonly List<Image> _dots = new List<Image>();

        public bool IsInited
        {
            get { return _view != null; }
        }

        public void Inite(UIScrollPageView view)
        {
            _view = view;
            view.EventCallback += OnPageViewEvent;
            reLayout();
        }

        void OnPageViewEvent(UIScrollPageView view, UIScrollPageView.EventType type)
        {
            reLayout();
        }

        public void reLayout()
        {
            int count = _view.getPageCount();
            // Dots are only ever added. When the page count drops, the extra dots are hidden, not
            // destroyed: for example, 5 dots with 3 pages leaves dots 3 and 4 inactive.
            while (_dots.Count < count)
                _dots.Add(Instantiate(dotTemplate, transform));
            for (int i = 0; i < _dots.Count; i++)
            {
                _dots[i].gameObject.SetActive(i < count);
                _dots[i].color = i == _view.getCurPageIndex() ? onColor : offColor;
            }
        }
    }
}
