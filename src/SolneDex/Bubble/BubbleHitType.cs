/*
 * Enum naming how a bubble was hit or removed, from None (0) and Any (1) up to the End member (17)
 * after HitByBomb.
 */
namespace SolneDex.Bubble
{
    public enum BubbleHitType
    {
        None,
        Any,
        HitByLava,
        HitByRainbow,
        HitByMatch3,
        KilledHang,
        HitByTouch,
        HitByLight,
        HitByPlayer,
        HitBySmallBomb,
        HitByWall,
        AbsorbByBlackHole,
        HitByFire,
        KilledByRemoveColor,
        KillByBurnSkill,
        KillByIceSkill,
        HitByBomb,
        End,
    }
}
