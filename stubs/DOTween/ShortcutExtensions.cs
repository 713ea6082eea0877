// Stand-in for DG.Tweening.ShortcutExtensions (DOTween): tweens started straight from Transform and Material,
// and DOKill to kill the tweens of a target.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(target, () => target.color, x => target.color = x,
                new Color(0f, 0f, 0f, endValue), duration, new ColorOptions(), TweenPlugins.Color);
        }

        public static int DOKill(this Material target)
        {
            return DOTween.Kill(target);
        }

        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, false, endValue, duration, 0);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, true, endValue, duration, 0);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Move(target, true, new Vector3(endValue, 0f, 0f), duration, 1);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Move(target, true, new Vector3(0f, endValue, 0f), duration, 2);
        }

        static TweenerCore<Vector3, Vector3, VectorOptions> Move(Transform target, bool local, Vector3 endValue, float duration, int axis)
        {
            if (local)
                return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localPosition, x => target.localPosition = x,
                    endValue, duration, new VectorOptions { axis = axis }, TweenPlugins.Vector);
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.position, x => target.position = x,
                endValue, duration, new VectorOptions { axis = axis }, TweenPlugins.Vector);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localScale, x => target.localScale = x,
                endValue, duration, new VectorOptions(), TweenPlugins.Vector);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // mode is ignored here. In DOTween it chooses how the rotation turns; for example,
            // FastBeyond360 can turn through more than a full circle.
            return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, () => target.localRotation, x => target.localRotation = x,
                endValue, duration, new QuaternionOptions(), TweenPlugins.Quaternion);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // Here, as in DOLocalPath, pathMode and gizmoColor are ignored. DOTween uses pathMode
            // to orient a target that looks along the path, and gizmoColor to draw the path in the
            // editor.
            return new TweenerCore<Vector3, Path, PathOptions>(target, () => target.position, x => target.position = x,
                new Path(pathType, path, resolution), duration, new PathOptions(), TweenPlugins.Path);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return new TweenerCore<Vector3, Path, PathOptions>(target, () => target.localPosition, x => target.localPosition = x,
                new Path(pathType, path, resolution), duration, new PathOptions(), TweenPlugins.Path);
        }
    }
}
