/*
 * Schedules device-local notifications while the app is in the background and clears them when it
 * returns. Unity's pause and focus callbacks both go through Pause: going to the background calls
 * ScheduleAll, and coming back calls CancelAll. ScheduleAll runs five schedulers, and each one
 * picks a due time and builds localized title, description and action text. The upgrade and
 * building schedulers fall back to generic keys when a per-upgrade key is missing. Every scheduler
 * hands its result to Schedule, which forwards it to the static client created in
 * InitializeService. Neither scheduling nor cancelling happens until WaitForRulesAndProgress.Ready
 * is true.
 */
using JetBrains.Annotations;
using Brimedor;
using Brimedor.UI;
using Prime31;
using System;
using System.Collections.Generic;
using System.Linq;
using TrollsModel.Push;
using UnityEngine;

/// <summary>
/// Service responsible for sending local push notification when the client is not running.
/// Uses the ILocalPushClient to manage local push notifications.
/// </summary>
public class LocalPushService : ServiceSingleton<LocalPushService>
{
    /// <summary>
    /// Static, so the client is shared by every instance of the service; it stays null until
    /// InitializeService runs, and CancelAll returns early in that case.
    /// </summary>
    private static ILocalPushClient current = null;

    protected override void InitializeService()
    {
        current = new AndroidLocalPushClient();

        CancelAll();
    }

    /// <summary>
    /// Cancel all notifications of this user. 
    /// </summary>
    private void CancelAll()
    {
        // While WaitForRulesAndProgress.Ready is false, nothing is cancelled, so notifications
        // planned earlier stay in place.
        if (!WaitForRulesAndProgress.Ready)
            return;

        if (current == null)
            return;

        current.CancelAllNotifications();
    }

    /// <summary>
    /// Plan a notification right now.
    /// </summary>
    public void DebugNotifyNow()
    {
        // Cancelling first keeps earlier plans from piling up next to the immediate set, because
        // ScheduleAll itself never cancels.
        CancelAll();
        ScheduleAll(debugImmediate: true);
    }

    [UsedImplicitly]
    private void OnApplicationPause(bool pause)
    {
        Pause(pause);
    }

    [UsedImplicitly]
    private void OnApplicationFocus(bool focusStatus)
    {
        // Losing focus is handled as a pause and regaining it as a resume.
        Pause(!focusStatus);
        if (focusStatus)
        {
            // Only on regaining focus is the Android plugin asked to check for notifications, and
            // this runs after the cancel.
            EtceteraAndroid.checkForNotifications();
        }
    }
    
    private void Pause(bool pause)
    {
        if (pause)
        {
            ScheduleAll(debugImmediate: false);
        }
        else
        {
            CancelAll();
        }
    }

    private void ScheduleAll(bool debugImmediate)
    {
        if (!WaitForRulesAndProgress.Ready)
            return;

        // Each scheduler can skip itself on its own state, so any subset of these reminders may be
        // planned; ScheduleTimed has no skip condition of its own.
        ScheduleNextCollectableUpgrade(debugImmediate);
        ScheduleNextFullMine(debugImmediate);        
        ScheduleTimed(debugImmediate);
        ScheduleLeagueFinished(debugImmediate);
        ScheduleLeagueTicket(debugImmediate);
    }

    /// <summary>
    /// Computes the fire-time of an event x days in the future at the specified hour of the day.
    /// </summary>
    /// <param name="days">Days from today.</param>
    /// <param name="hourOfDay">Hour of day.</param>
    private static DateTime ComputeFireTime(int days, int hourOfDay)
    {
        // Counts from Clock.Today rather than the current time: days 3 and hour 17 give hour 17 on
        // the date three days after today, whatever the time is now.
        return Clock.Today.AddDays(days).AddHours(hourOfDay);
    }

    private void ScheduleNextCollectableUpgrade(bool debugImmediate)
    {
        List<Upgrade> upgrades =
            Upgrades.Instance.InProgressUpgrades
                .Where((data) => data.Started && !data.Completed)
                .ToList();
        // The Count guard is needed because Aggregate without a seed throws on an empty sequence.
        // The fold keeps the earlier end time, and on a tie the strict < picks the right operand:
        // of two upgrades both ending at 10:00, the later one in the list wins.
        Upgrade upgrade = upgrades.Count > 0
            ? upgrades.Aggregate((left, right) => left.NextLevelEndTime < right.NextLevelEndTime ? left : right)
            : null;

        if (upgrade == null)
            return;

        // Upper-casing only shapes the per-upgrade keys, e.g. "Barracks" gives
        // PUSH_LOCAL_BARRACKS_COLLECT_UPGRADE_TITLE, while PushData below keeps the original
        // casing.
        string upgradeName = upgrade.UpgradeName.ToUpperInvariant();

        string titleKey = string.Format("PUSH_LOCAL_{0}_COLLECT_UPGRADE_TITLE", upgradeName);
        // Get runs before KeyExist is checked, so when the specific key is missing its result is
        // simply overwritten by the generic text; the description and action follow the same
        // pattern.
        string title = Polyglot.Localization.Get(titleKey);
        if (!Polyglot.Localization.KeyExist(titleKey))
        {
            title = Polyglot.Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_UPGRADE_TITLE");
        }

        string descriptionKey = string.Format("PUSH_LOCAL_{0}_COLLECT_UPGRADE_DESC", upgradeName);
        string description = Polyglot.Localization.Get(descriptionKey);
        if (!Polyglot.Localization.KeyExist(descriptionKey))
        {
            description = Polyglot.Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_UPGRADE_DESC");
        }

        string actionKey = string.Format("PUSH_LOCAL_{0}_COLLECT_UPGRADE_ACTION", upgradeName);
        string action = Polyglot.Localization.Get(actionKey);
        if (!Polyglot.Localization.KeyExist(actionKey))
        {
            action = Polyglot.Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_UPGRADE_ACTION");
        }

        var pushData = new PushData() { Source = PushSource.Local, Type = PushType.Upgrade, UpgradeName = upgrade.UpgradeName};

        Schedule(upgrade.NextLevelEndTime, title, description, action, pushData, debugImmediate);
    }

    private void ScheduleNextFullMine(bool debugImmediate)
    {
        Upgrade building;
        DateTime endTime;
        // A false return skips this notification; on true, the out values supply the building
        // whose name forms the COLLECT_CURRENCY keys and the fire time.
        if (!BuildingService.FindNextBuildingToFill(out building, out endTime))
            return;

        string upgradeName = building.UpgradeName.ToUpperInvariant();
        
        PushData pushData = new PushData() { Source = PushSource.Local, Type = PushType.Upgrade, UpgradeName = building.UpgradeName};

        string titleKey = string.Format("PUSH_LOCAL_{0}_COLLECT_CURRENCY_TITLE", upgradeName);
        string title = Polyglot.Localization.Get(titleKey);
        if (!Polyglot.Localization.KeyExist(titleKey))
        {
            title = Polyglot.Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_CURRENCY_TITLE");
        }

        string descriptionKey = string.Format("PUSH_LOCAL_{0}_COLLECT_CURRENCY_DESC", upgradeName);
        string description = Polyglot.Localization.Get(descriptionKey);
        if (!Polyglot.Localization.KeyExist(descriptionKey))
        {
            description = Polyglot.Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_CURRENCY_DESC");
        }

        string actionKey = string.Format("PUSH_LOCAL_{0}_COLLECT_CURRENCY_ACTION", upgradeName);
        string action = Polyglot.Localization.Get(actionKey);
        if (!Polyglot.Localization.KeyExist(actionKey))
        {
            action = Polyglot.Localization.Get("PUSH_LOCAL_GENERIC_COLLECT_CURRENCY_ACTION");
        }

        Schedule(endTime, title, description, action, pushData, debugImmediate);
    }

    private void ScheduleLeagueFinished(bool debugImmediate)
    {
        DbLeagueGroup group = League.Instance.Group;
        // This pre-check uses DateTime.UtcNow, while Schedule checks again against Clock.UtcNow; a
        // group already finished by the system clock is skipped even for a debug run.
        if (group == null || group.FinishAt <= DateTime.UtcNow)
        {
            return;
        }

        string title = Polyglot.Localization.Get("PUSH_LOCAL_COLLECT_LEAGUE_TITLE");
        string description = Polyglot.Localization.Get("PUSH_LOCAL_COLLECT_LEAGUE_DESC");
        string action = Polyglot.Localization.Get("PUSH_LOCAL_COLLECT_LEAGUE_ACTION");
        var pushData = new PushData() { Source = PushSource.Local, Type = PushType.League};

        Schedule(group.FinishAt, title, description, action, pushData, debugImmediate);
    }

    private void ScheduleLeagueTicket(bool debugImmediate)
    {
        DbPlayerLeagueGroup group = LoginServer.Instance.Account.LeagueGroup;
        // The ticket time comes from the account's league group; a missing group or a time already
        // passed skips this notification, including for a debug run.
        if (group == null || group.NextTicketAt <= DateTime.UtcNow)
        {
            return;
        }

        string title = Polyglot.Localization.Get("PUSH_LOCAL_COLLECT_TICKET_TITLE");
        string description = Polyglot.Localization.Get("PUSH_LOCAL_COLLECT_TICKET_DESC");
        string action = Polyglot.Localization.Get("PUSH_LOCAL_COLLECT_TICKET_ACTION");
        var pushData = new PushData() { Source = PushSource.Local, Type = PushType.League };

        Schedule(group.NextTicketAt, title, description, action, pushData, debugImmediate);
    }

    private void ScheduleTimed(bool debugImmediate)
    {
        var pushData = new PushData() { Source = PushSource.Local, Type = PushType.Training };
        // All three calls share one PushData object. Because fire times count from today, each
        // ScheduleAll moves them forward: pausing on a Monday plans Thursday, then two and four
        // weeks later, each at hour 17.
        Schedule(ComputeFireTime(3, 17), Polyglot.Localization.Get("PUSH_LOCAL_3_DAYS_TITLE"), Polyglot.Localization.Get("PUSH_LOCAL_3_DAYS_DESC"), Polyglot.Localization.Get("PUSH_LOCAL_3_DAYS_ACTION"), pushData, debugImmediate);
        Schedule(ComputeFireTime(14, 17), Polyglot.Localization.Get("PUSH_LOCAL_14_DAYS_TITLE"), Polyglot.Localization.Get("PUSH_LOCAL_14_DAYS_DESC"), Polyglot.Localization.Get("PUSH_LOCAL_14_DAYS_ACTION"), pushData, debugImmediate);
        Schedule(ComputeFireTime(28, 17), Polyglot.Localization.Get("PUSH_LOCAL_28_DAYS_TITLE"), Polyglot.Localization.Get("PUSH_LOCAL_28_DAYS_DESC"), Polyglot.Localization.Get("PUSH_LOCAL_28_DAYS_ACTION"), pushData, debugImmediate);
    }
    

    /// <summary>
    /// The parameter names end in Loc, but callers pass text that is already localized, and it goes
    /// to the client unchanged.
    /// </summary>
    private void Schedule(DateTime time, string titleLoc, string descriptionLoc, string actionLoc, PushData pushData, bool debugImmediate)
    {
        // Past times are dropped without any message. Equal times are kept. A debug plan is for now.
        if (debugImmediate)
            time = Clock.UtcNow;
        else if (time < Clock.UtcNow)
            return;

        current.ScheduleNotification(time, titleLoc, descriptionLoc, actionLoc, pushData);
    }
}
