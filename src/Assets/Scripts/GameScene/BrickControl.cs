using DG.Tweening;
using UnityEngine;

/// <summary>
/// 보스 컨트롤러
/// <para>보스에게 부여된 기능이다.</para>
/// <para>이동은 모바일 터치 좌우 이동으로 따라오며 시작시 모바일 터치 현재 감지된 위치로 중앙에 위치한다.</para> 
/// </summary>
public class BrickControl : MonoBehaviour 
{
    /// <summary>
    /// 보스 좌우 이동시 화면 사이즈 
    /// </summary>
    private const float ScreenWidth = 5.7f;
    
	/// <summary>
	/// 보스 SpriteRender 
	/// </summary>
	private SpriteRenderer _spriteRenderer;

	/// <summary>
	/// 보스 이동 위치
	/// </summary>
	private Vector3 _pos;

	/// <summary>
	/// 보스 기본 위치
	/// </summary>
	private Vector3 _originPos;
    
	/// <summary>
	/// 보스 등장 트위너
	/// </summary>
	private Tween _showTween;
    
	/// <summary>
	/// 보스 활동 트위너
	/// </summary>
	private Tween _actionTween;
   
	/// <summary>
	/// 보스 스케일 
	/// </summary>
	public float scale = 2.0f;
    
	/// <summary>
	/// 초기화
	/// </summary>
	private void Awake()
	{
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Drag_Boss_Control, MessagePlayTouchDragBossControl);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Up_Boss_Control, MessagePlayTouchUpBossControl);
		MessageManager.Instance.Subscribe(MessageID.Play_Ball_All_Stop, MessagePlayBallAllStop);
		MessageManager.Instance.Subscribe(MessageID.Play_Ball_Shot_LastBall, MessagePlayBallShot);

		transform.localScale = Vector3.one * scale;
		_originPos = transform.position;
		_spriteRenderer = GetComponent<SpriteRenderer>();
	}

	private void Start()
	{
		// The object is hidden only after Awake has subscribed, so handlers stay registered while
		// it is inactive; drag and touch-up return early then.
		gameObject.SetActive(false);
	}

	//기존 보스의 충돌 부분이 문제라 default인 브릭이랑 충돌처리했음
	private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag.Equals("Ball"))
		{
			//충돌할 때 특정 orientation인 공들은 충돌 무시 
			if (0 > col.rigidbody.velocity.y)
			{
				Physics2D.IgnoreCollision(col.collider, GetComponent<Collider2D>(), true);
			}
		}
	}

	private void OnCollisionExit2D(Collision2D col)
	{
		if (col.gameObject.tag.Equals("Ball"))
		{
			//충돌 종료시 특정 orientation이였던 공들은 다시 충돌 체크
			if (0 > col.rigidbody.velocity.y)
			{
				Physics2D.IgnoreCollision(col.collider, GetComponent<Collider2D>(), false);
			}
		}
	}

	/// <summary>
	/// 모바일 터치 이동
	/// <para>중심점으로 매핑 처리한다.</para> 
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="data">중심 좌우 위치값(-1 ~ 1)</param>
	private void MessagePlayTouchDragBossControl(object sender, object data)
	{
		if (!gameObject.activeSelf)
			return;
        
		//기존 트위너 킬 처리
		if (null != _showTween)
		{
			// Running tweens are killed so they do not fight the position set directly below.
			_showTween.Kill(false);
			_showTween = null;
		}
        
		//기존 트위너 킬 처리
		if (null != _actionTween)
		{
			_actionTween.Kill(false);
			_actionTween = null;
		}
        
		//중심 좌우 이동 처리 
		var ratio = (float) data;
		// For example, 5.7 minus a 1.7-wide sprite leaves 4.0 of travel, so ratio 1 puts x at 2.0
		// and the sprite edge at 2.85.
		var moveWidth = ScreenWidth - _spriteRenderer.bounds.size.x;
		_pos = _originPos;
		_pos.x = moveWidth / 2.0f * ratio;
		transform.position = _pos;
	}

	/// <summary>
	/// 모바일 터치 종료
	/// <para>중심점으로 복귀하면서 상하 움직임의 활동을 시작한다.</para>
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="data">중심 좌우 위치값(-1 ~ 1)</param>
	private void MessagePlayTouchUpBossControl(object sender, object data)
	{
		if (!gameObject.activeSelf)
			return;

		// Bobs from the current y, which a drag has reset to origin y, up 0.1 and back every 0.3
		// s, forever until killed.
		_actionTween = transform.DOMoveY(_originPos.y + 0.1f, 0.3f).SetLoops(-1, LoopType.Yoyo);
	}

	/// <summary>
	/// 모든 공 정지
	/// <para>보스 비활성하고 기본 위치에 잡히도록 설정한다.</para> 
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="data"></param>
	private void MessagePlayBallAllStop(object sender, object data)
	{
		// Deactivating the object does not stop its tweens, so both are killed explicitly.
		gameObject.SetActive(false);
        
		//기존 트위너 킬 처리
		if (null != _showTween)
		{
			_showTween.Kill(false);
			_showTween = null;
		}
        
		//기존 트위너 킬 처리
		if (null != _actionTween)
		{
			_actionTween.Kill(false);
			_actionTween = null;
		}
	}

	/// <summary>
	/// 공 발사
	/// <para>보스 추가 첫 발사시 화면 밖에서 튀어나오는 연출과 활동을 트위너로 처리한다.</para>
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="data"></param>
	private void MessagePlayBallShot(object sender, object data)
	{
		// Stored so a drag or stop arriving before the zero-delay call fires can kill it.
		_showTween = DOVirtual.DelayedCall(0.0f, delegate
		{
			Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Item_ItemC, true);

			gameObject.SetActive(true);
            
			_pos = _originPos;
			_pos.x = 0.0f;
			// Starts 0.1 below the origin, so the bob spans 0.2.
			_pos.y -= 0.1f;
			transform.position = _pos;

			_actionTween = transform.DOMoveY(_originPos.y + 0.1f, 0.3f).SetLoops(-1, LoopType.Yoyo);
		});
	}
}
