/*
 * Drives a two-line aiming guide whose lines sweep back and forth on their own once the finger
 * stays still. Touch down shows the object, resets both lines to their start rotations and starts
 * a 0.3 s countdown that every drag restarts; when it runs out, Update starts DOTween sweeps, and
 * every frame both lines redraw. Touch up sends both lines' world z angles as Play_Ball_Shot,
 * stops the sweeps and hides the guide. The first bottom-collision message after each touch up
 * moves the guide to that x and keeps its starting height.
 */
using UnityEngine;

using DG.Tweening;

public class ShotDirectionRotate : MonoBehaviour 
{
	private const float RotateCheckDelay = 0.3f;
	private const float RotateDuration = 1.0f;

	private const float BeginRotateAngle = 11.0f;
	private const float EndRotateAngle = 77.0f;

	public ShotLine Line01;
	public ShotLine Line02;
	
	public bool Use = false;
	
	private bool _firstBallPosCheck = false;
	private Vector3 _basePos = Vector3.zero;
	
	private Quaternion _line01Rot;
	private Quaternion _line02Rot;
	
	private float _rotateCheckDelayValue = 0.0f;
	private bool _checkRotate = false;

	void Awake()
	{
		// The start height and line rotations captured here are reused on every touch down and as
		// the fixed y when the guide is repositioned.
		_basePos = transform.position;

		_line01Rot = Line01.transform.localRotation;
		_line02Rot = Line02.transform.localRotation;

		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Drag_Euler, 	MessagePlayTouchDragEuler);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Down, 		MessagePlaTouchDown);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Up, 			MessagePlayTouchUp);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Cancel, 		MessagePlayTouchCancel);

		MessageManager.Instance.Subscribe(MessageID.Play_Ball_Bottom_Collision, 	MessagePlayBallBottomCollision);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Use == false)
			return;

		// 방향 회전 체크
		if(_checkRotate) {
			_rotateCheckDelayValue -= Time.deltaTime;
			if(_rotateCheckDelayValue <= 0.0f) {
				RotateDirection();
				_checkRotate = false;
			}
		}

		Line01.UpdateLine();
		Line02.UpdateLine();
	}
	
	private void MessagePlayTouchDragEuler(object sender ,object data)
	{
		if(Use == false)
			return;

		var angle = (float)data;

		transform.localRotation = Quaternion.Euler(0,0,angle);

		// 딜레이 타임 체크를 위해 강제 초기화 
		_rotateCheckDelayValue = RotateCheckDelay;
	}
	
	private void MessagePlaTouchDown(object sender ,object data)
	{		
		if(Use == false)
			return;

		Debug.Log("ShotDirectionRotate MessagePlaTouchDown");

		_checkRotate = true;
		_rotateCheckDelayValue = RotateCheckDelay;	

		gameObject.SetActive(true);

		transform.rotation = Quaternion.identity;
	
		Line01.transform.localRotation = _line01Rot;
		Line02.transform.localRotation = _line02Rot;
	}
	
	private void MessagePlayTouchUp(object sender ,object data)
	{
		// This flag is cleared before the Use check, so the next bottom hit can move the guide
		// even while it is not in use.
		_firstBallPosCheck = false;
		if(Use == false)
			return;
		
		Debug.Log("ShotDirectionRotate MessagePlayTouchUp");
		Debug.Log("ShotlocaleulerAngles: " + transform.localRotation.eulerAngles);

		object[] param = new object[2];
		param[0] = Line01.transform.rotation.eulerAngles.z;
		param[1] = Line02.transform.rotation.eulerAngles.z;

		MessageManager.Instance.Send(MessageID.Play_Ball_Shot,this,param);

		StopRotateDirection();
		_checkRotate = false;
		gameObject.SetActive(false);
	}
	
	private void MessagePlayTouchCancel(object sender ,object data)
	{
		StopRotateDirection();
		_checkRotate = false;
		gameObject.SetActive(false);
	}
	
	// 첫 한번만 브릭 리더 발사 
	private void MessagePlayBallBottomCollision(object sender ,object data)
	{
		if(_firstBallPosCheck == false) {
			var pos = (Vector3) data;
			pos.y = _basePos.y;
			transform.position = pos;
		
			_firstBallPosCheck = true;
		}
	}
	
	// 방향 회전
	private void RotateDirection()
	{		
		// Time
		var t = (Mathf.Abs(Line01.transform.localRotation.eulerAngles.z) - BeginRotateAngle) / EndRotateAngle;
		// Line01's angle sets the length of the first leg back to 11°: at 44°, t = (44 - 11) / 77
		// ≈ 0.43, so that leg takes about 0.43 s, and both lines use this duration.
		var duration = t * RotateDuration;

		// After the first leg, Line01 loops 11° to 77° and back at one second per leg, and Line02
		// mirrors it with negative angles.
		Line01.transform.DOLocalRotate(new Vector3 (0.0f, 0.0f, BeginRotateAngle), duration).SetEase(Ease.Linear).OnComplete(()=> {
			Rotate(Line01.transform, EndRotateAngle, BeginRotateAngle);
		});

		Line02.transform.DOLocalRotate(new Vector3 (0.0f, 0.0f, -BeginRotateAngle), duration).SetEase(Ease.Linear).OnComplete(()=> {
			Rotate(Line02.transform, -EndRotateAngle, -BeginRotateAngle);
		});
	}
	
	private void Rotate(Transform line ,float begin, float end)
	{
		// Each finished leg starts the next one with begin and end swapped, so the loop runs until
		// its tweens are killed.
		line.DOLocalRotate(new Vector3 (0.0f,0.0f,begin), RotateDuration).SetEase(Ease.Linear).OnComplete(()=> {
			Rotate (line, end, begin);
		});
	}
	
	private void StopRotateDirection()
	{
		// Tween 멈추기
		DOTween.Kill(Line01.transform, false);
		// Passing false leaves each line where its tween stopped instead of snapping it to the
		// tween's end value.
		DOTween.Kill(Line02.transform, false);
		_checkRotate = true;
	}

	public void UnSubscribePlayTouchUp()
	{
		MessageManager.Instance.Unsubscribe(MessageID.Play_Touch_Up, 		MessagePlayTouchUp);
	}

	public void SubscribePlayTouchUp()
	{
		MessageManager.Instance.Unsubscribe(MessageID.Play_Touch_Up, MessagePlayTouchUp);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Up, 		MessagePlayTouchUp);
	}
}
