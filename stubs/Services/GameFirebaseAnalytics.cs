// Stand-in for the game's GameFirebaseAnalytics (its wrapper of Firebase Analytics): prints what is logged.
using UnityEngine;

public class GameFirebaseAnalytics
{
	public void SetUserProperty(string name, string property)
	{
		Debug.Log("[analytics] firebase user property " + name + " = " + property);
	}

	public void LogEvent(string eventName, string jsonParameters)
	{
		Debug.Log("[analytics] firebase " + eventName + " " + jsonParameters);
	}
}
