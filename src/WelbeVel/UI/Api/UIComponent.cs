/*
 * Base MonoBehaviour whose on/off state also drives the component's enabled flag and raises
 * OnStateChanged.
 */
using UnityEngine;
using WelbeVel.Common.Api;

namespace WelbeVel.UI.Api
{
	public abstract class UIComponent : MonoBehaviour, ITogglable
	{
		/// <summary>
		/// Starts false even on an enabled component, so the first Toggle sets true and does not
		/// change what is shown.
		/// </summary>
		protected bool _state;
		
		public event System.Action<bool> OnStateChanged;

		public bool State => _state;

		public virtual void SetState(bool state)
		{
			_state = state;
			// Disabling triggers Unity's OnDisable, which in ButtonBase and ToggleBase removes the
			// UI listeners.
			enabled = _state;

			OnStateChanged?.Invoke(_state);
		}

		public virtual void Toggle()
		{
			SetState(!_state);
		}
	}
}
