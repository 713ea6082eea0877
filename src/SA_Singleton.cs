using System;
using UnityEngine;

// T is your class name
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance;
	private static bool applicationIsQuitting;

	static SA_Singleton() {}

	protected SA_Singleton() {}

	[Obsolete("instance is deprectaed, plase use Instance instaed")]
	public static T instance {
		get { return Instance; }
	}

	public static T Instance {
		get {
			// Once OnApplicationQuit has run, this flag stays set, so Instance
			// returns null instead of creating a new object during shutdown.
			if (applicationIsQuitting) {
				return null;
			}

			if (_instance == null ) {
				// Reuses a T already in the scene before creating a new one.
				_instance = FindObjectOfType(typeof (T)) as T;
				if (_instance == null) {
					_instance = new GameObject().AddComponent<T>();
					_instance.gameObject.name = _instance.GetType().Name;
				}

			}

			return _instance;
		}
	}

	public static bool HasInstance {
		get { return !IsDestroyed; }
	}

	public static bool IsDestroyed {
		get {
			if (_instance == null) {
				return true;
			}

			return false;
		}
	}
		
	protected virtual void OnDestroy() {
		_instance = null;
	}
	
	protected virtual void OnApplicationQuit() {
		_instance = null;
		applicationIsQuitting = true;
	}


}
