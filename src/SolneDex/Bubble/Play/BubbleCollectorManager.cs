/*
 * Sizes and places the bucket row and reports its extent. Each bucket's box collider gives its
 * bounds in this object's space, the union of those gives the row's bounds, and the world form
 * maps that back through this transform. DoLayout rewrites each collider's width and position, so
 * bounds read after it follow the new layout.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The row of buckets under the play area. Each bucket's bounds are its trigger's box; the
    /// layout spreads the buckets evenly across the play area with their bottom on the game
    /// frame's bottom.
    /// </summary>
    public class BubbleCollectorManager : BubbleCollectorManagerBase
    {
        public override Bounds getBucketBounds(int i)
        {
            return getBucketBounds(collectors[i].gameObject);
        }

        /// <summary>
        /// In this object's space.
        /// </summary>
        public override Bounds getBucketBounds(GameObject bucket)
        {
            var box = bucket.GetComponent<BoxCollider2D>();
            // The offset is a point in the bucket's space, so it goes to world and then into this
            // object's space; the size is a vector and goes the same way without translation.
            Vector3 center = transform.InverseTransformPoint(bucket.transform.TransformPoint(box.offset));
            Vector3 size = transform.InverseTransformVector(bucket.transform.TransformVector(box.size));
            // A mirrored scale can make size components negative, so they are made positive; depth
            // is flattened to 0.
            return new Bounds(center, new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), 0f));
        }

        public override Bounds getBounds()
        {
            // Starts from bucket 0, so at least one collector must exist.
            var first = getBucketBounds(0);
            Vector3 min = first.min, max = first.max;
            for (int i = 1; i < collectors.Count; i++)
            {
                var bounds = getBucketBounds(i);
                min = Vector3.Min(min, bounds.min);
                max = Vector3.Max(max, bounds.max);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        public override Bounds getBoundsWorld()
        {
            var bounds = getBounds();
            return new Bounds(transform.TransformPoint(bounds.center), transform.TransformVector(bounds.size));
        }

        public override void DoLayout()
        {
            Rect area = playScene.gameLevel.m_playArea;
            float width = area.width / collectors.Count;
            for (int i = 0; i < collectors.Count; i++)
            {
                var box = collectors[i].GetComponent<BoxCollider2D>();
                box.size = new Vector2(width, box.size.y);
                // For example, an area from x 0 to 6 with three buckets gives width 2 and centres
                // at 1, 3 and 5; raising each by half its height sets its bottom on the frame's
                // bottom.
                collectors[i].transform.position = new Vector3(area.xMin + width * (i + 0.5f),
                    playScene.playSceneUI.gameFrame.yMin + box.size.y * 0.5f, collectors[i].transform.position.z);
            }
        }
    }
}
