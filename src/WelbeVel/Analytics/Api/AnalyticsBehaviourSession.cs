/*
 * Starts an analytics session when its Start runs and stops it when the component is destroyed. It
 * keeps its object alive across scene loads so the session spans them.
 */
#region Using

using UnityEngine;
using WelbeVel.Ads.Api;
using WelbeVel.Common.Api;

#endregion

namespace WelbeVel.Analytics.Api
{

	public class AnalyticsBehaviourSession : AnalyticsBehaviourBase
	{

        #region Monobehaviour Methods

		protected override void Start()
		{
			base.Start();
			_analytics.StartSession();

			DontDestroyOnLoad(this);
		}

		private void OnDestroy()
		{
			_analytics.StopSession();
		}

        #endregion
		
	}
	
}
