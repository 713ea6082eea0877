/*
 * Lists the bubble kinds as an enum with sparse numeric values, and converts between names and
 * values. It also tests whether a kind falls in the grid animation range. None is 0, Start shares
 * 1 with RandomBubble, and End follows DevilBubble, so End is 105.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct BubbleType
{
    public static readonly int MAX_BUBBLE_TYPE = 128;

    public enum Type
    {
        None,

        Start = 1,

        RandomBubble = 1,

        RegularBubble = 2,

        GhostBubble = 4,

        RandomBubble2 = 8,

        IceBubble = 10,

        LightBubble = 11,

        Zombie = 12,

        WoodBubble = 14,

        BrickBubble = 15,

        SmallBombBubble = 16,

        BlackHoleBubble = 17,

        BombBubble = 18,

        Award3Bubble = 20,

        WindMillBubble = 21,

        BubbleGenerator = 22,

        ChameleonBubble = 23,

        RainbowBubble = 40,

        FireBubble = 41,

        LavaBubble = 42,

        Grid1AnimBubble = 50,

        Grid3AnimBubble = 51,

        DragonShieldBubble = 52,

        Grid6AnimBubble = 53,

        GroupBody = 100,

        AssimilateBubble = 101,

        BurnBubble = 102,

        IceCrackBubble = 103,

        DevilBubble = 104,

        End
    }

    /// <summary>
    /// True only for values 50 through 53 inclusive. For example, DragonShieldBubble (52) counts,
    /// while GroupBody (100) does not.
    /// </summary>
    static internal bool IsGroup(Type type)
    {
        int groupStart = (int)BubbleType.Type.Grid1AnimBubble;
        int groupEnd = (int)BubbleType.Type.Grid6AnimBubble;
        if ((int)type >= groupStart && (int)type <= groupEnd)
            return true;
        return false;
    }

    static internal Type NameToType(string name)
    {
        // With a string argument, Enum.IsDefined matches member names exactly and
        // case-sensitively. An unknown name, or a numeric string such as "2", yields None instead
        // of making Enum.Parse throw.
        if (!Enum.IsDefined(typeof(Type), name))
            return BubbleType.Type.None;
        return (BubbleType.Type)Enum.Parse(typeof(Type), name);
    }

    /// <summary>
    /// Enum.ToString does not fix which name it returns for a value shared by two members, such as
    /// 1 for Start and RandomBubble. So a name produced here may differ from the one originally
    /// parsed.
    /// </summary>
    static internal string TypeToName(Type type)
    {
        return type.ToString();
    }
}
