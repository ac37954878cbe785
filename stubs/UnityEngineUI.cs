// Stand-in for the engine's UI and scene manager, not their code: the members the scripts call.

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }

	public class Button : Behaviour { public bool interactable = true; }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	/// <summary>Loading makes the named scene the active one; the old scene's objects and pending Invokes are gone.
	/// The host builds the new scene's objects.</summary>
	public static class SceneManager
	{
		static Scene active;
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string sceneName)
		{
			active.name = sceneName;
			Engine.objects.Clear();
			Engine.invokes.Clear();
		}
	}
}
