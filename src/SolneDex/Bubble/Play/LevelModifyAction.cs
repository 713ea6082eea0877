using System;
using SolneDex.Bubble.Play;

namespace SolneDex.Bubble.Play
{
	/// <summary>
	/// Base for level-changing actions: callers check Condition, call OnStart, then report
	/// OnComplete and either OnFail or OnSuccess to listeners.
	/// </summary>
	public abstract class LevelModifyAction
	{
		/**********************************************************************************
		 * Event
		 */
		public event Action onEventComplete;
		public event Action onEventFail;
		public event Action onEventSuccess;

		/**********************************************************************************
		 * Properties
		 */
		public abstract string ActionName
		{
			get;
		}
		public virtual bool IsSuccess
		{
			get;
			set;
		}

		// gameplay scene instance
		public GamePlayScene bubbleGame
		{
			set;
			get;
		}

		// levelmodifymanager instance
		public LevelModifyManager levelModifyManager
		{
			set;
			get;
		}


		/**********************************************************************************
		 * Virtual function
		 */

		// check condition
		public virtual bool Condition()
		{
			return true;
		}

		// start the action
		public virtual void OnStart()
		{
			// Starting resets IsSuccess to true, so an override that skips the base call keeps the
			// previous result.
			this.IsSuccess = true;
		}

		// do the action
		public virtual void DoAction()
		{
		}


		// Action is complete
		public virtual void OnComplete()
		{
			// Events with no listeners are null, so the check avoids a NullReferenceException.
			if (onEventComplete != null)
			{
				onEventComplete();
			}
		}

		// Action is complete and fail
		public virtual void OnFail()
		{
			if (onEventFail != null)
			{
				onEventFail();
			}
		}

		// Action is complete and success
		public virtual void OnSuccess()
		{
			if (onEventSuccess != null)
			{
				onEventSuccess();
			}
		}

	} // end class LevelModifyAction
}
