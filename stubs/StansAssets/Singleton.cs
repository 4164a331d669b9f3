// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton<T> (a MonoBehaviour singleton kept across scenes).
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		// Finds the live instance or creates one on a new GameObject named after T (DontDestroyOnLoad).
		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Object.FindObjectOfType<T>();
					if (_instance == null)
					{
						GameObject go = new GameObject(typeof(T).Name);
						Object.DontDestroyOnLoad(go);
						_instance = go.AddComponent<T>();
					}
				}
				return _instance;
			}
		}
	}
}
