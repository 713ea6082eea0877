using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The shots left when a level is won spout up from the fountain's place one after another and fall
    /// into the buckets, which score them. It runs until the shooter holds no bubble and its queue is
    /// empty.
    /// </summary>
    public class BubbleFountain : MonoBehaviour
    {
        [SerializeField]
        private float _interval = 0.15f;
        [SerializeField]
        private float _upSpeed = 9f;
        [SerializeField]
        private float _sideSpeed = 1.2f;

        public bool IsRunning { get; private set; }

        public void StartFountain()
        {
            IsRunning = true;
            StartCoroutine(Spout());
        }

        IEnumerator Spout()
        {
            BubbleShooterManager shooter = GamePlayScene.Instance.bubbleShooter;
            BaseAmmoSlot first = shooter.GetBubbleAmmoSlot(BubbleSlotName.First);
            BaseAmmoSlot second = shooter.GetBubbleAmmoSlot(BubbleSlotName.Second);
            // The shooter keeps moving the queue into its slots; a bubble on its way there makes the
            // slot busy.
            while (shooter.GetBubbleQueueCount() > 0 || first.IsBusy || second.IsBusy)
            {
                BubbleLogicEntity bubble = first.ConsumeAmmo() ?? second.ConsumeAmmo();
                if (bubble == null)
                {
                    yield return null;
                    continue;
                }
                bubble.transform.DOKill();
                bubble.transform.position = transform.position;
                bubble.TriggerState(BubbleState.Hang);
                bubble.m_rigidBody2d.velocity = new Vector2(Random.Range(-_sideSpeed, _sideSpeed), _upSpeed);
                shooter.UpdateQueueCountLabel();
                yield return new WaitForSeconds(_interval);
            }
            IsRunning = false;
        }
    }
}
