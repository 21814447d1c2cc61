/*
 * Contract for starting an ad network with an untyped parameter list.
 */
namespace WelbeVel.Ads.Api
{
	public interface IAdNetworkInit
	{
		void Init(params object[] parameters);
	}
}
