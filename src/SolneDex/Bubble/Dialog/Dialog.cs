using UnityEngine;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// A dialog window. The dialog manager opens it with its info (onAttachedToWindow, then OnLayout)
    /// and takes it away on dismiss (onDetachedFromWindow). Its answer goes to the scene as an
    /// OnDialogResultEvent through Message.
    /// </summary>
    public abstract class Dialog : MonoBehaviour, DialogInterface
    {
        public DialogInfo dialogInfo;

        internal DialogManager manager;

        public virtual DialogType.Type dialogType
        {
            get { return dialogInfo.dialogType; }
        }

        internal virtual void onAttachedToWindow()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Fills the window from dialogInfo; runs once, after onAttachedToWindow.
        /// </summary>
        internal virtual void OnLayout()
        {
        }

        /// <summary>
        /// Runs when the dialog is dismissed, before its window goes.
        /// </summary>
        internal virtual void onDetachedFromWindow()
        {
        }

        public void SendDialogMessage<T>(T e, bool immediate)
        {
            manager.Publish(e, immediate);
        }

        public void dismiss(bool anim)
        {
            manager.dismissDialog(this, anim);
        }

        /// <summary>
        /// The close button: reports CANCEL with the dialog's info and closes.
        /// </summary>
        public void cancel()
        {
            report(DialogResult.Result.CANCEL);
            dismiss(true);
        }

        protected void report(int resultCode)
        {
            Message<OnDialogResultEvent>.obtain(new OnDialogResultEvent
            {
                type = dialogType,
                resultCode = resultCode,
                data = dialogInfo
            }).sendToTarget(false);
        }

        /// <summary>
        /// A message to the dialogs' handler, the dialog manager of the scene, which publishes it to
        /// the scene.
        /// </summary>
        public class Message<T>
        {
            private T _content;

            public static Message<T> obtain(T content)
            {
                return new Message<T> { _content = content };
            }

            public void sendToTarget(bool immediate)
            {
                DialogManager.Current.Publish(_content, immediate);
            }
        }
    }
}
