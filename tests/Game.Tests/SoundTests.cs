/*
 * Checks the ControllerSound mute buttons: music starts on audio0, MuteMusic toggles that source,
 * MuteAll toggles audio1 to audio3, and each plays the click on audio1 first.
 */
using UnityEngine;
using Xunit;

public class SoundTests : PlayerTest
{
    [Fact]
    public void MusicPlaysAtStartAndEachMuteButtonTogglesItsChannelsAfterTheClick()
    {
        Play(ToMenu);
        AudioSource music = Get<AudioSource>("audio0"), click = Get<AudioSource>("audio1");
        Assert.Equal("listSound[0]", music.clip.name);
        Assert.True(music.isPlaying);

        Play("call ControllerSound.MuteMusic");
        Assert.False(music.enabled);
        Assert.Equal("listSound[1]", click.clip.name);
        Play("call ControllerSound.MuteMusic");
        Assert.True(music.enabled);

        click.clip = null;
        Play("call ControllerSound.MuteAll");
        // The click clip is set although audio1 ends up disabled, so the click is assigned before
        // the mute.
        Assert.Equal("listSound[1]", click.clip.name);
        Assert.All(new[] { "audio1", "audio2", "audio3" }, name => Assert.False(Get<AudioSource>(name).enabled));
        Play("call ControllerSound.MuteAll");
        Assert.All(new[] { "audio1", "audio2", "audio3" }, name => Assert.True(Get<AudioSource>(name).enabled));
    }
}
