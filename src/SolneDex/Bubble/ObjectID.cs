namespace SolneDex.Bubble
{
    /// <summary>
    /// Hands out ids for objects, one more on each call.
    /// </summary>
    public class ObjectID
    {
        private static int _lastNumber;

        public static int nextNumber
        {
            get { return ++_lastNumber; }
        }
    }
}
