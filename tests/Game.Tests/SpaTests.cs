/*
 * Plays the spa scene, opened from the map by a tap at -3 0, through pointer scripts: press at 0
 * -5, pick a tool by index with DragX, move over targets, release. Tools act in pairs, the second
 * half only after the first, and Next and Prev follow which pairs are done. All seventeen steps
 * show Finish, and its popup raises the stored step to 4 without ever lowering it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpaTests : PlayerTest
{
    const string ToSpa = ToIntro + "tap -3 0\nwait 3\n";

    // Each of the seventeen steps: a tool and the targets it is moved over.
    static readonly (int tool, string moves)[] steps =
    {
        (0, "-4 3"), (1, "-4 3"), (2, "-2 3"), (3, "-2 3"), (4, "-4 -1\nmove -3 -1\nmove -2 -1"), (5, "0 3"),
        (6, "2 3"), (7, "2 3"), (8, "2 -1\nmove 3 -1\nmove 4 -1"), (9, "4 3"), (10, "4 3"), (11, "0 3"),
        (12, "-4 1"), (13, "-2 1"), (14, "-4 1"), (15, "0 1"), (16, "2 1")
    };

    // Takes tool N from its button, moves it over the targets, then lets it go.
    static string Drag(int tool, string moves) => "down 0 -5\ncall SpaManager.DragX " + tool + "\nmove " + moves + "\nup\n";

    /// <summary>
    /// Counts held tool copies, named itemInstance[n](Clone), in the scene.
    /// </summary>
    static int Tools => Host.sceneObjects.Count(o => o.name.StartsWith("itemInstance"));

    [Fact]
    public void ADraggedToolFollowsThePointerHidesItsButtonAndActsOnItsTarget()
    {
        Play(ToSpa + "down 0 -5\ncall SpaManager.DragX 0\nmove -4 3");
        Assert.Equal(new Vector3(-4, 3, 0), Find("itemInstance[0](Clone)").transform.position);
        Assert.False(Find("listBtnItem[0]").activeSelf);
        // Reaching its target already triggers bot0 and both sounds before the tool is released.
        Assert.Equal("show", Get<Animator>("bot0").lastTrigger);
        Assert.Equal("listSound[26]", Get<AudioSource>("audio3").clip.name);
        Assert.Equal("listSound[13]", Get<AudioSource>("audio2").clip.name);

        Play("up");
        Assert.True(Find("listBtnItem[0]").activeSelf);
        // Releasing restores the button and removes the copy.
        Assert.Equal(0, Tools);
    }

    [Fact]
    public void AllSeventeenStepsShowFinishAndItsPopupRaisesTheStepToTheMakeUp()
    {
        Play(ToSpa + string.Concat(steps.Take(16).Select(s => Drag(s.tool, s.moves))));
        // Sixteen steps are not enough; only the seventeenth, tool 16 over 2 1, shows Finish and
        // changes longmay, mun and dust.
        Assert.False(Find("btnFinish").activeSelf);
        Play(Drag(16, "2 1"));
        Assert.True(Find("btnFinish").activeSelf);
        Assert.True(Get<Animator>("longmay").enabled);
        Assert.Equal(0, Get<SpriteRenderer>("mun").color.a);
        Assert.False(Find("dust").activeSelf);

        // Tool 17 dropped at 0 0 opens the finish popup, and BntFinish then grows it to full
        // scale.
        Play(Drag(17, "0 0"));
        GameObject popup = Find("popupFinish");
        Assert.True(popup.activeSelf);
        Play("call SpaManager.BntFinish\nwait 1");
        Assert.Equal(1, popup.transform.localScale.x, 3);
        Assert.True(popup.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Find("btnFinish").activeSelf);

        string output = Play("call PopupFinishManager.ButtonFinish 2\nwait 3");
        // ButtonFinish 2 raises the step to 4, the level at which the map opens the make-up.
        Assert.Equal(4, Pref("introManageridStep"));
        Assert.Contains("scene ScenesIntro", output);
        Assert.Contains("scene ScenesMakeUp", Play("tap -1 0\nwait 3"));
    }

    [Fact]
    public void ThePickedFruitGoesOnTheFruitToolAndTheEyes()
    {
        Play(ToSpa + "call SpaManager.ClickX 2\ndown 0 -5\ncall SpaManager.DragX 13");

        // ClickX 2 sets index 2 in two sprite lists: listSpriteFruit on the button,
        // listSpriteItemFruit on the tool and both eyes.
        Assert.Equal("listSpriteFruit[2]", Get<Image>("itemFruit").sprite.name);
        Assert.True(Find("popupItem13").activeSelf);
        Assert.Equal("listSpriteItemFruit[2]", Sprite("itemInstance[13](Clone)"));
        Assert.Equal("listSpriteItemFruit[2]", Sprite("eyesFruit"));
        Assert.Equal("listSpriteItemFruit[2]", Sprite("eyesFruit.child"));
    }

    [Fact]
    public void ThePairedToolActsOnlyAfterItsFirstHalf()
    {
        // Tools 1, 10 and 14 dragged without their first halves leave bot0, mun, matna and Prev
        // unchanged.
        Play(ToSpa + Drag(1, "-4 3") + Drag(10, "4 3") + Drag(14, "-4 1"));
        Assert.Null(Get<Animator>("bot0").lastTrigger);
        Assert.Equal(1, Get<SpriteRenderer>("mun").color.a);
        Assert.Null(Get<Animator>("matna").lastTrigger);
        Assert.False(Find("btPrev").activeSelf);

        // After tool 12, the same drag of tool 14 hides matna, so 12 is its first half.
        Play(Drag(12, "-4 1") + Drag(14, "-4 1"));
        Assert.Equal("hide", Get<Animator>("matna").lastTrigger);
    }

    [Fact]
    public void TheStepEffectAppearsOnlyIfTheToolIsHeldThroughItsDelay()
    {
        // Each Drag releases at once; this way tool 13 leaves no effect, while tool 5 does, at 0
        // -0.5.
        Play(ToSpa + Drag(13, "-2 1"));
        Assert.DoesNotContain(Host.sceneObjects, o => o.name == "effectFinishStep(Clone)");

        Play(Drag(5, "0 3"));
        Assert.Equal(new Vector3(0, -0.5f, 0), Find("effectFinishStep(Clone)").transform.position);
    }

    [Fact]
    public void NextShowsOnceAPairIsDoneAndPrevWhileAnEarlierPairIsNot()
    {
        // Tool 0 alone shows Prev and keeps Next hidden, and tool 1 completes the pair.
        Play(ToSpa + Drag(0, "-4 3"));
        Assert.False(Find("btNext").activeSelf);
        Assert.True(Find("btPrev").activeSelf);

        Play(Drag(1, "-4 3"));
        Assert.True(Find("btNext").activeSelf);
    }

    [Fact]
    public void OnlyOneToolIsHeldAtATime()
    {
        // A second DragX while tool 0 is held creates no second copy.
        Play(ToSpa + "down 0 -5\ncall SpaManager.DragX 0\ncall SpaManager.DragX 1\nmove 5 5");
        Assert.Equal(1, Tools);

        Play("up\ndown 0 -5\ncall SpaManager.DragX 1\nmove 5 5");
        Assert.Equal("itemInstance[1](Clone)", Host.sceneObjects.Single(o => o.name.StartsWith("itemInstance")).name);
    }

    [Fact]
    public void TheFinishPopupNeverLowersTheStepReplaysAndHides()
    {
        // Step 5 is stored first, so ButtonFinish 2 must keep it rather than set 4.
        PlayerPrefs.SetInt("introManageridStep", 5);
        Play(ToSpa + Drag(17, "0 0") + "call SpaManager.BntFinish\ncall PopupFinishManager.HideDialog\nwait 1");
        GameObject popup = Find("popupFinish");
        Assert.Equal(0, popup.transform.localScale.x, 3);
        Assert.False(popup.transform.GetChild(0).gameObject.activeSelf);

        // ButtonControoler 3 reloads the spa scene.
        string output = Play("call PopupFinishManager.ButtonControoler 3\nwait 0.5\ncall PopupFinishManager.ButtonFinish 2\nwait 3");
        Assert.Equal(5, Pref("introManageridStep"));
        Assert.Contains("scene ScenesSpa", output);
    }
}
