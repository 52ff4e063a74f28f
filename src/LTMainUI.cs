/*
 * Drives the main menu panel. On wake it grants a one-time starting balance, applies the saved
 * volume and mute state to the global AudioListener, sets the matching voice button sprite, and
 * refreshes the main character's avatar. Each enable calls Init, but a static flag lets the
 * startup step (log step 3, ad page, operator init) run only the first time. Button clicks are
 * routed by GameObject name to other UI panels, SDK calls or the mute toggle, which writes
 * CFG_Mute back.
 */
using UnityEngine;
using UnityEngine.UI;

public class LTMainUI : RPGPanelBase<LTMainUI>
{
    public Image voice;
    public override void Awake()
    {
        base.Awake();
        InitCoinData();

        voice = getPanelObject<Image>("VoiceBtn");
        string str = sdConfDataMgr.Instance().GetSetting("CFG_Volume");
        // An empty volume setting leaves the listener's current volume as it is.
        if (str != string.Empty)
        {
            AudioListener.volume = float.Parse(str);
        }
        // str is reused, so from here on it holds the mute flag, which the sprite choice below
        // also reads.
        str = sdConfDataMgr.Instance().GetSetting("CFG_Mute");
        if(str == "1")
            AudioListener.pause = true;

        if (str == "1")
            voice.SetSpriteByName("PanelAtlas/MainUIAtlas", "Main_Voice_close");
        else
            voice.SetSpriteByName("PanelAtlas/MainUIAtlas", "Main_Voice_open");
        sdGameLevel.instance.mainChar.RefreshAvatar();
    }

	/// <summary>
	/// Static, so the startup step runs once for the lifetime of the class, not once per panel
	/// instance or per enable.
	/// </summary>
	private static bool needInit = true;
    private void Init()
    {
        //依次执行打点和请求触点
        if(!needInit)return;
        LStepLoggerManager.Instance.SendStep(3);
        needInit = false;
        InitView();
    }

    private void InitView()
    {
        LAldenia.Instance.GetAdPage( );
        LTOnlineGift.TryInitOperator();
    }

    private void InitCoinData()
    {
        // The stored flag makes the starting grant one-time, and it is set only after both amounts
        // are added.
        if(PlayerPrefs.GetInt("InitCoin" , 0) == 1)
        {
            return;
        }
        Singleton<sdGameItemMgr>.Instance.AddCoin(GameSwitchData.instance.initCoin);
        Singleton<sdGameItemMgr>.Instance.AddDiamond(GameSwitchData.instance.initDiamond);
        PlayerPrefs.SetInt("InitCoin" , 1);
    }
    float logCount;

    public override void OnEnable()
    {
        base.OnEnable();
        // Restarts the hidden press counter each time the panel is shown.
        logCount = 0;
        Init();
    }

    public void RefreshUI()
    {

    }


	public override void OnButtonClicked (Button btn)
	{
		if (btn.name == "EnterGame") 
		{
            print("entergame");
			Singleton<sdUICharacter>.Instance.ShowLTSelectRoleUI(true);
		} else if (btn.name == "VoiceBtn") 
		{
			OnSwitchVoiceBtn();
		} else if (btn.name == "AboutBtn") 
		{
			Singleton<sdUICharacter>.Instance.ShowLTCompanyServiceUI(ServiceUIType.ABOUT);
		} else if (btn.name == "ComplaintBtn") 
		{
			Singleton<sdUICharacter>.Instance.ShowLTCompanyServiceUI(ServiceUIType.COMPLAINT);
		} else if (btn.name == "HelpBtn") 
		{
			Singleton<sdUICharacter>.Instance.ShowLTCompanyServiceUI(ServiceUIType.HELP);
		} else if (btn.name == "CloseBtn") 
		{
            LLogPageManager.Instance.Flush();
			LSDKManager.Instance.sdkInstance.ExitGame();
		}
        else if (btn.name == "vipBtn")
        {
            Singleton<sdUICharacter>.Instance.ShowLTVipUI(null);
        }
        else if (btn.name == "RedeemCodeBtn")
        {
            // 兑换码
            Singleton<sdUICharacter>.Instance.ShowLTRedeemCodeUI();
        }
        else if (btn.name == "MailBtn")
        {
            // 邮件
            Debug.Log("点击 邮件");
            LAldenia.Instance.ShowMailDialog("normal");
        }
        else if (btn.name == "ActivityGiftBtn")
        {
            // 活动中心
            Debug.Log("点击 活动中心");
            LAldenia.Instance.ShowActivityPage( true );
        }
        else if (btn.name == "MoreGameBtn")
        {
            Debug.Log("点击 更多游戏");
            LPayment.Instance.paySDK.StartMoreGame();
        }

    }
	public void OnSwitchVoiceBtn()
    {

        // Post-increment compares the old value, so the eleventh press (count 10) opens the test
        // log; 999 keeps later presses from hitting 10 until OnEnable resets it.
        if (logCount++ == 10)
        {
            logCount = 999;
            HowinLog.Open();
            HowinLog.Log("打开测试LOG");
        }
        string str = sdConfDataMgr.Instance().GetSetting("CFG_Mute");
        // A missing setting counts as unmuted, so the first press mutes.
        if (str == string.Empty)
        {
            str = "0";
        }
        if (str == "1")
        {
            AudioListener.pause = false;
            sdConfDataMgr.Instance().SetSetting("CFG_Mute", "0");
            voice.SetSpriteByName("PanelAtlas/MainUIAtlas", "Main_Voice_open");
        }
        else
        {
            AudioListener.pause = true;
            sdConfDataMgr.Instance().SetSetting("CFG_Mute", "1");
            voice.SetSpriteByName("PanelAtlas/MainUIAtlas", "Main_Voice_close");
        }
	}

	public override void OnClickCancel ()
	{
		// Cancel takes the close button's path: flush logs, then exit the game.
		OnButtonClicked(getPanelObject<Button>("CloseBtn"));
	}
}
