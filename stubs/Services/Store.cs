// Stand-ins for the billing and ad services, which are not rebuilt here. Billing answers every
// purchase unpaid; only a test's own call can make it answer paid. An interstitial ad only prints.
using System;
using UnityEngine;

public static class InAppBilling
{
    static bool answerPaid;

    public static void Purchase(string productId, Action<bool> onResult)
    {
        Debug.Log("Billing: " + productId + (answerPaid ? " paid" : " not paid"));
        onResult(answerPaid);
    }

    internal static void AnswerPaidForTests(bool paid) { answerPaid = paid; }
}

public static class InterstitialAds
{
    public static void Show() { Debug.Log("Ads: interstitial shown"); }
}
