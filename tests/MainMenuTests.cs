/*
 * Checks the main menu: what the first start grants and sends, the voice toggle and its hidden
 * click count, and the buttons that open screens, SDK pages or quit. Counts over AllLog span every
 * start in the test process, while Log covers only the latest start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    static string VoiceSprite { get { return Game.Shown("VoiceBtn").GetComponent<Image>().sprite.name; } }

    [Fact]
    public void OpeningGrantsOnceAndSendsStepAdAndOperatorOncePerProcess()
    {
        Game.New();
        Game.Restart();
        // New and Restart give two starts, yet coins and diamonds still equal the initial amounts,
        // so the grant is paid once per player.
        Assert.Equal(GameSwitchData.instance.initCoin, Game.Coins);
        Assert.Equal(GameSwitchData.instance.initDiamond, PlayerPrefs.GetInt("Diamond"));
        // AllLog includes starts made by earlier tests, so a count of one means once per process.
        Assert.Equal(1, Game.Count(Game.AllLog, "SendStep 3"));
        Assert.Equal(1, Game.Count(Game.AllLog, "GetAdPage"));
        // The newline pins InitOperator straight after GetAdPage, which is expected only when
        // there is internet.
        Assert.Equal(LAldenia.Instance.IsHaveInternet, Game.AllLog.Contains("GetAdPage\nLPayment InitOperator"));
    }

    [Fact]
    public void VoiceButtonMutesAndARestartStaysMuted()
    {
        Game.New();
        Game.Do("click VoiceBtn");
        Game.Restart();
        // AudioListener.pause is a static field in the stub, so the sprite check is what shows the
        // rebuilt menu knows it is muted.
        Assert.True(AudioListener.pause);
        Assert.Equal("Main_Voice_close", VoiceSprite);
        Game.Do("click VoiceBtn");
        Assert.False(AudioListener.pause);
        Assert.Equal("Main_Voice_open", VoiceSprite);
    }

    [Fact]
    public void EleventhVoiceClickOpensTheTestLog()
    {
        Game.New();
        for (int i = 0; i < 10; i++)
            Game.Do("click VoiceBtn");
        Assert.DoesNotContain("打开测试LOG", Game.Log);
        Game.Do("click VoiceBtn");
        Assert.Contains("[HowinLog] 打开测试LOG", Game.Log);
    }

    [Fact]
    public void EnterGameShowsTheRoleScreen()
    {
        Game.New();
        Game.Do("click EnterGame");
        Assert.NotNull(Game.Shown("LTSelectRoleUI"));
    }

    [Fact]
    public void ServiceButtonsShowTheirText()
    {
        Game.New();
        foreach (string type in new[] { "About", "Complaint", "Help" })
        {
            Game.Do("click " + type + "Btn");
            // The button and the text key share the word: About gives AboutBtn and Service_ABOUT.
            Assert.Equal(LanguageManager.GetString("Service_" + type.ToUpper()), Game.Text("content"));
            Game.Do("click close");
            Assert.Null(Game.Shown("LTCompanyServiceUI"));
        }
    }

    [Fact]
    public void CloseButtonAndBackKeyFlushThePagesAndExit()
    {
        Game.New();
        Game.Do("click CloseBtn");
        Assert.Contains("LTMainUI,LTOnlineGift", Game.Log.Substring(Game.Log.IndexOf("Flush")));
        Assert.True(Program.HasQuit);
        Game.Restart();
        // After a restart the first back is expected not to quit; only the second does.
        Game.Do("back");
        Assert.False(Program.HasQuit);
        Game.Do("back");
        Assert.True(Program.HasQuit);
    }

    [Fact]
    public void OtherButtonsOpenTheirScreensAndSdkPages()
    {
        Game.New();
        Game.Do("click vipBtn");
        Assert.NotNull(Game.Shown("LTVipUI"));
        Game.Do("click close", "click RedeemCodeBtn", "click MailBtn", "click ActivityGiftBtn", "click MoreGameBtn");
        Assert.NotNull(Game.Shown("LTRedeemCodeUI"));
        Assert.Contains("ShowMailDialog normal", Game.Log);
        Assert.Contains("ShowActivityPage True", Game.Log);
        Assert.Contains("StartMoreGame", Game.Log);
    }
}
