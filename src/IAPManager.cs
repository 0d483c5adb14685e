/*
 * Wraps Google Play billing (GoogleIAB calls and GoogleIABManager callbacks) and reports results
 * through this class's events. InitIAP starts billing. The billing-supported callback sets
 * allowPurchases and queries inventory, and the inventory-success handler rebuilds aPurchaseList
 * from SKU details and owned purchases. BuyItem reads that list to either reuse an owned item or
 * start a purchase, and the purchase and consume callbacks end the flow by raising
 * EvntPurchaseProductOK or EvntPurchaseProductError.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAPManager {
	/// <summary>
	/// Written by each BuyItem call and read later by PurchaseComplete, so a second BuyItem before
	/// the first purchase callback decides how the first purchase is finished.
	/// </summary>
	private bool isConsumable = false; 
	/// <summary>
	/// True only after billing reports support; being offline at InitIAP, billing not supported and
	/// a failed inventory query all set it to false.
	/// </summary>
	private bool allowPurchases = false;
	private  bool initWasCalled = false;
	/// <summary>
	/// Rebuilt on each successful inventory query, with one entry per returned SKU in order.
	/// </summary>
	public List<Purchases> aPurchaseList = new List<Purchases>();
	
	private const string CONSUMABLE_PAYLOAD = "consume";
	private const string NON_CONSUMABLE_PAYLOAD = "nonconsume";

	public event Action<string> EvntPurchaseProductOK;
	public event Action EvntPurchaseProductError;
	public event Action EvntPurchaseProductCancelled;
	public event Action EvntPurchasesNotAllowed;  
	public event Action EvntPurchasesNotConfigured;
	public event Action EvntGetInventoryDone; 
	public event Action EvntPurchaseRestored ;
	public event Action<string> EvntPurchaseNotRestored;
	
	public bool AllowPurchases()
	{
		return allowPurchases;
	}
	
	public bool PurchasesInitiated()
	{
		return initWasCalled;
	}
	
	public void InitIAP() {
		// When offline nothing is registered and initWasCalled stays false, so a later call can
		// retry.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			allowPurchases = false;	
		} else if (!initWasCalled) {
			// initWasCalled keeps later online calls from subscribing twice or repeating init.
			GoogleIABManager.billingSupportedEvent += CallbackAndroidBillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += CallbackAndroidBillingNotSupportedEvent;
			GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
			initWasCalled = true;
		}
	}
	
	private void GetIAPInventory() {
		if (allowPurchases) {
			// Query, purchase and consume handlers are attached here, after billing is supported;
			// Destroy removes them.
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseSucceededEvent += PurchaseComplete;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
			
			string[] items = new string[] {"coins_10", "remove_ads", "pack_chalenges_1"};
			
			GoogleIAB.queryInventory(items);
		}
	}
	
	private void CallbackAndroidBillingSupportedEvent() {

		allowPurchases = true;
		GetIAPInventory();
	}
	
	private void CallbackAndroidBillingNotSupportedEvent(string error) {
		allowPurchases = false;
		if (EvntPurchasesNotConfigured != null)
			EvntPurchasesNotConfigured();
	}

	/// <summary>
	/// Removes all eight handlers this class attaches, so the static GoogleIABManager events stop
	/// calling into this instance.
	/// </summary>
	public void Destroy() {
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		
		GoogleIABManager.purchaseSucceededEvent -= PurchaseComplete;	
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
			
		GoogleIABManager.billingSupportedEvent -= CallbackAndroidBillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= CallbackAndroidBillingNotSupportedEvent;
	}
	
	/// <summary>
	/// If the first entry matching idItem is Purchased, a consumable is consumed and reports
	/// success from the consume callback, while a non-consumable reports success at once. Otherwise
	/// a store purchase starts. If idItem has no entry, for example before inventory arrives,
	/// neither loop acts and no event is raised.
	/// </summary>
	public void BuyItem(string idItem, bool consume) {
		if (allowPurchases) {
			bool _purchaseSkip = false;
			
			isConsumable = consume;
			for (int i = 0; i < aPurchaseList.Count; i++) {
				if (idItem == aPurchaseList[i].productID)
				{
					if (aPurchaseList[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
					{
						Debug.Log("purchases was true");
						_purchaseSkip = true;
						if (consume)
						{
							GoogleIAB.consumeProduct(aPurchaseList[i].productID);
						}
						else
						{
							Debug.Log("purchases was true and got callback ok");
							if (EvntPurchaseProductOK != null)
								EvntPurchaseProductOK(idItem);
						}
					}
					else
					{
						_purchaseSkip = false;
					}
					break;
				}
				else
				{
					Debug.Log("no item match with id= "+i);
				}
			}
			
			Debug.Log("finish for loop");
			if (!_purchaseSkip)
			{
				for (int i = 0; i < aPurchaseList.Count; i++) {
					//Muestra el mensaje
					Debug.Log("iditem " + idItem);
					Debug.Log("purchase loop " + aPurchaseList[i].productID);
					
					if (idItem == aPurchaseList[i].productID) {
						//Muestra el mensaje
						Debug.Log("buy an item "+ aPurchaseList[i].productID);
						//append payload for more info
						GoogleIAB.purchaseProduct(aPurchaseList[i].productID,CONSUMABLE_PAYLOAD);
						
						break;
					}
				}
				Debug.Log("trying to buy item");
			}
		}
		else
		{
			if (!allowPurchases)
				if (EvntPurchasesNotAllowed != null)
					EvntPurchasesNotAllowed();
		}
	}
	
	/// <summary>
	/// Results come back through queryInventorySucceededEvent, which rebuilds aPurchaseList and
	/// raises EvntGetInventoryDone.
	/// </summary>
	public void RestorePurchases() {
		if (allowPurchases) {
			GoogleIAB.queryInventory(Constants.androidSkus);
		} else if (EvntPurchasesNotAllowed != null) {
			EvntPurchasesNotAllowed();
		}
	}
	
	private void queryInventorySucceededEvent(List<GooglePurchase> purchases,List<GoogleSkuInfo> skus) {
		// Clearing first drops SKUs no longer returned, and old purchase states do not carry over.
		aPurchaseList.Clear();
		for (int k = 0; k < skus.Count; k++)
		{
			Purchases p = new Purchases();
			p.id = k;
			
			// Micros to currency units: 990000 micros gives 0.99.
			p.price = skus[k].priceAmountMicros/1000000f;
			p.priceLbl = skus[k].price;
			p.priceWithCurrencyCode = skus[k].price;

			// Text from the first '(' on is cut, so "Remove Ads (My Game)" becomes "Remove Ads "
			// with a trailing space.
			if (skus[k].title.Contains("("))
			{
				int _openingParentheses = skus[k].title.IndexOf('(');
				p.titleLbl = skus[k].title.Substring(0,_openingParentheses);
			}
			else
			{
				p.titleLbl = skus[k].title;
			}
			
			p.description = skus[k].description;
			p.productID = skus[k].productId;
			p.currencyCode = skus[k].priceCurrencyCode;
			
			aPurchaseList.Add(p);
		}
		
		Debug.Log("found a purchases in total " + purchases.Count);
		// Each owned purchase copies its state, token, time and signature onto every entry with
		// its product ID. Purchases with no matching entry are ignored.
		for (int j = 0; j < purchases.Count; j++) {
			for (int i = 0; i < aPurchaseList.Count; i++) {
				if ( aPurchaseList[i].productID == purchases[j].productId)
				{
					Debug.Log("found a purchase");
					aPurchaseList[i].purchaseState = purchases[j].purchaseState;
					aPurchaseList[i].tokenID = purchases[j].purchaseToken;
					aPurchaseList[i].purchaseTime	= purchases[j].purchaseTime;
					aPurchaseList[i].signature = purchases[j].signature;
				}
			}
		}
		if (EvntGetInventoryDone!=null)
			EvntGetInventoryDone();
	}
	
	/// <summary>
	/// After a failed query, BuyItem and RestorePurchases only raise EvntPurchasesNotAllowed until
	/// the billing-supported callback runs again.
	/// </summary>
	private void queryInventoryFailedEvent(string error) {
		allowPurchases = false;

		if (EvntPurchasesNotAllowed != null)
			EvntPurchasesNotAllowed();
	}
	
	/// <summary>
	/// Consumables are consumed first and report success from consumePurchaseSucceededEvent. Other
	/// products report success here.
	/// </summary>
	private void PurchaseComplete(GooglePurchase purchase) {
		if (isConsumable)
		{
			GoogleIAB.consumeProduct(purchase.productId);
		}
		else
		{
			if (EvntPurchaseProductOK!=null)
				EvntPurchaseProductOK(purchase.productId);
		}
	}
	
	private void  purchaseFailedEvent(string error, int code) {
		if (EvntPurchaseProductError!=null)
			EvntPurchaseProductError();
	}
	
	/// <summary>
	/// Marking the entry Canceled lets the next BuyItem for it start a new purchase instead of
	/// treating it as owned.
	/// </summary>
	private void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		for (int i = 0; i < aPurchaseList.Count; i++) {
			if (aPurchaseList[i].productID == purchase.productId)
			{
				aPurchaseList[i].purchaseState = GooglePurchase.GooglePurchaseState.Canceled;
			}
		}
		if (EvntPurchaseProductOK!=null)
			EvntPurchaseProductOK(purchase.productId);
	}
	
	private void consumePurchaseFailedEvent(string error) {
		if (EvntPurchaseProductError!=null)
			EvntPurchaseProductError();
	}
}
