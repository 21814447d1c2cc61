namespace WelbeVel.LoadingScreen.Api
{
	/// <summary>
	/// Changes scene behind the loading screen, with an interstitial ad on the way.
	/// </summary>
	public interface ILoadingScreenHandler
	{
		void SetLoadingScreenInstance(ILoadingScreen loadingScreen);
		void LoadLevelWithAd(string sceneName);
	}
}
