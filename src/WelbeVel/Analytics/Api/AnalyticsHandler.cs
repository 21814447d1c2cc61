/*
 * Passes every logging and session call unchanged to the IAnalyticsService given at construction.
 * Building it also creates a GameObject that survives scene loads and carries
 * AnalyticsBehaviourSession. That component's Start later opens the session through
 * WelbeVelManager.AnalyticsHandler, and its destruction closes the session.
 */
#region Using

using UnityEngine;
using WelbeVel.Common.Api;

#endregion

namespace WelbeVel.Analytics.Api
{
	public class AnalyticsHandler : IAnalyticsHandler
	{

		#region Constructor

		public AnalyticsHandler(IAnalyticsService analyticsService)
		{
			_analyticsService = analyticsService;

			// Each construction creates another session object, so two handlers start two
			// sessions. The session starts only in that object's Start, after this constructor has
			// returned.
			var analyticsSession = new GameObject("AnalyticsBehaviourSession");
			analyticsSession.AddComponent<AnalyticsBehaviourSession>();
			Object.DontDestroyOnLoad(analyticsSession);
		}

		#endregion

        #region Implemnted Properties

        public IAnalyticsService AnalyticsService
		{
			get
			{
                return _analyticsService;
			}
		}

        #endregion

        #region Implemented Methods

		public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
		{
            _analyticsService.LogEvent(eventCategory, eventAction, eventLabel, value);
		}

		public void LogException(string exceptionDescription, bool isFatal)
		{
            _analyticsService.LogException(exceptionDescription, isFatal);
		}

		public void LogScreen(string title)
		{
            _analyticsService.LogScreen(title);
		}

		public void LogSocial(string socialNetwork, string socialAction, string socialTarget)
		{
            _analyticsService.LogSocial(socialNetwork, socialAction, socialTarget);
		}

		public void StartSession()
		{
            _analyticsService.StartSession();
		}

		public void StopSession()
		{
            _analyticsService.StopSession();
		}

		#endregion

		#region Private Fields

        private IAnalyticsService _analyticsService;

		#endregion
		
	}
	
}
