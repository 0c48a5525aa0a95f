// Stand-in for the in-app billing script (Purchaser): not its code. No store is reached, so every
// purchase is refused as unpaid and nothing is raised. Only a test's own call to PayNextPurchase
// makes the next purchase pay, and then PurchaseSuccessful is raised.
using System;
using UnityEngine;

public class Purchaser
{
    private static Purchaser instance;
    private bool payNext;

    public static event Action PurchaseSuccessful;

    public static Purchaser Instance
    {
        get
        {
            if (instance == null)
                instance = new Purchaser();
            return instance;
        }
    }

    public void BuyInapp(int productIndex)
    {
        if (!payNext)
        {
            Debug.Log("billing: product " + productIndex + " refused, not paid");
            return;
        }
        payNext = false;
        Debug.Log("billing: product " + productIndex + " paid");
        PurchaseSuccessful?.Invoke();
    }

    /// <summary>
    /// For tests only: the next purchase is paid.
    /// </summary>
    public void PayNextPurchase() { payNext = true; }
}
