/*
 * Checks how payloads handed over by the phone stub reach PushService listeners. The Type string
 * becomes an enum value, and the remote, local and at-launch flags follow the event that carried
 * the payload. An unknown type or an empty payload still raises the event.
 */
using System.Collections;
using System.Collections.Generic;
using Prime31;
using Xunit;

public class PushServiceTests : SceneTest
{
	private readonly List<PushService.PushNotification> received = new List<PushService.PushNotification>();

	public PushServiceTests()
	{
		new VillageScene();
		VillageScene.Frames(1);
		// Every notification received is collected here, null ones included.
		PushService.Instance.NotificationReceivedEvent += received.Add;
	}

	[Fact]
	public void PayloadBecomesANotification()
	{
		Dictionary<string, object> aps = new Dictionary<string, object> { { "alert", "Your turn" } };
		// This payload arrives as remote and not at launch, so neither flag appears in the text.
		EtceteraManager.DeliverNotification(new Dictionary<string, object> { { "Type", "GameUpdated" }, { "GameId", "g1" }, { "ShopItemName", "Gems" }, { "aps", aps } }, false, false);

		PushService.PushNotification notification = Assert.Single(received);
		Assert.Equal(PushService.NotificationType.GameUpdated, notification.Type);
		Assert.Same(aps, notification.Aps);
		Assert.Equal("{Type=GameUpdated GameId=g1  ShopItemName=Gems }", notification.ToString());
	}

	[Fact]
	public void FlagsFollowTheEventAndBadPayloadsStillArrive()
	{
		Dictionary<string, object> payload = new Dictionary<string, object> { { "Type", "Nope" }, { "ChallengeId", "c1" } };
		EtceteraManager.DeliverNotification(payload, false, true);
		EtceteraManager.DeliverNotification(payload, true, false);
		EtceteraManager.DeliverNotification(payload, true, true);
		// An empty Hashtable arrives as a null notification, while an unknown Type string becomes
		// Unknown and is logged.
		EtceteraManager.DeliverNotification(new Hashtable(), false, false);

		Assert.Equal("{Type=Unknown ReceivedAtLaunch ChallengeId=c1 }", received[0].ToString());
		Assert.Equal("{Type=Unknown IsLocal ChallengeId=c1 }", received[1].ToString());
		Assert.Equal("{Type=Unknown ReceivedAtLaunch IsLocal ChallengeId=c1 }", received[2].ToString());
		Assert.Null(received[3]);
		Assert.Contains("MissingReference: Invalid notification type received: Nope", Output.ToString());
	}
}
