namespace WelbeVel.Notifications.Api
{
	/// <summary>
	/// One notification as the services post, schedule and report it.
	/// </summary>
	public class Notification
	{
	}
}
