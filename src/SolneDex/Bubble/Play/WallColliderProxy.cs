namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Put on a wall's collider so a shot's cast finds the wall.
    /// </summary>
    public class WallColliderProxy : EntityColliderProxy
    {
        public WallEntity wallEntity;

        public override EntityType.Type entityType
        {
            get { return EntityType.Type.Wall; }
        }
    }
}
