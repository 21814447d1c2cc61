namespace WelbeVel.LoadingScreen.Api
{
	/// <summary>
	/// Loading screen that shows nothing; the scene change goes ahead without one.
	/// </summary>
	public class NullLoadingScreen : ILoadingScreen
	{
		public void Show()
		{
			return;
		}
	}
}
