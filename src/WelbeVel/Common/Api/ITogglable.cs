/*
 * Contract for an on/off state with a setter, a toggle and a change event.
 */
using System;

namespace WelbeVel.Common.Api
{
	public interface ITogglable
	{
		event Action<bool> OnStateChanged;
		
		bool State { get; }

		void SetState(bool state);
		void Toggle();
	}
}
