namespace WelbeVel.Notifications.Api
{
	/// <summary>
	/// Sets both services together. Notifications count as enabled only when both services are.
	/// </summary>
	public class NotificationHandler : INotificationHandler
	{
		public NotificationHandler(ILocalNotification localNotification, IRemoteNotification remoteNotification)
		{
			_localNotification = localNotification;
			_remoteNotification = remoteNotification;
		}

		public bool GetEnabledState()
		{
			return _localNotification.GetEnabledState() && _remoteNotification.GetEnabledState();
		}

		public void SetEnabledState(bool isEnabled)
		{
			_localNotification.SetEnabledState(isEnabled);
			_remoteNotification.SetEnabledState(isEnabled);
		}

		private ILocalNotification _localNotification;
		private IRemoteNotification _remoteNotification;
	}
}
