namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The physics layers of a bubble's collider in each state. The scene's shot mask hits the
    /// attached layer only.
    /// </summary>
    public class BubbleLayer
    {
        public static int m_ignoreLayerIndex = 2;
        public static int m_attachedLayerIndex = 8;
        public static int m_ammoLayerIndex = 9;
        public static int m_hangLayerIndex = 10;
    }
}
