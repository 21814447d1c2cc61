using WelbeVel.Ads.Api;
using WelbeVel.Analytics.Api;

namespace WelbeVel.LoadingScreen.Api
{
	/// <summary>
	/// Shows the loading screen, then an interstitial ad, then loads the scene. The ad handler may
	/// answer both closed and failed; the scene is loaded on the first answer only.
	/// </summary>
	public class LoadingScreenHandler : ILoadingScreenHandler
	{
		public LoadingScreenHandler(ISceneLoader sceneLoader, IAdHandler adHandler, IAnalyticsHandler analyticsHandler)
		{
			_sceneLoader = sceneLoader;
			_adHandler = adHandler;
			_analyticsHandler = analyticsHandler;
		}

		public void SetLoadingScreenInstance(ILoadingScreen loadingScreen)
		{
			_loadingScreen = loadingScreen;
		}

		public void LoadLevelWithAd(string sceneName)
		{
			_loadingScreen.Show();
			_analyticsHandler.LogScreen(sceneName);

			bool loaded = false;
			System.Action load = () =>
			{
				if (loaded)
					return;
				loaded = true;
				_sceneLoader.LoadScene(sceneName);
			};
			_adHandler.ShowInterstitialAd(load, load);
		}

		private ISceneLoader _sceneLoader;
		private IAdHandler _adHandler;
		private IAnalyticsHandler _analyticsHandler;
		private ILoadingScreen _loadingScreen;
	}
}
