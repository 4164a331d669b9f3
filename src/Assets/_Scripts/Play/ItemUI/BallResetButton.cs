/*
 * Enables the ball reset button only from a shot until all balls stop or a brick reaches the
 * bottom, and keeps it disabled at start. A click sends Play_Ball_Reset, plays the reset sound and
 * reload voice, and switches the character animation to RELOAD.
 */
using UnityEngine;

using UnityEngine.UI;

public class BallResetButton : MonoBehaviour 
{
	private Color _color;
	private bool _enable = true;
	
	void Awake()
	{
		MessageManager.Instance.Subscribe(MessageID.Play_Ball_Shot, 		MessagePlayBallShot);
		MessageManager.Instance.Subscribe(MessageID.Play_Ball_All_Stop, 	MessagePlayBallAllStop);
		
		MessageManager.Instance.Subscribe(MessageID.Play_Brick_Bottom_Arrival, 		MessagePlayBrickBottomArrival);	
	}
	
	// Use this for initialization
	void Start() 
	{
		Disable();
	}
	
	private void MessagePlayBallShot(object sender, object data) 
	{
		Enable();
	}
	
	private void MessagePlayBallAllStop(object sender, object data) 
	{
		Disable();
	}
	
	private void MessagePlayBrickBottomArrival(object sender ,object data)
	{
		Disable();
	}
		
	public void OnClickButton()
	{	
		AnalyticsManager.Instance.SendEvent("공 모으기", "공 모으기");

		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Init_Ball);
		
		MessageManager.Instance.Send(MessageID.Play_Ball_Reset, this, null);
		
		//불러옴($뉴_불러옴)
		CharaterAni.AniType = (int)CharaterAni.CAC_TYPE.RELOAD;
		Singleton<SoundManager>.Instance.PlayVoice( SoundManager.VOICE.VOICE_Reload );
	}
	
	private void Enable()
	{
		// The Button is looked up on every call, so it must sit on the same object as this
		// component.
		GetComponent<Button>().interactable = true;
	}
	
	private void Disable()
	{
		GetComponent<Button>().interactable = false;
	}
}
