namespace WelbeVel.Notifications.Api
{
	/// <summary>
	/// Notifications posted by the device itself.
	/// </summary>
	public interface ILocalNotification
	{
		void SetEnabledState(bool isEnabled);
		bool GetEnabledState();
	}
}
