namespace WelbeVel.LoadingScreen.Api
{
	/// <summary>
	/// The screen shown while the next scene is on its way.
	/// </summary>
	public interface ILoadingScreen
	{
		void Show();
	}
}
