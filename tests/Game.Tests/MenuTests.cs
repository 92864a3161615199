/*
 * Checks the loading screen and menu. The bar fills over time, and the menu opens only after the
 * interstitial. Play shows a loading popup before the map, and a Play pressed during the fade is
 * ignored.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayerTest
{
    [Fact]
    public void TheLoadingBarFillsThenTheMenuLoadsAfterTheFullScreenAd()
    {
        AdNetwork.fills = true;
        string output = Play("wait 1");
        float early = Get<Image>("probar").fillAmount;
        output += Play("wait 2");
        // The fill after 1 second is at least 0.1 and trails the fill at 3 seconds by at least
        // 0.2.
        Assert.InRange(early, 0.1f, Get<Image>("probar").fillAmount - 0.2f);
        Assert.DoesNotContain("scene ScenesMenu", output);

        Assert.Contains("scene ScenesMenu", Play("wait 4"));
        Assert.Equal(1, AdNetwork.interstitialsShown);
        Assert.Equal("listSound[0]", Get<AudioSource>("audio0").clip.name);
    }

    [Fact]
    public void PlayShowsTheLoadingPopupAndOpensTheMap()
    {
        Play(ToMenu + "call MenuManager.BtnPlay\nwait 1.1");
        Assert.True(Find("popupLoading").activeSelf);

        Assert.Contains("scene ScenesIntro", Play("wait 1.5"));
        Assert.Equal("listSound[2]", Get<AudioSource>("audio0").clip.name);
    }

    [Fact]
    public void PlayDuringAFadeStartsNothing()
    {
        // The menu fades in for its first second.
        string output = Play("wait 7\ncall MenuManager.BtnPlay\nwait 3");

        // Seven seconds bring the menu up, so this Play falls inside its fade.
        Assert.Contains("scene ScenesMenu", output);
        Assert.DoesNotContain("scene ScenesIntro", output);
    }
}
