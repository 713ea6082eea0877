/*
 * Lists each sound effect as an enum member between Start and End markers. Values follow
 * declaration order from 0, so Start is 0, Sfx_BlackHole_Absorb is 1 and End is 64. Adding or
 * moving a member renumbers everything after it, which matters wherever these values are stored or
 * used as indexes.
 */
namespace SolneDex.Bubble.Audio
{
    public enum SfxSoundType
    {
        /// <summary>
        /// Start and End have no Sfx_ prefix, and the members between them take values 1 to 63.
        /// </summary>
        Start,
        Sfx_BlackHole_Absorb,
        Sfx_Bucket_Bounce,
        Sfx_Bucket_Plop,
        Sfx_Destroy_BlackHole,
        Sfx_Destroy_Cloud,
        Sfx_DragonFly_Bounce,
        Sfx_Extra_Bubble_Hit,
        Sfx_Lightning,
        Sfx_Match_Fail,
        Sfx_Match_Success_Few,
        Sfx_Match_Success_Large,
        Sfx_Match_Success_Medium,
        Sfx_Shield_Break,
        Sfx_Shield_Color,
        Sfx_Shoot_Bubble,
        Sfx_Wall_Bounce,
        Sfx_Wheel_Creak,
        Sfx_Windmill_Move,
        Sfx_5_Move_Left,
        Sfx_Small_Explosion,
        Sfx_Generate_Bubble,
        Sfx_Explosion,
        Sfx_DragonFly_In,
        Sfx_DragonFly_Out,
        Sfx_Chameleon_Color,
        Sfx_Bubble_Swipe,
        Sfx_Ice_Break,
        Sfx_Wood_Break,
        Sfx_Game_Lose,
        Sfx_Game_Win,
        Sfx_Fire_Shoot,
        Sfx_Dragon_Fly,
        Sfx_Get_Star,
        /// <summary>
        /// Bounce_1 to Bounce_9 are consecutive, so Sfx_DragonFly_Bounce_1 + 4 is
        /// Sfx_DragonFly_Bounce_5.
        /// </summary>
        Sfx_DragonFly_Bounce_1,
        Sfx_DragonFly_Bounce_2,
        Sfx_DragonFly_Bounce_3,
        Sfx_DragonFly_Bounce_4,
        Sfx_DragonFly_Bounce_5,
        Sfx_DragonFly_Bounce_6,
        Sfx_DragonFly_Bounce_7,
        Sfx_DragonFly_Bounce_8,
        Sfx_DragonFly_Bounce_9,
        Sfx_Award_Bubble,
        Sfx_Animal_Save,
        Sfx_Generic_Button_1,
        Sfx_Generic_Button_2,
        Sfx_Magic_Bottle,
        Sfx_Skill_Assimilate,
        Sfx_Skill_Burn,
        Sfx_Skill_Ice,
        Sfx_Win_A_Prize,
        Sfx_Bubble_Hit,
        Sfx_Collect_Diamon,
        Sfx_Combo_1,
        Sfx_Combo_2,
        Sfx_Combo_3,
        Sfx_Combo_4,
        Sfx_Game_Lose_2,
        Sfx_Win_Star_Down,
        Sfx_Get_Star_01,
        Sfx_Get_Star_02,
        Sfx_Get_Star_03,
        Sfx_Show_Dialog,
        End,
    }
}
