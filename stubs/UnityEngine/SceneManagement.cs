// Stand-in for UnityEngine.SceneManagement (no Unity here): scenes are built by the host's Engine.SceneBuilder.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		internal Scene(string name) { this.name = name; }
		public string name { get; private set; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene("");
		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		// Inside a frame (or while a scene is being built) the load waits for the end of the frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (Engine.inFrame || Engine.loadingScene) { Engine.pendingScene = sceneName; Engine.pendingMode = mode; }
			else LoadNow(sceneName, mode);
		}

		internal static void LoadNow(string sceneName, LoadSceneMode mode)
		{
			Engine.loadingScene = true;
			try
			{
				if (mode == LoadSceneMode.Single) Engine.DestroySceneObjects();
				active = new Scene(sceneName);
				try { Engine.SceneBuilder?.Invoke(sceneName); }
				catch (System.Exception e) { Engine.Report(e, "SceneBuilder(" + sceneName + ")"); }
				System.Console.Out.WriteLine("[scene] " + sceneName + " loaded");
				try { sceneLoaded?.Invoke(active, mode); }
				catch (System.Exception e) { Engine.Report(e, "sceneLoaded"); }
			}
			finally { Engine.loadingScene = false; }
		}
	}
}
