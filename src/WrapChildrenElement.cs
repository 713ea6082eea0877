/*
 * Sizes the element to enclose its RectTransform children. On each axis it takes the union of the
 * children's edges and reports that span as both the preferred and the minimum size.
 */
using UnityEngine;
using UnityEngine.UI;

public class WrapChildrenElement : LayoutElement
{
	public override void CalculateLayoutInputHorizontal ()
	{
        // With no RectTransform children the extents stay at their sentinels and the width is 0.
        float minX = float.MaxValue, maxX = float.MinValue;
        foreach (var i in transform)
        {
            var child = i as RectTransform;
            if (child == null)
                continue;

            // The pivot gives the fraction of the width to the left of anchoredPosition; x 100,
            // width 50 and pivot 0.5 give left 75 and right 125.
            float left = child.anchoredPosition.x - child.rect.size.x * child.pivot.x;
            float right = left + child.rect.size.x;

            if (minX > left)
                minX = left;

            if (maxX < right)
                maxX = right;
        }

	    // Setting both values means a layout group can neither shrink it below nor stretch its
	    // preferred size past the children's span.
	    preferredWidth = minWidth = maxX > minX ? maxX - minX : 0;
	}

    public override void CalculateLayoutInputVertical()
    {
        float minY = float.MaxValue, maxY = float.MinValue;
        foreach (var i in transform)
        {
            var child = i as RectTransform;
            if (child == null)
                continue;

            // Mirrors the horizontal pass: pivot y 0 puts the bottom edge at anchored y, and pivot
            // 1 puts the top edge there.
            float bottom = child.anchoredPosition.y - child.rect.size.y * child.pivot.y;
            float top = bottom + child.rect.size.y;

            if (minY > bottom)
                minY = bottom;

            if (maxY < top)
                maxY = top;
        }

        preferredHeight = minHeight = maxY > minY ? maxY - minY : 0;
    }
}
