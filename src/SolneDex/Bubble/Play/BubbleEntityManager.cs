using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Holds the settings asset of each bubble type.
    /// </summary>
    public class BubbleEntityManager : MonoBehaviour
    {
        [SerializeField]
        private List<BubbleEntityData> _entityDatas = new List<BubbleEntityData>();

        public static BubbleEntityManager Instance
        {
            get { return SingletonMonoBehavior<BubbleEntityManager>.Instance; }
        }

        /// <summary>
        /// Null when the type has no settings.
        /// </summary>
        public BubbleEntityData GetEntityByBubbleType(BubbleType.Type type)
        {
            return _entityDatas.Find(d => d.bubbleType == type);
        }
    }
}
