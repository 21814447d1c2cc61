using UnityEngine.SceneManagement;

namespace WelbeVel.LoadingScreen.Api
{
	/// <summary>
	/// Loads the scene by name at once, replacing the open one.
	/// </summary>
	public class SceneLoader : ISceneLoader
	{
		public void LoadScene(string sceneName)
		{
			SceneManager.LoadScene(sceneName);
		}
	}
}
