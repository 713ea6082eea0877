using TMPro;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A bucket under the play area. A falling bubble that enters its trigger is collected for
    /// the bucket's score.
    /// </summary>
    public class BubbleCollector : MonoBehaviour
    {
        public TextMeshPro IndicatorScore;
        public int baseScore;
        public GameObject scoreSpawnPoint;
        public BucketScoreEntity scoreEntity { get; set; }

        void OnTriggerEnter2D(Collider2D other)
        {
            var proxy = other.GetComponent<EntityColliderProxy>();
            if (proxy == null || proxy.Entity == null)
                return;
            // Only falling bubbles are collected; one still on the grid or in flight is not.
            var render = proxy.Entity as BubbleRender;
            if (render != null && (render.m_logicDef == null || render.m_logicDef.m_currectState != BubbleState.Hang))
                return;
            GamePlayScene.Instance.bubbleCollector.OnCollect(this, proxy.Entity);
        }
    }
}
