// Stand-in for the Stan's Assets Ultimate Mobile in-app billing client (UM_InAppPurchaseManager,
// UM_PurchaseResult, UM_BillingConnectionResult). Connect always succeeds, answering on the next frame
// as the store service does (a new launch starts disconnected). The store answers unpaid:
// a purchase fails and nothing becomes purchased. Only the tests may set AnswersPaid, which makes a
// purchase succeed and be remembered for the rest of the process, as a real store remembers it
// across restarts of the app.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
}

public class UM_InAppPurchaseManager
{
    /// <summary>Set by tests alone: the store then takes payment for each purchase.</summary>
    internal static bool AnswersPaid;
    internal static readonly HashSet<string> Purchased = new HashSet<string>();

    public static UM_InAppPurchaseManager Client { get; } = new UM_InAppPurchaseManager();

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;

    static bool connected;
    public bool IsConnected => connected;

    public void Connect()
    {
        UnityHost.Later(() =>
        {
            connected = true;
            Debug.Log("[Billing] connected");
            OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
        });
    }

    public bool IsProductPurchased(string productId) => Purchased.Contains(productId);

    public void Purchase(string productId)
    {
        bool paid = IsConnected && AnswersPaid;
        if (paid) Purchased.Add(productId);
        Debug.Log("[Billing] purchase " + productId + (paid ? " paid" : " not paid"));
        OnPurchaseFinished?.Invoke(new UM_PurchaseResult { isSuccess = paid });
    }
}
