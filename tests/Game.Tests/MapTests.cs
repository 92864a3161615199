/*
 * Checks the map's targets and back button. Each target plays its click animation whatever the
 * stored step, but opens its scene only once the step reaches it. Back hides an open settings
 * panel before returning to the menu.
 */
using UnityEngine;
using Xunit;

public class MapTests : PlayerTest
{
    [Theory]
    [InlineData(0, "spa", -3, "ScenesSpa")]
    [InlineData(3, "makeup", -1, null)]
    [InlineData(4, "makeup", -1, "ScenesMakeUp")]
    [InlineData(4, "dressup", 1, null)]
    [InlineData(5, "dressup", 1, "ScenesDressUp")]
    [InlineData(4, "filmstudio", 3, null)]
    [InlineData(5, "filmstudio", 3, "ScenesFilmStudio")]
    public void ATargetClicksAndOpensItsSceneOnlyFromItsStep(int step, string target, int x, string scene)
    {
        PlayerPrefs.SetInt("introManageridStep", step);
        Play(ToIntro);
        Animator animator = Get<Animator>(target);

        string output = Play("tap " + x + " 0\nwait 3");

        Assert.Equal("click", animator.lastTrigger);
        // A null scene marks a step below the target's threshold, where no scene may load at all.
        if (scene == null)
        {
            Assert.DoesNotContain("scene", output);
        }
        else
        {
            Assert.Contains("scene " + scene, output);
        }
    }

    [Fact]
    public void BackClosesAnOpenSettingsPanelAndOpensTheMenu()
    {
        Play(ToIntro + "call SettingController.BtnSetting\nwait 1");
        Animator panel = Get<Animator>("Setting");

        string output = Play("call IntroManager.BtnBack\nwait 3");

        Assert.Equal("hide", panel.lastTrigger);
        Assert.Contains("scene ScenesMenu", output);
    }
}
