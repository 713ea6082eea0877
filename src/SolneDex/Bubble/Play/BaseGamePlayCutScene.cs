/*
 * Base for play-scene cut scenes that each run one coroutine through a task state and report when
 * it ends. Init must run before StartCutScene, because it creates the task state and wires that
 * state's start and finish callbacks to OnStart and OnFinish. Subclasses override _cutScene for
 * their sequence and may extend OnStart and OnFinish. The base OnFinish raises the finish event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
	public abstract class BaseGamePlayCutScene : BaseGameService
	{
		
		public abstract PlaySceneCutSceneManager.CutSceneType type { get; }
		protected TaskManager.TaskState m_taskState;
		public event System.Action<BaseGamePlayCutScene> m_OnCutSceneFinishEvent;
		
		public virtual bool CanBlockPlayerAction{get; protected set;}
		// Use for initialization
		internal override void Init (EventDispatcher e)
		{
			base.Init (e);
			RunningCount = 0;
			CanBlockPlayerAction = true;
			m_taskState = new TaskManager.TaskState (null);
			m_taskState.OnStartEvent += OnStart;
			m_taskState.OnFinishedEvent += OnFinish;
		}
		public int RunningCount { get; protected set; }
		public bool IsRunning 
		{
			get
			{
				return m_taskState.Running;
			}
		}
		
		public virtual void StartCutScene()
		{
			// A new enumerator is created on every start, since an enumerator that has run to its
			// end cannot be restarted.
			m_taskState.SetCoroutine(_cutScene());
			m_taskState.Start();
		}
		
		protected virtual IEnumerator _cutScene()
		{
			yield break;
		}
		
		protected virtual void OnStart()
		{
		}
		protected virtual void OnFinish(bool m)
		{
			if(m_OnCutSceneFinishEvent != null)
			{
				m_OnCutSceneFinishEvent(this);
			}
		}
	}
}
