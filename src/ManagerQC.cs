/*
 * Gives out rewarded-video bonuses on a timer with a daily quota. numberQCDay counts the slots
 * still to be earned today and numberQC the slots ready to watch. CouterTime ticks timeLive down
 * once a second; at zero it moves one slot from the first count to the second and restarts the
 * wait. Counts, time left and a seconds-based timestamp are saved to PlayerPrefs so that Start can
 * subtract the time passed while closed. A rewarded ad opens DialogReciveKC, and btnReciveDiamond
 * then spends one slot.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using System;

public class ManagerQC : MonoBehaviour {

	public static ManagerQC instance;

	 /// <summary>
	 /// Amount rolled for the current offer, from 1 to 3, or 0 once it is declined or claimed.
	 /// </summary>
	 [SerializeField]
	int reciveDiamond;

	[SerializeField]
	int numberQC;

	[SerializeField]
	int numberQCDay;

	 [SerializeField]
	int timeLive;

	 [SerializeField]
	int timeWait;

	[SerializeField]
	Text txtAmountDiamond;

	[SerializeField]
	Text txtReciveDiamond;

	[SerializeField]
	Text txtQuestion;

	[SerializeField]
	Text txtCongratulate;

	[SerializeField]
	GameObject DialogQC;

	[SerializeField]
	GameObject DialogReciveKC;

	[SerializeField]
	GameObject Gift;

	[SerializeField]
	GameObject effect;

	Animator AniGift;

	/// <summary>
	/// Mirrors the gift animator's "isQC" flag so the effect is switched on or off only once.
	/// </summary>
	bool checkQC;

	RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// A month is counted as 30 days, so 2592000 equals 30 times 86400.
	/// </summary>
	int secsInAMin = 60;
	int secsInAnHour = 3600;
	int secsInADay = 86400;
	int secsMonth = 2592000;

	void Start () {
		instance = this;
		AniGift = Gift.GetComponent<Animator> ();
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		// Only the load handler is attached here; the close and reward handlers are attached on
		// each load and removed on close, so one pair is active at a time.
		rewardBasedVideo.OnAdLoaded += HandleVideoLoaded;
		RequestRewardedVideo();

		if (!PlayerPrefs.HasKey("TimeAdvertisement")) {
			PlayerPrefs.SetInt ("Day", System.DateTime.Now.Day);
			PlayerPrefs.SetInt ("Month", System.DateTime.Now.Month);
			PlayerPrefs.SetInt ("NumberQCDay",numberQCDay);
			PlayerPrefs.SetInt ("NumberQC", numberQC);

			timeLive = timeWait;
			PlayerPrefs.SetInt("TimeAdvertisement", timeLive);
			StartCoroutine (CouterTime ());
		} else {

			int s = System.DateTime.Now.Second;
			int m = System.DateTime.Now.Minute * secsInAMin;
			int h = System.DateTime.Now.Hour * secsInAnHour;
			int d = System.DateTime.Now.Day * secsInADay;
			int mth = System.DateTime.Now.Month * secsMonth;


			// Matches the timestamp format that converttoSec saves. Example: 30 seconds saved as
			// left-over time and closed 10 seconds ago gives timeLive 20.
			int timeCurr = s + m + h + d + mth;
			int sub = timeCurr - PlayerPrefs.GetInt ("TimeLastAdvertisement");
			if (System.DateTime.Now.Month - PlayerPrefs.GetInt ("Month") == 0) {
				if (System.DateTime.Now.Day - PlayerPrefs.GetInt ("Day") == 0) {

					timeLive = PlayerPrefs.GetInt ("TimeAdvertisement") - sub;
					numberQC = PlayerPrefs.GetInt("NumberQC");
					numberQCDay = PlayerPrefs.GetInt ("NumberQCDay");
				} else if (System.DateTime.Now.Day - PlayerPrefs.GetInt ("Day") > 0){
					timeLive = timeWait;
					PlayerPrefs.SetInt("TimeAdvertisement", timeLive);
					PlayerPrefs.SetInt("NumberQCDay", numberQCDay);
					PlayerPrefs.SetInt("NumberQC", numberQC);
					PlayerPrefs.SetInt ("Day", System.DateTime.Now.Day);
				}
			} else {
				PlayerPrefs.SetInt("NumberQCDay", numberQCDay);
				PlayerPrefs.SetInt("NumberQC", numberQC);
				PlayerPrefs.SetInt ("Day", System.DateTime.Now.Day);
				PlayerPrefs.SetInt ("Month", System.DateTime.Now.Month);
			}
			// Slots already waiting from an earlier session light up the gift at once.
			if (numberQC > 0 && !checkQC) {
				checkQC = true;
				AniGift.SetBool("isQC", checkQC);
				effect.SetActive (true);
			}
			if (numberQCDay > 0) {
				StartCoroutine (CouterTime ());
			}
		}
		txtQuestion.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn đã hết kim cương \n Bạn có muốn xem video để nhận kim cương?":"You're out of diamonds \n Do you want to watch video to get diamonds?";
		txtCongratulate.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Xin chúc mừng!":"Congratulation!";
	}

	// The ad object outlives the scene, so a destroyed manager lets go of it.
	void OnDestroy () {
		RewardBasedVideoAd.Instance.OnAdLoaded -= HandleVideoLoaded;
		RewardBasedVideoAd.Instance.OnAdClosed -= HandleVideoClosed;
		RewardBasedVideoAd.Instance.OnAdRewarded -= HandleAdRewarded;
	}

	void RequestRewardedVideo()
	{
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";

		AdRequest request = new AdRequest.Builder
			().Build();

		rewardBasedVideo.LoadAd(request, adUnitId);
	}
																////////// EVENT ADVERTISEMENT ///////////////////////
	void HandleVideoLoaded(object sender, EventArgs eventArgs)
	{
		rewardBasedVideo.OnAdClosed += HandleVideoClosed;
		rewardBasedVideo.OnAdRewarded += HandleAdRewarded;
	}

	void HandleVideoClosed(object sender, EventArgs eventArgs)
	{
		rewardBasedVideo.OnAdClosed -= HandleVideoClosed;
		rewardBasedVideo.OnAdRewarded -= HandleAdRewarded;
		RequestRewardedVideo();
	}

	/// <summary>
	/// Only opens the claim dialog; the slot is spent in btnReciveDiamond.
	/// </summary>
	void HandleAdRewarded(object sender, Reward args)
	{
		DialogReciveKC.SetActive (true);
	}
	// Advertisement
	IEnumerator CouterTime(){
		yield return new WaitForSeconds (1);
		timeLive--;
		PlayerPrefs.SetInt("TimeAdvertisement", timeLive);
		converttoSec ();
		if (timeLive <= 0) {
			if (!checkQC) {
				checkQC = true;
				AniGift.SetBool ("isQC", checkQC);
				effect.SetActive (true);
			}
			numberQCDay --;
			PlayerPrefs.SetInt("NumberQCDay", numberQCDay);
			numberQC++;
			PlayerPrefs.SetInt("NumberQC", numberQC);
			timeLive = timeWait;
			PlayerPrefs.SetInt("TimeAdvertisement", timeLive);
		}
		if (numberQCDay > 0){
			StartCoroutine(CouterTime());
		}
	}

	/// <summary>
	/// Random.value lies in [0, 1], so about 60% of rolls give 1, 30% give 2 and 10% give 3.
	/// </summary>
	void randomDiamond(){ 
		float a = UnityEngine.Random.value;
		if (a >= 0 && a < 0.6f){
			reciveDiamond = 1;
		}else if (a >= 0.6f && a < 0.9f){
			reciveDiamond = 2;
		}else if (a >= 0.9f){
			reciveDiamond = 3;
		}
	}
	
	void ShowDialogQC(){ 
		if (numberQC > 0) {
			randomDiamond ();
			txtAmountDiamond.text = string.Empty + reciveDiamond;
			txtReciveDiamond.text = string.Empty + reciveDiamond;
			DialogQC.SetActive (true);
		} else {

			// Splits the seconds left into hours, minutes and seconds. Example: 3725 gives h = 1,
			// m = (3725 − 3600) / 60 = 2 and s = 5.
			int h = timeLive / secsInAnHour;
			int m = (timeLive - (h*secsInAnHour)) / secsInAMin;
			int s = timeLive - (h *secsInAnHour ) - (m*secsInAMin);

			if (timeLive >= secsInAnHour) {
				string txt = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn còn " + h + " giờ " + m + " phút " + s + " giây":"You have "+ h +" hour "+ m +" min "+ s +" sec left";
			} else if (timeLive >= secsInAMin && timeLive < secsInAnHour ){
				string txt = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn còn " + m + " phút " + s + " giây":"You have "+ m +" min "+ s +" sec left";
			} else if (timeLive >= 0 && timeLive < secsInAMin) {
				string txt = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn còn " + s + " giây":"You have "+ s +" sec left";
			}

		}
	}

	public void btnShowDialogQC(){
		// Needs a loaded ad. With slots still to come today but none ready, ShowDialogQC takes its
		// countdown branch.
		if (rewardBasedVideo.IsLoaded()) {
			if (numberQCDay == 0 && numberQC == 0) {
			} else {
				ShowDialogQC ();
			}
		} else {
			string _text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn cần kết nối với internet..." : "You need internet connection...";
		}

	}

	public void btnYesWatchQC(){
		DialogQC.SetActive (false);
		rewardBasedVideo.Show ();
	}

	/// <summary>
	/// Declining keeps numberQC, so the same slot can be offered again.
	/// </summary>
	public void btnNoWatch(){ // Không xem 
		reciveDiamond = 0;
		txtAmountDiamond.text = string.Empty + reciveDiamond;
		DialogQC.SetActive (false);

	}

	public void btnReciveDiamond(){
		DialogReciveKC.SetActive (false);
		reciveDiamond = 0;
		numberQC--;
		PlayerPrefs.SetInt ("NumberQC", numberQC);
		// Turns the gift off when the last ready slot is spent.
		if (numberQC == 0 && checkQC) {
			checkQC = false;
			AniGift.SetBool ("isQC", checkQC);
			effect.SetActive (false);
		}
	}


	/// <summary>
	/// Saves the current time as month, day, hour, minute and second all turned into seconds, with
	/// no year. Start subtracts this from the current time to find how long the app was closed.
	/// </summary>
	void converttoSec(){
		System.DateTime date = System.DateTime.Now;
		int s = date.Second;
		int m = date.Minute * secsInAMin;
		int h = date.Hour * secsInAnHour;
		int d = date.Day * secsInADay;
		int mth = date.Month * secsMonth;

		int TimeCurrent = s + m + h + d + mth;

		PlayerPrefs.SetInt ("TimeLastAdvertisement", TimeCurrent);
	}

	/// <summary>
	/// Grants one slot at once from today's quota without waiting, and leaves the running countdown
	/// as it is.
	/// </summary>
	public void HelperDiamond(){
		numberQC++;
		PlayerPrefs.SetInt("NumberQC", numberQC);
		numberQCDay--;
		PlayerPrefs.SetInt("NumberQCDay", numberQCDay);
		if (!checkQC) {
			checkQC = true;
			AniGift.SetBool("isQC", checkQC);
			effect.SetActive (true);
		}
	}
}
