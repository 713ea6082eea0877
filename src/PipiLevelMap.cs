/*
 * Describes one level map's size and gives its bounds in local and world space: contentSize scales
 * the integer width and height down by 100, getBounds centres a box of that size on the local
 * origin, and getBoundsWorld carries that box through the object's transform.
 */
using UnityEngine;



public class PipiLevelMap : MonoBehaviour {
    public int episodeMapWidth;
    public int episodeMapHeight;
    public int mapIndex;

    public MapBackground mapBackground;
    public Vector2 contentSize
    {
        get
        {
            // Both divisions are integer divisions before the conversion to float, so 1050 / 100
            // gives 10 and any remainder below 100 is dropped.
            return new Vector2(this.episodeMapWidth / 100, this.episodeMapHeight / 100);
        }
    }

    public Bounds getBounds()
    {
        return new Bounds(Vector3.zero, this.contentSize);
    }

    public Bounds getBoundsWorld()
    {
        Bounds bounds = this.getBounds();
        // TransformPoint applies position, rotation and scale to the centre, while TransformVector
        // applies only rotation and scale, so the size is resized without being moved.
        bounds.center = this.transform.TransformPoint(bounds.center);
        bounds.size = this.transform.TransformVector(bounds.size);
        return bounds;
    }
}
