/*
 * Opens the film studio at step 5 with a stored long dress and bag, then checks which body parts
 * show and that a background button swaps the backdrop. Finish then hides its button and every
 * canvas while the finish popup opens at full scale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FilmStudioTests : PlayerTest
{
    [Fact]
    public void TheLongDressAndARightBagAreWornAndTheBackgroundAndFinishWork()
    {
        PlayerPrefs.SetInt("introManageridStep", 5);
        PlayerPrefs.SetInt("dressupmanageridLongDress", 3);
        PlayerPrefs.SetInt("dressupmanageridBag", 8);
        Play(ToIntro + "tap 3 0\nwait 3\ncall FilmStudioManager.BtnItemBG 2");

        // The stored values 3 and 8 leave only part 11 of 9 to 11 and only part 14 of 13 and 14
        // shown.
        Assert.Equal((false, false, true), (Find("listBodyParts[9]").activeSelf, Find("listBodyParts[10]").activeSelf, Find("listBodyParts[11]").activeSelf));
        Assert.Equal((false, true), (Find("listBodyParts[13]").activeSelf, Find("listBodyParts[14]").activeSelf));
        Assert.Equal("listSpriteBackground[2]", Sprite("bg"));

        Play("call FilmStudioManager.BtnFinish\nwait 1");
        Assert.False(Find("btnFinish").activeSelf);
        // The EndsWith filter counts only names like listCanvas[n], not objects named after them
        // with a suffix.
        Assert.DoesNotContain(Host.sceneObjects, o => o.name.StartsWith("listCanvas") && o.name.EndsWith("]") && o.activeSelf);
        Assert.Equal(1, Find("popupFinish").transform.localScale.x, 3);
        Assert.True(Find("popupFinish.child").activeSelf);
    }
}
