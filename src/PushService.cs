/*
 * Turns plugin notification callbacks into PushNotification objects and passes them to
 * NotificationReceivedEvent. InitializeService subscribes handlers to the Etcetera plugin events.
 * The four received-notification handlers differ only in the launch and local flags they pass to
 * ToNotification, whose result goes through ProcessNotification to the delegate. The payload's
 * Type string becomes a NotificationType, and a missing or unparseable value leaves it Unknown.
 */
using Prime31;
using System;
using Brimedor;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using JetBrains.Annotations;

public class PushService : ServiceSingleton<PushService>
{
    public enum NotificationType
    {
        Unknown,
        ChallengeReceived,
        GameCreated,
        GameUpdated,
        ShopLink,
    }

    public class PushNotification
    {
        public NotificationType Type;
        public string ChallengeId;
        public string GameId;
        public string ShopItemName;
        public Dictionary<string, object> Aps;
        public bool ReceivedAtLaunch;
        public bool IsLocal;

        /// <summary>
        /// Builds a compact log form listing only set flags and non-empty ids: a local GameCreated
        /// with GameId 42 prints {Type=GameCreated IsLocal GameId=42 }, and the trailing space
        /// comes from the id append.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{Type=").Append(Type);
            if (ReceivedAtLaunch)
            {
                sb.Append(" ReceivedAtLaunch");
            }
            if (IsLocal)
            {
                sb.Append(" IsLocal");
            }
            if (!string.IsNullOrEmpty(ChallengeId))
            {
                sb.Append(" ChallengeId=").Append(ChallengeId).Append(" ");
            }
            if (!string.IsNullOrEmpty(GameId))
            {
                sb.Append(" GameId=").Append(GameId).Append(" ");
            }
            if (!string.IsNullOrEmpty(ShopItemName))
            {
                sb.Append(" ShopItemName=").Append(ShopItemName).Append(" ");
            }
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// A plain delegate field, not declared as an event, so assigning with = replaces every earlier
    /// subscriber; use += to add a listener.
    /// </summary>
    public Action<PushNotification> NotificationReceivedEvent;

    private bool started;

    protected override void InitializeService()
    {
        EtceteraAndroidManager.notificationReceivedEvent += OnAndroidNotificationReceivedEvent;
        EtceteraManager.remoteRegistrationSucceededEvent += OnRemoteRegistrationSucceededEvent;
        EtceteraManager.remoteRegistrationFailedEvent += OnRemoteRegistrationFailedEvent;
        EtceteraManager.pushIORegistrationCompletedEvent += OnPushIORegistrationCompletedEvent;
        EtceteraManager.remoteNotificationReceivedEvent += OnRemoteNotificationReceived;
        EtceteraManager.remoteNotificationReceivedAtLaunchEvent += OnRemoteNotificationReceivedAtLaunch;
        EtceteraManager.localNotificationWasReceivedEvent += OnLocalNotificationWasReceived;
        EtceteraManager.localNotificationWasReceivedAtLaunchEvent += OnLocalNotificationWasReceivedAtLaunch;
    }

    private void OnAndroidNotificationReceivedEvent(string extraData)
    {
        
    }

    public void StartReceivingPushMessages()
    {
        //No need to start for the second time.
        if (started)
        {
            return;
        }
        started = true;
    }

    private PushNotification ToNotification(IDictionary iDict, bool launch, bool local)
    {
        // Only a Dictionary<string, object> is accepted; any other IDictionary, such as a
        // Hashtable, gives null, which ProcessNotification still forwards, so listeners can
        // receive null.
        var dict = iDict as Dictionary<string, object>;
        if (dict == null)
        {
            return null;
        }

        string typeString = dict.GetString("Type");
        NotificationType type = NotificationType.Unknown;
        if (!string.IsNullOrEmpty(typeString))
        {
            try
            {
                // This Enum.Parse overload is case-sensitive and also accepts numeric strings:
                // "GameCreated" parses, "gamecreated" throws and is logged, leaving Unknown, and
                // "2" gives GameUpdated by declaration order.
                type = (NotificationType)Enum.Parse(typeof(NotificationType), typeString);
            }
            catch (Exception)
            {
                Log.Error("Push", ErrorCode.MissingReference, "Invalid notification type received: " + typeString, this);
            }
        }

        return new PushNotification()
        {
            Aps = dict.GetDict("aps"),
            ChallengeId = dict.GetString("ChallengeId"),
            GameId = dict.GetString("GameId"),
            IsLocal = local,
            ReceivedAtLaunch = launch,
            ShopItemName = dict.GetString("ShopItemName"),
            Type = type,
        };
    }

    public void UpdateBadgeCount()
    {
    }

    private void OnRemoteRegistrationFailedEvent(string error)
    {
    }

    private void OnRemoteRegistrationSucceededEvent(string deviceToken)
    {
    }

    private void OnPushIORegistrationCompletedEvent(string error)
    {
    }

    private void OnRemoteNotificationReceived(IDictionary iDict)
    {
        ProcessNotification(ToNotification(iDict, false, false));
    }

    private void OnRemoteNotificationReceivedAtLaunch(IDictionary iDict)
    {
        ProcessNotification(ToNotification(iDict, true, false));
    }

    private void OnLocalNotificationWasReceived(IDictionary iDict)
    {
        ProcessNotification(ToNotification(iDict, false, true));
    }

    private void OnLocalNotificationWasReceivedAtLaunch(IDictionary iDict)
    {
        ProcessNotification(ToNotification(iDict, true, true));
    }

    private void ProcessNotification(PushNotification pushNotification)
    {
        // Invoking a null delegate would throw, so when no listener is attached the notification
        // is dropped.
        if (NotificationReceivedEvent != null)
        {
            NotificationReceivedEvent(pushNotification);
        }
    }
}
