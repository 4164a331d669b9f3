using UnityEngine;

public class TimeDestroy : MonoBehaviour 
{
	public float destroyTime;

	// Use this for initialization
	void Start () 
	{
		// The countdown begins at Start, so an object spawned disabled is not destroyed until it
		// is first enabled.
		Destroy(gameObject, destroyTime);
	}
}
