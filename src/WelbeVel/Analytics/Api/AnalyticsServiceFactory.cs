/*
 * Factory for IAnalyticsService; its null identifier is the lower-cased NullAnalyticsService type
 * name, "nullanalyticsservice". Lookup is inherited from DefaultFactoryBase.
 */
#region Using

using WelbeVel.Ads.Api;
using WelbeVel.Analytics.Impl;
using WelbeVel.Common.Api;
using WelbeVel.Common.Impl;

#endregion

namespace WelbeVel.Analytics.Api
{

	public class AnalyticsServiceFactory : DefaultFactoryBase<IAnalyticsService>
	{

		#region Constructor

		public AnalyticsServiceFactory()
		{
			_nullService = typeof(NullAnalyticsService).Name.ToLower();
		}

		#endregion
		
		#region Override Methods

		public override string GetNullIdentifier()
		{
			return _nullService;
		}

		#endregion

		#region Private Fields

		private string _nullService;

		#endregion
		
	}
}
