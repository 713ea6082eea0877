using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// Opens the scene's dialogs: for an OnShowDialogUIEvent or a showDialog call it puts a copy of the
    /// prefab of the info's kind under the dialog root, and takes it away when the dialog is dismissed.
    /// The dialogs' messages go out through it to the scene.
    /// </summary>
    public class DialogManager : BaseGameService
    {
        [Serializable]
        public class DialogPrefab
        {
            public DialogType.Type type;
            public Dialog prefab;
        }

        internal static DialogManager Current;

        public List<DialogPrefab> dialogPrefabs = new List<DialogPrefab>();
        public Transform dialogRoot;

        private readonly List<Dialog> _dialogs = new List<Dialog>();

        /// <summary>
        /// Raised after a dialog has been taken away.
        /// </summary>
        public event Action<Dialog> OnDialogDismissed;

        internal override void Init(EventDispatcher e)
        {
            base.Init(e);
            Current = this;
            OnEvent<OnShowDialogUIEvent>().Subscribe(OnShowDialogUI);
        }

        void OnDestroy()
        {
            if (Current == this)
                Current = null;
        }

        void OnShowDialogUI(OnShowDialogUIEvent e)
        {
            showDialog(e.dialogInfo);
        }

        public Dialog showDialog(DialogInfo info)
        {
            DialogPrefab entry = dialogPrefabs.Find(p => p.type == info.dialogType);
            if (entry == null)
            {
                Debug.LogError("No dialog prefab for " + info.dialogType);
                return null;
            }
            Dialog dialog = Instantiate(entry.prefab, dialogRoot != null ? dialogRoot : transform);
            dialog.dialogInfo = info;
            dialog.manager = this;
            _dialogs.Add(dialog);
            dialog.onAttachedToWindow();
            dialog.OnLayout();
            Debug.Log("Dialog shown: " + info.dialogType);
            return dialog;
        }

        public int getVisibledDialogCount()
        {
            return _dialogs.Count;
        }

        /// <summary>
        /// Takes the dialog away; with anim it fades out over 0.2 s first (when it has a CanvasGroup).
        /// </summary>
        internal void dismissDialog(Dialog dialog, bool anim)
        {
            if (!_dialogs.Remove(dialog))
                return;
            dialog.onDetachedFromWindow();
            CanvasGroup group = dialog.GetComponent<CanvasGroup>();
            if (anim && group != null)
            {
                group.interactable = false;
                group.DOFade(0f, 0.2f);
                Destroy(dialog.gameObject, 0.2f);
            }
            else
            {
                Destroy(dialog.gameObject);
            }
            if (OnDialogDismissed != null)
                OnDialogDismissed(dialog);
        }
    }
}
