/*
 * Runs the dress-up screen: category buttons switch which item panel is shown, item buttons put
 * clothing sprites on the character, and taps on locked items open a rewarded-video popup. Lock
 * state lives in seven int arrays of 11 entries, 1 for open and 0 for locked, loaded from
 * PlayerPrefs at Start with the first two slots of each category open by default. A locked tap
 * stores its slot in idItemX, with the category already held in idItemY by BtnListItem; the ad's
 * reward callback then unlocks that slot, saves it and redraws the lock overlays. BtnNextScenes
 * saves the chosen clothing ids under keys that FilmStudioManager.LoadCharacter reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class DressUpManager : MonoBehaviour
{
    private ControllerSound controllerSound;

    private bool doClick;

    /// <summary>
    /// True for one second after delayMusic starts, which keeps item taps from stacking random
    /// clips on source 3.
    /// </summary>
    private bool checkMusic;
    /// <summary>
    /// Zero-based slot of the locked item last tapped; the reward handler unlocks this slot in
    /// category idItemY.
    /// </summary>
    private int idItemX;
    /// <summary>
    /// Category of the open item panel, 0 for glass up to 6 for bag in the order of the reward
    /// switch; only BtnListItem sets it.
    /// </summary>
    private int idItemY;
    /// <summary>
    /// Chosen item per category, in the 1-based ids the buttons pass. Glass, collar, long dress and
    /// bag toggle back to 0, meaning nothing worn. These ids index the sprite arrays directly, so
    /// entry 0 of each sprite array sits under that none value.
    /// </summary>
    public int idGlass;
    public int idCollar;
    public int idShort;
    public int idShortDress;
    public int idLongDress;
    public int idShoe;
    public int idBag;

    /// <summary>
    /// One item panel per category, indexed by category id; listBtnItem holds the category buttons
    /// under the same index, used for the click effect position.
    /// </summary>
    public GameObject[] listItem;
    public GameObject[] listBtnItem;
    /// <summary>
    /// Spawn points for the item click effects: 0 to 5 follow the categories, 6 is the right-hand
    /// bag and 7 the left-hand bag.
    /// </summary>
    public GameObject[] listBodyPartsDressUp;

    public GameObject characterGlass;
    public GameObject characterCollar;
    public GameObject characterShort;
    public GameObject characterShortDress;
    public GameObject characterLongDress;
    public GameObject characterShoe;
    public GameObject characterBagRight;
    public GameObject characterBagLeft;

    public Sprite[] spriteGlass;
    public Sprite[] spriteCollar;
    public Sprite[] spriteShort;
    public Sprite[] spriteShortDress;
    public Sprite[] spriteLongDress;
    public Sprite[] spriteShoe;
    public Sprite[] spriteBag;

    /// <summary>
    /// Start replaces these with new arrays of 11, so values set in the inspector are lost; a slot
    /// index is the button id minus 1.
    /// </summary>
    public int[] listIDLockGlass;
    public int[] listIDLockCollar;
    public int[] listIDLockShort;
    public int[] listIDLockShortDress;
    public int[] listIDLockLongDress;
    public int[] listIDLockShoe;
    public int[] listIDLockBag;

    /// <summary>
    /// Child 0 of each button is its lock overlay; each list needs at least 11 entries because
    /// LoadSpriteItem walks the whole lock array.
    /// </summary>
    public GameObject[] listBtnItemGlass;
    public GameObject[] listBtnItemCollar;
    public GameObject[] listBtnItemShort;
    public GameObject[] listBtnItemShortDress;
    public GameObject[] listBtnItemLongDress;
    public GameObject[] listBtnItemShoe;
    public GameObject[] listBtnItemBag;

    public GameObject popupReWardVideo;


    /// <summary>
    /// Makeup ids that LoadSprite overwrites from PlayerPrefs at Start.
    /// </summary>
    public int idToc;
    public int idLenMat;
    public int idLineMat;
    public int idMi;
    public int idPhanMat;
    public int idVeMat;
    public int idMaHong;
    public int idMoi;

    /// <summary>
    /// Makeup renderers in the order LoadSprite fills them: 0 to 2 and 7 take direct ids, 3 to 6
    /// take offset ids.
    /// </summary>
    public GameObject[] listBodyParts;
    public Sprite[] listSpriteToc, listSpriteLenMat, listSpriteLineMat, listSpriteMi;
    public Sprite[] listSpritePhanMat, listSpriteVeMat, listSpriteMa, listSpriteMoi;

    public GameObject popupFinish;
    public GameObject popupListItem;
    public GameObject popupListItem1;
    public GameObject btnFinish;

    public GameObject effectClickItem;
    public GameObject effectGlass;
    public GameObject effectCollar;
    public GameObject effectTshort;
    public GameObject effectShortDress;
    public GameObject effectLongDress;
    public GameObject effectShoe;
    public GameObject effectBag;

    private RewardBasedVideoAd rewardBasedVideo;

    // Use this for initialization
    void Start()
    {
        // The lock arrays must exist before LoadItem fills them and LoadSpriteItem reads them;
        // only the category 0 overlays are drawn here, and the others when their panel is opened
        // through BtnListItem.
        listIDLockGlass = new int[11];
        listIDLockCollar = new int[11];
        listIDLockShort = new int[11];
        listIDLockShortDress = new int[11];
        listIDLockLongDress = new int[11];
        listIDLockShoe = new int[11];
        listIDLockBag = new int[11];

        controllerSound = ControllerSound.Instance;
        LoadSprite();
        LoadItem();
        LoadSpriteItem(0);
        // The shared rewarded-video instance reports a reward to HandleRewardBasedVideoRewarded,
        // which unlocks the pending item, and a close to HandleRewardBasedVideoClosed, which asks
        // for the next ad.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.RequestRewardedVideo();
    }
    // The ad object outlives the scene, so a destroyed manager lets go of it.
    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed -= this.HandleRewardBasedVideoClosed;
    }
    // A shown video is used up, so the next one is asked for when it closes.
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        this.RequestRewardedVideo();
    }
    /// <summary>
    /// Unlocks slot idItemX of category idItemY, both in memory and under the array's key name plus
    /// the slot index. For example, a tap on locked glass button 3 leaves idItemX at 2, so this
    /// saves listIDLockGlass2 as 1. The reward's type and amount are only printed: any reward
    /// unlocks exactly one item, and an idItemY outside 0 to 6 unlocks nothing.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);

        switch (idItemY)
        {
            case 0:
                listIDLockGlass[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockGlass" + idItemX, 1);
                break;
            case 1:
                listIDLockCollar[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockCollar" + idItemX, 1);
                break;
            case 2:
                listIDLockShort[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockShort" + idItemX, 1);
                break;
            case 3:
                listIDLockShortDress[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockShortDress" + idItemX, 1);
                break;
            case 4:
                listIDLockLongDress[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockLongDress" + idItemX, 1);
                break;
            case 5:
                listIDLockShoe[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockShoe" + idItemX, 1);
                break;
            case 6:
                listIDLockBag[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockBag" + idItemX, 1);
                break;
        }
        // Redraws the current category so the lock overlay on the newly opened button goes away.
        LoadSpriteItem(idItemY);
    }
    /// <summary>
    /// Runs at Start and after every close, so that BtnOKPopupRewardVideo usually finds a loaded
    /// ad.
    /// </summary>
    private void RequestRewardedVideo()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }
    /// <summary>
    /// Each category reads one PlayerPrefs key per slot, named after its array plus the slot index.
    /// A key that was never saved gives 1 for slots 0 and 1 and 0 for the rest, so a new player's
    /// bag locks read 1, 1, 0, 0 and so on up to slot 10.
    /// </summary>
    private void LoadItem()
    {
        for (int i = 0; i < listIDLockGlass.Length; i++)
        {
            if (i <= 1)
            {
                listIDLockGlass[i] = PlayerPrefs.GetInt("listIDLockGlass" + i, 1);
            }
            else
            {
                listIDLockGlass[i] = PlayerPrefs.GetInt("listIDLockGlass" + i, 0);
            }
        }
        for (int i = 0; i < listIDLockCollar.Length; i++)
        {
            if (i <= 1)
            {
                listIDLockCollar[i] = PlayerPrefs.GetInt("listIDLockCollar" + i, 1);
            }
            else
            {
                listIDLockCollar[i] = PlayerPrefs.GetInt("listIDLockCollar" + i, 0);
            }
        }
        for (int i = 0; i < listIDLockShort.Length; i++)
        {
            if (i <= 1)
            {
                listIDLockShort[i] = PlayerPrefs.GetInt("listIDLockShort" + i, 1);
            }
            else
            {
                listIDLockShort[i] = PlayerPrefs.GetInt("listIDLockShort" + i, 0);
            }
        }
        for (int i = 0; i < listIDLockShortDress.Length; i++)
        {
            if (i <= 1)
            {
                listIDLockShortDress[i] = PlayerPrefs.GetInt("listIDLockShortDress" + i, 1);
            }
            else
            {
                listIDLockShortDress[i] = PlayerPrefs.GetInt("listIDLockShortDress" + i, 0);
            }
        }
        for (int i = 0; i < listIDLockLongDress.Length; i++)
        {
            if (i <= 1)
            {
                listIDLockLongDress[i] = PlayerPrefs.GetInt("listIDLockLongDress" + i, 1);
            }
            else
            {
                listIDLockLongDress[i] = PlayerPrefs.GetInt("listIDLockLongDress" + i, 0);
            }
        }
        for (int i = 0; i < listIDLockShoe.Length; i++)
        {
            if (i <= 1)
            {
                listIDLockShoe[i] = PlayerPrefs.GetInt("listIDLockShoe" + i, 1);
            }
            else
            {
                listIDLockShoe[i] = PlayerPrefs.GetInt("listIDLockShoe" + i, 0);
            }
        }
        for (int i = 0; i < listIDLockBag.Length; i++)
        {
            if (i <= 1)
            {
                listIDLockBag[i] = PlayerPrefs.GetInt("listIDLockBag" + i, 1);
            }
            else
            {
                listIDLockBag[i] = PlayerPrefs.GetInt("listIDLockBag" + i, 0);
            }
        }
    }
    /// <summary>
    /// Shows the lock overlay on every button whose slot is 0 and hides it where the slot is open;
    /// an id outside 0 to 6 changes nothing. Button i is checked against lock slot i, while the
    /// item handlers check slot idBtn - 1, so the button at index i must pass i + 1 for overlay and
    /// lock to agree.
    /// </summary>
    void LoadSpriteItem(int idItem)
    {
        switch (idItem)
        {
            case 0://Glass
                for (int i = 0; i < listIDLockGlass.Length; i++)
                {
                    if (listIDLockGlass[i] == 0)
                    {
                        listBtnItemGlass[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        listBtnItemGlass[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                break;
            case 1://Collar
                for (int i = 0; i < listIDLockCollar.Length; i++)
                {
                    if (listIDLockCollar[i] == 0)
                    {
                        listBtnItemCollar[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        listBtnItemCollar[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                break;
            case 2://Short
                for (int i = 0; i < listIDLockShort.Length; i++)
                {
                    if (listIDLockShort[i] == 0)
                    {
                        listBtnItemShort[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        listBtnItemShort[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                break;
            case 3://ShortDress
                for (int i = 0; i < listIDLockShortDress.Length; i++)
                {
                    if (listIDLockShortDress[i] == 0)
                    {
                        listBtnItemShortDress[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        listBtnItemShortDress[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                break;
            case 4://LongDress
                for (int i = 0; i < listIDLockLongDress.Length; i++)
                {
                    if (listIDLockLongDress[i] == 0)
                    {
                        listBtnItemLongDress[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        listBtnItemLongDress[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                break;
            case 5://Shoe
                for (int i = 0; i < listIDLockShoe.Length; i++)
                {
                    if (listIDLockShoe[i] == 0)
                    {
                        listBtnItemShoe[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        listBtnItemShoe[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                break;
            case 6://Bag
                for (int i = 0; i < listIDLockBag.Length; i++)
                {
                    if (listIDLockBag[i] == 0)
                    {
                        listBtnItemBag[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        listBtnItemBag[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                break;
        }
    }
    #region ButtonEvent
    /// <summary>
    /// If no ad has loaded yet, the popup just closes and nothing is unlocked; a later tap on the
    /// locked item opens the popup again.
    /// </summary>
    public void BtnOKPopupRewardVideo()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        popupReWardVideo.SetActive(false);
    }
    public void BtnNoPopupRewardVideo()
    {
        popupReWardVideo.SetActive(false);
    }
    /// <summary>
    /// Only the ids are stored, not which bag renderer was used; the reader works out the side
    /// again from the bag id.
    /// </summary>
    public void SaveID()
    {
        PlayerPrefs.SetInt("dressupmanageridGlass", idGlass);
        PlayerPrefs.SetInt("dressupmanageridCollar", idCollar);
        PlayerPrefs.SetInt("dressupmanageridShort", idShort);
        PlayerPrefs.SetInt("dressupmanageridShortDress", idShortDress);
        PlayerPrefs.SetInt("dressupmanageridLongDress", idLongDress);
        PlayerPrefs.SetInt("dressupmanageridShoe", idShoe);
        PlayerPrefs.SetInt("dressupmanageridBag", idBag);
        MonoBehaviour.print("Save: " + idShort);
        MonoBehaviour.print("Save: " + idShortDress);
    }
    /// <summary>
    /// PlayerPrefs.GetInt gives 0 for a key that was never saved. Each id must stay within its
    /// sprite array, and an offset id may equal the array length at most, or the assignment throws;
    /// for example, idMi 3 draws listSpriteMi[2].
    /// </summary>
    public void LoadSprite()
    {
        idToc = PlayerPrefs.GetInt(("makeupmanageridToc"));
        idLenMat = PlayerPrefs.GetInt(("makeupmanageridLenMat"));
        idLineMat = PlayerPrefs.GetInt("makeupmanageridLineMat");
        idMi = PlayerPrefs.GetInt("makeupmanageridMi");
        idPhanMat = PlayerPrefs.GetInt("makeupmanageridPhanMat");
        idVeMat = PlayerPrefs.GetInt("makeupmanageridVeMat");
        idMaHong = PlayerPrefs.GetInt("makeupmanageridMaHong");
        idMoi = PlayerPrefs.GetInt("makeupmanageridMoi");

        // Hair, eyelid, eyeliner and lips index their arrays directly, so id 0 is a real sprite.
        listBodyParts[0].GetComponent<SpriteRenderer>().sprite = listSpriteToc[idToc];
        listBodyParts[1].GetComponent<SpriteRenderer>().sprite = listSpriteLenMat[idLenMat];
        listBodyParts[2].GetComponent<SpriteRenderer>().sprite = listSpriteLineMat[idLineMat];
        listBodyParts[7].GetComponent<SpriteRenderer>().sprite = listSpriteMoi[idMoi];
        // For lashes to blush (parts 3 to 6), 0 means none and id n maps to sprite n - 1; the part
        // stays in its scene state when the id is 0.
        if (idMi > 0)
        {
            listBodyParts[3].SetActive(true);
            listBodyParts[3].GetComponent<SpriteRenderer>().sprite = listSpriteMi[idMi - 1];
        }
        if (idPhanMat > 0)
        {
            listBodyParts[4].SetActive(true);
            listBodyParts[4].GetComponent<SpriteRenderer>().sprite = listSpritePhanMat[idPhanMat - 1];
        }
        if (idVeMat > 0)
        {
            listBodyParts[5].SetActive(true);
            listBodyParts[5].GetComponent<SpriteRenderer>().sprite = listSpriteVeMat[idVeMat - 1];
        }
        if (idMaHong > 0)
        {
            listBodyParts[6].SetActive(true);
            listBodyParts[6].GetComponent<SpriteRenderer>().sprite = listSpriteMa[idMaHong - 1];
        }
    }
    /// <summary>
    /// Hides every panel and then shows the chosen one, so only one panel is visible. It also sets
    /// the category that a later reward will unlock into, and resets idItemX to 0 until a locked
    /// item is tapped.
    /// </summary>
    public void BtnListItem(int idBtn)
    {
        controllerSound.Sound1(7);
        Instantiate(effectClickItem, listBtnItem[idBtn].transform.position, Quaternion.identity);
        for (int i = 0; i < listItem.Length; i++)
        {
            listItem[i].SetActive(false);
        }
        listItem[idBtn].SetActive(true);
        idItemX = 0;
        idItemY = idBtn;
        LoadSpriteItem(idItemY);
    }
    /// <summary>
    /// Buttons pass 1-based ids, so the lock check uses idBtn - 1 and the sprite uses idBtn.
    /// Tapping the glasses already worn takes them off: with idGlass at 3, tapping 3 sets 0 and
    /// hides the renderer, while tapping 5 shows spriteGlass[5].
    /// </summary>
    public void BtnItemGlass(int idBtn)
    {
        if (listIDLockGlass[idBtn - 1] == 0)
        {
            idItemX = idBtn - 1;
            popupReWardVideo.SetActive(true);
        }
        else
        {
            // A random clip starts only if none has started within the last second; the click on
            // source 1 plays on every tap.
            if (!checkMusic)
            {
                StartCoroutine(delayMusic());
            }
            controllerSound.Sound1(8);
            Instantiate(effectGlass, listBodyPartsDressUp[0].transform.position, Quaternion.identity);
            if (idGlass != idBtn)
            {
                this.idGlass = idBtn;
                characterGlass.GetComponent<SpriteRenderer>().sprite = spriteGlass[idBtn];
                characterGlass.SetActive(true);
            }
            else
            {
                this.idGlass = 0;
                characterGlass.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Follows the same lock, toggle and effect rules as the glasses, using effect position 1.
    /// </summary>
    public void BtnItemCollar(int idBtn)
    {
        if (listIDLockCollar[idBtn - 1] == 0)
        {
            idItemX = idBtn - 1;
            popupReWardVideo.SetActive(true);
        }
        else
        {
            if (!checkMusic)
            {
                StartCoroutine(delayMusic());
            }
            controllerSound.Sound1(8);
            Instantiate(effectCollar, listBodyPartsDressUp[1].transform.position, Quaternion.identity);
            if (idCollar != idBtn)
            {
                this.idCollar = idBtn;
                characterCollar.GetComponent<SpriteRenderer>().sprite = spriteCollar[idBtn];
                characterCollar.SetActive(true);
            }
            else
            {
                this.idCollar = 0;
                characterCollar.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Does not toggle: the tapped id is always kept and drawn. A short brings back the short and
    /// short-dress renderers together and hides the long dress.
    /// </summary>
    public void BtnItemShort(int idBtn)
    {
        if (listIDLockShort[idBtn - 1] == 0)
        {
            idItemX = idBtn - 1;
            popupReWardVideo.SetActive(true);
        }
        else
        {
            this.idShort = idBtn;

            if (!checkMusic)
            {
                StartCoroutine(delayMusic());
            }
            controllerSound.Sound1(8);
            Instantiate(effectTshort, listBodyPartsDressUp[2].transform.position, Quaternion.identity);
            characterShort.GetComponent<SpriteRenderer>().sprite = spriteShort[idBtn];
            // Short and short dress are shown as a pair in place of the long dress;
            // BtnItemLongDress swaps them back.
            characterLongDress.SetActive(false);
            characterShort.SetActive(true);
            characterShortDress.SetActive(true);
        }
    }
    /// <summary>
    /// Works like BtnItemShort but sets the short-dress sprite, again showing both pieces and
    /// hiding the long dress.
    /// </summary>
    public void BtnItemShortDress(int idBtn)
    {
        if (listIDLockShortDress[idBtn - 1] == 0)
        {
            idItemX = idBtn - 1;
            popupReWardVideo.SetActive(true);
        }
        else
        {
            this.idShortDress = idBtn;

            if (!checkMusic)
            {
                StartCoroutine(delayMusic());
            }
            controllerSound.Sound1(8);
            Instantiate(effectShortDress, listBodyPartsDressUp[3].transform.position, Quaternion.identity);
            characterShortDress.GetComponent<SpriteRenderer>().sprite = spriteShortDress[idBtn];
            characterLongDress.SetActive(false);
            characterShort.SetActive(true);
            characterShortDress.SetActive(true);
        }
    }
    /// <summary>
    /// Toggles like the glasses and also swaps outfits. A new id shows the long dress and hides the
    /// short pair. Tapping the same id again sets 0, shows the short pair and hides the long dress.
    /// </summary>
    public void BtnItemLongDress(int idBtn)
    {
        if (listIDLockLongDress[idBtn - 1] == 0)
        {
            idItemX = idBtn - 1;
            popupReWardVideo.SetActive(true);
        }
        else
        {
            if (!checkMusic)
            {
                StartCoroutine(delayMusic());
            }
            controllerSound.Sound1(8);
            Instantiate(effectLongDress, listBodyPartsDressUp[4].transform.position, Quaternion.identity);
            if (idLongDress != idBtn)
            {
                this.idLongDress = idBtn;
                characterLongDress.GetComponent<SpriteRenderer>().sprite = spriteLongDress[idBtn];
                characterLongDress.SetActive(true);
                characterShort.SetActive(false);
                characterShortDress.SetActive(false);
            }
            else
            {
                this.idLongDress = 0;
                characterShort.SetActive(true);
                characterShortDress.SetActive(true);
                characterLongDress.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Always replaces the shoe sprite and never toggles; this method never activates or
    /// deactivates the shoe renderer.
    /// </summary>
    public void BtnItemShoe(int idBtn)
    {
        if (listIDLockShoe[idBtn - 1] == 0)
        {
            idItemX = idBtn - 1;
            popupReWardVideo.SetActive(true);
        }
        else
        {
            this.idShoe = idBtn;

            if (!checkMusic)
            {
                StartCoroutine(delayMusic());
            }
            controllerSound.Sound1(8);
            Instantiate(effectShoe, listBodyPartsDressUp[5].transform.position, Quaternion.identity);
            
            characterShoe.GetComponent<SpriteRenderer>().sprite = spriteShoe[idBtn];
            
        }
    }
    /// <summary>
    /// Ids 7, 8, 9 and 11 go to the right-hand renderer at effect position 6, and all others to the
    /// left-hand one at position 7. Setting one side hides the other, so after any tap at most one
    /// bag is shown. A single idBag covers both sides, and tapping the current id clears it.
    /// FilmStudioManager uses the same id list to choose its bag renderer.
    /// </summary>
    public void BtnItemBag(int idBtn)
    {
        if (listIDLockBag[idBtn - 1] == 0)
        {
            idItemX = idBtn - 1;
            popupReWardVideo.SetActive(true);
        }
        else
        {
            if (!checkMusic)
            {
                StartCoroutine(delayMusic());
            }
            controllerSound.Sound1(8);
            if (idBtn == 7 || idBtn == 8 || idBtn == 9 || idBtn == 11)
            {
                Instantiate(effectBag, listBodyPartsDressUp[6].transform.position, Quaternion.identity);
                if (idBag != idBtn)
                {
                    idBag = idBtn;
                    characterBagRight.GetComponent<SpriteRenderer>().sprite = spriteBag[idBtn];
                    characterBagRight.SetActive(true);
                    characterBagLeft.SetActive(false);
                }
                else
                {
                    idBag = 0;
                    characterBagRight.SetActive(false);
                }
            }
            else
            {
                Instantiate(effectBag, listBodyPartsDressUp[7].transform.position, Quaternion.identity);
                if (idBag != idBtn)
                {
                    idBag = idBtn;
                    characterBagLeft.GetComponent<SpriteRenderer>().sprite = spriteBag[idBtn];
                    characterBagLeft.SetActive(true);
                    characterBagRight.SetActive(false);
                }
                else
                {
                    idBag = 0;
                    characterBagLeft.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Saves first, so the ids are stored before the panels and the finish button are hidden and
    /// ShowDialog is called on popupFinish's PopupFinishManager.
    /// </summary>
    public void BtnNextScenes()
    {
        SaveID();
        controllerSound.Sound1(6);
        popupListItem.SetActive(false);
        popupListItem1.SetActive(false);
        btnFinish.SetActive(false);
        popupFinish.GetComponent<PopupFinishManager>().ShowDialog();
    }

    #endregion
    /// <summary>
    /// Random.Range with int bounds leaves out the upper one, so rd is 21 to 28. checkMusic stays
    /// true for one second of scaled time, and the item handlers skip new clips until it clears.
    /// </summary>
    IEnumerator delayMusic()
    {
        checkMusic = true;
        int rd = Random.Range(21, 29);
        controllerSound.Sound3(rd);
        yield return new WaitForSeconds(1);
        checkMusic = false;
    }
}
