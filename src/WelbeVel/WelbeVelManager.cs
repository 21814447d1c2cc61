/*
 * Static service locator. Its static constructor builds the ad, notification, analytics and
 * loading screen objects from factories before any static field is first used, then publishes them
 * as static fields. The ad chain runs from network to handler to advertisement wrapper. The
 * loading screen handler reuses that ad handler and AnalyticsHandler, so both must be built before
 * it.
 */
using WelbeVel.Analytics.Api;
using WelbeVel.Ads.Api;
using WelbeVel.Notifications.Api;
using WelbeVel.LoadingScreen.Api;

namespace WelbeVel
{
	public static class WelbeVelManager
	{
		/// <summary>
		/// Key passed to each factory except the loading screen factory. As a constant, reading it
		/// does not run the static constructor.
		/// </summary>
		public const string Default = "default";

		public static IAdvertisement Advertisement;
		public static ILoadingScreenHandler LoadingScreenHandler;
		public static INotificationHandler NotificationHandler;
		public static IAnalyticsHandler AnalyticsHandler;

		static WelbeVelManager()
		{
			Init();
		}

		private static void Init()
		{
			var adNetworkFactory = new AdNetworkFactory();
			var adHandlerFactory = new AdHandlerFactory();
			var adNetwork = adNetworkFactory.GetService(Default);
			var adHandler = adHandlerFactory.GetService(Default, adNetwork);
			Advertisement = new WelbeVelAdvertisement(adHandler);

			var localNotificationFactory = new LocalNotificationFactory();
			var remoteNotificationFactory = new RemoteNotificationFactory();
			var localNotification = localNotificationFactory.GetService(Default);
			var remoteNotification = remoteNotificationFactory.GetService(Default);
			NotificationHandler = new NotificationHandler(localNotification, remoteNotification);

			var analyticsServiceFactory = new AnalyticsServiceFactory();
			var analyticsService = analyticsServiceFactory.GetService(Default);
			AnalyticsHandler = new AnalyticsHandler(analyticsService);

			var sceneLoaderFactory = new SceneLoaderFactory();
			var loadingScreenFactory = new LoadingScreenFactory();
			var sceneLoader = sceneLoaderFactory.GetService(Default);
			// Requests the loading screen by its own string instead of Default.
			var loadingScreen = loadingScreenFactory.GetService("nullloadingscreen");
			LoadingScreenHandler = new LoadingScreenHandler(sceneLoader, adHandler, AnalyticsHandler);
			// Attached after construction, because the handler is created without a loading
			// screen.
			LoadingScreenHandler.SetLoadingScreenInstance(loadingScreen);
		}
	}
}
