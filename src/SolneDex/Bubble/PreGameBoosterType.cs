namespace SolneDex.Bubble
{
    /// <summary>
    /// Boosters picked before a level starts. None must stay 0: PlaySceneSettings.HasBooster reads the
    /// default value as "no booster".
    /// </summary>
    public enum PreGameBoosterType
    {
        None = 0,
        Add_10_Bubble,
        DoubleCoins,
    }
}
