/*
 * Sets all three purchase buttons to non-interactive in Start. While enabled, it listens for the
 * billing client's connection result, and a successful connection calls CheckFOrPurchasedProducts.
 * That method's body is empty, so nothing makes the buttons interactive again.
 */
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;

public class CheckInApPurchase : MonoBehaviour {
	public Button disableAds_button;
	public Button unlockLevles_button;
	public Button unlockLevlesDisableAds_button;

	void OnEnable () {
		UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
	}
	
	void OnDisable () {
		UM_InAppPurchaseManager.Client.OnServiceConnected -= OnConnectFinished;
	}

	void Start () {
		disableAds_button.interactable = false;
		unlockLevles_button.interactable = false;
		unlockLevlesDisableAds_button.interactable = false;
	}

	void OnConnectFinished(UM_BillingConnectionResult result)
	{
		// A failed connection is ignored.
		if(result.isSuccess){
			CheckFOrPurchasedProducts();
		}
	}

	void CheckFOrPurchasedProducts(){

	}

	void DisableAdvert(){

	}
}
