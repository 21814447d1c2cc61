using WelbeVel.Common.Impl;

namespace WelbeVel.Notifications.Api
{
	/// <summary>
	/// Factory for remote notification services. Its fallback key is the lower-cased
	/// NullRemoteNotificationService type name.
	/// </summary>
	public class RemoteNotificationFactory : DefaultFactoryBase<IRemoteNotification>
	{
		public override string GetNullIdentifier()
		{
			return typeof(NullRemoteNotificationService).Name.ToLower();
		}
	}
}
