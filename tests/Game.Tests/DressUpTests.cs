/*
 * Drives the dress-up scene through player commands: each test seeds PlayerPrefs, plays from the
 * intro into dress up, calls DressUpManager button methods, and reads back placeholders by the
 * names Scenes gives them (field name plus index, with ".child" for the child). Later Play calls
 * in one test go on from where the earlier ones left the scene, so the steps within a test depend
 * on their order.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class DressUpTests : PlayerTest
{
    /// <summary>
    /// Tapping (1, 0) hits the intro's "dressup" target, and 3 s (90 frames) lets the next scene
    /// load.
    /// </summary>
    const string ToDressUp = ToIntro + "tap 1 0\nwait 3\n";

    /// <summary>
    /// xUnit builds a new instance per test, so this saved step is in place before every test's
    /// first Play.
    /// </summary>
    public DressUpTests() => PlayerPrefs.SetInt("introManageridStep", 5);

    /// <summary>
    /// Checks activeSelf only; a hidden parent does not make this false.
    /// </summary>
    static bool Shown(string name) => Find(name).activeSelf;

    [Fact]
    public void TheSavedMakeUpIsOnTheCharacterAndTheGlassLocksAreDrawn()
    {
        PlayerPrefs.SetInt("makeupmanageridToc", 3);
        PlayerPrefs.SetInt("makeupmanageridMi", 2);
        PlayerPrefs.SetInt("makeupmanageridMaHong", 1);
        PlayerPrefs.SetInt("makeupmanageridMoi", 2);

        Play(ToDressUp);

        Assert.Equal("listSpriteToc[3]", Sprite("listBodyParts[0]"));
        Assert.Equal("listSpriteLenMat[0]", Sprite("listBodyParts[1]"));
        // listBodyParts[3] starts hidden in dress up, so its being shown comes from the saved mi,
        // while [4] stays hidden.
        Assert.True(Shown("listBodyParts[3]"));
        Assert.Equal("listSpriteMi[1]", Sprite("listBodyParts[3]"));
        Assert.False(Shown("listBodyParts[4]"));
        Assert.Equal("listSpriteMa[0]", Sprite("listBodyParts[6]"));
        Assert.Equal("listSpriteMoi[2]", Sprite("listBodyParts[7]"));
        // Lock icons are the ".child" of each item button: glass 1 is unlocked, glass 2 is locked.
        Assert.False(Shown("listBtnItemGlass[1].child"));
        Assert.True(Shown("listBtnItemGlass[2].child"));
    }

    [Fact]
    public void ACategoryShowsOnlyItsListAndDrawsItsLocks()
    {
        Play(ToDressUp + "call DressUpManager.BtnListItem 6");

        // Only listItem[6] is active among the first seven.
        Assert.Equal(new[] { false, false, false, false, false, false, true }, Enumerable.Range(0, 7).Select(i => Shown("listItem[" + i + "]")));
        Assert.False(Shown("listBtnItemBag[1].child"));
    }

    [Fact]
    public void ALongDressHidesTheTopAndShortDressUntilItIsTakenOff()
    {
        Play(ToDressUp + "call DressUpManager.BtnItemShort 1\ncall DressUpManager.BtnItemLongDress 2");
        Assert.Equal("spriteShort[1]", Sprite("characterShort"));
        Assert.Equal("spriteLongDress[2]", Sprite("characterLongDress"));
        Assert.Equal((true, false, false), (Shown("characterLongDress"), Shown("characterShort"), Shown("characterShortDress")));

        // Tapping the worn long dress again takes it off and brings back the top and short dress.
        Play("call DressUpManager.BtnItemLongDress 2");
        Assert.Equal((false, true, true), (Shown("characterLongDress"), Shown("characterShort"), Shown("characterShortDress")));

        Play("call DressUpManager.BtnItemLongDress 1\ncall DressUpManager.BtnItemShortDress 2");
        Assert.Equal("spriteShortDress[2]", Sprite("characterShortDress"));
        // A short dress chosen after a long dress takes the long dress off again.
        Assert.Equal((false, true, true), (Shown("characterLongDress"), Shown("characterShort"), Shown("characterShortDress")));
    }

    [Fact]
    public void OneBagIsWornOnItsSideAndTheWornItemComesOffWhenTappedAgain()
    {
        // Lock keys number each item one less than its id (shoe 3 saves listIDLockShoe2 below), so
        // this unlocks bag 7 for the second call.
        PlayerPrefs.SetInt("listIDLockBag6", 1);
        Play(ToDressUp + "call DressUpManager.BtnItemBag 2");
        Assert.Equal("spriteBag[2]", Sprite("characterBagLeft"));
        Assert.Equal((true, false), (Shown("characterBagLeft"), Shown("characterBagRight")));

        // Bag 7 goes on the right and takes bag 2 off the left, so only one bag is worn at a time.
        Play("call DressUpManager.BtnItemBag 7");
        Assert.Equal("spriteBag[7]", Sprite("characterBagRight"));
        Assert.Equal((false, true), (Shown("characterBagLeft"), Shown("characterBagRight")));

        Play("call DressUpManager.BtnItemBag 7\ncall DressUpManager.BtnItemGlass 1");
        Assert.False(Shown("characterBagRight"));
        Assert.True(Shown("characterGlass"));
        Play("call DressUpManager.BtnItemGlass 1");
        Assert.False(Shown("characterGlass"));
    }

    [Fact]
    public void ALockedItemOpensTheVideoPopupAndStaysLockedWithNoAd()
    {
        Play(ToDressUp + "call DressUpManager.BtnListItem 5\ncall DressUpManager.BtnItemShoe 3");
        // AdNetwork.fills is left unset here, so OK on the video popup saves no unlock.
        Assert.True(Shown("popupReWardVideo"));

        Play("call DressUpManager.BtnOKPopupRewardVideo\ncall DressUpManager.BtnItemShoe 3");
        Assert.False(PlayerPrefs.HasKey("listIDLockShoe2"));
        Assert.Null(Get<SpriteRenderer>("characterShoe").sprite);
        Assert.True(Shown("popupReWardVideo"));
    }

    [Fact]
    public void AWatchedVideoUnlocksTheSlotOfTheOpenCategory()
    {
        AdNetwork.fills = true;
        Play(ToDressUp + "call DressUpManager.BtnListItem 5\ncall DressUpManager.BtnItemShoe 3\ncall DressUpManager.BtnOKPopupRewardVideo");
        // Shoe 3's lock is saved under index 2, and its lock icon is hidden.
        Assert.Equal(1, Pref("listIDLockShoe2"));
        Assert.False(Shown("listBtnItemShoe[2].child"));

        Play("call DressUpManager.BtnItemShoe 3");
        Assert.Equal("spriteShoe[3]", Sprite("characterShoe"));

        // A second video in the same visit, then one after the scene is left and opened again.
        Play("call DressUpManager.BtnItemShoe 4\ncall DressUpManager.BtnOKPopupRewardVideo");
        Assert.Equal(1, Pref("listIDLockShoe3"));
        // Declining shoe 5, going home and back through the intro, then unlocking bag 4 saves
        // listIDLockBag3 but nothing for shoe 5.
        Play("call DressUpManager.BtnItemShoe 5\ncall DressUpManager.BtnNoPopupRewardVideo\ncall SettingController.BtnHome\nwait 3\ntap 1 0\nwait 3\n"
            + "call DressUpManager.BtnListItem 6\ncall DressUpManager.BtnItemBag 4\ncall DressUpManager.BtnOKPopupRewardVideo");
        Assert.Equal(1, Pref("listIDLockBag3"));
        Assert.False(PlayerPrefs.HasKey("listIDLockShoe4"));
    }

    [Fact]
    public void NextStoresTheOutfitAndTheFilmStudioRebuildsItWithTheMakeUp()
    {
        PlayerPrefs.SetInt("makeupmanageridVeMat", 2);
        Play(ToDressUp + "call DressUpManager.BtnItemGlass 2\ncall DressUpManager.BtnItemShort 1\ncall DressUpManager.BtnItemBag 1\n"
            + "call DressUpManager.BtnNextScenes\nwait 1");
        // Pieces that are not worn, the collar and the long dress, are saved as 0.
        Assert.Equal((2, 0, 1, 0, 1), (Pref("dressupmanageridGlass"), Pref("dressupmanageridCollar"), Pref("dressupmanageridShort"),
            Pref("dressupmanageridLongDress"), Pref("dressupmanageridBag")));
        Assert.False(Shown("btnFinish"));
        Assert.True(Shown("popupFinish.child"));

        // ButtonFinish returns to the intro, where (3, 0) is the "filmstudio" target.
        string output = Play("call PopupFinishManager.ButtonFinish 2\nwait 3\ntap 3 0\nwait 3");
        Assert.Contains("scene ScenesIntro", output);
        Assert.Contains("scene ScenesFilmStudio", output);
        Assert.Equal("listSpriteVeMat[1]", Sprite("listBodyParts[5]"));
        Assert.Equal("spriteGlass[2]", Sprite("listBodyParts[7]"));
        // The film studio starts [7], [8], [13] and [14] hidden, so the glass and bag shown here
        // were put back by the game, on [7] and [13] only.
        Assert.Equal((true, false), (Shown("listBodyParts[7]"), Shown("listBodyParts[8]")));
        Assert.Equal("spriteShort[2]", Sprite("listBodyParts[9]"));
        Assert.Equal((true, true, false), (Shown("listBodyParts[9]"), Shown("listBodyParts[10]"), Shown("listBodyParts[11]")));
        Assert.Equal("spriteBag[1]", Sprite("listBodyParts[13]"));
        Assert.Equal((true, false), (Shown("listBodyParts[13]"), Shown("listBodyParts[14]")));
    }
}
