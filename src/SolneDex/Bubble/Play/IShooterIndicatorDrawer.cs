/*
 * Contract for drawing the shooter indicator: start, stop, query drawing, refresh from a
 * ShooterIndicator, set color.
 */
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public interface IShooterIndicatorDrawer
    {
        void StartDraw();
        void StopDraw();
        bool isDraw { get; }
        void OnRefresh(ShooterIndicator shooterIndicator);
        void SetColor(Color color);
    }
}
