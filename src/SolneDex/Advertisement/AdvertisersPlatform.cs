/*
 * Lists the ad networks as an enum with start and end bounds for loops, and converts between names
 * and values.
 */
using System;
using UnityEngine.Advertisements;
using SolneDex.Advertisement.Admob;
using SolneDex.Advertisement.Inmobi;
using SolneDex.Advertisement.AudienceNetwork;
using SolneDex.Advertisement.MoreGame;

namespace SolneDex.Advertisement
{
    public class AdvertisersPlatform
    {
        public enum Name
        {
            /// <summary>
            /// start shares 0 with mq and end is 10, so loops from start to end cover mq through
            /// self; None follows end and is 11.
            /// </summary>
            start = 0,
            mq = 0,
            admob = 1,
            inmobi = 2,
            vungle = 3,
            unity = 4,
            facebook = 5,
            gdtmobAdv = 6,
            chartboost = 7,
            mobilecore = 8,
            self = 9,
            end = 10,
            None
        }


        public static Name NameToType(string name)
        {
            // Only an exact, case-sensitive member name is accepted; anything else gives None, and
            // "start" parses to the same value as mq.
            if (!Enum.IsDefined(typeof(Name), name))
            {
                return Name.None;
            }
            return (Name)Enum.Parse(typeof(Name), name);
        }

        public static string TypeToName(Name type)
        {
            // start shares 0 with mq, so the network's name is given for that value.
            return type == Name.mq ? "mq" : (type.ToString());
        }
    }
}
