/*
 * Reads two JSON text resources once in Awake and keeps the results for the getters. props holds a
 * sale list, a single failed entry and an unlock list of level and item name. challenges is a list
 * of milestones with stars, reward name and count, image and description. Each getter hands out
 * the stored object itself, not a copy.
 */
using System;
using System.Collections.Generic;
using ANMiniJSON;
using SolneDex.Bubble.Dialog;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The game's data on boosters and rewards: packs for sale and the levels that make boosters
    /// available (Resources/props), the challenge list's star milestones (Resources/challenges).
    /// </summary>
    public class ResourceManager : SystemService
    {
        private readonly ReplenishmentPropsInfoList _saleProps = new ReplenishmentPropsInfoList();
        private readonly UnlockPropInfoList _unlockProps = new UnlockPropInfoList();
        private readonly List<ChallengeGameStarsInfo> _challenges = new List<ChallengeGameStarsInfo>();

        public static ResourceManager Instance
        {
            get { return SingletonMonoBehavior<ResourceManager>.Instance; }
        }

        private void Awake()
        {
            // A missing key, a wrong JSON shape or a bad item name throws here, and the lists not
            // yet filled stay empty.
            var props = (Dictionary<string, object>)Json.Deserialize(Resources.Load<TextAsset>("props").text);
            foreach (Dictionary<string, object> d in (List<object>)props["sale"])
                _saleProps.props.Add(SaleProp(d));
            _saleProps.failedProps = SaleProp((Dictionary<string, object>)props["failed"]);
            foreach (Dictionary<string, object> d in (List<object>)props["unlock"])
                _unlockProps.props.Add(new UnlockPropInfo { level = Convert.ToInt32(d["level"]), name = ItemName(d["name"]) });

            foreach (Dictionary<string, object> d in (List<object>)Json.Deserialize(Resources.Load<TextAsset>("challenges").text))
            {
                _challenges.Add(new ChallengeGameStarsInfo
                {
                    requestStars = Convert.ToInt32(d["requestStars"]),
                    rewardName = ItemName(d["rewardName"]),
                    rewardNumber = Convert.ToInt32(d["rewardNumber"]),
                    img = (string)d["img"],
                    desc = (string)d["desc"],
                });
            }
        }

        private static ReplenishmentPropsInfo SaleProp(Dictionary<string, object> d)
        {
            return new ReplenishmentPropsInfo
            {
                name = ItemName(d["name"]),
                spentCoin = Convert.ToInt32(d["spentCoin"]),
                replenishmentNumber = Convert.ToInt32(d["replenishmentNumber"]),
            };
        }

        private static InventoryItemType.Name ItemName(object name)
        {
            // Enum.Parse is case-sensitive here and throws on a name that is not in
            // InventoryItemType.Name.
            return (InventoryItemType.Name)Enum.Parse(typeof(InventoryItemType.Name), (string)name);
        }

        public ReplenishmentPropsInfoList getSalePropsInfo()
        {
            return _saleProps;
        }

        public UnlockPropInfoList getUnluckPropsInfo()
        {
            return _unlockProps;
        }

        /// <summary>
        /// The challenge list's milestones, fewest stars first.
        /// </summary>
        public List<ChallengeGameStarsInfo> getChallengeStarsInfo()
        {
            // Returns the live list in the order of the file; changes a caller makes are seen by
            // every later caller.
            return _challenges;
        }
    }
}
