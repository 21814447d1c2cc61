/*
 * Local notification service that does nothing. Each method returns at once, GetEnabledState
 * always reports false, and this class never raises its two events.
 */
namespace WelbeVel.Notifications.Api
{
	public class NullLocalNotificationService : ILocalNotification
	{
        #region NotificationService

        /// <summary>
        /// Declared to satisfy the interface; nothing here raises them, so handlers added to them
        /// never run.
        /// </summary>
        public event System.Action<Notification> OnNotificationClickedEvent;
        public event System.Action<Notification> OnNotificationReceivedEvent;

        public void SetEnabledState(bool isEnabled)
        {
            return;
        }

        /// <summary>
        /// Always false, so callers see notifications as off even after SetEnabledState(true).
        /// </summary>
        public bool GetEnabledState()
        {
            return false;
        }

        #region LocalNotification

        public void PostLocalNotification(Notification notification)
        {
            return;
        }

        /// <summary>
        /// Scheduling is ignored and nothing is stored, so CancelNotification and
        /// CancelAllNotifications have nothing to remove.
        /// </summary>
        public void ScheduleNotification(System.DateTime dateTime, Notification notification)
        {
            return;
        }

        public void ScheduleRepeatingNotification(System.DateTime dateTime, NotificationRepeatInterval interval, Notification notification)
        {
            return;
        }

        public void CancelNotification(string notificationID)
        {
            return;
        }

        public void CancelAllNotifications()
        {
            return;
        }

        #endregion LocalNotification

        #endregion NotificationService
    }
}
