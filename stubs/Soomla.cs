// Stand-in for the Soomla store (namespace Soomla.Store), the billing service, which is not
// rebuilt. It answers unpaid: balances are 0, a purchase request raises purchase-started and
// completes nothing, restore finishes with nothing new, and the market lists no items. Only a
// test's own call may give a balance (StoreInventory.GiveItem), list a market item
// (SoomlaStore.marketItems) or complete a purchase (by raising StoreEvents.OnItemPurchased).
// The market's answers arrive in the store's next Update, not during the call, as from a device.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class MarketItem
	{
		public string ProductId;
		public string MarketPriceAndCurrency;
	}

	public class PurchasableVirtualItem
	{
		public string ItemId;
		public PurchasableVirtualItem (string itemId) { ItemId = itemId; StoreInventory.items[itemId] = this; }
		public int GetBalance () { return StoreInventory.GetItemBalance (ItemId); }
	}

	public static class StoreEvents
	{
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
		public static Action<string> OnMarketItemsRefreshFailed = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
	}

	public static class StoreInventory
	{
		internal static Dictionary<string, PurchasableVirtualItem> items = new Dictionary<string, PurchasableVirtualItem> ();
		static Dictionary<string, int> balances = new Dictionary<string, int> ();

		public static int GetItemBalance (string itemId) { int b; balances.TryGetValue (itemId, out b); return b; }
		public static void GiveItem (string itemId, int amount) { balances[itemId] = GetItemBalance (itemId) + amount; }
		/// <summary>Starts the purchase; nothing is ever paid here.</summary>
		public static void BuyItem (string itemId) { SoomlaStore.Later (() => StoreEvents.OnMarketPurchaseStarted (items[itemId])); }
	}

	public class SoomlaStore : MonoBehaviour
	{
		public static List<MarketItem> marketItems = new List<MarketItem> ();
		public static bool iabServiceStarted;
		static List<Action> answers = new List<Action> ();
		static SoomlaStore market;

		internal static void Later (Action answer) {
			if (!market) {
				market = new GameObject ("~SoomlaStore").AddComponent<SoomlaStore> ();
				DontDestroyOnLoad (market);
			}
			answers.Add (answer);
		}

		void Update () {
			Action[] due = answers.ToArray ();
			answers.Clear ();
			foreach (Action answer in due) answer ();
		}

		public static void StartIabServiceInBg () { iabServiceStarted = true; }
		public static void RefreshMarketItemsDetails () { Later (() => StoreEvents.OnMarketItemsRefreshFinished (new List<MarketItem> (marketItems))); }
		public static void RestoreTransactions () {
			Later (() => {
				StoreEvents.OnRestoreTransactionsStarted ();
				StoreEvents.OnRestoreTransactionsFinished (true);
			});
		}
	}
}
