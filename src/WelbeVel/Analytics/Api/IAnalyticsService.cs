/*
 * Declares the same analytics calls as IAnalyticsHandler, member for member, as a separate
 * contract.
 */
namespace WelbeVel.Analytics.Api
{
	public interface IAnalyticsService
	{
		void LogEvent(string eventCategory, string eventAction, string eventLabel, long value);
		void LogException(string exceptionDescription, bool isFatal);
		void LogScreen(string title);
		void LogSocial(string socialNetwork, string socialAction, string socialTarget);
		void StartSession();
		void StopSession();
	}
}
