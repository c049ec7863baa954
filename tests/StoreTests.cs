/*
 * Drives the in-app store window through the menu's buttons and checks how store events turn into
 * saved balances and on-screen messages. Open resets the scene and the store balances, builds the
 * menu, presses a button and returns the window it spawned. Message reads the last notice the
 * window put on the canvas. Both use the shared static menu, so Open must run before Message in
 * each test.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
	static Menu menu;

	/// <summary>
	/// The language goes into prefs before the menu is built so that the menu's Start, run on the
	/// first frame, reads it. The button is pressed only after that frame, and one more frame lets
	/// the window appear under the canvas.
	/// </summary>
	static UIInAppWindow Open (Action<Menu> button, string language = "English") {
		Scene.New ();
		PlayerPrefs.SetString ("langPrefix", language);
		// Balances a test gave stay with the store, so each test takes them back first.
		foreach (string id in new[] { "rocket_launcher_small", "rocket_launcher_heavy", "heli_rescue" }) StoreInventory.GiveItem (id, -StoreInventory.GetItemBalance (id));
		menu = Scene.Menu ();
		Scene.Frames (1);
		button (menu);
		Scene.Frames (1);
		return menu.canvas.GetComponentInChildren<UIInAppWindow> ();
	}

	static string Message () {
		// Several notices can pile up on the canvas, so the last child named Message is the newest
		// one; with none, null is returned.
		Transform message = menu.canvas.transform.Cast<Transform> ().LastOrDefault (t => t.gameObject.name == "Message");
		return message == null ? null : message.GetComponent<Text> ().text;
	}

	[Fact]
	public void StoreWindowOpensWithTextsAndPricesOrLeavesWhenPricesFail () {
		// The market item must exist before the window opens for its price label to show it, and
		// it is cleared right after so the later steps see an empty market.
		SoomlaStore.marketItems.Add (new MarketItem { ProductId = "heli_rescue", MarketPriceAndCurrency = "$1.99" });
		UIInAppWindow window = Open (m => m.HandleBuyHeli (), "Ukrainian");
		SoomlaStore.marketItems.Clear ();

		Assert.Equal ("20 ракет", window.descriptions[0].text);
		Assert.Equal ("Рятувальний гелікоптер: витягне машину, якщо вона застрягла", window.descriptions[4].text);
		Assert.False (window.refreshTransactionsButton.gameObject.activeSelf);
		Assert.True (SoomlaStore.iabServiceStarted);
		Assert.Equal ("$1.99", GameObject.Find ("priceheli_rescue").GetComponent<Text> ().text);
		// The window starts above the screen and slides down to y 0 within 25 frames.
		Assert.True (window.transform.position.y > 0);
		Scene.Frames (25);
		Assert.Equal (0, window.transform.position.y, 2);
		window.DismissMe ();

		window = Open (m => m.HandleBuyRockets ());
		// The rockets window has no fifth description, unlike the helicopter one.
		Assert.Null (window.descriptions[4]);
		Assert.Equal ("Heavy launcher: carry three more rockets, forever", window.descriptions[3].text);
		// A failed price refresh shows a notice and, within 50 frames, destroys the window.
		StoreEvents.OnMarketItemsRefreshFailed ("offline");
		Assert.Equal ("Cannot fetch goods. Are you logged in to Play Market?", Message ());
		Scene.Frames (50);
		Assert.False (window);
	}

	[Fact]
	public void BuyingCreditsOnlyWhatTheStorePaysFor () {
		UIInAppWindow window = Open (m => m.HandleBuyRockets ());
		var launchers = new[] {
			Tuple.Create ((Action) window.HandleBuySmallLauncher, "ROCKET_LAUNCHER_SMALL", RockCrawlerGoods.ROCKET_LAUNCHER_SMALL),
			Tuple.Create ((Action) window.HandleBuyHeavyLauncher, "ROCKET_LAUNCHER_HEAVY", RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY),
			Tuple.Create ((Action) window.HandleBuyHeli, "HELI_RESCUE", RockCrawlerGoods.HELI_RESCUE) };
		foreach (var item in launchers) {
			// Unpaid: the request starts and nothing is credited.
			item.Item1 ();
			Scene.Frames (1);
			Assert.NotNull (GameObject.Find ("SpinnerRing(Clone)"));
			Assert.Equal ("purchase_started", FlurryAgent.Instance.events.Last ());
			Assert.Equal (0, ObscuredPrefs.GetInt (item.Item2));
			// A balance the store holds is copied to prefs, then counts as owned.
			StoreInventory.GiveItem (item.Item3.ItemId, 1);
			item.Item1 ();
			Assert.Equal ("Purchase has been updated", Message ());
			Assert.Equal (1, ObscuredPrefs.GetInt (item.Item2));
			// With the pref already at 1, a further press only reports ownership.
			item.Item1 ();
			Assert.Equal ("You already purchased this", Message ());
		}
		// Buying launchers and the helicopter leaves no_ads at 0; only the rocket packs below set
		// it.
		Assert.Equal (0, ObscuredPrefs.GetInt ("no_ads"));

		window.HandleBuy20Rockets ();
		window.HandleBuy100Rockets ();
		Scene.Frames (1);
		// Pressing the pack buttons credits nothing until the store raises OnItemPurchased.
		Assert.Equal (0, ObscuredPrefs.GetInt ("ROCKET"));
		StoreEvents.OnItemPurchased (RockCrawlerGoods.ROCKETS_PACK_SMALL, "token");
		StoreEvents.OnItemPurchased (RockCrawlerGoods.ROCKETS_PACK_BIG, "token");
		// The two pack purchases together add 120 rockets and turn no_ads on.
		Assert.Equal (120, ObscuredPrefs.GetInt ("ROCKET"));
		Assert.Equal (1, ObscuredPrefs.GetInt ("no_ads"));
		Assert.Equal ("5 : 120", menu.rocketsText.text);
		ObscuredPrefs.SetInt ("ROCKET", 3);
		// After the refund the menu shows the 3 just written to prefs, not 3 minus a pack.
		StoreEvents.OnMarketRefund (RockCrawlerGoods.ROCKETS_PACK_SMALL);
		Assert.Equal ("5 : 3", menu.rocketsText.text);
		window.DismissMe ();
	}

	[Fact]
	public void PurchasedItemsAreCreditedRestoredAndTheWindowLeaves () {
		UIInAppWindow window = Open (m => m.HandleBuyHeli ());
		// Items bought through the event are saved at once; the small launcher alone moves the
		// menu's first number to 2.
		StoreEvents.OnItemPurchased (RockCrawlerGoods.ROCKET_LAUNCHER_SMALL, "token");
		StoreEvents.OnItemPurchased (RockCrawlerGoods.HELI_RESCUE, "token");
		Assert.Equal (1, ObscuredPrefs.GetInt ("HELI_RESCUE"));
		Assert.Equal ("2 : 0", menu.rocketsText.text);

		// A balance held only by the store is taken over by the restore; the heavy launcher raises
		// the menu's first number from 2 to 5.
		StoreInventory.GiveItem (RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY.ItemId, 1);
		window.HandleRestorePurchases ();
		Scene.Frames (1);
		Assert.Equal (1, ObscuredPrefs.GetInt ("ROCKET_LAUNCHER_HEAVY"));
		Assert.Equal ("5 : 0", menu.rocketsText.text);
		Assert.Equal ("Purchases restored", Message ());

		window.DismissMe ();
		Scene.Frames (25);
		Assert.False (window);
		// Once the window is gone, purchase events no longer credit rockets.
		StoreEvents.OnItemPurchased (RockCrawlerGoods.ROCKETS_PACK_SMALL, "token");
		Assert.Equal (0, ObscuredPrefs.GetInt ("ROCKET"));
	}
}
