/*
 * Central list of entity kinds, with conversions between a kind and its member name.
 */
using System;

namespace SolneDex.Bubble
{

    /// <summary>
    /// Tips:如果要新添加一个Type
    /// 1.修改相应类型的Tag方法
    /// </summary>
    public class EntityType
    {

        public enum WallType : int
        {
            None,

            Left,

            Right,

            Roof,
        }

        //All EntityType Defined In Here
        public enum Type
        {
            None,

            BubbleRender,

            ShooterDot,

            Wall,

            EmptyGrid,

            CollectionDiamond,

            /// <summary>
            /// Members after an explicit value count up from it: BucketScore is 52, so DragonFly is
            /// 54, SfxSound 65 and IceDissolve 73, and more than six members inserted in this run
            /// would reach VisualEffect_Award's 80. Unity stores serialized enum fields as numbers,
            /// so inserting members shifts the meaning of every later stored value.
            /// </summary>
            BucketScore = 52,

            BubbleScore,



            DragonFly,
            GadagetScore,
            PipiActor,

            AwardEffect,//VisualEffect_Award

            LavaEffect,//VisualEffect_Lava            

            DragonActor,


            BubbleSlot,
            BubbleLogic,
            RegularBubbleShootable,
            FireBubbleShootable,
            AlphaPlane,

            SfxSound,


            

            GetStar,



            PointForce,
            Balloon,
            PipiHelper,

            AssimilateSkillEffect,
            BurnSkillEffect,
            IceSkillEffect,

            IceDissolve,

            VisualEffect_Award = 80,    //singal award
            VisualEffect_Award10,       //10 counts of award sound or effect
            VisualEffect_Get_Star,
            VisualEffect_Lightning,
            VisualEffect_Balloon,
            VisualEffect_Assimilate,

            /// <summary>
            /// Particle kinds run from 100 to 110, so End is 111.
            /// </summary>
            Particle_Thunder = 100,     // 雷电粒子
            Particle_Lightening_Energy, // 闪电的蓄力粒子
            Particle_Lightening_Explode,// 闪电爆炸粒子
            Particle_Bubble_Burst,      // 泡泡被熔掉粒子
            Particle_Bubble_Ring,       // 泡泡扩散光环
            Particle_Cherry_Explode,    // 樱花爆炸粒子
            Particle_Cloud_Explode,     // 云彩爆炸粒子
            Particle_Ice_Break,         // 冰块折裂粒子
            Particle_Wood_Break,        // 木块的碎裂粒子
            Particle_Wood_Explode,      // 木块的爆炸粒子
            Particle_Bucket_Collection, // 水桶收集的数字粒子

            End,
        };

        public static EntityType.Type NameToType(string name)
        {
            // IsDefined with a string matches exact, case-sensitive member names only, so
            // "dragonfly" or a numeric string like "5" yields None, and a null name throws
            // ArgumentNullException.
            if (!Enum.IsDefined(typeof(Type), name))
            {
                return EntityType.Type.None;
            }
            return (EntityType.Type)Enum.Parse(typeof(Type), name);
        }


        public static string TypeToName(EntityType.Type type)
        {
            // Gives the member name for defined values, which NameToType turns back into the same
            // value; an undefined number comes back as its digits.
            return type.ToString();
        }
    };


}
