/*
 * Base for UI toggles. It caches the required Toggle, and while enabled sends each value change
 * first to the subclass's OnValueChanged, then to OnValueChangedEvent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.UI.Api
{
    [RequireComponent(typeof(UnityEngine.UI.Toggle))]
	public abstract class ToggleBase : UIComponent, IToggle
	{
		protected UnityEngine.UI.Toggle _toggle;

		public event System.Action<bool> OnValueChangedEvent;

		public UnityEngine.UI.Toggle ToggleComponent => _toggle;
		
		protected virtual void Awake()
		{
			_toggle = GetComponent<UnityEngine.UI.Toggle>();
		}

		/// <summary>
		/// Listeners are added on enable and removed on disable as the same pair. A disabled toggle
		/// notifies no one, and re-enabling never adds them twice.
		/// </summary>
		protected virtual void OnEnable()
		{
			_toggle.onValueChanged.AddListener(OnValueChanged);
			_toggle.onValueChanged.AddListener(ValueChanged);
		}

		protected virtual void OnDisable()
		{
			_toggle.onValueChanged.RemoveListener(OnValueChanged);
			_toggle.onValueChanged.RemoveListener(ValueChanged);
		}

		protected abstract void OnValueChanged(bool isOn);

		private void ValueChanged(bool isOn)
		{
			OnValueChangedEvent?.Invoke(isOn);
		}
	}
}
