/*
 * Base component that caches WelbeVelManager.AnalyticsHandler in Start. Subclasses that override
 * Start must call base.Start first, or _analytics stays null.
 */
#region Using

using UnityEngine;

#endregion

namespace WelbeVel.Analytics.Api
{

	public abstract class AnalyticsBehaviourBase : MonoBehaviour
	{

		#region Protected Fields

		protected IAnalyticsHandler _analytics;

		#endregion

		#region Monobehaviour Methods

		protected virtual void Start()
		{
			_analytics = WelbeVelManager.AnalyticsHandler;
		}

		#endregion
		
	}
	
}
