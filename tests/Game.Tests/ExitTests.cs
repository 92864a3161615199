/*
 * Drives the menu's exit popup with scripted key presses and calls. Escape grows the popup to full
 * scale, and No shrinks it away. Yes shows a full-screen ad and loads the thank-you scene, and the
 * game quits only afterwards.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ExitTests : PlayerTest
{
    [Fact]
    public void EscapeOpensTheExitPopupAndNoClosesIt()
    {
        Play(ToMenu + "key Escape\nwait 0.6");
        GameObject popup = Find("popupExit");
        Assert.Equal(0.6f, Get<Camera>("Main Camera").aspect);
        Assert.True(popup.activeSelf);
        Assert.Equal(1, popup.transform.localScale.x, 3);

        Play("call ExitManager.ClickBtnNo\nwait 0.6");
        Assert.False(popup.activeSelf);
        Assert.Equal(0, popup.transform.localScale.x, 3);
    }

    [Fact]
    public void YesShowsTheFullScreenAdOpensTheThanksSceneAndQuits()
    {
        AdNetwork.fills = true;
        Play(ToMenu + "key Escape\nwait 0.6");

        string output = Play("call ExitManager.ClickBtnYes\nwait 2");
        Assert.Contains("scene SceneThank", output);
        Assert.DoesNotContain("quit", output);
        // Two interstitials count here: one on the way into the menu, as MenuTests shows, and one
        // for Yes.
        Assert.Equal(2, AdNetwork.interstitialsShown);

        // The quit comes between 2 and 3.5 seconds after Yes.
        Assert.EndsWith("quit\n", Play("wait 1.5"));
    }
}
