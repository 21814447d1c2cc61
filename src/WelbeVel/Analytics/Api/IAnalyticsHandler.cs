/*
 * Contract for app-facing analytics: events with category, action, label and value, plus
 * exceptions, screens, social actions, and session start and stop.
 */
namespace WelbeVel.Analytics.Api
{
	public interface IAnalyticsHandler
	{
		void LogEvent(string eventCategory, string eventAction, string eventLabel, long value);
		void LogException(string exceptionDescription, bool isFatal);
		void LogScreen(string title);
		void LogSocial(string socialNetwork, string socialAction, string socialTarget);
		void StartSession();
		void StopSession();
	}
}
