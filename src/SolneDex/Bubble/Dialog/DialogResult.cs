namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// The result codes a dialog reports: OK for its confirm button (play, retry, buy), CANCEL for its
    /// close button.
    /// </summary>
    public class DialogResult
    {
        public class Result
        {
            public const int OK = -1;
            public const int CANCEL = 0;
        }
    }
}
