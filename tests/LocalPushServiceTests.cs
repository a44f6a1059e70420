/*
 * Checks the local reminders scheduled through the notification stub. Leaving the app, by pause or
 * by losing focus, schedules seven notifications, and coming back cancels them, both only once
 * rules and progress are ready. Times already past are dropped unless the debug call plans
 * everything for now.
 */
using System;
using System.Linq;
using Brimedor;
using Prime31;
using UnityEngine;
using Xunit;

public class LocalPushServiceTests : SceneTest
{
	private static readonly string[] Timed = { "Your village misses you", "Come back to your village", "Your village is still standing" };

	private static string[] Titles()
	{
		return EtceteraAndroid.Scheduled.Select(notification => notification.Title).ToArray();
	}

	[Fact]
	public void PauseSchedulesRemindersAndResumeCancelsThem()
	{
		new VillageScene();
		VillageScene.Frames(1);

		Engine.Pause(true);
		// The order is the Wall upgrade, the Mine's full storage, the three timed reminders, then
		// the league and the ticket.
		Assert.Equal(new[] { "Upgrade complete!", "Storage full!" }.Concat(Timed).Concat(new[] { "League finished!", "Ticket ready!" }), Titles());
		Assert.Equal("{\"Source\":0,\"Type\":0,\"UpgradeName\":\"Wall\"}", EtceteraAndroid.Scheduled[0].ExtraData);
		Assert.Contains("\"UpgradeName\":\"Mine\"", EtceteraAndroid.Scheduled[1].ExtraData);
		// Index 3 is the second timed reminder, due at 17:00 fourteen days after today, within two
		// seconds.
		Assert.Equal(Clock.Today.AddDays(14).AddHours(17), EtceteraAndroid.Scheduled[3].FireAt, TimeSpan.FromSeconds(2));
		Engine.Pause(false);
		Assert.Empty(EtceteraAndroid.Scheduled);
	}

	[Fact]
	public void FocusLossSchedulesAndFocusCancelsOnlyOnceReady()
	{
		new VillageScene();
		VillageScene.Frames(1);

		// While Ready is false, losing focus schedules nothing and regaining focus cancels
		// nothing.
		WaitForRulesAndProgress.Ready = false;
		Engine.Focus(false);
		Assert.Empty(EtceteraAndroid.Scheduled);
		WaitForRulesAndProgress.Ready = true;
		Engine.Focus(false);
		Assert.Equal(7, EtceteraAndroid.Scheduled.Count);
		WaitForRulesAndProgress.Ready = false;
		Engine.Focus(true);
		Assert.Equal(7, EtceteraAndroid.Scheduled.Count);
		WaitForRulesAndProgress.Ready = true;
		Engine.Focus(true);
		Assert.Empty(EtceteraAndroid.Scheduled);
	}

	[Fact]
	public void PastTimesAreDroppedUnlessPlannedForNow()
	{
		VillageScene scene = new VillageScene();
		VillageScene.Frames(1);
		// Every dated event is moved an hour into the past, the Mine is stopped and the league
		// group is removed, which leaves only the timed reminders.
		scene.Wall.NextLevelEndTime = Clock.UtcNow.AddHours(-1);
		scene.Mine.Started = false;
		scene.Mine.StorageFullAt = Clock.UtcNow.AddHours(-1);
		League.Instance.Group.FinishAt = Clock.UtcNow.AddHours(-1);
		LoginServer.Instance.Account.LeagueGroup = null;

		Engine.Pause(true);
		Assert.Equal(Timed, Titles());
		LocalPushService.Instance.DebugNotifyNow();
		Assert.Equal(new[] { "Upgrade complete!" }.Concat(Timed), Titles());
		Assert.All(EtceteraAndroid.Scheduled, notification => Assert.Equal(Clock.UtcNow, notification.FireAt, TimeSpan.FromSeconds(2)));
	}
}
