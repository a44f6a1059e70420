// Stand-in for Prime31's Etcetera plugin: the phone's notifications and alerts need a device, so
// this one keeps the scheduled notifications for the host to read and prints each notification
// and alert. The host-side members (Scheduled, TapAlertButton, DeliverNotification) are not the
// plugin's API.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public class Notification
		{
			public DateTime FireAt;
			public string Title;
			public string Subtitle;
			public string TickerText;
			public string ExtraData;
		}

		public static readonly List<Notification> Scheduled = new List<Notification>();

		public static void scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData)
		{
			Notification notification = new Notification { FireAt = DateTime.UtcNow.AddSeconds(secondsFromNow), Title = title, Subtitle = subtitle, TickerText = tickerText, ExtraData = extraData };
			Scheduled.Add(notification);
			Console.WriteLine(string.Format("Notification in {0}s: {1} / {2} / {3} {4}", secondsFromNow, title, subtitle, tickerText, extraData));
		}

		public static void cancelAllNotifications()
		{
			Console.WriteLine(string.Format("Notifications cancelled: {0}", Scheduled.Count));
			Scheduled.Clear();
		}

		/// <summary>
		/// Reports each notification that is already due, and drops it.
		/// </summary>
		public static void checkForNotifications()
		{
			foreach (Notification notification in Scheduled.FindAll(n => n.FireAt <= DateTime.UtcNow))
			{
				Scheduled.Remove(notification);
				EtceteraAndroidManager.RaiseNotificationReceived(notification.ExtraData);
			}
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Console.WriteLine(string.Format("Alert: {0} [{1}] [{2}]", title, positiveButton, negativeButton));
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> notificationReceivedEvent;
		public static event Action<string> alertButtonClickedEvent;

		/// <summary>
		/// Host side: the player taps an alert's button.
		/// </summary>
		public static void TapAlertButton(string button)
		{
			if (alertButtonClickedEvent != null)
			{
				alertButtonClickedEvent(button);
			}
		}

		internal static void RaiseNotificationReceived(string extraData)
		{
			if (notificationReceivedEvent != null)
			{
				notificationReceivedEvent(extraData);
			}
		}
	}

	public static class EtceteraManager
	{
		public static event Action<string> remoteRegistrationSucceededEvent;
		public static event Action<string> remoteRegistrationFailedEvent;
		public static event Action<string> pushIORegistrationCompletedEvent;
		public static event Action<IDictionary> remoteNotificationReceivedEvent;
		public static event Action<IDictionary> remoteNotificationReceivedAtLaunchEvent;
		public static event Action<IDictionary> localNotificationWasReceivedEvent;
		public static event Action<IDictionary> localNotificationWasReceivedAtLaunchEvent;

		/// <summary>
		/// Host side: the phone delivers a payload, remote or local, at launch or not.
		/// </summary>
		public static void DeliverNotification(IDictionary payload, bool local, bool atLaunch)
		{
			Action<IDictionary> handler;
			if (local)
			{
				handler = atLaunch ? localNotificationWasReceivedAtLaunchEvent : localNotificationWasReceivedEvent;
			}
			else
			{
				handler = atLaunch ? remoteNotificationReceivedAtLaunchEvent : remoteNotificationReceivedEvent;
			}
			if (handler != null)
			{
				handler(payload);
			}
		}
	}
}
