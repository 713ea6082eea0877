/*
 * Contract for a tweened value: apply progress, expose duration and time scale, check the target.
 */
namespace SolneDex.Bubble
{
    internal interface ITweenValue
    {
        void TweenValue(float floatPercentage);
        bool ignoreTimeScale { get; }
        float duration { get; }
        bool ValidTarget();
    }
}
