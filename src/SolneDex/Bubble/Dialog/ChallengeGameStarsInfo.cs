namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// A star milestone of the challenge list (Resources/challenges): with requestStars stars in all
    /// the player may claim rewardNumber of rewardName once. img is the reward's sprite in Resources.
    /// </summary>
    public class ChallengeGameStarsInfo
    {
        public int requestStars;
        public InventoryItemType.Name rewardName;
        public int rewardNumber;
        public string img;
        public string desc;
    }
}
