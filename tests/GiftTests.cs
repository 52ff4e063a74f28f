/*
 * Drives the online gift popup, the floating message line, the bobbing arrow and the long-press
 * tip through Game's commands, then checks coins in PlayerPrefs, found objects and printed output.
 * New starts a fresh player and Restart a returning one. Log holds only what was printed since the
 * latest start, so each check sees just its own start.
 */
using System;
using UnityEngine;
using Xunit;

public class GiftTests
{
    static bool TipShown { get { return Game.Shown("LTOnPressTipUI") != null; } }

    [Fact]
    public void ConfirmClaimsTheGiftOnceACalendarDay()
    {
        Game.New();
        // Read after New, so the expected 200 and later 400 come on top of whatever the first
        // start granted.
        int coins = Game.Coins;
        Game.Do("click confirm");
        Assert.Equal(coins + 200, Game.Coins);
        Assert.Equal(LanguageManager.GetString("HaveTip") + 200 + LanguageManager.GetString("CoinText"), Game.Text("lb"));
        Assert.Contains("SetMobileNet True", Game.Log);
        Assert.Null(Game.Shown("LTOnlineGift"));
        // Counted before the wait, so the single extra InitOperator is tied to the three seconds
        // passing.
        int inits = Game.Count(Game.Log, "InitOperator");
        Game.Do("wait 3");
        Assert.Equal(inits + 1, Game.Count(Game.Log, "InitOperator"));

        Game.Restart();
        Game.Do("click confirm");
        Assert.Equal(LanguageManager.GetString("GiftHasTip"), Game.Text("lb"));
        // Moving the claim record back to yesterday makes the gift claimable again, so the third
        // confirm brings the total to 400.
        PlayerPrefs.SetString("LtOnlineGiftRecord", DateTime.Today.AddDays(-1).ToShortDateString());
        Game.Restart();
        Game.Do("click confirm");
        Assert.Equal(coins + 400, Game.Coins);
    }

    [Fact]
    public void CloseAndBackInitTheOperatorAndHideThePopup()
    {
        foreach (string command in new[] { "click close", "back" })
        {
            Game.New();
            Game.Do(command);
            // Only output after the last GetAdPage is searched, so an earlier InitOperator cannot
            // pass. With no GetAdPage, -1 plus one gives 0 and the whole log is searched.
            Assert.Contains("InitOperator", Game.Log.Substring(Game.Log.LastIndexOf("GetAdPage") + 1));
            Assert.Null(Game.Shown("LTOnlineGift"));
            Assert.NotNull(Game.Shown("LTMainUI"));
        }
    }

    [Fact]
    public void MessageLineHoldsThenFloatsUpFadesAndIsReused()
    {
        Game.New();
        Singleton<sdUICharacter>.Instance.ShowMsgLine("a");
        GameObject line = Game.Shown("LTMsgLineItem");
        Game.Do("wait 0.7");
        Assert.Equal(1, line.GetComponent<CanvasGroup>().alpha);
        // The ranges allow some slack around an alpha of 0.6 and a rise to about 40.
        Game.Do("wait 0.3");
        Assert.InRange(line.GetComponent<CanvasGroup>().alpha, 0.55f, 0.65f);
        Assert.InRange(line.transform.localPosition.y, 35, 45);
        Game.Do("wait 0.4");
        Assert.False(line.activeSelf);
        Singleton<sdUICharacter>.Instance.ShowMsgLine("b");
        // Assert.Same proves the hidden line is reused, not rebuilt.
        Assert.Same(line, Game.Shown("LTMsgLineItem"));
    }

    [Fact]
    public void ArrowBobsLinearlyForeverOnceAndResetsFromTheOrigin()
    {
        Game.New();
        Transform arrow = Game.Shown("Arrow").transform;
        Game.Do("wait 0.3");
        Assert.Equal(6, arrow.localPosition.y, 3);
        Game.Do("wait 0.3");
        Assert.Equal(8, arrow.localPosition.y, 3);
        arrow.gameObject.SetActive(false);
        arrow.gameObject.SetActive(true);
        Game.Do("wait 1.3");
        Assert.Equal(2, arrow.localPosition.y, 3);
        // After this reset the 6 seen 0.3 s after the start comes back, so the motion starts over.
        arrow.GetComponent<LTMoveAni>().ResetAni();
        Game.Do("wait 0.3");
        Assert.Equal(6, arrow.localPosition.y, 3);

        GameObject relative = new GameObject("relative");
        relative.transform.localPosition = new Vector3(0, 50, 0);
        relative.SetActive(false);
        // The component is added while the object is inactive, and isRelative is set before it is
        // activated. The expected 52 is the starting 50 plus the motion's offset.
        relative.AddComponent<LTMoveAni>().isRelative = true;
        relative.SetActive(true);
        Game.Do("wait 0.9");
        Assert.Equal(52, relative.transform.localPosition.y, 3);
    }

    [Fact]
    public void LongPressShowsTheTipOnceAtTheIconAndReleaseOrLeaveHidesIt()
    {
        Game.New();
        Game.Do("press coin", "wait 0.9");
        Assert.False(TipShown);
        Game.Do("wait 0.2");
        Assert.Equal("金币", Game.Text("name"));
        Assert.Equal(new Vector2(640, 180), Game.Shown("bg").GetComponent<RectTransform>().anchoredPosition);
        Singleton<sdUICharacter>.Instance.HideLTOnPressTipUI();
        Game.Do("wait 1");
        Assert.False(TipShown);
        foreach (string end in new[] { "release coin", "leave coin" })
        {
            // Releasing or leaving after the tip has shown must hide it again.
            Game.Do("press coin", "wait 1.1", end);
            Assert.False(TipShown);
        }
        // A release before one second has passed keeps the tip from showing at all.
        Game.Do("press coin", "release coin", "wait 1.5");
        Assert.False(TipShown);
    }
}
