/*
 * Checks the menu's settings panel. Its button alternates show and hide triggers but ignores
 * presses during the animation. Music and sound buttons swap sprites and disable only their own
 * AudioSource. Photo, more-game and home play a click, and home opens the map.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : PlayerTest
{
    [Fact]
    public void TheSettingButtonShowsAndHidesThePanelAndIgnoresTapsDuringItsAnimation()
    {
        Play(ToMenu + "call SettingController.BtnSetting");
        Animator panel = Get<Animator>("Setting");
        Assert.Equal("show", panel.lastTrigger);

        // At 0.3 seconds the show animation is still running, so this press changes nothing; by
        // 0.8 seconds it is done, and the next press hides the panel.
        Play("wait 0.3\ncall SettingController.BtnSetting");
        Assert.Equal("show", panel.lastTrigger);

        Play("wait 0.5\ncall SettingController.BtnSetting");
        Assert.Equal("hide", panel.lastTrigger);
    }

    [Fact]
    public void MusicAndSoundButtonsSwapTheirImageAndMuteTheirOwnChannelKeepingProgress()
    {
        PlayerPrefs.SetInt("introManageridStep", 4);
        Play(ToMenu + "call SettingController.BtnMusic");
        AudioSource music = Get<AudioSource>("audio0"), effects = Get<AudioSource>("audio1");
        Assert.Equal("listSpriteBtn[3]", Get<Image>("listBtn[0]").sprite.name);
        Assert.Equal((false, true), (music.enabled, effects.enabled));
        // Toggling music leaves the saved step at 4, so the button does not reset progress.
        Assert.Equal(4, Pref("introManageridStep"));
        Play("call SettingController.BtnMusic");
        Assert.Equal("listSpriteBtn[2]", Get<Image>("listBtn[0]").sprite.name);
        Assert.True(music.enabled);

        Play("call SettingController.BtnSound");
        Assert.Equal("listSpriteBtn[1]", Get<Image>("listBtn[1]").sprite.name);
        Assert.Equal((true, false), (music.enabled, effects.enabled));
        Play("call SettingController.BtnSound");
        Assert.Equal("listSpriteBtn[0]", Get<Image>("listBtn[1]").sprite.name);
        Assert.True(effects.enabled);
    }

    [Fact]
    public void PhotoAndMoreGameClickAndHomeOpensTheMap()
    {
        Play(ToMenu + "call SettingController.BtnPhoto");
        AudioSource click = Get<AudioSource>("audio1");
        Assert.Equal("listSound[6]", click.clip.name);
        // Clearing the clip shows that the next button sets the click sound itself.
        click.clip = null;
        Play("call SettingController.BtnMoreGame");
        Assert.Equal("listSound[6]", click.clip.name);

        Assert.Contains("scene ScenesIntro", Play("call SettingController.BtnHome\nwait 3"));
    }
}
