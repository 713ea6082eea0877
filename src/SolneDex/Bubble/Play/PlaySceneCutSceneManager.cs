/*
 * Keeps the play scene's cut scenes, which are found among its children during Init, and answers
 * questions about them. Each cut scene's finish event is relayed as an OnCutSceneFinishEvent
 * through the GamePlayScene captured in Start. The running and blocking checks are true when any
 * cut scene qualifies, while RunCutScene and GetCutSceneRunningCount act on the first cut scene of
 * the requested type.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace SolneDex.Bubble.Play
{
	public class PlaySceneCutSceneManager : BaseGameService
	{
	    public enum CutSceneType {
	        OnGameStart,
	        OnGameWin,
	        OnGameLose,
	        OnGameSurrender,
	    }
	    private GamePlayScene bubbleGame;
	    List<BaseGamePlayCutScene> m_cutSceneList = new List<BaseGamePlayCutScene>();
	
	    public override int InitPriority
	    {
	        get
	        {
	            return -100;
	        }
	    }
	    void Start() 
	    {
	        bubbleGame = GamePlayScene.Instance;
	    }
	
	    internal override void Init(EventDispatcher e)
	    {
	        base.Init(e);
	        CollectCutScene();    
	    }
	
	    public bool IsCutSceneRuning
	    {
	        get
	        {
	            var cutScene = m_cutSceneList.FirstOrDefault(p => p.IsRunning);
	            return cutScene != null;
	        }
	    }
	
	    public bool IsCutSceneStopPlayerFireBubble
	    {
	        get
	        {
	            var cutScene = m_cutSceneList.FirstOrDefault(p => {
	                return p.IsRunning && p.CanBlockPlayerAction;
	            });
	            return cutScene != null;
	        }
	    }
	
	    void onCutSceneFinish(BaseGamePlayCutScene cutScene)
	    {
	        bubbleGame.Publish(new OnCutSceneFinishEvent() { cutScene = cutScene });
	    }
	    void CollectCutScene()
	    {
	        // By default Unity skips inactive children here, so a cut scene must be active at Init
	        // to be registered.
	        var cutScenes = GetComponentsInChildren<BaseGamePlayCutScene>();
	        foreach (var item in cutScenes)
	        {
	            m_cutSceneList.Add(item);
	            item.m_OnCutSceneFinishEvent+= onCutSceneFinish;
	        }
	    }
	
	    public void RunCutScene(CutSceneType type)
	    {
	        // Expects a cut scene of this type to exist. With none, FirstOrDefault gives null and
	        // the call throws.
	        var cutScene = m_cutSceneList.FirstOrDefault(p => p.type == type);
	        cutScene.StartCutScene();
	    }
	
	    public int GetCutSceneRunningCount(CutSceneType type)
	    {
	        var cutScene = m_cutSceneList.FirstOrDefault(p => p.type == type);
	        return cutScene.RunningCount;
	    }
	}
}
