using System.Collections;
using UnityEngine;

/// <summary>
/// 공 및 용사 캐릭터 기초 클래스
/// </summary>
public abstract class CharacterBase : MonoBehaviour
{
	/// <summary>
	/// 발사할 때 공의 속도(1)
	/// <para>플레이 할 때 일반 공들이 발사하는 배율</para>
	/// </summary>
	public const float Shot_Magnitude_Normal = 6.2f;

	/// <summary>
	/// 발사할 때 공의 속도(2)
	/// <para>플레이 할 때 SpeedUp 아이템 발사시 배율</para>
	/// </summary>
	public const float Shot_Magnitude_SpeedUp = 12.4f;

	/// <summary>
	/// 공의 발사 방향
	/// </summary>
	protected Vector3 _shotDirection;

	/// <summary>
	/// 휴대용 플레이어 2D 리지디 바디 
	/// </summary>
	protected Rigidbody2D _rigidbody;

    /// <summary>
    /// 공 충돌 각도 제한
    /// </summary>
    private const float CollisonLimitAngle = 89.0f;
    
	/// <summary>
	/// 발사할 때 공의 강도
	/// </summary>
	protected const float ShotPower = 320f;
    
	/// <summary>
	/// 공의 공팩토리 
	/// </summary>
	[HideInInspector]
	public CharacterFactory CharacterFactory;
    
	/// <summary>
	/// 공의 모션 상태 값
	/// </summary>
	protected bool _moving;
    
	/// <summary>
	/// 공의 방향이 임의생성 했는지 여부
	/// </summary>
	protected bool _randomDir;
    
	/// <summary>
	/// 용사의 최초 시작 위치
	/// </summary>
	protected Vector3 _startPosition;
    
	/// <summary>
	/// 공이 블럭에 충돌 상태인지 여부값
	/// </summary>
	protected bool _collison;
    
	/// <summary>
	/// 공이 충돌 인지 여부값
	/// </summary>
	protected bool _checkStart;
    
	/// <summary>
	/// 공 이동 상태 (계속 강제 이동 상태)
	/// </summary>
	protected bool _forceMove;
    
	/// <summary>
	/// 도중에 리지디 바디 2D 강제 이동시 처리(강제 이동 해제시 사용)
	/// </summary>
	private Vector3 _currentVelocity;
    
	/// <summary>
	/// 공이 아이템 사용 여부
	/// </summary>
	protected bool _usedItem;
   
	/// <summary>
	/// 공의 이동
	/// </summary>
	protected float _currentMagnitude;

	/// <summary>
	/// 모드 타입
	/// </summary>
	protected ModeType modeType;
    
    /// <summary>
    /// 아이템 공인지 여부
    /// </summary>
    protected bool _ballItem;    
    
	public float CurrentMagnitude
	{
		get { return _currentMagnitude; }
		set { _currentMagnitude = value; }
	}

	/// 공을 삭제 했는지 여부 
	[HideInInspector]
	public bool IsRemove;
    
	/// <summary>
	/// 초기화 
	/// </summary>
	private void Awake()
	{
		// The body is cached before ResetBall runs, because ResetBall skips all rigidbody setup
		// while it is null.
		_rigidbody = GetComponent<Rigidbody2D>();

		// This subscription is removed only in RemoveBall, so a pooled ball that is never removed
		// keeps receiving position messages.
		MessageManager.Instance.Subscribe(MessageID.Play_Ball_Set_Position, MessagePlayBallSetPosition);

		AwakeImpe();
		
		// A new ball starts asleep, kinematic and at Shot_Magnitude_Normal until Fire is called.
		ResetBall();

		modeType = (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode); 

	}

	protected virtual void AwakeImpe()
	{
	}

	private void Start()
	{
		Init();
	}

	private void OnEnable()
	{
		// A ball taken back from the pool starts kinematic with IsRemove cleared, so RemoveBall
		// can run again for this use.
		if (null != _rigidbody)
		{
			_rigidbody.isKinematic = true;
		}

		IsRemove = false;
	}

	/// <summary>
	/// 초기화 
	/// </summary>
	public virtual void Init()
	{
	}

	/// <summary>
	/// 발사 
	/// </summary>
	/// <param name="angle"></param>
	/// <param name="shotNumber"></param>
	public virtual void Fire(float angle, int shotNumber)
	{
		_firstExitCheck = false;
		Fire(angle);
	}

    private bool _testDebug;

	protected void Fire(float angle)
	{
		_startPosition = transform.position;

		// When _randomDir is set, the _shotDirection already stored is kept and angle is ignored.
		if (!_randomDir)
		{
			// The angle is in degrees, counterclockwise from up: 90 gives (-1, 0), pointing left.
			Quaternion quaternion = Quaternion.Euler(0, 0, angle);
			_shotDirection = quaternion * Vector2.up;
		}
		
		// Any leftover motion is cleared before the body turns dynamic, so only the shot velocity
		// below applies.
		_rigidbody.WakeUp();
		_rigidbody.velocity = Vector2.zero;
		_rigidbody.angularVelocity = 0.0f;
		_rigidbody.isKinematic = false;
		
		// For example, direction (0, 1) at 6.2 gives velocity (0, 6.2).
		_currentVelocity = _shotDirection*_currentMagnitude;
		_rigidbody.velocity = _currentVelocity;

		_moving = true;
		
		_randomPowerCheckCount = Random.Range(10, 20);
		// The first angle re-aim happens after 20 to 29 collision exits.
		ResetRandomPowerCheckCount();
		
		// _checkStart turns true 0.1 s after firing; a ResetBall before then cancels it through
		// StopAllCoroutines.
		StartCoroutine(CheckStart());
	}

	private IEnumerator CheckStart()
	{
		yield return new WaitForSeconds(0.1f);
		_checkStart = true;
	}

	/// <summary>
	/// 충돌 처리
	/// <para>보스/벽/블럭/아이템 공</para>
	/// </summary>
	/// <param name="col"></param>
	private void OnCollisionEnter2D(Collision2D col)
	{
		if (!_moving)
			return;
		
		if (col.gameObject.CompareTag("Ball_Item"))
		{
			//아이템 공끼리 충돌시 velocity 초기화시 방향이 틀어짐 방지
			_rigidbody.velocity = _currentVelocity;
			return;
		}

		if (modeType == ModeType.Battle)
		{
			// At enter time the velocity has already bounced, so y >= 0 means the ball came down
			// into the floor. The flight ends only once _collison is set.
			if (col.gameObject.tag.Equals("Wall_Bottom") && 0 <= Vector2.Dot(Vector2.up, _rigidbody.velocity))
			{
				if (_collison)
				{
					ResetBall();
					_moving = false;
					_firstExitCheck = false;

					MessageManager.Instance.Send(MessageID.Battle_Play_Ball_Bottom_Collision, this, transform.position);
				}
			}
			else if (col.gameObject.tag.Equals("Wall_Top"))
			{
				if (_collison)
				{
					ResetBall();
					_moving = false;
					_firstExitCheck = false;

					MessageManager.Instance.Send(MessageID.Battle_Play_Ball_Top_Collision, this, transform.position);
				}
			}
			else
			{
				// Any other surface arms _collison, so later bottom or top hits end the flight.
				_collison = true;
				switch (col.gameObject.tag)
				{
					case "Wall":
						MessageManager.Instance.Send(MessageID.Play_Effect_Collison_Wall, this, transform.position);
						break;
					case "Brick":
						MessageManager.Instance.Send(MessageID.Play_Effect_Collison_Brick, this, transform.position);
						break;
					case "Ball_Item":
						MessageManager.Instance.Send(MessageID.Play_Effect_Collison_BallItem, this, transform.position);
						break;
				}
			}
		}
		else
		{
			if (col.gameObject.tag.Equals("Wall_Bottom") && 0 <= Vector2.Dot(Vector2.up, _rigidbody.velocity))
			{
				if (_collison)
				{
					ResetBall();
					_moving = false;
					_firstExitCheck = false;

					MessageManager.Instance.Send(MessageID.Play_Ball_Bottom_Collision, this, transform.position);
				}
			}
			else
			{
				_collison = true;
				switch (col.gameObject.tag)
				{
					case "Wall":
						MessageManager.Instance.Send(MessageID.Play_Effect_Collison_Wall, this, transform.position);
						break;
					case "Brick":
						MessageManager.Instance.Send(MessageID.Play_Boss_Score, this, 10);
						MessageManager.Instance.Send(MessageID.Play_Normal_Score, this, 10);
						MessageManager.Instance.Send(MessageID.Play_Effect_Collison_Brick, this, transform.position);
						break;
					case "Ball_Item":
						MessageManager.Instance.Send(MessageID.Play_Boss_Score, this, 5);
						MessageManager.Instance.Send(MessageID.Play_Normal_Score, this, 5);
						MessageManager.Instance.Send(MessageID.Play_Effect_Collison_BallItem, this, transform.position);
						break;
					case "Obstacle_Move":
						MessageManager.Instance.Send(MessageID.Play_Boss_Score, this, 8);
						break;
				}
			}
		}

		//아이템 공 강도 제한 없앰
		if (!_rigidbody.isKinematic && !_ballItem)
		{
            //진행 방향의 상하 축과 이루는 각도가 제한 각도를 넘으면 84 ~ 89도 사이 각도로 갱신 처리.
            Vector2 axisVector = Vector2.down;
            // When y is exactly 0 the down axis is used.
            if (0 < _rigidbody.velocity.y)
            {
                axisVector = Vector2.up;
            }

            float summationVelocityAngle = Vector2.Angle(axisVector, _rigidbody.velocity.normalized);            
            // Over 89 degrees from vertical the path is almost flat. It is turned to 84 to 89
            // degrees at the same speed, so (5, 0.05), about 89.4 degrees from up, becomes
            // something like 86 degrees.
            if (CollisonLimitAngle < summationVelocityAngle)
            {
                Vector2 newDirection = Quaternion.Euler(0, 0, Random.Range(84f, CollisonLimitAngle)) * axisVector;
                // A positive Euler angle turns the axis toward -x, so x is flipped whenever its
                // sign differs from the current travel.
                if (0 > _rigidbody.velocity.x * newDirection.x)
                {
                    newDirection.x *= -1;
                }
                _rigidbody.velocity = newDirection * _rigidbody.velocity.magnitude;

            }

            if(_testDebug)
            {
				Debug.Log("name:" + name + " velocity:" + _rigidbody.velocity);
            }

            // A velocity with no x part is replaced by one 0 to 10 degrees off straight down,
            // toward +x, at the same speed. This applies even if the ball was rising.
            if (_rigidbody.velocity.x == 0.0f)
            {
                Vector2 newDirection = Quaternion.Euler(0, 0, Random.Range(10f, 20f) - 10f) * Vector2.down;                
                _rigidbody.velocity = newDirection * _rigidbody.velocity.magnitude;
            }
        }

		// Stored so a later hit on an item ball can restore it.
		_currentVelocity = _rigidbody.velocity;
	}

	/// <summary>
	/// 벽, 블럭 무한 루프시 랜덤 각도 재조정 처리
	/// </summary>
	/// <param name="col"></param>
	private void OnCollisionExit2D(Collision2D col)
	{
		//발사 상태가 아니면 
		if (!_moving)
			return;

		//최초 충돌 종료 체크
		if (!_firstExitCheck)
		{
			_firstExitCheck = true;
		}

		// 각도 강제 보정
		// 매번 해주면 부담될 것 같아서 카운트
		_randomPowerCheckCount--;
		// The ball is re-aimed within 3 degrees of its current angle from vertical, clamped to 1
		// to 85. For example, 88 degrees draws from 85 to 91 and ends at 85.
		if (0 >= _randomPowerCheckCount)
		{
			ResetRandomPowerCheckCount();
			
			Vector2 currentVel = _rigidbody.velocity.normalized;
			Vector2 axisVector = Vector2.up;

			// A dot of exactly 0, a horizontal path, uses the up axis.
			float checkAngle = Vector2.Dot(Vector2.up, currentVel);
			if (0 > checkAngle)
			{
				axisVector = Vector2.down;
			}
			
			float limitStartAngle = Vector2.Angle(axisVector, currentVel);
			float limitRangeAngle = Random.Range(limitStartAngle - 3f, limitStartAngle + 3f);
			//기존 각도 유지값 잡히지 않게 1 ~ 85도 이하 처리 
			if (1.0f > limitRangeAngle)
			{
				limitRangeAngle = 1.0f;
			}
			else if (85.0f < limitRangeAngle)
			{
				limitRangeAngle = 85.0f;
			}
				
			Vector2 newReloadVelocity = Quaternion.Euler(0, 0, limitRangeAngle) * axisVector;
			
			//랜덤한 각도 결과의 x축이 진행 방향과 다르면 반전 시킨다.
			if (0 > _rigidbody.velocity.x && 0 < newReloadVelocity.x)
			{
				newReloadVelocity.x *= -1;
			}
			else if (0 < _rigidbody.velocity.x && 0 > newReloadVelocity.x)
			{
				newReloadVelocity.x *= -1;
			}

			// The speed is rebuilt from _currentMagnitude, not the current speed, so any drift is
			// discarded: 6.2 becomes 5.89 to 6.51.
			float CurrentVelocityRandomScale = _currentMagnitude*Random.Range(0.95f, 1.05f);

			_rigidbody.velocity = newReloadVelocity* CurrentVelocityRandomScale;
		}
	}

	protected void MessagePlayBallSetPosition(object sender, object data)
	{
		SetBallPosition((Vector3)data);

		// The collider is off for one frame so the move does not register contacts at the new
		// spot. SetBallPosition's StopAllCoroutines runs before this coroutine starts.
		if (null != GetComponent<Collider2D>() && gameObject.activeInHierarchy)
		{
			GetComponent<Collider2D>().enabled = false;
			StartCoroutine(ResetCollision());
		}
	}

	private IEnumerator ResetCollision()
	{
		yield return null;

		GetComponent<Collider2D>().enabled = true;
	}

	protected virtual void SetBallPosition(Vector3 position)
	{
		if (!gameObject.activeSelf)
			return;

		// Arms _collison so the next bottom hit ends the flight without a prior wall or brick hit.
		_collison = true;
		ResetBall();
		transform.position = position;
	}

	/// <summary>
	/// 공 삭제
	/// </summary>
	public virtual void RemoveBall()
	{
		// Repeated calls are ignored until OnEnable clears IsRemove on reuse.
		if (IsRemove)
			return;
		
		IsRemove = true;
		RemoveBallImpl();

		MessageManager.Instance.Unsubscribe(MessageID.Play_Ball_Set_Position, MessagePlayBallSetPosition);
		
		// Destroy takes effect at the end of the frame, so Despawn below still runs.
		Destroy(GetComponent<CharacterNormal>());
		Destroy(GetComponent<CharacterItem>());
		
		CharacterFactory.Despawn(this, 0.1f);
	}

	protected virtual void RemoveBallImpl()
	{
	}

	/// <summary>
	/// 공 초기화 
	/// </summary>
	public void ResetBall()
	{
		// This also cancels CheckStart and ResetCollision.
		StopAllCoroutines();

		_forceMove = false;
		_checkStart = false;

		if (null != _rigidbody)
		{
			_rigidbody.Sleep();
			_rigidbody.velocity = Vector2.zero;
			_rigidbody.angularVelocity = 0.0f;
			_rigidbody.isKinematic = true;
		}

		_randomDir = false;

		// Every reset drops a SpeedUp shot back to the normal magnitude.
		_currentMagnitude = Shot_Magnitude_Normal;
	}
	
	
	///////////////////////////////////////////////////////////////////////////////////
	
	private bool _firstExitCheck;

	private int _randomPowerCheckCount;

	private void ResetRandomPowerCheckCount()
	{
		// Int Random.Range excludes the maximum, so this gives 20 to 29.
		_randomPowerCheckCount = Random.Range(20, 30);
	}
}
