namespace WelbeVel.Notifications.Api
{
	/// <summary>
	/// How often a scheduled notification repeats.
	/// </summary>
	public enum NotificationRepeatInterval
	{
		Minute,
		Hour,
		Day,
		Week,
		Month,
		Year
	}
}
