/*
 * Shows a daily online-gift panel that grants 200 coins when the date saved in PlayerPrefs is
 * before today. Closing or confirming hides the panel and calls the payment SDK's operator init:
 * at once on close, and after three seconds on confirm. Confirm also tries to switch on mobile
 * networking.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class LTOnlineGift : RPGPanelBase<LTOnlineGift>
{
    public override void Awake()
    {
        base.Awake();

        // Vector3.back is (0,0,-1), so this sets local z to -6000 with x and y at zero.
        transform.localPosition = Vector3.back * 6000;
    }

    public override void OnButtonClicked (Button btn)
    {
        if (btn.name == "close")
        {
            LPayment.Instance.paySDK.InitOperator();
            gameObject.SetActive(false);
        }
        else if (btn.name == "confirm")
        {
            if (isCanGet())
            {
                GetTodayOnlineGift();
            }
            else
            {
                Singleton<sdUICharacter>.Instance.ShowMsgLine(LanguageManager.GetString("GiftHasTip"));
            }
            // Scheduled whether or not the gift was claimed.
            CoroutineHelper.StartYieldWaitSecondsCallback(3, ()=> {
                LPayment.Instance.paySDK.InitOperator();
            });

            // A failure here is only logged, so the panel still closes.
            try
            {
                LPayment.Instance.paySDK.SetMobileNet(true);
            }
            catch
            {
                Debug.LogError("移动网络打开出错");
            }
            gameObject.SetActive(false);
        }
    }

    private static CallBack_Void cachedCallback;


    public bool isCanGet()
    {
        // With no record, the default is yesterday, so the first run can claim. The date is
        // written and parsed as a short date string in the invariant culture.
        DateTime lastGetTime = DateTime.Parse(PlayerPrefs.GetString("LtOnlineGiftRecord", DateTime.Today.AddDays(-1).ToString("d", CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
        return lastGetTime < DateTime.Today;
    }

    public void GetTodayOnlineGift()
    {
        // Today is recorded before the coins are added, so isCanGet returns false for the rest of
        // the day.
        PlayerPrefs.SetString("LtOnlineGiftRecord", DateTime.Today.ToString("d", CultureInfo.InvariantCulture));
        Singleton<sdGameItemMgr>.Instance.AddCoin(200);
        Singleton<sdUICharacter>.Instance.ShowMsgLine(LanguageManager.GetString("HaveTip") + 200 + LanguageManager.GetString("CoinText") );
    }

    public static void TryInitOperator()
    {
        HowinLog.Log("--------");
        // Without internet the operator init is skipped.
        if(LAldenia.Instance.IsHaveInternet)
        {
            LPayment.Instance.paySDK.InitOperator();
        }
    }

    public override void OnClickCancel()
    {
        getPanelObject<Button>("close").onClick.Invoke();
    }
}
