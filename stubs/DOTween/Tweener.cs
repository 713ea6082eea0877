// Stand-in for DG.Tweening.Tweener (DOTween): a tween of one value from its start to its end, eased per loop.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
        internal Tweener() { }

        // Sets the value at eased fraction e (0..1); increments counts the loops already added (Incremental).
        internal abstract void Evaluate(float e, int increments);

        internal override void Apply(float loopTime, int loop)
        {
            float e = duration > 0f ? EaseFunctions.Evaluate(easeType, loopTime / duration) : 1f;
            Evaluate(e, loopType == LoopType.Incremental ? loop : 0);
            if (active) DOTween.Fire(onUpdate);
        }
    }
}
