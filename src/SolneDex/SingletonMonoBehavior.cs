using UnityEngine;

namespace SolneDex
{
    /// <summary>
    /// Static access to the one live instance of a service. The services reached as X.Instance hand on to
    /// this, so both forms give the same object. A service that is not in the world yet is created on a
    /// kept object, since services live across scenes.
    /// </summary>
    public class SingletonMonoBehavior<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        GameObject holder = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(holder);
                        _instance = holder.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
