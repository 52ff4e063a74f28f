/*
 * Tests the role screen: the suit shown and stored, buying suits and stars, buttons guarded by
 * suit ownership, and calls made from other screens. Open starts a fresh player owning the given
 * suits and enters the screen. Paid lets the payment SDK answer paid only for its own commands, so
 * the same click outside it must change nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoleTests
{
    /// <summary>
    /// Read once, when the class is first used; the name shown while no suit is worn.
    /// </summary>
    static readonly string Bare = LanguageManager.GetString("EmptyDressName");
    static LTSelectRoleUI UI { get { return LTSelectRoleUI.Instance; } }
    static bool Playing(string clip) { return Game.Shown("MainChar").GetComponent<Animation>().IsPlaying(clip); }
    static string Price(string button) { return Game.Shown(button).GetComponent<PayBtnCmpt>().payDes.text; }

    /// <summary>
    /// Owned suits are written after New clears the prefs and before the screen opens, so the
    /// screen starts with just those.
    /// </summary>
    static void Open(string owned = "")
    {
        Game.New();
        PlayerPrefs.SetString("OwnDressSuits", owned);
        Game.Do("click EnterGame");
    }

    /// <summary>
    /// If a command throws, answerPaid stays true, but Game.New sets it back to false before the
    /// next test.
    /// </summary>
    static void Paid(params string[] commands)
    {
        LPayment.Instance.paySDK.answerPaid = true;
        Game.Do(commands);
        LPayment.Instance.paySDK.answerPaid = false;
    }

    [Fact]
    public void OpeningShowsTheStoredSuitRedPointsGuidesMailAndModel()
    {
        Game.New();
        PlayerPrefs.SetInt("RedPoint_Weapon", 1);
        Game.Do("click EnterGame");
        Assert.Equal(Bare, Game.Text("RoleName"));
        Assert.Equal("2", Price("RoleUpgradeBtn"));
        Assert.Null(Game.Shown("BuyRoleSuitBtn"));
        // Uses GameObject's conversion to bool: the weapon dot must be shown and the role dot must
        // not.
        Assert.True(Game.Shown("weaponRedPoint") && !Game.Shown("roleRedPoint"));
        Assert.Null(Game.Shown("PetBtn").GetComponent<LTGuideTrigger>());
        Assert.Null(Game.Shown("LTSevenDayRewardUI"));
        Assert.Null(Game.Shown("MailBadge"));
        // MailCount is set on LAldenia after the screen is open, and the text is expected to
        // follow at once.
        LAldenia.Instance.MailCount = 3;
        Assert.Equal("3", Game.Text("MailCount"));
        Assert.Equal("roleModel", Game.Shown("MainChar").transform.parent.name);
        Assert.True(Playing("heroUI_idle"));

        // Stores suit 1001 as owned and worn and marks the pet-upgrade guide done. A restart is
        // then expected to show that suit, its music, no start-game guide and the seven-day
        // reward.
        PlayerPrefs.SetString("OwnDressSuits", "1001");
        PlayerPrefs.SetInt("CurRoleSuitIndex", 1);
        PlayerPrefs.SetInt("Guide_PET_UPGRADE", 1);
        Game.Restart();
        Game.Do("click EnterGame");
        Assert.Equal("烈焰战甲", Game.Text("RoleName"));
        Assert.Equal("suit_1001", Game.Shown("SuitMusic").GetComponent<AudioSource>().clip.name);
        Assert.Null(Game.Shown("StartGameBtn").GetComponent<LTGuideTrigger>());
        Assert.NotNull(Game.Shown("LTSevenDayRewardUI"));
    }

    [Fact]
    public void BrowsingWrapsAndStoresOnlyOwnedSuits()
    {
        Open("1002");
        Game.Do("click switch_stui_Right");
        Assert.Equal("6", Price("BuyRoleSuitBtn"));
        Assert.Null(Game.Shown("RoleUpgradeBtn"));
        Assert.True(Playing("suit1_show"));
        Game.Do("wait 1.5");
        Assert.True(Playing("suit1_idle"));
        // The first right shows a suit that is not owned, so the stored index stays 0. The next
        // right reaches the owned 1002 and stores 2.
        Assert.Equal(0, Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex);
        Game.Do("click switch_stui_Right");
        Assert.Equal(2, Singleton<LTRoleSuitManager>.Instance.CurRoleSuitIndex);
        // Two more rights wrap round to the bare role, and one left from there shows the last
        // suit.
        Game.Do("click switch_stui_Right", "click switch_stui_Right");
        Assert.Equal(Bare, Game.Text("RoleName"));
        Game.Do("click switch_stui_Left");
        Assert.Equal("雷霆战神", Game.Text("RoleName"));
    }

    [Fact]
    public void BuyingGrantsTheSuitAndItsWeaponOnlyWhenPaid()
    {
        Open();
        Game.Do("click switch_stui_Right", "click BuyRoleSuitBtn");
        Assert.False(UI.IsBuyCurSuit(1001));
        Paid("click BuyRoleSuitBtn");
        Assert.True(UI.IsBuyCurSuit(1001));
        // Buying the suit also equips weapon 2001.
        Assert.Equal(2001, Singleton<sdGameItemMgr>.Instance.CurWeaponTID);
        Assert.Equal("烈焰战甲", Game.Text("name"));
        Assert.NotNull(Game.Shown("RoleUpgradeBtn"));
    }

    [Fact]
    public void StarsRiseOnlyWhenPaidAndStopAtFive()
    {
        Open();
        Game.Do("click RoleUpgradeBtn");
        Assert.Equal(0, sdConfDataMgr.Instance().GetRoleStarLevel(-1));
        Paid("click RoleUpgradeBtn");
        Assert.Equal(LanguageManager.GetString("StarTipAdd"), Game.Text("lb"));
        Assert.True(Game.Shown("star1") && Game.Shown("RoleUpgrade"));
        // Combat is checked on screen and on the main character, so the two must agree.
        Assert.Equal("1050", Game.Text("CombatNum"));
        Assert.Equal(1050, sdGameLevel.instance.mainChar.combat);
        Assert.Equal("4", Price("RoleUpgradeBtn"));
        // The one-press upgrade goes straight to five stars, after which both upgrade buttons are
        // gone.
        Paid("click RoleOneUpgradeBtn");
        Assert.Equal(LanguageManager.GetString("StarTipFull"), Game.Text("lb"));
        Assert.Equal("1250", Game.Text("CombatNum"));
        Assert.False(Game.Shown("RoleUpgradeBtn") || Game.Shown("RoleOneUpgradeBtn"));
    }

    [Fact]
    public void GuardedButtonsPushAnUnownedSuitOrGoBackToTheLastBought()
    {
        Open();
        // Start game on an unowned suit pushes it. Confirming without payment and then cancelling
        // falls back to the last bought suit, here the bare role, and the level map opens.
        Game.Do("click switch_stui_Right", "click StartGameBtn", "click confirm", "click cancel");
        Assert.Equal(Bare, UI.getPanelObject<UnityEngine.UI.Text>("RoleName").text);
        Assert.NotNull(Game.Shown("LTLevelMapUI"));

        Open();
        Game.Do("click switch_stui_Right", "click WeaponSkill");
        Paid("click confirm");
        Assert.True(UI.IsBuyCurSuit(1001));
        Assert.Equal("Skill", Game.Text("block"));

        foreach (string server in new[] { "Server_IsOperators", "Server_RandomRole" })
        {
            Open();
            // The flag is written after the screen has opened, so it only counts if it is read at
            // the click.
            PlayerPrefs.SetInt(server, server == "Server_IsOperators" ? 1 : 0);
            Game.Do("click switch_stui_Right", "click WeanponBtn");
            Assert.Null(Game.Shown("LTSingleItemPushUI"));
            Assert.Equal(Bare, Game.Text("name"));
        }

        Open();
        Game.Do("click PetBtn");
        Assert.NotNull(Game.Shown("LTPartnerUI"));
    }

    [Fact]
    public void AttributeVipAndOtherButtons()
    {
        Open();
        Game.Do("click RoleAttr");
        Assert.Equal("Equip", Game.Text("block"));
        Game.Do("click close", "click switch_stui_Right", "click vipBtn");
        // The left switch is called directly while the VIP screen is open. After closing that
        // screen, the name is still expected to be the suit shown before.
        UI.OnSwitchSuitLeftBtnClick();
        Game.Do("click close");
        Assert.Equal("烈焰战甲", Game.Text("RoleName"));
        Game.Do("click PartnerGiftBtn");
        Assert.Equal("精灵礼包", Game.Text("name"));
        Game.Do("click close", "click MailBtn", "click RedeemCodeBtn");
        Assert.Contains("ShowMailDialog normal", Game.Log);
        Assert.NotNull(Game.Shown("LTRedeemCodeUI"));
        Game.Do("click BackBtn");
        Assert.True(Game.Shown("LTMainUI") && !Game.Shown("LTSelectRoleUI"));
    }

    [Fact]
    public void PublicCallsOfOtherScreens()
    {
        Open();
        UI.OnShoppingMallBtnClick();
        Game.Do("click close");
        Assert.NotNull(Game.Shown("LTSelectRoleUI"));
        UI.OnSignBtnClick();
        // Sign leaves the role screen, whereas the mall came back to it on close.
        Assert.Null(Game.Shown("LTSelectRoleUI"));
        Singleton<sdUICharacter>.Instance.isFromSelectRole = false;
        UI.OnWeaponBtnClick();
        Assert.Equal("Weapon", Game.Text("block"));
        UI.OnEquipBtnClick();
        Assert.Equal("Equip", Game.Text("block"));
        Game.Do("click close", "click switch_stui_Right");
        UI.RefreshBuyBtn();
        Assert.Equal(Bare, Game.Text("RoleName"));
        // Expected to fail while the payment SDK does not answer paid.
        Assert.False(UI.BuyRoleSuit(1));

        Game.Do("click switch_stui_Left");
        UI.PlayRoleAni();
        Assert.True(Playing("suit3_show"));
        Game.Do("wait 2.1");
        Assert.True(Playing("warrior_idle_01"));
        Game.Shown("StartGameBtn").GetComponent<Canvas>().overrideSorting = true;
        UI.ReSetGuideBtnHierarchy();
        Assert.False(Game.Shown("StartGameBtn").GetComponent<Canvas>().overrideSorting);
        UI.SetAvatarImage(null);
        UI.SetAvatarImage(null);
        // Two calls leave one child under effectadvgo, so the avatar effect is replaced, not
        // stacked.
        Assert.Equal(1, Game.Shown("effectadvgo").transform.childCount);

        UI.GoLevelOneScene();
        Assert.NotNull(Game.Shown("sdUILoading"));
        Assert.Equal(11011, Singleton<sdUICharacter>.Instance.iCurrentLevelID);
        // The stub SceneManager only records the name, so Level_11011 shows which scene was asked
        // for.
        Assert.Equal("Level_11011", SceneManager.GetActiveScene().name);
    }
}
