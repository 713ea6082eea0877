using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Drives the frogs: after each finished shot every frog shown on the grid steps to its next
    /// colour, and a frog coming round to its first colour again spawns a bubble beside it.
    /// </summary>
    public class FrogBubbleManager : BaseGameService
    {
        public override void OnFinishSetup()
        {
            OnEvent<OnShootBubbleEvent>().Subscribe(OnShootBubble);

            base.OnFinishSetup();
        }

        private void OnShootBubble(OnShootBubbleEvent e)
        {
            if (!e.isFinished)
            {
                return;
            }
            LinkedList<FrogBubbleLogic> frogList = GamePlayScene.Instance.bubbleTracker.activeFrogBubbleList;
            // The next node is read first because a spawn may change the list.
            LinkedListNode<FrogBubbleLogic> nextNode = frogList.First;
            while (nextNode != null)
            {
                FrogBubbleLogic frog = nextNode.Value;
                nextNode = nextNode.Next;
                if (frog.IsAttachedAndVisible && frog.TriggerNextState())
                {
                    frog.SpawnRandomNewBubble();
                }
            }
        }
    }
}
