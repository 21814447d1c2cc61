namespace WelbeVel.Notifications.Api
{
	/// <summary>
	/// Push notifications, sent to the device from outside.
	/// </summary>
	public interface IRemoteNotification
	{
		void SetEnabledState(bool isEnabled);
		bool GetEnabledState();
	}
}
