using WelbeVel.Common.Impl;

namespace WelbeVel.LoadingScreen.Api
{
	/// <summary>
	/// Factory for scene loaders. Its fallback key is the lower-cased SceneLoader type name.
	/// </summary>
	public class SceneLoaderFactory : DefaultFactoryBase<ISceneLoader>
	{
		public override string GetNullIdentifier()
		{
			return typeof(SceneLoader).Name.ToLower();
		}
	}
}
