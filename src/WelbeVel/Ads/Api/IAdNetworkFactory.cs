/*
 * Contract for creating an ad network from a description string and an untyped parameter list.
 */
using WelbeVel.Common.Api;

namespace WelbeVel.Ads.Api
{
	public interface IAdNetworkFactory
	{
		IAdNetwork GetService(string description, params object[] parameters);
	}
}
