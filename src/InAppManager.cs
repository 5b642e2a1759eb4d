/*
 * Turns the billing client's ownership results into one game state and the matching shop UI. Awake
 * connects with all buy buttons locked. A successful connection or purchase runs
 * CheckForPurchasedProducts, whose chosen state method broadcasts ad and level flags through
 * EventManager and sets the buttons and offer objects. Buy requests check the connection first,
 * and later pause or shop events re-check it.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Analytics.Google;

internal sealed class InAppManager : MonoBehaviour
{
    /// <summary>
    /// Product identifiers used for both ownership queries and purchase requests.
    /// </summary>
    public const string disableAdvertString = "disable_advert";
    public const string unlockLevelsAndDisableAdsString = "unlock_levels_and_disable_ads";
    public const string fullVersionString = "full_version";

    /// <summary>
    /// Static, so all readers share one flag; it holds the last connection result or check, not a
    /// live query.
    /// </summary>
    public static bool isConnected;
    public GameObject disabaleAds_GO;
    public GameObject unlockAll_GO;
    public GameObject fullVersion_GO;
    public Button disableAds_button;
    public Button unlockLevlesDisableAds_button;
    public Button fullVersion_button;
    public enum InAppState { Undefined, NothnigBought, DisableAds, BoughtAll, FullVersion }
    public InAppState inAppPurchaseState = InAppState.Undefined;

    #region On Enable/Disable, Awake

    /// <summary>
    /// The subscriptions mirror OnDisable exactly, so a disabled manager receives no billing or
    /// shop events.
    /// </summary>
    void OnEnable ()
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFinished;
        EventManager.onBuyDisableAds += Buy_DisableAdverts;
        EventManager.onBuyUnlockAllLevels += Buy_UnlockAllLelvelsDisableAds;
        EventManager.onBuyFullVersion += Buy_FullVersion;
        EventManager.onShopingMenu += CheckIfConnectedToBilling;
        EventManager.onPauseGame += OnPause;
    }

    void OnDisable ()
    {
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnConnectFinished;
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFinished;
        EventManager.onBuyDisableAds -= Buy_DisableAdverts;
        EventManager.onBuyUnlockAllLevels -= Buy_UnlockAllLelvelsDisableAds;
        EventManager.onBuyFullVersion -= Buy_FullVersion;
        EventManager.onShopingMenu -= CheckIfConnectedToBilling;
        EventManager.onPauseGame -= OnPause;
    }

    /// <summary>
    /// Buttons stay locked until a successful connection applies a state; after a failed connect
    /// they stay locked until a later check succeeds.
    /// </summary>
    void Awake ()
    {
        isConnected = false;
        inAppPurchaseState = InAppState.Undefined;
        UM_InAppPurchaseManager.Client.Connect();
        disableAds_button.interactable = false;
        unlockLevlesDisableAds_button.interactable = false;
        fullVersion_button.interactable = false;
    }

    #endregion

    #region Billing connection call backs

    private void OnConnectFinished (UM_BillingConnectionResult result)
    {
        if (result.isSuccess) {
            isConnected = true;
            CheckForPurchasedProducts();
        } else {
            isConnected = false;
        }
    }

    /// <summary>
    /// Applies exactly one state by priority: the bundle, then full version, then ad removal, else
    /// nothing bought. Owning full_version and disable_advert gives FullVersion, and owning the
    /// bundle overrides both.
    /// </summary>
    private void CheckForPurchasedProducts ()
    {
        bool disableAds = UM_InAppPurchaseManager.Client.IsProductPurchased(disableAdvertString);
        bool unlockLevelsAndAd = UM_InAppPurchaseManager.Client.IsProductPurchased(unlockLevelsAndDisableAdsString);
        bool fullVersion = UM_InAppPurchaseManager.Client.IsProductPurchased(fullVersionString);
        if (unlockLevelsAndAd) {
            UnlockAllLevelsAndDisableAds();
        } else if (fullVersion) {
            FullVersion();
        } else if (disableAds) {
            DisableAds();
        } else {
            NothingIsBounght();
        }
    }

    /// <summary>
    /// When the connection is down, a new one is started and its result arrives later in
    /// OnConnectFinished; isConnected stays false meanwhile.
    /// </summary>
    private void CheckIfConnected ()
    {
        if (UM_InAppPurchaseManager.Client.IsConnected) {
            isConnected = true;
        } else {
            isConnected = false;
            UM_InAppPurchaseManager.Client.Connect();
        }
    }
    #endregion

    #region Buy call backs
    /// <summary>
    /// Success re-runs the whole ownership check instead of applying the bought product, so the
    /// usual priority decides the state; failures change nothing.
    /// </summary>
    private void OnPurchaseFinished (UM_PurchaseResult result)
    {
        if (result.isSuccess) {
            CheckForPurchasedProducts();
        } else {
        }
    }

    /// <summary>
    /// Without a connection no purchase is made; a connection is requested and the player must buy
    /// again after it succeeds.
    /// </summary>
    public void Buy_DisableAdverts ()
    {
        CheckIfConnected();
        if (isConnected) {
            UM_InAppPurchaseManager.Client.Purchase(disableAdvertString);

        } else {

            UM_InAppPurchaseManager.Client.Connect();
        }
    }

    public void Buy_UnlockAllLelvelsDisableAds ()
    {
        CheckIfConnected();
        if (isConnected) {
            UM_InAppPurchaseManager.Client.Purchase(unlockLevelsAndDisableAdsString);
        } else {

            UM_InAppPurchaseManager.Client.Connect();
        }
    }

    public void Buy_FullVersion ()
    {
        CheckIfConnected();
        if (isConnected) {
            UM_InAppPurchaseManager.Client.Purchase(fullVersionString);
        } else {

            UM_InAppPurchaseManager.Client.Connect();
        }
    }
    #endregion

    #region Check for conection again
    /// <summary>
    /// Re-checks only when condition is true and Time.time exceeds 20 seconds; at 15 seconds
    /// nothing happens.
    /// </summary>
    private void OnPause (bool condition)
    {
        if (condition && Time.time > 20f) {
            CheckIfConnected();
        }
    }
    /// <summary>
    /// Same gate as OnPause; the screen argument is ignored.
    /// </summary>
    private void CheckIfConnectedToBilling (bool condition, ShowInAppScreen.Screen screen)
    {
        if (condition && Time.time > 20f) {
            CheckIfConnected();
        }
    }
    #endregion

    #region Bought items
    /// <summary>
    /// Ads off and the levels flag false; the bundle and full-version buttons stay buyable.
    /// </summary>
    private void DisableAds ()
    {
        EventManager.OnDisableAds(true);
        EventManager.OnUnlockAllLevels(false);
        inAppPurchaseState = InAppState.DisableAds;
        disableAds_button.interactable = false;
        unlockLevlesDisableAds_button.interactable = true;
        fullVersion_button.interactable = true;
        disabaleAds_GO.SetActive(false);

    }

    /// <summary>
    /// Both flags true, every button locked and all three offer objects hidden.
    /// </summary>
    private void UnlockAllLevelsAndDisableAds ()
    {
        EventManager.OnDisableAds(true);
        EventManager.OnUnlockAllLevels(true);
        inAppPurchaseState = InAppState.BoughtAll;
        disableAds_button.interactable = false;
        unlockLevlesDisableAds_button.interactable = false;
        fullVersion_button.interactable = false;

        unlockAll_GO.SetActive(false);
        disabaleAds_GO.SetActive(false);
        fullVersion_GO.SetActive(false);
    }

    /// <summary>
    /// Both flags false, every button usable and every offer object shown again, undoing any
    /// earlier state.
    /// </summary>
    private void NothingIsBounght ()
    {
        EventManager.OnDisableAds(false);
        EventManager.OnUnlockAllLevels(false);
        inAppPurchaseState = InAppState.NothnigBought;
        disableAds_button.interactable = true;
        unlockLevlesDisableAds_button.interactable = true;
        fullVersion_button.interactable = true;

        unlockAll_GO.SetActive(true);
        disabaleAds_GO.SetActive(true);
        fullVersion_GO.SetActive(true);

    }

    /// <summary>
    /// Sends no level flag, leaves the bundle button usable and does not touch its object.
    /// </summary>
    private void FullVersion ()
    {
        EventManager.OnDisableAds(true);
        EventManager.OnFullVersion(true);
        inAppPurchaseState = InAppState.FullVersion;
        disableAds_button.interactable = false;
        unlockLevlesDisableAds_button.interactable = true;
        fullVersion_button.interactable = false;
        disabaleAds_GO.SetActive(false);
        fullVersion_GO.SetActive(false);
    }
    #endregion
}
