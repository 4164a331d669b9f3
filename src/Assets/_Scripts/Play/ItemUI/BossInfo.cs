/*
 * Shows the boss stage's name, elapsed time, score and remaining stars, all driven by messages.
 * Boss data sets the name and, when saved progress is resumed, the turn and score. Every
 * brick-ready or continue message advances the turn and asks the boss data how many stars that
 * turn earns. Score changes are animated toward the running total with DOTween, regardless of time
 * scale.
 */
using UnityEngine;

using UnityEngine.UI;

using DG.Tweening;

public class BossInfo : MonoBehaviour 
{
	public Text BossName;
	public Text Time;
	public Text Score;
	public GameObject[] Stars;
	
	private BossData _bossData;
	
	private long _accScore = 0;
	private long _currentScore = 0;
	private bool _scoreAnimation = false;
	
	private int _starCount = 3;

	private int _turn = 1;
	
	void Awake()
	{
		MessageManager.Instance.Subscribe(MessageID.Play_Boss_Data, 		    MessagePlayBossData);
		MessageManager.Instance.Subscribe(MessageID.Play_Boss_PlayTime, 		MessagePlayBossPlayTime);
		MessageManager.Instance.Subscribe(MessageID.Play_Boss_Score, 		    MessagePlayBossScore);
		
		MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready, 		    MessagePlayBrickReady);
		MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready_ContinueAfter, MessagePlayBrickReady);
		MessageManager.Instance.Subscribe(MessageID.Play_Boss_GameClear, 	    MessagePlayBossGameClear);
	}
	
	private void MessagePlayBossData(object sender, object data) 
	{
		_bossData = data as BossData;
		if(_bossData != null) {
			BossName.text = _bossData.Name2;
		}
		
		// 스테이지 이어하기 체크 
		if(StageSaveManager.Instance.HasLastPlayedData() && StageSaveManager.Instance.BossData != null) {
			
			_turn = StageSaveManager.Instance.BossData.Turn + 1;
			_accScore = StageSaveManager.Instance.BossData.Score;
			UpdateScore();
			UpdateStar(_bossData.StarCount(_turn));
		}
	}

	private void MessagePlayBossPlayTime(object sender, object data) 
	{
		var time = (int) data;
		
		System.TimeSpan t = System.TimeSpan.FromSeconds( time );
      
        // 3725 seconds shows as 01:02:05.
        Time.text =  string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
	}

	private void MessagePlayBossScore(object sender, object data) 
	{
		_accScore += (int) data;
		UpdateScore ();
	}

	private void MessagePlayBrickReady(object sender, object data) 
	{
		_turn++;
		UpdateStar (_bossData.StarCount (_turn));
	}

	private void MessagePlayBossGameClear(object sender, object data) 
	{
		var param = data as object[];
		UpdateStar(_bossData.StarCount ((int)param [1]));
	}

	private void UpdateStar(int star)
	{
		if(_starCount != star) {
			var removeCount = _starCount - star;
			
			// Stars are removed from index 0 upward: dropping from 3 to 1 removes indices 0 and 1,
			// and a later drop to 0 starts at index 2.
			int startIndex = 3 - _starCount;
			for(int i = 0; i < removeCount; i++) {
				RemoveStar(startIndex);
				startIndex++;
			}
			
			_starCount = star;
		}
	}

	private void UpdateScore()
	{
		// While a tween runs, new scores only raise _accScore; the completion callback calls this
		// again to catch up with the latest total.
		if(_currentScore != _accScore && _scoreAnimation == false) {
			_scoreAnimation = true;

			DOTween.To(() => _currentScore, x => { 
				_currentScore = x; 
				Score.text = x.ToString("##,#");
				} 
				, _accScore, 0.3f)
				.SetUpdate(true)
				.OnComplete(()=> {
					_scoreAnimation = false;
					UpdateScore();
				});
		}
	}
	
	private void RemoveStar(int index)
	{
		if(Stars.Length <= index || 0 > index) {
			return;
		}
		
		Stars[index].transform.DOScale(2.2f, 1f).SetUpdate(true);
		Stars[index].GetComponent<Image>().DOFade(0.0f, 1f).SetUpdate(true);
	}
}
