namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The turret's drag turned valid or invalid; read the turret's m_isValidDrag.
    /// </summary>
    public struct OnDragBubbleStateEvent
    {
    }
}
