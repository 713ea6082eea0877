/*
 * Dialog callback contracts: a dialog can be cancelled, or dismissed with or without animation.
 * Separate listener interfaces receive that dialog on cancel, click, dismiss, key press,
 * multi-choice click and show, and only OnKeyListener returns a value.
 */
using UnityEngine;

namespace SolneDex.Bubble.Dialog
{
    public interface DialogInterface
    {
        void cancel();
        void dismiss(bool anim);
    }

    public interface OnCancelListener
    {
        void onCancel(DialogInterface dialog);
    }

    public interface OnClickListener
    {
        void onClick(DialogInterface dialog, int which);
    }

    public interface OnDismissListener
    {
        void onDismiss(DialogInterface dialog);
    }

    public interface OnKeyListener
    {
        bool onKey(DialogInterface dialog, int keyCode, Event e);
    }

    public interface OnMultiChoiceClickListener
    {
        void onClick(DialogInterface dialog, int which, bool isChecked);
    }

    public interface OnShowListener
    {
        void onShow(DialogInterface dialog);
    }
}
