using UnityEngine;

namespace WelbeVel.HouseAds.Api
{
	/// <summary>
	/// Sits on the main camera; scene changes that should show an ad go through here.
	/// </summary>
	public class SwitchScene : MonoBehaviour
	{
		public void LoadLevelWithLoadingScreenAndAd(string sceneName)
		{
			WelbeVelManager.LoadingScreenHandler.LoadLevelWithAd(sceneName);
		}
	}
}
