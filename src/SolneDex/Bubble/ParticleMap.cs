/*
 * Shows or hides its object depending on whether a fixed 6.4 by 9.6 box around its position
 * overlaps the visible bounds passed to onScroll, after widening those bounds vertically by the
 * box's height.
 */
using UnityEngine;

namespace SolneDex.Bubble
{
    public class ParticleMap:MonoBehaviour
    {
        public Bounds range;
        public void onScroll(Bounds visibleBounds)
        {
            var areaR = new Bounds(this.transform.position, new Vector3(64 * 0.1f, 96 * 0.1f, 0));
            var top = areaR.min.y;
            var buttom = areaR.max.y;

            var viewTop = visibleBounds.min.y - areaR.size.y;
            var viewBottom = visibleBounds.max.y + areaR.size.y;

            // With the view's y from -5 to 5, the accepted span is -14.6 to 14.6. A box centred at
            // y 20 runs from 15.2 to 24.8, lies above that span and is hidden.
            var isInside = buttom >= viewTop && top <= viewBottom;

            if (this.gameObject.activeInHierarchy != isInside)
            {
                this.gameObject.SetActive(isInside);
            }


        }
    }
}
