// Plain stand-in for the ads, mail and activity SDK: no ads; it logs the pages asked for and keeps the unread mail count.
using System;
using System.Net.NetworkInformation;
using UnityEngine;

public class LAldenia
{
    public static readonly LAldenia Instance = new LAldenia();

    Action<int> mailCountListener;
    int mailCount;

    /// <summary>Unread mails; 0 unless a test sets it. Setting it tells the listener.</summary>
    public int MailCount
    {
        get { return mailCount; }
        set
        {
            mailCount = value;
            if (mailCountListener != null) mailCountListener(mailCount);
        }
    }

    public bool IsHaveInternet { get { return NetworkInterface.GetIsNetworkAvailable(); } }

    public void GetAdPage() { Debug.Log("LAldenia GetAdPage"); }

    public void ShowActivityPage(bool show) { Debug.Log("LAldenia ShowActivityPage " + show); }

    /// <summary>Shows the mails, so they count as read.</summary>
    public void ShowMailDialog(string type)
    {
        Debug.Log("LAldenia ShowMailDialog " + type);
        MailCount = 0;
    }

    public void SetMailCountListener(Action<int> listener)
    {
        mailCountListener = listener;
        listener(mailCount);
    }
}
