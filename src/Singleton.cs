/*
 * The first access adopts a scene component of type T, or creates one on a new object when none is
 * found.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<T>();

                if (_instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    _instance = obj.AddComponent<T>();
                    // Only a created instance is kept across scene loads; one found in the scene
                    // is not.
                    DontDestroyOnLoad(obj);
                }
            }

            return _instance;
        }
    }

    public virtual void OnDestroy()
    {
        if (this == _instance)
        {
            _instance = null;
        }
    }
}
