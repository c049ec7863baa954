/*
 * Runs the in-app store window. Start fills the item descriptions from the localized texts, slides
 * the window in, starts the Soomla billing service, asks for current market prices and subscribes
 * to store events. The Handle* button methods show a spinner and ask the store to buy or restore.
 * The store event handlers then write ownership flags and rocket counts to ObscuredPrefs, dismiss
 * the spinner where needed and refresh the menu's rocket text. DismissMe unsubscribes every
 * handler, slides the window out and destroys it, so it must be the way this window closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


namespace Soomla.Store.Example
{
    public class UIInAppWindow : MonoBehaviour
    {
        
        /// <summary>
        /// Any value set in the inspector is replaced in Start by the first Menu found in the
        /// scene; the purchase, restore and refund handlers call its RefreshRocketsText.
        /// </summary>
        public Menu menu;
	    public Button refreshTransactionsButton;
        public Text[] descriptions;

        /// <summary>
        /// Holds only the most recently created spinner, or null; ShowSpinnerRing sets it and
        /// DismissSpinnerRing clears it.
        /// </summary>
        private GameObject spinnerRing;

	    // Use this for initialization
	    void Start ()
	    {
		    refreshTransactionsButton.gameObject.SetActive (false);
            descriptions[0].text = GlobalManager.gameTexts[GlobalManager.langPrefix]["descr20rockets"];
            descriptions[1].text = GlobalManager.gameTexts[GlobalManager.langPrefix]["descr1rocketForever"];
            descriptions[2].text = GlobalManager.gameTexts[GlobalManager.langPrefix]["descr100rockets"];
            descriptions[3].text = GlobalManager.gameTexts[GlobalManager.langPrefix]["descr3rocketsForever"];

            // Unity's bool check is false for an unassigned element, so a window without a fifth
            // label skips the heli text; the array still needs at least five slots or indexing
            // throws.
            if (descriptions[4]) {
                descriptions[4].text = GlobalManager.gameTexts[GlobalManager.langPrefix]["descrHeli"];
            }

            // Found here because the event handlers below dereference menu and would fail on null.
            menu = (Menu) FindObjectOfType (typeof(Menu));

		    SoomlaStore.StartIabServiceInBg ();

		    RectTransform rt = GetComponent <RectTransform> ();
		    RectTransform parentRT = transform.parent.GetComponent<Canvas>().GetComponent<RectTransform> ();

		    // Raises the window by half the canvas height and tweens it back to where it started;
		    // with a canvas 800 high and y = 400, it jumps to 800 and eases down to 400 over 0.4
		    // s.
		    rt.position = new Vector2 (rt.position.x, rt.position.y + parentRT.rect.height * 0.5f);
		    LeanTween.moveY (gameObject, rt.position.y - parentRT.rect.height * 0.5f, 0.4f).setEase (LeanTweenType.easeOutQuart);

		    // Updating all prices on market.
		    SoomlaStore.RefreshMarketItemsDetails ();

            // StoreEvents are accessed through the class, so they keep these handlers referenced
            // after the window is gone; each += here has a matching -= in RemoveEventListeners,
            // which DismissMe calls.
            AddEventListeners ();
	    }

        private void AddEventListeners () {
            StoreEvents.OnMarketItemsRefreshFinished += MarketItemsRefreshFinished;
            StoreEvents.OnMarketItemsRefreshFailed += RefreshFailed;

            StoreEvents.OnMarketPurchaseStarted += MarketPurchaseStarted;
            StoreEvents.OnItemPurchased += ItemPurchased;
            StoreEvents.OnMarketRefund += MarketRefund;

            StoreEvents.OnRestoreTransactionsFinished += RestoreFinished;
            StoreEvents.OnRestoreTransactionsStarted += RestoreStarted;
        }

        private void RemoveEventListeners () {
            StoreEvents.OnMarketItemsRefreshFinished -= MarketItemsRefreshFinished;
            StoreEvents.OnMarketItemsRefreshFailed -= RefreshFailed;

            StoreEvents.OnMarketPurchaseStarted -= MarketPurchaseStarted;
            StoreEvents.OnItemPurchased -= ItemPurchased;
            StoreEvents.OnMarketRefund -= MarketRefund;

            StoreEvents.OnRestoreTransactionsFinished -= RestoreFinished;
            StoreEvents.OnRestoreTransactionsStarted -= RestoreStarted;
        }

	    /// <summary>
	    /// Closes the window half a second later through Invoke by name, so renaming DismissMe
	    /// would silently break this path.
	    /// </summary>
	    void RefreshFailed (string str) {
	        Debug.Log ("$$$$ refresh failed - " + str);
		    refreshTransactionsButton.gameObject.SetActive (false);
            Invoke ("DismissMe", 0.5f);
		    GlobalManager.GetInstance ().ShowMessage ("Cannot fetch goods. Are you logged in to Play Market?", 4);
	    }

	    void RestoreStarted () {
	    }

	    /// <summary>
	    /// Copies a store balance into prefs only when it is larger than the stored value; stored 0
	    /// and balance 1 gives 1, while stored 1 and balance 0 stays 1, so restore never lowers a
	    /// saved value.
	    /// </summary>
	    void RestoreFinished (bool flag) {
		    DismissSpinnerRing ();
            if (ObscuredPrefs.GetInt ("ROCKET_LAUNCHER_SMALL") < RockCrawlerGoods.ROCKET_LAUNCHER_SMALL.GetBalance ()) {
                ObscuredPrefs.SetInt ("ROCKET_LAUNCHER_SMALL", RockCrawlerGoods.ROCKET_LAUNCHER_SMALL.GetBalance ());
            }

            if (ObscuredPrefs.GetInt ("ROCKET_LAUNCHER_HEAVY") < RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY.GetBalance ()) {
                ObscuredPrefs.SetInt ("ROCKET_LAUNCHER_HEAVY", RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY.GetBalance ());
            }

            if (ObscuredPrefs.GetInt ("HELI_RESCUE") < RockCrawlerGoods.HELI_RESCUE.GetBalance ()) {
                ObscuredPrefs.SetInt ("HELI_RESCUE", RockCrawlerGoods.HELI_RESCUE.GetBalance ());
            }

            menu.RefreshRocketsText ();

            GlobalManager.GetInstance ().ShowMessage (GlobalManager.gameTexts[GlobalManager.langPrefix]["restore finished"], 4);
	    }




	    void MarketPurchaseStarted (PurchasableVirtualItem item)
	    {
            Debug.Log ("!!!!!!!!!!! purchase started");
            FlurryAgent.Instance.logEvent ("purchase_started");
	    }

        /// <summary>
        /// Non-consumable items set their flag to 1, while rocket packs add to the running "ROCKET"
        /// count (20 for the small pack, 100 for the big one). An id that matches none of the
        /// branches changes only the flags below.
        /// </summary>
        void ItemPurchased (PurchasableVirtualItem item, string paymentToken)
        {
            FlurryAgent.Instance.logEvent ("purchase_finished");

            if (item.ItemId == RockCrawlerGoods.ROCKET_LAUNCHER_SMALL.ItemId) {
                ObscuredPrefs.SetInt ("ROCKET_LAUNCHER_SMALL", 1);
                Debug.Log ("!!! Small launcher purchased");
            } else if (item.ItemId == RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY.ItemId) {
                ObscuredPrefs.SetInt ("ROCKET_LAUNCHER_HEAVY", 1); 
                Debug.Log ("!!! Heavy launcher purchased");
            } else if (item.ItemId == RockCrawlerGoods.HELI_RESCUE.ItemId) {
                ObscuredPrefs.SetInt ("HELI_RESCUE", 1);
                Debug.Log ("!!! HELI rescue purchased");
            } else if (item.ItemId == RockCrawlerGoods.ROCKETS_PACK_SMALL.ItemId) {
                ObscuredPrefs.SetInt ("ROCKET", ObscuredPrefs.GetInt ("ROCKET") + 20);
                Debug.Log ("!!! 20 rockets purchased");
            } else if (item.ItemId == RockCrawlerGoods.ROCKETS_PACK_BIG.ItemId) {
                ObscuredPrefs.SetInt ("ROCKET", ObscuredPrefs.GetInt ("ROCKET") + 100);
                Debug.Log ("!!! 100 rockets purchased");
            }

            // Set for any purchased item, whichever branch matched; Save then writes all the
            // changes before the menu text is refreshed.
            ObscuredPrefs.SetInt ("no_ads", 1);
            ObscuredPrefs.Save ();
            menu.RefreshRocketsText ();

            Debug.Log ("!!!!!!!!!!! purchase finished");
        }

        /// <summary>
        /// Leaves the stored flags and rocket count as they are; it only refreshes the menu text
        /// and logs the event.
        /// </summary>
        void MarketRefund (PurchasableVirtualItem item) {
            menu.RefreshRocketsText ();
            FlurryAgent.Instance.logEvent ("purchase_refund");
            Debug.Log ("!!!!!!!!!!! purchase refund");
        }

	    void MarketItemsRefreshFinished (List<MarketItem> marketItems) 
	    {
            Debug.Log ("===================== " + marketItems.Count);
            // обновление цен в инаппопупе
            foreach(MarketItem i in marketItems) {
                // Prices are matched to labels purely by object name "price" + ProductId; an item
                // whose label is missing from the scene is skipped.
                GameObject priceObject = GameObject.Find ("price" + i.ProductId);
                Debug.Log ("1111111 " + i.ProductId);
                if (priceObject) {
                    Debug.Log ("2222222 " + i.ProductId + "  " + i.MarketPriceAndCurrency);
                    priceObject.GetComponent<Text>().text = string.Empty + i.MarketPriceAndCurrency;
                    Debug.Log ("33333333 " + i.ProductId);
                }
            }

            Debug.Log ("!!!!!!!!!!!!!!!!MMMMM " + RockCrawlerGoods.ROCKET.GetBalance ());
            Debug.Log ("!!!!!!--!!!!!!!!, RockCrawlerGoods.ROCKET1 " + StoreInventory.GetItemBalance ("rocket"));
            Debug.Log ("!!!!!!--!!!!!!!!, RockCrawlerGoods.ROCKET20 " + RockCrawlerGoods.ROCKETS_PACK_SMALL.GetBalance());
            Debug.Log ("!!!!!!--!!!!!!!!, RockCrawlerGoods.ROCKET100 " + RockCrawlerGoods.ROCKETS_PACK_BIG.GetBalance());
            Debug.Log ("!!!!!!--!!!!!!!!, RockCrawlerGoods.ROCKET_LAUNCHER_SMALL " + RockCrawlerGoods.ROCKET_LAUNCHER_SMALL.GetBalance());
            Debug.Log ("!!!!!!--!!!!!!!!, RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY " + RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY.GetBalance());
            Debug.Log ("!!!!!!--!!!!!!!!, RockCrawlerGoods.HELI_RESCUE " + RockCrawlerGoods.HELI_RESCUE.GetBalance());
	    }

	    /// <summary>
	    /// Each call creates a new instance and overwrites the field. Passing false to SetParent
	    /// keeps the prefab's local layout under the canvas instead of its world position.
	    /// </summary>
	    public void ShowSpinnerRing () {
            spinnerRing = (GameObject)Instantiate(Resources.Load("SpinnerRing"));
            spinnerRing.transform.SetParent(transform.parent, false);
	    }

	    public void DismissSpinnerRing () {
            // Returns early when no spinner is held, so it is safe to call from every handler and
            // from pause.
            if (!spinnerRing) {
                return;
            }

            spinnerRing.transform.parent = null;
            spinnerRing = null;
	    }


        /// <summary>
        /// Runs on both pause and resume, since paused is not checked, so the spinner is cleared
        /// whenever the app loses or regains focus.
        /// </summary>
        void OnApplicationPause (bool paused)
        {
            DismissSpinnerRing ();
        }

        public void HandleRestorePurchases ()
        {
            ShowSpinnerRing ();
            SoomlaStore.RestoreTransactions ();
        }

        public void HandleBuy20Rockets ()
        {
            ShowSpinnerRing ();
            StoreInventory.BuyItem (RockCrawlerGoods.ROCKETS_PACK_SMALL.ItemId);
        }

        public void HandleBuy100Rockets ()
        {
            ShowSpinnerRing ();
            StoreInventory.BuyItem (RockCrawlerGoods.ROCKETS_PACK_BIG.ItemId);
        }

        /// <summary>
        /// Uses three cases: prefs already record the launcher, so the user is told it is owned;
        /// the store shows a balance that prefs lack, so it is copied back without a new purchase;
        /// otherwise a real purchase starts, and ItemPurchased writes the flag.
        /// </summary>
        public void HandleBuySmallLauncher ()
        {
            if (ObscuredPrefs.GetInt ("ROCKET_LAUNCHER_SMALL") > 0) {
                GlobalManager.GetInstance ().ShowMessage ("You already purchased this", 4);
            } else if (RockCrawlerGoods.ROCKET_LAUNCHER_SMALL.GetBalance () > 0) {
                ObscuredPrefs.SetInt ("ROCKET_LAUNCHER_SMALL", RockCrawlerGoods.ROCKET_LAUNCHER_SMALL.GetBalance ());
                GlobalManager.GetInstance ().ShowMessage ("Purchase has been updated", 3);
                DismissSpinnerRing ();
            } else {
                ShowSpinnerRing ();
                StoreInventory.BuyItem (RockCrawlerGoods.ROCKET_LAUNCHER_SMALL.ItemId);
            }
        }

        /// <summary>
        /// Same three-case check as HandleBuySmallLauncher, applied to the heavy launcher.
        /// </summary>
        public void HandleBuyHeavyLauncher ()
        {
            if (ObscuredPrefs.GetInt ("ROCKET_LAUNCHER_HEAVY") > 0) {
                GlobalManager.GetInstance ().ShowMessage ("You already purchased this", 4);
            } else if (RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY.GetBalance () > 0) {
                ObscuredPrefs.SetInt ("ROCKET_LAUNCHER_HEAVY", RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY.GetBalance ());
                GlobalManager.GetInstance ().ShowMessage ("Purchase has been updated", 3);
                DismissSpinnerRing ();
            } else  {
                ShowSpinnerRing ();
                StoreInventory.BuyItem (RockCrawlerGoods.ROCKET_LAUNCHER_HEAVY.ItemId);
            }
        }

        /// <summary>
        /// Same three-case check as HandleBuySmallLauncher, applied to the heli rescue.
        /// </summary>
        public void HandleBuyHeli ()
        {
            if (ObscuredPrefs.GetInt ("HELI_RESCUE") > 0) {
                GlobalManager.GetInstance ().ShowMessage ("You already purchased this", 4);
            } else if (RockCrawlerGoods.HELI_RESCUE.GetBalance () > 0) {
                ObscuredPrefs.SetInt ("HELI_RESCUE", RockCrawlerGoods.HELI_RESCUE.GetBalance ());
                GlobalManager.GetInstance ().ShowMessage ("Purchase has been updated", 3);
                DismissSpinnerRing ();
            } else {
                ShowSpinnerRing ();
                StoreInventory.BuyItem (RockCrawlerGoods.HELI_RESCUE.ItemId);
            }
        }

        public void DismissMe () {
            // Stops every running LeanTween tween, not only this window's, including an unfinished
            // slide-in.
            LeanTween.reset ();
            RemoveEventListeners ();
            DismissSpinnerRing ();


            RectTransform rt = GetComponent <RectTransform> ();
            RectTransform parentRT = transform.parent.GetComponent<Canvas>().GetComponent<RectTransform> ();

            // Moves down a full canvas height from the current y (400 becomes -400 when the height
            // is 800), then destroys the object once the tween completes.
            LeanTween.moveY (gameObject, rt.position.y - parentRT.rect.height, 0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(destroyMe);
        }

        private void destroyMe () {
            Destroy (gameObject);
        }

    }
}
