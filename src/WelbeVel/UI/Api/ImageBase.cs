/*
 * Base for UI images that caches the required Image in Awake and sets its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelbeVel.UI.Api
{
    [RequireComponent(typeof(UnityEngine.UI.Image))]
	public abstract class ImageBase : UIComponent, IImage
	{
		protected UnityEngine.UI.Image _image;

		public event System.Action<string> OnValueChangedEvent;

		public UnityEngine.UI.Image ImageComponent => _image;

		/// <summary>
		/// Overrides must call base, or SetSprite finds _image null.
		/// </summary>
		protected virtual void Awake()
        {
            _image = GetComponent<UnityEngine.UI.Image>();
        }

        public virtual void SetSprite(Sprite sprite)
        {
            _image.sprite = sprite;
        }
    }
}
