namespace WelbeVel
{
	/// <summary>
	/// The game's one switch for notifications, local and remote together.
	/// </summary>
	public interface INotificationHandler
	{
		bool GetEnabledState();
		void SetEnabledState(bool isEnabled);
	}
}
