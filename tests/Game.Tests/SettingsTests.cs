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

        Play("wait 0.3\ncall SettingController.BtnSetting");
        Assert.Equal("show", panel.lastTrigger);

        Play("wait 0.5\ncall SettingController.BtnSetting");
        Assert.Equal("hide", panel.lastTrigger);
    }

    [Fact]
    public void MusicAndSoundButtonsSwapTheirImageAndMute()
    {
        Play(ToMenu + "call SettingController.BtnMusic");
        Assert.Equal("listSpriteBtn[3]", Get<Image>("listBtn[0]").sprite.name);
        Assert.False(Get<AudioSource>("audio1").enabled);
        Assert.Empty(Host.prefs);
        Play("call SettingController.BtnMusic");
        Assert.Equal("listSpriteBtn[2]", Get<Image>("listBtn[0]").sprite.name);
        Assert.True(Get<AudioSource>("audio1").enabled);

        Play("call SettingController.BtnSound");
        Assert.Equal("listSpriteBtn[1]", Get<Image>("listBtn[1]").sprite.name);
        Assert.False(Get<AudioSource>("audio0").enabled);
        Play("call SettingController.BtnSound");
        Assert.Equal("listSpriteBtn[0]", Get<Image>("listBtn[1]").sprite.name);
        Assert.True(Get<AudioSource>("audio0").enabled);
    }

    [Fact]
    public void PhotoAndMoreGameClickAndHomeOpensTheMap()
    {
        Play(ToMenu + "call SettingController.BtnPhoto");
        AudioSource click = Get<AudioSource>("audio1");
        Assert.Equal("listSound[6]", click.clip.name);
        click.clip = null;
        Play("call SettingController.BtnMoreGame");
        Assert.Equal("listSound[6]", click.clip.name);

        Assert.Contains("scene ScenesIntro", Play("call SettingController.BtnHome\nwait 3"));
    }
}
