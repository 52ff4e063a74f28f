// Plain stand-in for the billing SDK: it logs each call, and every payment answers unpaid at once.
using System;
using UnityEngine;

public class LPayment
{
    public static readonly LPayment Instance = new LPayment();

    public PaySDK paySDK = new PaySDK();

    public class PaySDK
    {
        /// <summary>Set only by a test's own call, to make payments answer paid.</summary>
        public bool answerPaid;

        public void InitOperator() { Debug.Log("LPayment InitOperator"); }
        public void SetMobileNet(bool open) { Debug.Log("LPayment SetMobileNet " + open); }
        public void StartMoreGame() { Debug.Log("LPayment StartMoreGame"); }

        /// <summary>Asks for a payment; the answer comes before this returns.</summary>
        public void Pay(int payId, float price, Action<bool> onResult)
        {
            Debug.Log("LPayment Pay " + payId + " " + price + " paid=" + answerPaid);
            onResult(answerPaid);
        }
    }
}
