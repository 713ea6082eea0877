namespace SolneDex.Bubble
{
    /// <summary>
    /// The status bar's animations; each plays the clip of its name.
    /// </summary>
    public class StatusBarAnimType
    {
        public enum Type
        {
            TopbarAnim,
            TopBarOut,
        }

        public static string TypeToName(Type type)
        {
            return type.ToString();
        }
    }
}
