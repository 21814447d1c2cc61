/*
 * Remote notification service that does nothing. Each method returns at once, GetEnabledState
 * always reports false, and none of its three events is raised here.
 */
namespace WelbeVel.Notifications.Api
{
	public class NullRemoteNotificationService : IRemoteNotification
	{
        #region NotificationService

        public event System.Action<Notification> OnNotificationClickedEvent;
        public event System.Action<Notification> OnNotificationReceivedEvent;
        /// <summary>
        /// Never raised here, so code waiting for registration to finish through this class gets no
        /// callback.
        /// </summary>
        public event System.Action<string, string> OnFinishedRegister;

        public void SetEnabledState(bool isEnabled)
        {
            return;
        }

        public bool GetEnabledState()
        {
            return false;
        }

        #region RemoteNotification

        /// <summary>
        /// Returns without registering, and no event follows.
        /// </summary>
        public void RegisterForRemoteNotifications()
        {
            return;
        }

        public void UnRegisterForRemoteNotifiations()
        {
            return;
        }

        #endregion RemoteNotification

        #endregion NotificationService
    }
}
