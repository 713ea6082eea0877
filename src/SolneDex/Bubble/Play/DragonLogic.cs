/*
 * Runs the dragon through a play session as a small state machine. Game start sets Unborn. Once
 * the player can play, a dragon spawns just outside the left or right edge of the game frame and,
 * with no delay, enters FindBubble, which sends it to the dragon-shield bubble with the lowest hex
 * Y. With no bubble left it enters Hide and lets go of the entity, and reaching a bubble sets
 * Idle. FlyToNextBubble repeats the search after a delay, and game exit or a forced shield destroy
 * recycles the entity.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
    public class DragonLogic : BaseGameService {
    
	    public DragonActorEntity m_dragonEntity { get; protected set; }        
	    FiniteStateMachine _fsm;
	    enum State
	    {
	        Hide,
	        FindBubble,
	        Idle,
	        Unborn
	    }
	    /// <summary>
	    /// Mirrors the machine's state and is written only through TriggerState.
	    /// </summary>
	    State _curState;
	    GamePlayScene _playScene;
	    public override void OnFinishSetup()
	    {
	        _playScene = GamePlayScene.Instance;
	        dragonPointList = null;
	        SetupState();
	        OnEvent<OnPlayerCanPlayEvent>().Subscribe(OnUserCanPlay);
	        OnEvent<OnGameExitEvent>().Subscribe(OnGameExit);
	        OnEvent<OnGameStartEvent>().Subscribe(OnGameStart);
	        base.OnFinishSetup();
	    }
	    void OnGameStart(OnGameStartEvent e)
	    {
	        TriggerState(State.Unborn);
	    }
	    void OnGameExit(OnGameExitEvent e)
	    {
	        if (m_dragonEntity != null)
	        {
	            m_dragonEntity.Recyle();
	        }
	    }
	    void OnUserCanPlay(OnPlayerCanPlayEvent e)
	    {
	        StartWelcomDragon();
	    }
	    void TriggerState(State state)
	    {
	        _fsm.TriggerState(state.ToString());
	        _curState = state;
	    }
	    void SetupState()
	    {
	        // Only Hide and FindBubble have enter actions, while Idle and Unborn carry none.
	        _fsm = new FiniteStateMachine("Dragon");
	        var state = _fsm.AddEmptyState(State.Hide.ToString());
	        state.OnEnter = Hide_OnEnter;
	        state = _fsm.AddEmptyState(State.FindBubble.ToString());
	        state.OnEnter = FindBubble_OnEnter;
	        _fsm.AddEmptyState(State.Idle.ToString());
	        _fsm.AddEmptyState(State.Unborn.ToString());
	    }
	    LinkedList<BubbleLogicEntity> dragonPointList;
	    BubbleItem nextPoint;
	    /// <summary>
	    /// The list is fetched once and kept until the next OnFinishSetup. Among equal Y values
	    /// OrderBy keeps list order, so the earliest wins, and an empty or missing list gives null.
	    /// </summary>
	    BubbleLogicEntity GetNextBubble()
	    {
	        if (dragonPointList == null)
	        {
	            dragonPointList =_playScene.bubbleTracker.GetBubbleListByType(new BubbleTypeColor(BubbleType.Type.DragonShieldBubble));
	        }
	        if(dragonPointList == null || dragonPointList.Count == 0)
	        {
	            return null;
	        }
	        return dragonPointList.OrderBy(e => e.m_bubbleDef.hexPoint.Y).First();
    	}
	    void FindBubble_OnEnter()
	    {
	        var point = GetNextBubble();
	        if(point == null)
	        {
	            OnNoMoreBubble();
	            return;
	        }
	        else
	        {
	            m_dragonEntity.FlyToBubble(point as DragonShieldBubbleLogic);
	        }
	    }
	
	    void Hide_OnEnter() 
	    {
	        m_dragonEntity.Hide();
	        // Once this is cleared, OnGameExit finds nothing to recycle, and the hiding entity
	        // despawns by itself.
	        m_dragonEntity = null;
	    }
	    void OnNoMoreBubble()
	    {
	        TriggerState(State.Hide);
	    }
	    internal void OnReachBubble()
	    {
	        TriggerState(State.Idle);
	    }
	
	    /// <summary>
	    /// Refused while already in FindBubble. Reparenting to objectRoot keeps the world position,
	    /// so the flight starts where the dragon is.
	    /// </summary>
	    internal void FlyToNextBubble(float delay)
	    {
	        if(_curState == State.FindBubble)
	        {
	            Debug.LogError("GotoNextPosition err");
	            return;
	        }
	        if(m_dragonEntity.transform.parent != _playScene.objectRoot.transform)
	        {
	            m_dragonEntity.transform.SetParent(_playScene.objectRoot.transform, true);
	        }
	        StartCoroutine(_DelayFindNextBubble(delay));
	    }
	    internal void OnShieldForceDestroy(BubbleLogicEntity bubbleLogic)
	    {
	        m_dragonEntity.transform.SetParent(_playScene.objectRoot.transform, true);
	        m_dragonEntity.Recyle();
	        TriggerState(State.Unborn);
	        m_dragonEntity = null;
	    }
	    IEnumerator _DelayFindNextBubble(float delay)
	    {
	        yield return new WaitForSeconds(delay);
	        TriggerState(State.FindBubble);
	    }
	    void StartWelcomDragon()
	    {
	        float x = 0;
	        if(Dest.Math.Rand.Instance.NextBool())
	        {
	            x = _playScene.playSceneUI.gameFrame.xMin - 0.5f;
	        }
	        else
	        {
	            x = _playScene.playSceneUI.gameFrame.xMax + 0.5f;
	        }
	        
	        m_dragonEntity = BubbleEntityFactory.Instance.SpawnEntity<DragonActorEntity>(EntityType.Type.DragonActor);
	        m_dragonEntity.m_logic = this;
	        // The height is 3 plus a random value from 1 to 2, so about 4 to 5 in world y.
	        m_dragonEntity.transform.position = new Vector3(x, 3 + Dest.Math.Rand.Instance.NextFloat(1, 2), 0);
	        FlyToNextBubble(0);
	    }
	}
}
