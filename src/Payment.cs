/*
 * Pay items come from Data/Pay, loaded on the first GetPayConfigItem call and matched on pay id,
 * count and reason together. The three public entry points of LPayLogicExten differ only in the
 * reason they pass to deal, which takes the price from the matched row and hands it to the billing
 * SDK. The SDK's paid flag becomes the PayResult code, and the callback also gets back the pay id
 * and count asked for.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public enum DealPayReason
{
    BUY,
    UPGRADE,
    ONE_UPGRADE,
}

public enum PayResultCode
{
    SUCCESS,
    FAILED,
}

public class PayResult
{
    public PayResultCode code;
}

/// <summary>
/// One row of the pay table Data/Pay.
/// </summary>
public class LPayItem
{
    public int payId;
    public int count;
    public DealPayReason reason;
    public float price;
}

public static class PayIDCustom
{
    /// <summary>
    /// The suit's pay id; 0 for the bare character.
    /// </summary>
    public static int SuitIDToTID(int suitId)
    {
        SuitSimpleData suit = Singleton<LTRoleSuitManager>.Instance.GetSuitDataById(suitId);
        return suit == null ? 0 : suit.payId;
    }
}

public static class LPaymentConfigManager
{
    private static List<LPayItem> items;

    public static LPayItem GetPayConfigItem(int payId, int count, DealPayReason reason)
    {
        // Loaded once; the reason column must be an exact DealPayReason name such as BUY, since
        // Enum.Parse is case sensitive here and throws otherwise.
        if (items == null)
            items = ToolsExtend.ReadTable("Data/Pay").Select(r => new LPayItem
            {
                payId = int.Parse(r[0]),
                count = int.Parse(r[1]),
                reason = (DealPayReason)Enum.Parse(typeof(DealPayReason), r[2]),
                price = float.Parse(r[3], CultureInfo.InvariantCulture),
            }).ToList();
        // Find returns the first matching row, so later duplicates are ignored; with no match it
        // returns null.
        return items.Find(i => i.payId == payId && i.count == count && i.reason == reason);
    }
}

/// <summary>
/// Asks the billing SDK for the pay item; the callback gets SUCCESS only when it answers paid. With
/// no pay item it fails without asking.
/// </summary>
public static class LPayLogicExten
{
    public static void dealBuy(object sender, int payId, int count, bool isShowTip, Action<PayResult, int, int> callback)
    {
        deal(payId, count, DealPayReason.BUY, callback);
    }

    public static void dealUpgrade(object sender, int payId, int count, Action<PayResult, int, int> callback)
    {
        deal(payId, count, DealPayReason.UPGRADE, callback);
    }

    public static void dealQuickUpgrade(object sender, int payId, int count, Action<PayResult, int, int> callback)
    {
        deal(payId, count, DealPayReason.ONE_UPGRADE, callback);
    }

    private static void deal(int payId, int count, DealPayReason reason, Action<PayResult, int, int> callback)
    {
        LPayItem item = LPaymentConfigManager.GetPayConfigItem(payId, count, reason);
        if (item == null)
        {
            // This failure reaches the callback before deal returns; the SDK path answers through
            // its own callback.
            callback(new PayResult { code = PayResultCode.FAILED }, payId, count);
            return;
        }
        // Only the pay id and the table price go to the SDK; count is echoed back to the callback.
        LPayment.Instance.paySDK.Pay(payId, item.price, paid =>
            callback(new PayResult { code = paid ? PayResultCode.SUCCESS : PayResultCode.FAILED }, payId, count));
    }
}
