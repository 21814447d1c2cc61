/*
 * Base for UI buttons. It caches the required Button in Awake, and while enabled runs OnClick and
 * then raises OnClickedEvent on each click. Click runs the same pair from code.
 */
using UnityEngine;

namespace WelbeVel.UI.Api
{
	[RequireComponent(typeof(UnityEngine.UI.Button))]
	public abstract class ButtonBase : UIComponent, IButton
	{
		protected UnityEngine.UI.Button _button;
		
		public event System.Action OnClickedEvent;

		public UnityEngine.UI.Button ButtonComponent => _button;

		public void Click()
		{
			OnClick();
			Clicked();
		}

		protected abstract void OnClick();

		/// <summary>
		/// Subclasses that override Awake, OnEnable or OnDisable must call base. Otherwise _button
		/// stays null, or the listeners are never added or removed.
		/// </summary>
		protected virtual void Awake()
		{
			_button = GetComponent<UnityEngine.UI.Button>();
		}

		protected virtual void OnEnable()
		{
			_button.onClick.AddListener(OnClick);
			_button.onClick.AddListener(Clicked);
		}

		protected virtual void OnDisable()
		{
			_button.onClick.RemoveListener(OnClick);
			_button.onClick.RemoveListener(Clicked);
		}

		private void Clicked()
		{
			OnClickedEvent?.Invoke();
		}
	}
}
