using WelbeVel.Common.Impl;

namespace WelbeVel.Notifications.Api
{
	/// <summary>
	/// Factory for local notification services. Its fallback key is the lower-cased
	/// NullLocalNotificationService type name.
	/// </summary>
	public class LocalNotificationFactory : DefaultFactoryBase<ILocalNotification>
	{
		public override string GetNullIdentifier()
		{
			return typeof(NullLocalNotificationService).Name.ToLower();
		}
	}
}
