/*
 * Drives a Unity dress-up scene. It keeps lock flags for ten item categories, swaps sprites on the
 * character's body-part renderers when an unlocked item is picked, and offers a rewarded video ad
 * to unlock a locked one. Start loads the lock flags from PlayerPrefs, hooks up the ad events and
 * requests the first video. BtnItem opens a category popup and records its index in idItemY. A
 * click on a locked item stores its index in idItemX and shows the ad prompt, and the reward
 * handler reads both fields to unlock, persist and redraw that item. BntFinish writes the chosen
 * item ids to PlayerPrefs and shows the finish dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Owns the make-up screen: which items are locked, what the character wears, the item popups and
/// the rewarded-video unlock. Lock state and final choices go to PlayerPrefs.
/// </summary>
public class MakeUpManager: Singleton<MakeUpManager> {
    /// <summary>
    /// Taken from the ControllerSound singleton in Start and used by every handler for sound
    /// effects and music.
    /// </summary>
    ControllerSound controllerSound;
    /// <summary>
    /// idItemY is the category index of the popup opened by BtnItem, and it selects the branch in
    /// the reward handler and in LoadSpriteItem. idItemX is the item index inside that category,
    /// set when a locked item is clicked, and it is the slot the reward unlocks.
    /// </summary>
    public int idItemY, idItemX;
    /// <summary>
    /// checkInstance stops ClickItemBrush from spawning a second brush once it is set, and nothing
    /// in this class clears it. checkMusic stays true for the one second delayMusic runs, so rapid
    /// clicks start at most one music clip per second.
    /// </summary>
    public bool checkInstance, checkMusic;
    public bool[] listCheckItem;

    /// <summary>
    /// Holds the chosen item for each category, written by the ClickItem methods and saved by
    /// SaveID. idPhanMat, idMi, idVeMat and idMaHong hold the item index plus one, while the others
    /// hold the raw index.
    /// </summary>
    public int idToc, idLenMat, idLineMat, idMi, idPhanMat, idVeMat, idMaHong, idMoi, idKhuyenTai, idVuongMien;
    /// <summary>
    /// Lock flags per item, where 0 is locked and any other value counts as unlocked. Start
    /// replaces any inspector values with fresh arrays, and their lengths fix how many items each
    /// category has.
    /// </summary>
    public int[] listIDLockToc, listIDLockLenMat, listIDLockLineMat, listIDLockMi,
                listIDLockPhanMat, listIDLockVeMat, listIDLockMaHong, listIDLockMoi, listIDLockKhuyenTai, listIDLockVuongMien;
    /// <summary>
    /// Item buttons per category, indexed like the lock arrays. LoadSpriteItem treats child 0 of
    /// each button as its lock overlay and loops over the lock array's length, so each button array
    /// needs at least that many entries.
    /// </summary>
    public GameObject[] listBtnItemToc, listBtnItemLenMat, listBtnItemLineMat,
                        listBtnItemMi, listBtnItemPhanMat, listBtnItemVeMat, listBtnItemMaHong, listBtnItemMoi,
                        listBtnItemKhuyenTai, listBtnItemVuongMien;
    public GameObject popupFinish, btnFinish;

    public GameObject popupItem, popupReWardVideo;
    /// <summary>
    /// Popups are indexed by the same category id BtnItem takes, which is also the index into
    /// listBtnItem. Ids that LoadSpriteItem has no case for still open their popup, but their
    /// overlays are left as they are.
    /// </summary>
    public GameObject[] listPopupItem;
    /// <summary>
    /// listBodyParts are the character's SpriteRenderer objects, one per category: 0 Toc, 1 LenMat,
    /// 2 LineMat, 3 PhanMat, 4 Mi, 5 VeMat, 6 MaHong, 7 Moi, 8 KhuyenTai and 9 VuongMien.
    /// listBtnBrush holds the brush prefabs that ClickItemBrush spawns.
    /// </summary>
    public GameObject[] listBodyParts, listBtnBrush, listBtnItem;
    public Sprite spriteLock;

    /// <summary>
    /// listSpriteToc and listSpriteMi are read at the item index plus one, so each needs one more
    /// sprite than its item count. The other sprite arrays are read at the item index directly.
    /// </summary>
    public Sprite[] listSpriteToc;

    public Sprite[] listSpriteLenMat;
    public Sprite[] listSpriteLineMat;
    public Sprite[] listSpritePhanMat;
    public Sprite[] listSpriteMi;
    public Sprite[] listSpriteVeMat;
    public Sprite[] listSpriteMa;
    public Sprite[] listSpriteMoi;
    public Sprite[] listSpriteKhuyenTai;
    public Sprite[] listSpriteVuongMien;
    /// <summary>
    /// Element 0 is where an open popup settles after its tween, and element 1 is the off-screen
    /// resting place that HideListPopup returns every popup to.
    /// </summary>
    public Transform[] listPosPopupItems;
    public GameObject effectPickItem;
    public GameObject effectStepHair, effectStepEyes, effectStepCheek, effectStepLip;
    /// <summary>
    /// Flags 0 to 3 are set by the Toc, LenMat, LineMat and PhanMat handlers whenever one of their
    /// items is clicked, whether it is locked or not.
    /// </summary>
    public bool[] checkedQuest;

    private RewardBasedVideoAd rewardBasedVideo;

    void Start()
    {
        // The arrays are allocated before LoadItem fills them. Their sizes are the item counts per
        // category: 10 for Toc, 9 for VeMat and 8 for the rest.
        checkedQuest = new bool[4];
        listIDLockToc = new int[10];
        listIDLockLenMat = new int[8];
        listIDLockLineMat = new int[8];
        listIDLockPhanMat = new int[8];
        listIDLockMi = new int[8];
        listIDLockVeMat = new int[9];
        listIDLockMaHong = new int[8];
        listIDLockMoi = new int[8];
        listIDLockKhuyenTai = new int[8];
        listIDLockVuongMien = new int[8];
        controllerSound = Singleton<ControllerSound>.Instance;
        LoadItem();
        
        // Events are hooked before the first request. After that, RequestRewardedVideo runs here
        // once and again on every close, which keeps a video loading.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestRewardedVideo();
    }
    // The ad object outlives the scene, so a destroyed manager lets go of it.
    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed -= HandleRewardBasedVideoClosed;
    }
    // A shown video is used up, so the next one is asked for when it closes.
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        RequestRewardedVideo();
    }
    /// <summary>
    /// Runs after a video is watched. It unlocks slot idItemX in category idItemY and persists it
    /// under the same key LoadItem reads, then redraws that category's overlays. For example,
    /// idItemY 13 and idItemX 5 set listIDLockMoi[5] and the key listIDLockMoi5 to 1. It relies on
    /// BtnItem and the locked-item click having set both fields, and category ids with no case
    /// change nothing.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
        switch(idItemY){
            case 0: 
                listIDLockToc[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockToc"+idItemX, 1);
            break;
            case 1: 
                listIDLockLenMat[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockLenMat"+idItemX, 1);
            break;
            case 2: 
                listIDLockLineMat[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockLineMat"+idItemX, 1);
            break;
            case 3: 
                listIDLockPhanMat[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockPhanMat"+idItemX, 1);
            break;
            case 6: 
                listIDLockMi[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockMi"+idItemX, 1);
            break;
            
            case 9: 
                listIDLockVeMat[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockVeMat"+idItemX, 1);
            break;
            case 11: 
                listIDLockMaHong[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockMaHong"+idItemX, 1);
            break;
            case 13: 
                listIDLockMoi[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockMoi"+idItemX, 1);
            break;
            case 15: 
                listIDLockKhuyenTai[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockKhuyenTai"+idItemX, 1);
            break;
            case 16: 
                listIDLockVuongMien[idItemX] = 1;
                PlayerPrefs.SetInt("listIDLockVuongMien"+idItemX, 1);
            break;
        }
            // The redraw hides the lock overlay on the newly unlocked button in the open popup.
            // The character is not dressed here, so the player clicks the item again to wear it.
            LoadSpriteItem(idItemY);
        
    }
    /// <summary>
    /// Builds a default AdRequest and loads it into the shared rewarded video object. IsLoaded in
    /// BtnOKPopupRewardVideo becomes true only once this load has finished.
    /// </summary>
    private void RequestRewardedVideo()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";

        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }
    /// <summary>
    /// Reads each lock flag from PlayerPrefs under the array name plus the index, for example
    /// listIDLockMi3. Indices 0 and 1 default to 1, so the first two items of every category start
    /// unlocked. Higher indices default to 0 and stay locked until a reward writes 1 to their key.
    /// </summary>
    void LoadItem(){
        for(int i = 0; i < listIDLockToc.Length; i++){
            if(i <= 1){
                listIDLockToc[i] = PlayerPrefs.GetInt("listIDLockToc"+i, 1);
            }
            else{
                listIDLockToc[i] = PlayerPrefs.GetInt("listIDLockToc"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockLenMat.Length; i++){
            if(i <= 1){
                listIDLockLenMat[i] = PlayerPrefs.GetInt("listIDLockLenMat"+i, 1);
            }
            else{
                listIDLockLenMat[i] = PlayerPrefs.GetInt("listIDLockLenMat"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockLineMat.Length; i++){
            if(i <= 1){
                listIDLockLineMat[i] = PlayerPrefs.GetInt("listIDLockLineMat"+i, 1);
            }
            else{
                listIDLockLineMat[i] = PlayerPrefs.GetInt("listIDLockLineMat"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockMi.Length; i++){
            if(i <= 1){
                listIDLockMi[i] = PlayerPrefs.GetInt("listIDLockMi"+i, 1);
            }
            else{
                listIDLockMi[i] = PlayerPrefs.GetInt("listIDLockMi"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockPhanMat.Length; i++){
            if(i <= 1){
                listIDLockPhanMat[i] = PlayerPrefs.GetInt("listIDLockPhanMat"+i, 1);
            }
            else{
                listIDLockPhanMat[i] = PlayerPrefs.GetInt("listIDLockPhanMat"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockVeMat.Length; i++){
            if(i <= 1){
                listIDLockVeMat[i] = PlayerPrefs.GetInt("listIDLockVeMat"+i, 1);
            }
            else{
                listIDLockVeMat[i] = PlayerPrefs.GetInt("listIDLockVeMat"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockMaHong.Length; i++){
            if(i <= 1){
                listIDLockMaHong[i] = PlayerPrefs.GetInt("listIDLockMaHong"+i, 1);
            }
            else{
                listIDLockMaHong[i] = PlayerPrefs.GetInt("listIDLockMaHong"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockMoi.Length; i++){
            if(i <= 1){
                listIDLockMoi[i] = PlayerPrefs.GetInt("listIDLockMoi"+i, 1);
            }
            else{
                listIDLockMoi[i] = PlayerPrefs.GetInt("listIDLockMoi"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockKhuyenTai.Length; i++){
            if(i <= 1){
                listIDLockKhuyenTai[i] = PlayerPrefs.GetInt("listIDLockKhuyenTai"+i, 1);
            }
            else{
                listIDLockKhuyenTai[i] = PlayerPrefs.GetInt("listIDLockKhuyenTai"+i, 0);
            }
        }
        for(int i = 0; i < listIDLockVuongMien.Length; i++){
            if(i <= 1){
                listIDLockVuongMien[i] = PlayerPrefs.GetInt("listIDLockVuongMien"+i, 1);
            }
            else{
                listIDLockVuongMien[i] = PlayerPrefs.GetInt("listIDLockVuongMien"+i, 0);
            }
        }
    }
    /// <summary>
    /// Refreshes the lock overlays on one category's buttons. When the flag is 0, child 0 of the
    /// button gets spriteLock and is shown; for any other value it is hidden. The ids are the
    /// category numbers BtnItem uses, and only 0, 1, 2, 3, 6, 9, 11, 13, 15 and 16 have lock data,
    /// so any other id leaves the buttons untouched.
    /// </summary>
    void LoadSpriteItem(int idItem){
        switch(idItem){
            case 0: 
                for(int i = 0; i < listIDLockToc.Length; i++){
                    if(listIDLockToc[i] == 0){
                        listBtnItemToc[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                        listBtnItemToc[i].transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else{
                        listBtnItemToc[i].transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
            break;
            case 1: 
                    for(int i = 0; i < listIDLockLenMat.Length; i++){
                        if(listIDLockLenMat[i] == 0){
                            listBtnItemLenMat[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemLenMat[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemLenMat[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
            case 2: 
                for(int i = 0; i < listIDLockLineMat.Length; i++){
                        if(listIDLockLineMat[i] == 0){
                            listBtnItemLineMat[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemLineMat[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemLineMat[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
            case 3: 
                for(int i = 0; i < listIDLockPhanMat.Length; i++){
                        if(listIDLockPhanMat[i] == 0){
                            listBtnItemPhanMat[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemPhanMat[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemPhanMat[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
            case 6: 
                for(int i = 0; i < listIDLockMi.Length; i++){
                    print(listIDLockMi[i]);
                        if(listIDLockMi[i] == 0){
                            listBtnItemMi[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemMi[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemMi[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
            
            case 9: 
                for(int i = 0; i < listIDLockVeMat.Length; i++){
                        if(listIDLockVeMat[i] == 0){
                            listBtnItemVeMat[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemVeMat[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemVeMat[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
            case 11: 
                for(int i = 0; i < listIDLockMaHong.Length; i++){
                        if(listIDLockMaHong[i] == 0){
                            listBtnItemMaHong[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemMaHong[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemMaHong[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
            case 13: 
                for(int i = 0; i < listIDLockMoi.Length; i++){
                        if(listIDLockMoi[i] == 0){
                            listBtnItemMoi[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemMoi[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemMoi[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
            case 15: 
                for(int i = 0; i < listIDLockKhuyenTai.Length; i++){
                        if(listIDLockKhuyenTai[i] == 0){
                            listBtnItemKhuyenTai[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemKhuyenTai[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemKhuyenTai[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
            case 16: 
                for(int i = 0; i < listIDLockVuongMien.Length; i++){
                        if(listIDLockVuongMien[i] == 0){
                            listBtnItemVuongMien[i].transform.GetChild(0).GetComponent<Image>().sprite = spriteLock;
                            listBtnItemVuongMien[i].transform.GetChild(0).gameObject.SetActive(true);
                        }
                        else{
                            listBtnItemVuongMien[i].transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
            break;
        }
    }
    /// <summary>
    /// Closes the prompt either way. If no video has finished loading, nothing is shown and the
    /// item stays locked.
    /// </summary>
    public void BtnOKPopupRewardVideo(){
        popupReWardVideo.SetActive(false);
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }
    public void BtnNoPopupRewardVideo(){
        popupReWardVideo.SetActive(false);
    }
    /// <summary>
    /// Opens the popup for category idItem. The id becomes idItemY, and idItemX goes back to 0
    /// until a locked item is clicked.
    /// </summary>
    public void BtnItem(int idItem){
        idItemY = idItem;
        idItemX = 0;
        controllerSound.Sound1(7);
        Instantiate(effectPickItem, listBtnItem[idItem].transform.position, Quaternion.identity);
        // Hiding first parks every popup at listPosPopupItems[1], so the chosen one always tweens
        // from there to listPosPopupItems[0] over 0.5 seconds with a bounce.
        HideListPopup();

        // Overlays are refreshed before the popup is activated, so it opens with the current lock
        // icons.
        LoadSpriteItem(idItem);
        listPopupItem[idItem].SetActive(true);
        listPopupItem[idItem].transform.DOMove(listPosPopupItems[0].position, 0.5f, false)
        .SetEase(Ease.OutBounce);
    }
    public void HideListPopup(){
        for (int i = 0 ; i < listPopupItem.Length; i++){
            listPopupItem[i].SetActive(false);
            listPopupItem[i].transform.position = listPosPopupItems[1].position;
        }
    }
    /// <summary>
    /// Writes the current choices under keys prefixed with makeupmanager, for example idMoi under
    /// makeupmanageridMoi. The values keep the offsets the click handlers gave them.
    /// </summary>
    public void SaveID(){
        PlayerPrefs.SetInt("makeupmanageridToc", idToc);
        PlayerPrefs.SetInt("makeupmanageridLenMat", idLenMat);
        PlayerPrefs.SetInt("makeupmanageridLineMat", idLineMat);
        PlayerPrefs.SetInt("makeupmanageridMi", idMi);
        PlayerPrefs.SetInt("makeupmanageridPhanMat", idPhanMat);
        PlayerPrefs.SetInt("makeupmanageridVeMat", idVeMat);
        PlayerPrefs.SetInt("makeupmanageridMaHong", idMaHong);
        PlayerPrefs.SetInt("makeupmanageridMoi", idMoi);
        PlayerPrefs.SetInt("makeupmanageridKhuyenTai", idKhuyenTai);
        PlayerPrefs.SetInt("makeupmanageridVuongMien", idVuongMien);

    }
    /// <summary>
    /// Saves before the finish dialog opens, then hides popupItem, the finish button and every
    /// category popup.
    /// </summary>
    public void BntFinish(){
        SaveID();
        controllerSound.Sound1(6);
        popupFinish.GetComponent<PopupFinishManager>().ShowDialog();
        popupItem.SetActive(false);
        btnFinish.SetActive(false);
        for(int i = 0; i <listPopupItem.Length; i ++){
        listPopupItem[i].SetActive(false);
        }
    }
    /// <summary>
    /// Spawns the brush prefab for idItem 10 units to the right of this manager's position, plus a
    /// pick effect on the matching category button. Brushes 0 to 4 map to listBtnItem 4, 8, 10, 12
    /// and 14, and any other id spawns the brush with no effect.
    /// </summary>
    public void ClickItemBrush(int idItem){
        if(!checkInstance){
            controllerSound.Sound1(9);
            checkInstance = true;
            Instantiate(listBtnBrush[idItem], new Vector2(
                this.gameObject.transform.position.x + 10f, 
                this.gameObject.transform.position.y), Quaternion.identity);
            switch(idItem){
                case 0 :  
                    Instantiate(effectPickItem, listBtnItem[4].transform.position, Quaternion.identity);
                break;
                case 1 :  
                    Instantiate(effectPickItem, listBtnItem[8].transform.position, Quaternion.identity);
                break;
                case 2 :  
                    Instantiate(effectPickItem, listBtnItem[10].transform.position, Quaternion.identity);
                break;
                case 3 :  
                    Instantiate(effectPickItem, listBtnItem[12].transform.position, Quaternion.identity);
                break;
                case 4 :  
                    Instantiate(effectPickItem, listBtnItem[14].transform.position, Quaternion.identity);
                break;
            }
            }
        }
        /// <summary>
        /// All ClickItem methods follow the same pattern. A locked item (flag 0) records its index
        /// in idItemX and opens the video prompt without changing the character. An unlocked item
        /// starts a music clip unless one began within the last second, plays sound 8, spawns a
        /// step effect and swaps the body-part sprite. Here listSpriteToc is read at idItem + 1, so
        /// item 2 shows sprite 3 while idToc keeps 2.
        /// </summary>
        public void ClickItemToc(int idItem){
            checkedQuest[0] = true;
            if(listIDLockToc[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    Instantiate(effectStepHair, new Vector2(
                listBodyParts[0].transform.position.x, listBodyParts[0].transform.position.y + 1f), Quaternion.identity);
                listBodyParts[0].GetComponent<SpriteRenderer>().sprite = listSpriteToc[idItem+1];
                idToc = idItem;
            }
        }
        public void ClickItemLenMat(int idItem){
            checkedQuest[1] = true;
            if(listIDLockLenMat[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    // The effect appears half a unit left of listBodyParts[1]. The LineMat,
                    // PhanMat, Mi and VeMat handlers reuse this same eye position.
                    Instantiate(effectStepEyes, new Vector2(
                listBodyParts[1].transform.position.x - 0.5f, listBodyParts[1].transform.position.y), Quaternion.identity);
                listBodyParts[1].GetComponent<SpriteRenderer>().sprite = listSpriteLenMat[idItem];
                idLenMat = idItem;
            }
        }
        public void ClickItemLineMat(int idItem){
            checkedQuest[2] = true;
            if(listIDLockLineMat[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    Instantiate(effectStepEyes, new Vector2(
                listBodyParts[1].transform.position.x - 0.5f, listBodyParts[1].transform.position.y), Quaternion.identity);
                // From LineMat onward, each handler activates its renderer before setting the
                // sprite, so a part that is inactive in the scene becomes visible on its first
                // pick.
                listBodyParts[2].SetActive(true);
                listBodyParts[2].GetComponent<SpriteRenderer>().sprite = listSpriteLineMat[idItem];
                idLineMat = idItem;
            }
        }
        public void ClickItemPhanMat(int idItem){
            checkedQuest[3] = true;
            if(listIDLockPhanMat[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    Instantiate(effectStepEyes, new Vector2(
                listBodyParts[1].transform.position.x - 0.5f, listBodyParts[1].transform.position.y), Quaternion.identity);
                listBodyParts[3].SetActive(true);
                listBodyParts[3].GetComponent<SpriteRenderer>().sprite = listSpritePhanMat[idItem];
                // The sprite uses idItem but the saved id is idItem + 1, so item 0 saves 1.
                idPhanMat = idItem +1;
            }
        }
        /// <summary>
        /// Both the sprite and the saved id use idItem + 1, so item 4 shows listSpriteMi[5] and
        /// sets idMi to 5. This handler sets no checkedQuest flag.
        /// </summary>
        public void ClickItemMi(int idItem){
            print(idItem);
            if(listIDLockMi[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    Instantiate(effectStepEyes, new Vector2(
                listBodyParts[1].transform.position.x - 0.5f, listBodyParts[1].transform.position.y), Quaternion.identity);
                listBodyParts[4].SetActive(true);
                listBodyParts[4].GetComponent<SpriteRenderer>().sprite = listSpriteMi[idItem+1];
                idMi = idItem + 1;
            }
        }
        public void ClickItemVeMat(int idItem){
            if(listIDLockVeMat[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    Instantiate(effectStepEyes, new Vector2(
                listBodyParts[1].transform.position.x - 0.5f, listBodyParts[1].transform.position.y), Quaternion.identity);
                listBodyParts[5].SetActive(true);
                listBodyParts[5].GetComponent<SpriteRenderer>().sprite = listSpriteVeMat[idItem];
                // The saved id is offset by one as in PhanMat, so item 8, the last of nine, saves
                // 9.
                idVeMat = idItem +1;    
            }
        }
        public void ClickItemMa(int idItem){
            if(listIDLockMaHong[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    // The cheek and lip effects spawn at fixed world positions rather than at a
                    // body-part position.
                    Instantiate(effectStepCheek, new Vector2(0f, -0.5f), Quaternion.identity);
                listBodyParts[6].SetActive(true);
                listBodyParts[6].GetComponent<SpriteRenderer>().sprite = listSpriteMa[idItem];
                idMaHong = idItem +1;
            }
        }
        public void ClickItemMoi(int idItem){
            if(listIDLockMoi[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    Instantiate(effectStepLip, new Vector2(0f, -1f), Quaternion.identity);
                listBodyParts[7].SetActive(true);
                listBodyParts[7].GetComponent<SpriteRenderer>().sprite = listSpriteMoi[idItem];
                idMoi = idItem;
            }
        }
        /// <summary>
        /// Spawns no step effect, but otherwise follows the same lock check and sprite swap, and it
        /// saves the raw index.
        /// </summary>
        public void ClickItemKhuyenTai(int idItem){
            if(listIDLockKhuyenTai[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                listBodyParts[8].SetActive(true);
                listBodyParts[8].GetComponent<SpriteRenderer>().sprite = listSpriteKhuyenTai[idItem];
                idKhuyenTai = idItem;
            }
        }
        public void ClickItemVuongMien(int idItem){
            if(listIDLockVuongMien[idItem] == 0){
                idItemX = idItem;
                popupReWardVideo.SetActive(true);
            }
            else{
                    if(!checkMusic){
                        StartCoroutine(delayMusic());
                    }
                    controllerSound.Sound1(8);
                    // Reuses the hair effect at a fixed point one unit up.
                    Instantiate(effectStepHair, new Vector2(0f, 1f), Quaternion.identity);
                listBodyParts[9].SetActive(true);
                listBodyParts[9].GetComponent<SpriteRenderer>().sprite = listSpriteVuongMien[idItem];
                idVuongMien = idItem;
            }
        }
        /// <summary>
        /// checkMusic stays raised for one second after the clip starts. The int overload of
        /// Random.Range excludes its upper bound, so the clip id falls between 21 and 28.
        /// </summary>
        IEnumerator delayMusic()
        {
            checkMusic = true;
            int idMusic = Random.Range(21, 29);
            controllerSound.Sound3(idMusic);
            yield return new WaitForSeconds(1f);
            checkMusic = false;
        }
    }
