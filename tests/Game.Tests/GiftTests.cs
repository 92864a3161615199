/*
 * Checks the menu's rewarded-view gift, whose state lives in PlayerPrefs: a daily count
 * NumberQCDay, a ready count NumberQC, a wait TimeAdvertisement and the stamp of the last view.
 * Each elapsed wait moves one view from the daily count to the ready count and lengthens the next
 * wait by one second, from 4 to 5 on a first run. The effect object shows while a view is ready. A
 * stored day or month unlike today's resets the counts, and a watched video, once received, spends
 * the ready view.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GiftTests : PlayerTest
{
    // Today's stamp as the gift keeps it: a month counts as 30 days.
    static int Stamp(DateTime t) => t.Second + t.Minute * 60 + t.Hour * 3600 + t.Day * 86400 + t.Month * 2592000;

    /// <summary>
    /// Seeds a stored gift state whose last view is stamped now, so no time counts as passed unless
    /// a test rewrites the stamp.
    /// </summary>
    static void Stored(int day, int month, int numberQC, int numberQCDay, int timeAdvertisement)
    {
        PlayerPrefs.SetInt("Day", day);
        PlayerPrefs.SetInt("Month", month);
        PlayerPrefs.SetInt("NumberQC", numberQC);
        PlayerPrefs.SetInt("NumberQCDay", numberQCDay);
        PlayerPrefs.SetInt("TimeAdvertisement", timeAdvertisement);
        PlayerPrefs.SetInt("TimeLastAdvertisement", Stamp(DateTime.Now));
    }

    [Fact]
    public void AFirstRunStoresTheDayAndMovesAViewToTheGiftEveryWait()
    {
        Play(ToMenu);
        Assert.Equal(DateTime.Now.Day, Pref("Day"));
        Assert.Equal(DateTime.Now.Month, Pref("Month"));
        Assert.Equal((3, 0, 4), (Pref("NumberQCDay"), Pref("NumberQC"), Pref("TimeAdvertisement")));
        Assert.False(Find("effect").activeSelf);

        Play("wait 4");
        Assert.Equal((2, 1, 5), (Pref("NumberQCDay"), Pref("NumberQC"), Pref("TimeAdvertisement")));
        Assert.True(Find("effect").activeSelf);
    }

    [Fact]
    public void RestartedTheSameDayTheCountdownResumesLessTheTimeAway()
    {
        Stored(DateTime.Now.Day, DateTime.Now.Month, 1, 2, 100);
        // The wait of 100 was stamped 95 seconds ago, leaving 5 seconds, which run out during the
        // wait of 4 after the menu opens.
        PlayerPrefs.SetInt("TimeLastAdvertisement", Stamp(DateTime.Now) - 95);

        Play(ToMenu);
        Assert.Equal((2, 1), (Pref("NumberQCDay"), Pref("NumberQC")));
        Assert.True(Find("effect").activeSelf);

        Play("wait 4");
        Assert.Equal((1, 2), (Pref("NumberQCDay"), Pref("NumberQC")));
    }

    [Fact]
    public void OnALaterDayTheCountsAndTheWaitStartAgain()
    {
        // Day 0 matches no calendar day, so the stored state counts as an earlier day and the wait
        // starts over at 4.
        Stored(0, DateTime.Now.Month, 2, 0, 1);

        Play(ToMenu);

        Assert.Equal(DateTime.Now.Day, Pref("Day"));
        Assert.Equal((3, 0, 4), (Pref("NumberQCDay"), Pref("NumberQC"), Pref("TimeAdvertisement")));
        Assert.False(Find("effect").activeSelf);
    }

    [Fact]
    public void InANewMonthTheCountsStartAgainWithNoWait()
    {
        // Month 0 never matches either, and a new month starts with one view already ready and a
        // wait of 5.
        Stored(DateTime.Now.Day, 0, 2, 0, 1);

        Play(ToMenu);

        Assert.Equal(DateTime.Now.Month, Pref("Month"));
        Assert.Equal((2, 1, 5), (Pref("NumberQCDay"), Pref("NumberQC"), Pref("TimeAdvertisement")));
    }

    [Fact]
    public void HelperGrantsAViewAtOnceButTheDialogNeedsALoadedVideo()
    {
        // HelperDiamond grants a view at once, but with no ad fill the dialog stays closed.
        Play(ToMenu + "call ManagerQC.HelperDiamond\ncall ManagerQC.btnShowDialogQC");

        Assert.Equal((2, 1), (Pref("NumberQCDay"), Pref("NumberQC")));
        Assert.True(Find("effect").activeSelf);
        Assert.False(Find("DialogQC").activeSelf);
    }

    [Fact]
    public void AWatchedVideoOpensTheRewardAndReceivingItUsesUpTheViewAfterTheMenuIsOpenedAgain()
    {
        AdNetwork.fills = true;
        Play(ToIntro + "call IntroManager.BtnBack\nwait 3\ncall ManagerQC.HelperDiamond\ncall ManagerQC.btnShowDialogQC");
        Assert.True(Find("DialogQC").activeSelf);
        // The offered diamond amount falls between 1 and 3.
        Assert.InRange(int.Parse(Get<Text>("txtAmountDiamond").text), 1, 3);

        Play("call ManagerQC.btnYesWatchQC");
        Assert.False(Find("DialogQC").activeSelf);
        Assert.True(Find("DialogReciveKC").activeSelf);

        Play("call ManagerQC.btnReciveDiamond");
        Assert.False(Find("DialogReciveKC").activeSelf);
        Assert.Equal(0, Pref("NumberQC"));
        Assert.False(Find("effect").activeSelf);
    }
}
