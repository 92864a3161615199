/*
 * Rebuilds the finished character from the makeup and clothing ids in PlayerPrefs, then lets the
 * player pick a background and finish. LoadCharacter first decides which clothing renderers are
 * active from the ids, then assigns every sprite. The clothing ids come from DressUpManager.SaveID
 * and index this scene's sprite arrays, so the arrays in both scenes must line up.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FilmStudioManager : MonoBehaviour
{
    private ControllerSound controllerSound;

    public int idToc;
    public int idLenMat;
    public int idLineMat;
    public int idMi;
    public int idPhanMat;
    public int idVeMat;
    public int idMaHong;
    public int idGlass;
    public int idCollar;
    public int idShort;
    public int idShortDress;
    public int idLongDress;
    public int idShoe;
    public int idBag;
    /// <summary>
    /// Indices 0 to 6 are makeup, 7 glass, 8 collar, 9 short, 10 short dress, 11 long dress, 12
    /// shoe, and 13 and 14 the two bag renderers; the fixed indices below depend on this layout.
    /// </summary>
    public GameObject[] listBodyParts;
    public Sprite[] listSpriteToc, listSpriteLenMat, listSpriteLineMat, listSpriteMi, listSpritePhanMat, listSpriteVeMat, listSpriteMaHong;

    public Sprite[] spriteGlass;
    public Sprite[] spriteCollar;
    public Sprite[] spriteShort;
    public Sprite[] spriteShortDress;
    public Sprite[] spriteLongDress;
    public Sprite[] spriteShoe;
    public Sprite[] spriteBag;

    public GameObject bg;
    public Sprite[] listSpriteBackground;

    public GameObject btnFinish;
    public GameObject popupFinish;
    public GameObject[] listCanvas;

    // Use this for initialization
    void Start()
    {
        controllerSound = ControllerSound.Instance;
        LoadCharacter();
    }


    #region LoadGame
    public void LoadCharacter()
    {
        idToc = PlayerPrefs.GetInt(("makeupmanageridToc"));
        idLenMat = PlayerPrefs.GetInt(("makeupmanageridLenMat"));
        idLineMat = PlayerPrefs.GetInt("makeupmanageridLineMat");
        idMi = PlayerPrefs.GetInt("makeupmanageridMi");
        idPhanMat = PlayerPrefs.GetInt("makeupmanageridPhanMat");
        idVeMat = PlayerPrefs.GetInt("makeupmanageridVeMat");
        idMaHong = PlayerPrefs.GetInt("makeupmanageridMaHong");

        idGlass = PlayerPrefs.GetInt("dressupmanageridGlass");
        idCollar = PlayerPrefs.GetInt("dressupmanageridCollar");
        idShort = PlayerPrefs.GetInt("dressupmanageridShort");
        idShortDress = PlayerPrefs.GetInt("dressupmanageridShortDress");
        idLongDress = PlayerPrefs.GetInt("dressupmanageridLongDress");
        idShoe = PlayerPrefs.GetInt("dressupmanageridShoe");
        idBag = PlayerPrefs.GetInt("dressupmanageridBag");

        // Glass and collar are only ever switched on here; with id 0 they keep their scene state
        // and still get sprite 0.
        if (idGlass > 0)
        {
            listBodyParts[7].SetActive(true);
        }
        if (idCollar > 0)
        {
            listBodyParts[8].SetActive(true);
        }
        // A saved long dress hides the short pair; id 0 shows the short pair and hides the long
        // dress, matching the swap in DressUpManager.
        if (idLongDress > 0)
        {
            listBodyParts[9].SetActive(false);
            listBodyParts[10].SetActive(false);
            listBodyParts[11].SetActive(true);
        }
        else
        {
            listBodyParts[9].SetActive(true);
            listBodyParts[10].SetActive(true);
            listBodyParts[11].SetActive(false);
        }
        // Bag ids 7, 8, 9 and 11 show renderer 14 and hide 13, other non-zero ids do the reverse,
        // and 0 leaves both as the scene has them.
        if(idBag== 7 || idBag== 8 || idBag== 9 || idBag== 11)
        {
            listBodyParts[13].SetActive(false);
            listBodyParts[14].SetActive(true);
        }
        else if(idBag != 0)
        {
            listBodyParts[13].SetActive(true);
            listBodyParts[14].SetActive(false);
        }

        // Missing keys read as 0, which gives sprite 0 for parts 0 to 2; every id must stay inside
        // its array, or the assignment throws.
        listBodyParts[0].GetComponent<SpriteRenderer>().sprite = listSpriteToc[idToc];
        listBodyParts[1].GetComponent<SpriteRenderer>().sprite = listSpriteLenMat[idLenMat];
        listBodyParts[2].GetComponent<SpriteRenderer>().sprite = listSpriteLineMat[idLineMat];
        // Ids above 0 map to sprite id - 1, so idMi 2 draws listSpriteMi[1]; at 0 the part keeps
        // its scene state.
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
            listBodyParts[6].GetComponent<SpriteRenderer>().sprite = listSpriteMaHong[idMaHong - 1];
        }
        listBodyParts[7].GetComponent<SpriteRenderer>().sprite = spriteGlass[idGlass];
        listBodyParts[8].GetComponent<SpriteRenderer>().sprite = spriteCollar[idCollar];
        listBodyParts[9].GetComponent<SpriteRenderer>().sprite = spriteShort[idShort + 1];
        listBodyParts[10].GetComponent<SpriteRenderer>().sprite = spriteShortDress[idShortDress];
        listBodyParts[11].GetComponent<SpriteRenderer>().sprite = spriteLongDress[idLongDress];
        listBodyParts[12].GetComponent<SpriteRenderer>().sprite = spriteShoe[idShoe];
        // Both bag renderers get the same sprite; only the one made active above is seen.
        listBodyParts[13].GetComponent<SpriteRenderer>().sprite = spriteBag[idBag];
        listBodyParts[14].GetComponent<SpriteRenderer>().sprite = spriteBag[idBag];
    }
    #endregion

    #region 
    /// <summary>
    /// The id must be within listSpriteBackground; this method does not store the choice.
    /// </summary>
    public void BtnItemBG(int id)
    {
        controllerSound.Sound1(8);
        bg.GetComponent<SpriteRenderer>().sprite = listSpriteBackground[id];
    }
    /// <summary>
    /// Hides every canvas in listCanvas before asking for the finish dialog, so their UI no longer
    /// covers the sprite-drawn character and background.
    /// </summary>
    public void BtnFinish()
    {
        controllerSound.Sound1(6);
        btnFinish.SetActive(false);
        for (int i= 0;i< listCanvas.Length; i++)
        {
            listCanvas[i].SetActive(false);
        }
        popupFinish.GetComponent<PopupFinishManager>().ShowDialog();
    }
    #endregion
}
