using WelbeVel.Analytics.Api;

namespace WelbeVel.Analytics.Impl
{
	/// <summary>
	/// Do-nothing analytics service. Every call returns at once and nothing is recorded.
	/// </summary>
	public class NullAnalyticsService : IAnalyticsService
	{
		public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
		{
			return;
		}

		public void LogException(string exceptionDescription, bool isFatal)
		{
			return;
		}

		public void LogScreen(string title)
		{
			return;
		}

		public void LogSocial(string socialNetwork, string socialAction, string socialTarget)
		{
			return;
		}

		public void StartSession()
		{
			return;
		}

		public void StopSession()
		{
			return;
		}
	}
}
