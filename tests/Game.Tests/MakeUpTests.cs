/*
 * Exercises the make-up scene, reached from the map at step 4. Category popups slide in with lock
 * overlays, and items and brushes change the face. Video unlocks are stored per item, and Finish
 * saves every choice and raises the step so the dress-up opens. Locked items depend on whether the
 * ad network fills: with no fill the reward popup closes without storing an unlock.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MakeUpTests : PlayerTest
{
    const string ToMakeUp = ToIntro + "tap -1 0\nwait 3\n";

    /// <summary>
    /// Step 4 is the lowest at which the map opens the make-up scene, as MapTests shows.
    /// </summary>
    public MakeUpTests() => PlayerPrefs.SetInt("introManageridStep", 4);

    /// <summary>
    /// Counts brush copies in the scene, which the tests expect to drop to zero on release.
    /// </summary>
    static int Brushes => Host.sceneObjects.Count(o => o.name.StartsWith("listBtnBrush"));

    [Fact]
    public void ACategoryShowsOnlyItsPopupSlidingInWithItsLocks()
    {
        Play(ToMakeUp + "call MakeUpManager.BtnItem 1");
        GameObject popup = Find("listPopupItem[1]");
        // The popup starts 10 units below its rest and reaches it within 0.6 seconds.
        Assert.Equal(new Vector3(0, -10, 0), popup.transform.position);
        Play("wait 0.6");
        Assert.Equal(new Vector3(0, 0, 0), popup.transform.position);
        Assert.Equal(new[] { popup }, Host.sceneObjects.Where(o => o.name.StartsWith("listPopupItem") && o.name.EndsWith("]") && o.activeSelf));

        Assert.False(Find("listBtnItemLenMat[1].child").activeSelf);
        GameObject overlay = Find("listBtnItemLenMat[2].child");
        Assert.True(overlay.activeSelf);
        Assert.Equal("spriteLock", overlay.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AnItemPutsItsSpriteOnTheFaceWithTheEffectAndTheSounds()
    {
        Play(ToMakeUp + "call MakeUpManager.ClickItemToc 1\ncall MakeUpManager.ClickItemLineMat 1");

        // Toc item 1 shows sprite 2, while LineMat item 1 shows sprite 1, so each category maps
        // its indices its own way.
        Assert.Equal("listSpriteToc[2]", Sprite("listBodyParts[0]"));
        Assert.True(Find("listBodyParts[2]").activeSelf);
        Assert.Equal("listSpriteLineMat[1]", Sprite("listBodyParts[2]"));
        Assert.Equal(new Vector3(0, 1, 0), Find("effectStepHair(Clone)").transform.position);
        Assert.Equal("listSound[8]", Get<AudioSource>("audio1").clip.name);
        // The second sound is any of listSound 21 to 28, so only its range is checked.
        Assert.Matches(@"listSound\[2[1-8]\]", Get<AudioSource>("audio3").clip.name);
    }

    [Fact]
    public void FinishStoresEachChoiceWithItsOffsetAndRaisesTheStepToTheDressUp()
    {
        string[] categories = { "Toc", "LenMat", "LineMat", "PhanMat", "Mi", "VeMat", "Ma", "Moi", "KhuyenTai", "VuongMien" };
        Play(ToMakeUp + "call MakeUpManager.BtnItem 3\n" + string.Concat(categories.Select(c => "call MakeUpManager.ClickItem" + c + " 1\n"))
            + "call MakeUpManager.BntFinish\nwait 1");

        // Click 1 is stored as 1 or 2 depending on the category, and the Ma category is saved
        // under MaHong.
        Assert.Equal(new[] { 1, 1, 1, 2, 2, 2, 2, 1, 1, 1 }, new[] { "Toc", "LenMat", "LineMat", "PhanMat", "Mi", "VeMat", "MaHong", "Moi", "KhuyenTai", "VuongMien" }
            .Select(c => Pref("makeupmanagerid" + c)));
        Assert.False(Find("listPopupItem[3]").activeSelf);
        Assert.True(Find("popupFinish.child").activeSelf);

        string output = Play("call PopupFinishManager.ButtonFinish 2\nwait 3");
        // ButtonFinish 2 raises the step from 4 to 5, which the map needs before it opens the
        // dress-up.
        Assert.Equal(5, Pref("introManageridStep"));
        Assert.Contains("scene ScenesIntro", output);
        Assert.Contains("scene ScenesDressUp", Play("tap 1 0\nwait 3"));
    }

    [Fact]
    public void ALockedItemOpensTheVideoPopupAndStaysLockedWithNoAd()
    {
        Play(ToMakeUp + "call MakeUpManager.BtnItem 0\ncall MakeUpManager.ClickItemToc 2");
        GameObject popup = Find("popupReWardVideo");
        Assert.True(popup.activeSelf);

        Play("call MakeUpManager.BtnOKPopupRewardVideo");
        Assert.False(popup.activeSelf);
        // With no fill no unlock key is written, so a second click keeps the face bare and reopens
        // the popup.
        Assert.False(PlayerPrefs.HasKey("listIDLockToc2"));
        Play("call MakeUpManager.ClickItemToc 2");
        Assert.Null(Get<SpriteRenderer>("listBodyParts[0]").sprite);
        Assert.True(popup.activeSelf);

        Play("call MakeUpManager.BtnNoPopupRewardVideo");
        Assert.False(popup.activeSelf);
    }

    [Fact]
    public void AWatchedVideoUnlocksTheItemForLaterVisits()
    {
        AdNetwork.fills = true;
        Play(ToMakeUp + "call MakeUpManager.BtnItem 0\ncall MakeUpManager.ClickItemToc 2\ncall MakeUpManager.BtnOKPopupRewardVideo");
        Assert.Equal(1, Pref("listIDLockToc2"));
        Assert.False(Find("listBtnItemToc[2].child").activeSelf);
        Play("call MakeUpManager.ClickItemToc 3\ncall MakeUpManager.BtnOKPopupRewardVideo");
        Assert.Equal(1, Pref("listIDLockToc3"));

        // After the finish popup's control 4 and a wait, a tap on Toc 2 shows sprite 3, so the
        // unlock outlives the finish.
        Play("call MakeUpManager.BntFinish\ncall PopupFinishManager.ButtonControoler 4\nwait 3\ncall MakeUpManager.ClickItemToc 2");
        Assert.Equal("listSpriteToc[3]", Sprite("listBodyParts[0]"));
        Play("call MakeUpManager.ClickItemToc 4\ncall MakeUpManager.BtnOKPopupRewardVideo");
        Assert.Equal(1, Pref("listIDLockToc4"));
    }

    [Fact]
    public void ABrushWorksOnItsSpotsAndOnlyOneIsHeldAtATime()
    {
        // Selecting brush 1 after brush 0 and pressing leaves a single held copy, and the press at
        // -3 2 already hides makeup_linemat.
        Play(ToMakeUp + "call MakeUpManager.ClickItemBrush 0\ncall MakeUpManager.ClickItemBrush 1\ndown -3 2");
        Assert.Equal(1, Brushes);
        Assert.False(Find("makeup_linemat").activeSelf);
        // The moves then hide makeup_phanmat and show makeup_vemat, and releasing drops the copy.
        Play("move -1 2\nmove 3 2\nup");
        Assert.False(Find("makeup_phanmat").activeSelf);
        Assert.True(Find("makeup_vemat").activeSelf);
        Assert.Equal(0, Brushes);

        Play("call MakeUpManager.ClickItemBrush 1\ndown 1 2\nup\ncall MakeUpManager.ClickItemBrush 4\ndown 0 0\nup");
        Assert.Equal("listSpriteMi[1]", Sprite("listBodyParts[4]"));
        Assert.Equal("listSpriteMoi[0]", Sprite("listBodyParts[7]"));

        // Brushes 2 and 3 pressed on their own spots hide makeup_vemat and makeup_mahong again.
        Play("call MakeUpManager.ClickItemBrush 2\ndown 3 2\nup\ncall MakeUpManager.ClickItemBrush 3\ndown -2 0\nup");
        Assert.False(Find("makeup_vemat").activeSelf);
        Assert.False(Find("makeup_mahong").activeSelf);
    }
}
