/*
 * Loads a scene by name; LoadingScreenHandler calls it after its interstitial.
 */
namespace WelbeVel.LoadingScreen.Api
{
	public interface ISceneLoader
	{
		void LoadScene(string sceneName);
	}
}
