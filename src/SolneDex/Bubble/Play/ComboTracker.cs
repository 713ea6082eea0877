/*
 * Counts consecutive combos and enters a higher super mode level each time the count crosses
 * another multiple of SuperModeCount. AddCombo and ResetCombo change the count through SetCombo,
 * which publishes a combo change event. They also publish a super mode event when the level rises
 * or drops back to zero. A game start event clears both counters without publishing anything.
 */
using UnityEngine;
using System;

using SolneDex.Bubble.Game;

namespace SolneDex.Bubble.Play
{
	public class ComboTracker : BaseGameService
	{
		public int SuperModeCount = 6;

		public int ComboCount { get; private set;}
		public bool m_isSuperMode
		{
			get
			{
				return m_superModeCount >= 1;
			}
		}
		public int m_superModeCount{get;protected set;}

		public void AddCombo()
		{
			SetCombo(ComboCount + 1);

			// With SuperModeCount 6, combos 6 to 11 give level 1 and 12 gives level 2, so the
			// event fires at 6 and again at 12. SuperModeCount must not be zero, or this division
			// throws.
			int superCount = ComboCount / SuperModeCount;
			if (superCount > m_superModeCount)
			{
				m_superModeCount = superCount;
				Publish(new OnSuperModeEvent()
				{
					IsSuper = true,
					count = m_superModeCount
				});
			}
		}

		public void ResetCombo()
		{
			SetCombo(0);
			if(m_isSuperMode)
			{
				m_superModeCount = 0;
				Publish(new OnSuperModeEvent()
				{
					IsSuper = false,
					count = 0
				});

			}
		}


		private void SetCombo(int newCombo)
		{
			int oldCombo = ComboCount;
			ComboCount = newCombo;
			OnComboChanged(oldCombo, newCombo);
		}

		private void OnComboChanged(int oldCombo, int newCombo)
		{
			Publish(new OnComboChangeEvent()
			{
				Combo = newCombo
			});
		}

		public override void OnFinishSetup ()
		{
			base.OnFinishSetup ();
            OnEvent<OnGameStartEvent>().Subscribe(OnGameStart);
		}

		private void OnGameStart(OnGameStartEvent e)
		{
            // These are assigned directly rather than through SetCombo, so no change events are
            // published on game start.
            ComboCount = 0;
			m_superModeCount = 0;
		}

	}
}
