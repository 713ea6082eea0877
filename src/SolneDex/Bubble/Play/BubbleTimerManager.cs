using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace SolneDex.Bubble.Play
{
	class TimerInfo
	{
		public LinkedListNode<TimerInfo> node;
		public BubbleLogicEntity logic;
		public float delay;
		public int arg;
	}

	public class BubbleTimerManager : MonoBehaviour
	{

		private LinkedList<TimerInfo> timerList = new LinkedList<TimerInfo> ();

		internal void AddTimer (TimerInfo timerInfo, float delay, int arg)
		{
			timerInfo.delay = delay;
			timerInfo.arg = arg;
			// A node that already belongs to a list means this timer is already pending, so it is
			// not added twice.
			if (timerInfo.node.List != null) {
				// this bubble has been buffered in queue
				Debug.LogError ("Timer has been added " + timerInfo.logic);
				return;
			}
			timerList.AddLast (timerInfo.node);
			// Only the first pending timer starts the coroutine, and the coroutine stops once the
			// list is empty.
			if (timerList.Count == 1) {
				StartCoroutine (Timer ());
			}
		}

		IEnumerator Timer ()
		{
			// Waiting one frame means a new timer's delay starts counting only from the next
			// frame.
			yield return null;
			while (timerList.Count > 0) {
				var nextNode = timerList.First;
				while (nextNode != null) {
					var curNode = nextNode;
					// The next node is saved before the callback runs so the current node can be
					// removed while walking the list.
					nextNode = nextNode.Next;
					var entry = curNode.Value;
					entry.delay -= Time.deltaTime;
					if (entry.delay <= 0) {
						entry.logic.OnTimerUp (entry.arg);
						timerList.Remove (curNode);
					}
				}
				// Ends in the step that empties the list, so a timer added after it starts the next
				// coroutine and only one counts down.
				if (timerList.Count > 0)
					yield return null;
			}
		}
	}
}
