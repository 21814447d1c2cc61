using WelbeVel.Common.Impl;

namespace WelbeVel.LoadingScreen.Api
{
	/// <summary>
	/// Factory for loading screens. Its fallback key is the lower-cased NullLoadingScreen type name.
	/// </summary>
	public class LoadingScreenFactory : DefaultFactoryBase<ILoadingScreen>
	{
		public override string GetNullIdentifier()
		{
			return typeof(NullLoadingScreen).Name.ToLower();
		}
	}
}
