/*
 * Schedules and cancels the phone's local notifications through the Android plugin, with the
 * payload turned into JSON.
 */
using System;
using Prime31;
using TrollsModel.Push;
using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// The phone's local notifications.
	/// </summary>
	public interface ILocalPushClient
	{
		void ScheduleNotification(DateTime time, string title, string description, string action, PushData pushData);

		void CancelAllNotifications();
	}

	public class AndroidLocalPushClient : ILocalPushClient
	{
		public void ScheduleNotification(DateTime time, string title, string description, string action, PushData pushData)
		{
			// The absolute time becomes a delay in seconds. A time 90.7 seconds ahead gives 90
			// because the cast truncates, and a past time gives a negative number.
			long secondsFromNow = (long)(time - Clock.UtcNow).TotalSeconds;
			EtceteraAndroid.scheduleNotification(secondsFromNow, title, description, action, JsonUtility.ToJson(pushData));
		}

		public void CancelAllNotifications()
		{
			EtceteraAndroid.cancelAllNotifications();
		}
	}
}
