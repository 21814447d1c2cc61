/*
 * Contract for creating an ad handler from a description string and an untyped parameter list.
 */
using WelbeVel.Common.Api;

namespace WelbeVel.Ads.Api
{
	public interface IAdHandlerFactory
	{
		IAdHandler GetService(string description, params object[] parameters);
	}
}
