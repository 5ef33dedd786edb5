// Stand-in for the engine's scene loading (UnityEngine.SceneManagement). Scenes are built in code:
// the start registers how each one is built in Engine.Scenes.
namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		/// <summary>At the next frame, every object not kept by DontDestroyOnLoad goes and the scene is built.</summary>
		public static void LoadScene (string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = Engine.scene };
		}
	}
}
