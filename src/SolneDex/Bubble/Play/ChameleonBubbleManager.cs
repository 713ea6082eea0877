/*
 * Recolors chameleon bubbles after each player match. A match event restarts one coroutine, so
 * several matches before it runs collapse into a single pass. That pass waits a frame, gives every
 * tracked chameleon that is attached and visible a random color, then plays the chameleon sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class ChameleonBubbleManager : BaseGameService
    {
        private Coroutine _actionCoroutine;

        public ChameleonBubbleManager()
        {
        }

        public override void OnFinishSetup()
        {
            OnEvent<OnPlayerBubblePostMatchEvent>().Subscribe(OnPlayerBubbleMatch);

            base.OnFinishSetup();
        }

        IEnumerator _DoAction()
        {
            // The list is read after this wait, so it reflects the board one frame after the
            // match.
            yield return null;

            BubbleTracker tracker = GamePlayScene.Instance.bubbleTracker;
            LinkedList<ChameleonBubbleLogic> chameleonList = tracker.ActiveChameleonBubbleList;
            if (chameleonList.Count == 0)
            {
                yield break;
            }

            LinkedListNode<ChameleonBubbleLogic> nextNode = chameleonList.First;
            while (nextNode != null)
            {
                LinkedListNode<ChameleonBubbleLogic> curNode = nextNode;
                // Next is taken before the current bubble is handled, so the walk continues even
                // if the current node is unlinked meanwhile.
                nextNode = nextNode.Next;
                ChameleonBubbleLogic bubble = curNode.Value;
                if (!bubble.IsAttachedAndVisible)
                {
                    continue;
                }
                {
                    bubble.RandomColor();
                }
            }

            // Plays once per pass, even when no chameleon was attached and visible.
            SingletonMonoBehavior<SolneDex.Bubble.Audio.AudioManager>.Instance.PlaySound(Audio.SfxSoundType.Sfx_Chameleon_Color, gameObject);
        }

        private void OnPlayerBubbleMatch(OnPlayerBubblePostMatchEvent e)
        {
            BubbleTracker tracker = GamePlayScene.Instance.bubbleTracker;
            LinkedList<ChameleonBubbleLogic> chameleonList = tracker.ActiveChameleonBubbleList;
            // No pass is started when none are tracked at match time.
            if (chameleonList.Count == 0)
            {
                return;
            }

            if (_actionCoroutine != null)
            {
                StopCoroutine(_actionCoroutine);
            }
            _actionCoroutine = StartCoroutine(_DoAction());
        }
    }
}
