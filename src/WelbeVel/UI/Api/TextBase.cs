/*
 * Wrapper that caches the required Text in Awake and replaces its string through SetText.
 */
using UnityEngine;

namespace WelbeVel.UI.Api
{
	[RequireComponent(typeof(UnityEngine.UI.Text))]
    public class TextBase : UIComponent, IText
    {
		protected UnityEngine.UI.Text _text;

		public event System.Action<string> OnValueChangedEvent;

		public UnityEngine.UI.Text TextComponent => _text;

		/// <summary>
		/// Overrides must call base, or SetText finds _text null.
		/// </summary>
		protected virtual void Awake()
        {
            _text = GetComponent<UnityEngine.UI.Text>();
        }

        public virtual void SetText(string text)
        {
            _text.text = text;
        }
    }
}
