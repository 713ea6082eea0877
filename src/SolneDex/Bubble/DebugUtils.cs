using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Debug output of the play code. A failed assert logs an error and play goes on.
    /// </summary>
    public static class DebugUtils
    {
        public static void Log(object msg)
        {
            Debug.Log(msg);
        }

        public static void assert(bool condition, string msg)
        {
            if (!condition)
                Debug.LogError("Assertion failed: " + msg);
        }
    }
}
