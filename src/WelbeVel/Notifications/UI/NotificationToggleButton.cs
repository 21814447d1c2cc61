/*
 * Toggle that shows and changes the notification enabled state through
 * WelbeVelManager.NotificationHandler.
 */
using WelbeVel.UI.Api;

namespace WelbeVel.Notifications.UI
{
	public class NotificationToggleButton : ToggleBase
	{
        private INotificationHandler _notificationsHandler;

        protected override void OnEnable()
        {
            // Fetched on the first enable and kept for later enables.
            if (_notificationsHandler == null)
            {
                _notificationsHandler = WelbeVelManager.NotificationHandler;
            }

            // Set before base.OnEnable adds the listeners, so this sync does not call
            // OnValueChanged and write the same value back.
            _toggle.isOn = _notificationsHandler.GetEnabledState();
            
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        #region Button

        protected override void OnValueChanged(bool isEnabled)
        {
            _notificationsHandler.SetEnabledState(isEnabled);
        }   

        #endregion Button
    }
}
