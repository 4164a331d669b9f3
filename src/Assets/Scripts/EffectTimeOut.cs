/*
 * Removes this game object one second after Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectTimeOut : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

         // The string must match DeleteMy's name exactly.
         Invoke("DeleteMy",1);
    }
    void DeleteMy()
    {
        GameObject.Destroy(gameObject);
    }
    
}
