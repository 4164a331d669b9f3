/*
 * Base class whose UpdateLine does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class ShotBaseLine : MonoBehaviour
{
    public virtual void UpdateLine()
    {
    }
}
