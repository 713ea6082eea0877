/*
 * Plays a two-dialog cutscene by queuing actions into a SequenceActionManager and running the
 * queue once at Start. Init hides each dialog's parts and resets the manager before MakeDialog01
 * and MakeDialog02 append, in order, image fades, typewriter texts and a wait-for-skip step. The
 * first dialog is preceded by a 2-second delay. Panel clicks flag the running action to skip. The
 * skip button or the end of the queue calls Finish, which fades the group out and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using SolneDex.SeqAction;

public class SImpleCutScene : MonoBehaviour {

    [SerializeField]
    private DialogInfo[] Dialogs;

    [System.Serializable]
    public class DialogInfo {
        public GameObject Dialog;
        public Image image01;
        public Image image02;
        public Text text01;
        public string textStr01;
        public Text text02;
        public string textStr02;
        /// <summary>
        /// Optional: Init disables it only when it is assigned, and no step here enables it again.
        /// </summary>
        public Image imageHelp;
    }

    [System.Serializable]
	public class OnStoryLineCompete : UnityEvent { }
	public OnStoryLineCompete onCompleted;

	[SerializeField]
    private SequenceActionManager _actionManager;

    IEnumerator Start()
    {
        // Init runs first so the manager is reset before the two dialogs queue their actions.
        Init();
        MakeDialog01();
        MakeDialog02();
        _actionManager.RunActions();
        yield break;
    }

    void Init()
    {
        foreach (DialogInfo di in Dialogs)
        {
            // Everything starts hidden, so the fade-in start handlers decide when each part
            // appears.
            di.Dialog.gameObject.SetActive(false);
            di.image01.enabled = false;
            di.image02.enabled = false;
            di.text01.enabled = false;
            di.text02.enabled = false;
            if (di.imageHelp != null)
            {
                di.imageHelp.enabled = false;
            }
        }
        _actionManager.Reset();
    }

    public void OnSkipButtonClick()
    {
        Finish();
    }

    void Finish()
    {
        CanvasGroup c = GetComponent<CanvasGroup>();
        // Disabling interaction stops further clicks on the group during the half-second fade-out.
        c.interactable = false;
        if(onCompleted != null)
        {
            onCompleted.Invoke();
        }
        c.DOFade(0, 0.5f)
            .OnComplete(() => {
                Destroy(gameObject);
            });
    }

    public void OnPanelClick()
    {
        var runningAction = _actionManager.RunningAction;
        // A click with no running action is ignored.
        if(runningAction != null)
        {
            runningAction.IsSkipRequest = true;
        }
    }



    void MakeDialog01()
    {
        SequenceActionManager am = _actionManager;
        am.AddAction(new DelayAction {
            m_delay = 2
        });

        var di = Dialogs[0];

        var fadeIn01 = new CanvasGroupFadeInAction {
            m_canvasGroup = di.image01.GetComponent<CanvasGroup>(),
            m_duration = 1f
        };
        // The image and dialog are enabled only when this fade begins, so nothing shows during the
        // initial delay.
        fadeIn01.m_eventOnStart += () =>
        {
            di.image01.enabled = true;
            di.Dialog.SetActive(true);
        };
        am.AddAction(fadeIn01);
        
        am.AddAction(new TextTypeWriteEffectAction{
            m_text = di.text01,
            m_content = di.textStr01
        });

        var fadeIn02 = new CanvasGroupFadeInAction {
            m_canvasGroup = di.image02.GetComponent<CanvasGroup>(),
            m_duration = 1f
        };
        fadeIn02.m_eventOnStart += () =>
        {
            di.image02.enabled = true;
        };
        am.AddAction(fadeIn02);
        am.AddAction(new TextTypeWriteEffectAction {
            m_text = di.text02,
            m_content = di.textStr02
        });



        var wsa = new WaitSkipAction();
        am.AddAction(wsa);
        // Hides the first dialog when its wait-for-skip step completes.
        wsa.m_eventOnComplete += () => {
            di.Dialog.SetActive(false);
        };
    }

    void MakeDialog02()
    {
        SequenceActionManager am = _actionManager;

        var di = Dialogs[1];

        var fadeIn01 = new CanvasGroupFadeInAction {
            m_canvasGroup = di.image01.GetComponent<CanvasGroup>(),
            m_duration = 1f
        };
        fadeIn01.m_eventOnStart += () =>
        {
            di.image01.enabled = true;
            di.Dialog.SetActive(true);
        };
        am.AddAction(fadeIn01);

        am.AddAction(new TextTypeWriteEffectAction {
            m_text = di.text01,
            m_content = di.textStr01
        });

        var fadeIn02 = new CanvasGroupFadeInAction {
            m_canvasGroup = di.image02.GetComponent<CanvasGroup>(),
            m_duration = 1f
        };
        fadeIn02.m_eventOnStart += () =>
        {
            di.image02.enabled = true;
        };
        am.AddAction(fadeIn02);
        am.AddAction(new TextTypeWriteEffectAction {
            m_text = di.text02,
            m_content = di.textStr02
        });



        var wsa = new WaitSkipAction();
        am.AddAction(wsa);
        wsa.m_eventOnComplete += () => {
            di.Dialog.SetActive(false);
        };

		// Only the second dialog hooks the manager's completion, so Finish runs after the whole
		// queue rather than after the first dialog.
		am.m_eventOnComplete += () => {
            Finish();
        };
    }
}
