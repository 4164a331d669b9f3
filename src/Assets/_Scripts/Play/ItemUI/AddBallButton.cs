/*
 * Runs the button that trades a rewarded video for extra balls. On enable it registers the item
 * reward type, reads the ad cooldown in seconds and fills the labels with adsBallCount. Update
 * then counts the cooldown down once per real second and shows it as MM:SS in the first text. A
 * watched ad sends Play_Ball_Item_Add with adsBallCount, and the end-of-video message reloads the
 * cooldown. Images and texts are drawn at full alpha when an ad can be shown and at half alpha
 * otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class AddBallButton : MonoBehaviour 
{
	/// <summary>
	/// The count is static, so every instance and every reward message use the same value, 30
	/// unless it is changed.
	/// </summary>
	public static int adsBallCount = 30;
	
	public List<Image> addBallImgList;
	public List<Text> addBallTextList;
	
	public Text addBallInfoText;
	public Text addBallCircleText;
	
	private int _rewardVideoSecondCheck = 0;
	private float _secondCheck = 0;
	
	private int _leftCount;
	
	void Awake()
	{
		// 광고 쿨타임 메세지 수신 설정
		MessageManager.Instance.Subscribe(MessageID.Ad_End_RewardVideo, MessageAdEndRewardVideo);
	}
		
	// Use this for initialization
	void OnEnable() 
	{
		Singleton<AdManager>.Instance.SetRewardVideo(AdManager.RewardType.Item);
		
		_rewardVideoSecondCheck = Singleton<AdManager>.Instance.GetRewardVideoLeftTime();
        
        _leftCount = Singleton<AdManager>.Instance.GetRewardVideoLeftCount();
        var rewardText = TextManager.Instance.GetText(TextManager.Text.RewardAdsBtn);
        addBallInfoText.text = string.Format(rewardText, adsBallCount);
        addBallCircleText.text = "+" + adsBallCount;
        
        CheckVideoReward();
	}
	
	void UpdateRewardTime()
	{
		// 시간이 남았다면
		if (0 < _rewardVideoSecondCheck) {
	        System.TimeSpan t = System.TimeSpan.FromSeconds( _rewardVideoSecondCheck );
			// With 125 seconds left, this shows "02:05".
			addBallTextList[0].text =  string.Format("{0:D2}:{1:D2}",t.Minutes,t.Seconds);	
		}else {
			CheckVideoReward();
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		// 보상형 비디오 광고 쿨타임
		if(0 < _rewardVideoSecondCheck) {
			// Unscaled time keeps the countdown running even when Time.timeScale is zero or
			// reduced.
			_secondCheck += Time.unscaledDeltaTime;
			// 1초 경과 체크
			if(_secondCheck > 1.0f) {
				_rewardVideoSecondCheck--;
				UpdateRewardTime();
				_secondCheck = 0.0f;
			}
		}
	}
	
	// 확인 버튼 클릭 시
	public void OnButtonClick()
	{
		if(Singleton<AdManager>.Instance.IsShowRewardedVideoAd() == false)
		 	return; 
		
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

        AnalyticsManager.Instance.SendEvent("보상", "비디오(보석) 보상");
		
		Singleton<AdManager>.Instance.ShowRewardedVideoAd(OnVideoReward);
	}
	
	// 광고 시청 보상 받기
	private void OnVideoReward(bool watched)
	{
		if (watched) {
            MessageManager.Instance.Send(MessageID.Play_Ball_Item_Add, this, adsBallCount);
		}
	}
	
	// 보상형 광고 시청 완료
	private void MessageAdEndRewardVideo(object sender ,object data)
	{		
		_rewardVideoSecondCheck = Singleton<AdManager>.Instance.GetRewardVideoLeftTime();
		_secondCheck = 0.0f;
		
		CheckVideoReward();
	}
	
	// 보상형 영상 시청 체크
	private void CheckVideoReward()
	{
		if(Singleton<AdManager>.Instance.IsShowRewardedVideoAd()) {
			SetStateUI(true);
		} else {
			SetStateUI(false);
		}
	}
	
	private void SetStateUI(bool state)
	{
		if(state) {

			var rewardText = TextManager.Instance.GetText(TextManager.Text.RewardAdsBtn);
            // The first text serves as both the countdown and the reward label, so it is rewritten
            // here when the ad becomes available.
            addBallTextList[0].text = string.Format(rewardText, adsBallCount);
            
			for(int i=0; i<addBallImgList.Count; i++) {
				addBallImgList[i].color = new Color(1,1,1,1);
			}
			
			for(int i=0; i<addBallTextList.Count; i++) {
				addBallTextList[i].color = new Color(0,0,0,1);
			}
		} else {

			for(int i=0; i<addBallImgList.Count; i++) {
				addBallImgList[i].color = new Color(1,1,1,0.5f);
			}
			
			for(int i=0; i<addBallTextList.Count; i++) {
				addBallTextList[i].color = new Color(0,0,0,0.5f);
			}
		}
	}
}
