/*
 * Checks the platform services: leaderboard sign-in and score reports, the daily local reminder,
 * and in-app purchases that turn the ads off. Each test starts from a fresh scene and reads the
 * scores, scheduled notifications and paid products that the Social, LocalNotification and Billing
 * objects record.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class ServiceTests {

	/// <summary>
	/// Builds a leaderboard script in a fresh scene that posts to the board named "best builders".
	/// </summary>
	static LeaderBoardScript Leaderboard () {
		PlayerLoop.NewScene ();
		LeaderBoardScript board = new GameObject ("leaderboard").AddComponent<LeaderBoardScript> ();
		board.leaderboard = "best builders";
		return board;
	}

	[Fact]
	public void LeaderboardSignsInTwoSecondsAfterStartAndReportsOnlyWhileSignedIn () {
		LeaderBoardScript board = Leaderboard ();
		PlayGamesPlatform platform = Assert.IsType<PlayGamesPlatform> (Social.Active);
		// Sign-in happens two seconds after start: not one frame before, but on the frame that
		// reaches two seconds.
		PlayerLoop.Play (2f - PlayerLoop.FrameTime);
		Assert.False (Social.localUser.authenticated);
		Scenes.Frames (1);
		Assert.True (Social.localUser.authenticated);
		board.OnAddScoreToLeaderBorad ();
		// Once signed in, a report posts a score of 100; after OnLogOut, a second report posts
		// nothing.
		Assert.Equal (new long[] { 100 }, platform.Scores ("best builders"));
		board.OnShowLeaderBoard ();
		board.OnLogOut ();
		board.OnAddScoreToLeaderBorad ();
		Assert.Single (platform.Scores ("best builders"));
		board.OnNextScene ();
		// The two scene buttons load scenes 1 and 3.
		Assert.Equal (1, Application.loadedLevel);
		board.OnNotificationScene ();
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void NoSignInAndNoScoreWithoutANetwork () {
		LeaderBoardScript board = Leaderboard ();
		// With no network, neither the timed sign-in, a manual LogIn nor a score report gets
		// through.
		Application.internetReachability = NetworkReachability.NotReachable;
		PlayerLoop.Play (3f);
		Assert.False (Social.localUser.authenticated);
		board.LogIn ();
		board.OnAddScoreToLeaderBorad ();
		Assert.Empty (PlayGamesPlatform.Instance.Scores ("best builders"));
	}

	[Fact]
	public void DailyReminderIsScheduledAnHourAfterStartThenDailyAndOnlyOnce () {
		PlayerLoop.NewScene ();
		string[] texts = { "Your machines are waiting.", "A new site is ready to build." };
		// Two reminder scripts start in two frames, yet only one notification, under key 1, is
		// scheduled. It comes 3600 seconds after start with a timeout of 86400 seconds, is titled
		// with the product name, and uses one of the given texts.
		for (int i = 0; i < 2; i++) {
			new GameObject ("reminder").AddComponent<NotificationScript> ().Notifications = texts;
			Scenes.Frames (1);
		}
		LocalNotification.Notification reminder = Assert.Single (LocalNotification.Scheduled).Value;
		Assert.Equal (1, Assert.Single (LocalNotification.Scheduled).Key);
		Assert.Equal (3600, reminder.delay);
		Assert.Equal (86400, reminder.timeout);
		Assert.Equal (Application.productName, reminder.title);
		Assert.Contains (reminder.message, texts);
	}

	/// <summary>A fresh store that has been paid for nothing, with the billing settings' two products and the ads on.</summary>
	static ConsoliAds Store () {
		PlayerLoop.NewScene ();
		NPBinding.Billing = new Billing ();
		NPSettings.Billing.Products = new[] { new BillingProduct { ProductIdentifier = "remove_ads" }, new BillingProduct { ProductIdentifier = "all_levels" } };
		return new GameObject ("ads").AddComponent<ConsoliAds> ();
	}

	static PurchaseController Controller (params string[] purchaseIds) {
		PurchaseController controller = new GameObject ("purchases").AddComponent<PurchaseController> ();
		controller.PurchaseId = purchaseIds;
		return controller;
	}

	[Fact]
	public void BuyingTheAdRemovalHidesTheBannerOnlyWhenPaid () {
		ConsoliAds ads = Store ();
		BillingProduct[] requested = null;
		// Records what the controller requests from billing in its first frame, which is the
		// settings' product list itself.
		Action<BillingProduct[], string> onProducts = (products, error) => requested = products;
		Billing.DidFinishRequestForBillingProductsEvent += onProducts;
		PurchaseController store = Controller ("remove_ads", "all_levels");
		Scenes.Frames (1);
		Billing.DidFinishRequestForBillingProductsEvent -= onProducts;
		Assert.Same (NPSettings.Billing.Products, requested);
		// Buying an unpaid product leaves the ads on, and so does buying the other product after
		// remove_ads is paid. Only buying remove_ads once it is paid hides the ads and the banner.
		store.BuyProduct (0);
		Assert.False (ads.hideAds || ads.bannerHidden);
		NPBinding.Billing.MarkPaid ("remove_ads");
		store.BuyProduct (1);
		Assert.False (ads.hideAds);
		store.BuyProduct (0);
		Assert.True (ads.hideAds && ads.bannerHidden);
	}

	[Fact]
	public void FirstControllerIsKeptAcrossScenesAndAloneHandlesRestores () {
		Store ();
		PurchaseController first = Controller ("remove_ads", "all_levels");
		// Loading another scene keeps the first controller. A second controller destroys itself,
		// and Instance stays the first.
		Application.LoadLevel (2);
		Assert.True (first != null);
		ConsoliAds ads = new GameObject ("ads").AddComponent<ConsoliAds> ();
		PurchaseController second = Controller ("all_levels", "remove_ads");
		Assert.True (second == null);
		Assert.Same (first, PurchaseController.Instance);
		// Restoring before anything is paid, and a paid all_levels purchase, both leave the ads
		// on; restoring after remove_ads is paid hides them.
		first.RestoreProduct ();
		NPBinding.Billing.MarkPaid ("all_levels");
		NPBinding.Billing.BuyProduct (NPSettings.Billing.Products[1]);
		Assert.False (ads.hideAds || ads.bannerHidden);
		NPBinding.Billing.MarkPaid ("remove_ads");
		first.RestoreProduct ();
		Assert.True (ads.hideAds && ads.bannerHidden);
	}
}
