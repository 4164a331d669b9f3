using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 계단식 브릭 
/// <para>브릭에 체력 및 계단식 파괴 시 최대 깎인 브릭을 부여한다.</para>
/// </summary>
public class BrickGage : BrickBase {
    
	/// <summary>
	/// hp UI 체력바 길이 조절
	/// </summary>
	private const float MaskOffsetX = 0.6f;
    
	/// <summary>
	/// 계단식 HP 스프라이트
	/// </summary>
	public Transform Gage;
    
	/// <summary>
	/// 계단식 Triangle 체크
	/// </summary>
	public bool Triangle;
    
	/// <summary>
	/// 계단식 HP 체력
	/// </summary>
	private float _currentHP = 0.0f;
    
	/// <summary>
	/// 계단식 최대 체력
	/// </summary>
	private float _maxHP = 0.0f;

	private BossBrickController csBossBrickController;

	/// <summary>
	/// 계단식 HP 기본 스케일
	/// </summary>
	private Vector3 _baseGageScale;
   
	/// <summary>
	/// 계단식 HP 현재 스케일
	/// </summary>
	private Vector3 _currentGageScale;
    
	/// <summary>
	/// 계단식 HP 스프라이트 랜더러
	/// </summary>
	private SpriteRenderer _gageSpriteRenderer;


	//기존 UI에 hp가 표시 되는 구조라 오브젝트를 생성해서 보여줌
	protected Text hpText;

	///ModeType
	private ModeType _currentModeType;

	public Sprite[] MegaSprite = new Sprite[3];

	public GameObject[] MegaEffect = new GameObject[3];

	private float laserBoomRange = 0.05f;


	/// <summary>
	/// 현재 체력
	/// </summary>
	public float HP
	{
		get { return _currentHP; }
	}
    
	/// <summary>
	/// 최대 체력
	/// </summary>
	public float MaxHP
	{
		get { return _maxHP; }
	}
    
	/// <summary>
	/// 초기화
	/// </summary>
	private void Awake()
	{
		MessageManager.Instance.Subscribe(MessageID.Play_Brick_Check_Boom, MessagePlayBrickCheckBoom);
		
		// csBossBrickController is set only for "Mega" bricks in GameScene, and its Meganum
		// decrement is gated on the same scene.
		if(gameObject.name.Contains("Mega"))
		{
			if (SceneManager.GetActiveScene().name == "GameScene")
			{
				csBossBrickController = GameObject.Find("/GameScene/Controllers/BossBrickController").GetComponent<BossBrickController>();
			}
		}

		if (null == Gage && 0 < transform.childCount)
		{
			Gage = transform.Find("Gage");
		}
        
		if (null != Gage)
		{
			_baseGageScale = Gage.localScale;
			_currentGageScale = Gage.localScale;
			_gageSpriteRenderer = Gage.GetComponent<SpriteRenderer>();
			// Names containing "_T" use a mask texture offset instead of scaling the gauge.
			Triangle = name.Contains("_T");
		}

		AwakeImpl();
	}

	void Start()
	{
		// The mode is read in Start, so UpdateHP before Start sees the enum default.
		_currentModeType = (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode);
	}
	protected virtual void AwakeImpl()
	{
		
	}

	protected override void OnEnableImpl()
	{
		// A pooled brick drops its old text and restores the full gauge scale.
		if (null != hpText)
		{
			Destroy(hpText.gameObject);
			hpText = null;
		}
		if (null != Gage)
		{
			Gage.localScale = _baseGageScale;
		}
	}
    
	/// <summary>
	/// 체력 설정 (최대치 포함)
	/// </summary>
	/// <param name="currentHp">현재 체력</param>
	/// <param name="maxHp">최대 체력</param>
	public void SetHP(float currentHp, float maxHp)
	{
		_currentHP = currentHp;
		_maxHP = maxHp;
		UpdateHP(_currentHP);
	}

	/// <summary>
	/// 체력 설정 (현재 체력과 최대 체력 모두 설정됨)
	/// </summary>
	/// <param name="hp">HP</param>
	public void SetHP(float hp)
	{
		// Only the values change; the gauge is not redrawn.
		_maxHP = _currentHP = hp;
	}

	/// <summary>
	/// 체력 업데이트
	/// </summary>
	/// <param name="currentHp">현재 체력</param>
	public void UpdateHP(float currentHp)
	{
		_currentHP = currentHp;
		if (_currentModeType != ModeType.Item &&	//All Item Mode일 경우 hpText가 나오지 않게끔 설정
			_currentModeType != ModeType.None)  				//Item Mode일 경우 All Item Mode에서 Item Mode로 넘어가는 값의 오류
		{

			// Text appears only at 9 HP or below and is created once.
			if (_currentHP <= 9.0f && hpText == null)
			{ 
				// rotation.z is a quaternion component, 0 with no z rotation. A brick turned 180
				// degrees gets its text at mirrored x.
				if (transform.rotation.z == 0)
				{
					hpText = UIFactoryManager.Instance.CreateHpText(transform.position).GetComponent<Text>();
				}
				else if (transform.rotation.eulerAngles.z == 180)
				{
					hpText = UIFactoryManager.Instance.CreateHpText(new Vector3(-transform.position.x, transform.position.y, transform.position.z)).GetComponent<Text>();
				}

				if (hpText != null)
				{
					hpText.text = _currentHP.ToString();

				}

			}

		}

		if (_currentHP == 0.0f)
		{
			_currentGageScale.x = 0.0f;
			if (null != Gage)
			{
				if (Triangle)
				{
					UpdateOffset(MaskOffsetX);
				}
				else
				{
					Gage.transform.localScale = _currentGageScale;
				}
			}
            
			RemoveBrick();
		}
		else
		{
			// For example, 3 of 12 HP on base x 1.0 gives scale 0.25, or triangle offset (1 -
			// 0.25) * 0.6 = 0.45.
			_currentGageScale.x = _currentHP/_maxHP*_baseGageScale.x;
			if (null != Gage)
			{
				if (Triangle)
				{
					UpdateOffset((1.0f-(_currentHP/_maxHP))*MaskOffsetX);
				}
				else
				{
					Gage.transform.localScale = _currentGageScale;
				}
			}
		}
	}

	/// <summary>
	/// 체력이 0이 되면 파괴 
	/// </summary>
	/// <param name="col"></param>
	private void OnCollisionEnter2D(Collision2D col)
	{
		
		if (IsRemove)
			return;
		
		if (col.gameObject.tag.Equals("Ball"))
		{
			Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Coll_Brick);
			if (null != Gage)
			{
				
				_currentHP--;
				if (_currentModeType != ModeType.Item &&  //All Item Mode일 경우 hpText가 나오지 않게끔 설정
					_currentModeType != ModeType.None)  //Item Mode일 경우 All Item Mode에서 Item Mode로 넘어가는 값의 오류
				{
					// Text is made on the hit that reaches exactly 9. Bricks starting below 9 get
					// it from UpdateHP instead.
					if (_currentHP == 9.0f)
					{
						if (transform.rotation.eulerAngles.z == 180.0f)
						{
							// A 180-degree brick places the text at its grandparent and leaves it
							// unparented. Others parent it to the brick at the same world
							// position.
							hpText = UIFactoryManager.Instance.CreateHpText(this.transform.parent.parent.position).GetComponent<Text>();
						}
						else
						{
                            hpText = UIFactoryManager.Instance.CreateHpText(transform.position).GetComponent<Text>();
							hpText.transform.SetParent(transform, true);
						}
						if (hpText != null)
						{
							hpText.text = _currentHP.ToString();
						}
					}

					if (hpText != null && _currentHP < 9.0f)
					{
						hpText.text = _currentHP.ToString();
						if (_currentHP < 0.0f)
						{
							hpText.text = "0";
						}
					}
				}

			
				
				if (0.0f >= _currentHP)
				{
					_currentGageScale.x = 0.0f;
					if (Triangle)
					{
						UpdateOffset(MaskOffsetX);
					}
					else
					{
						Gage.transform.localScale = _currentGageScale;
					}

					// Mega bricks are removed in the stage block below, which also decrements
					// Meganum.
					if (!gameObject.name.Contains("Mega"))
					{
						RemoveBrick();
					}
				}
				else
				{
					_currentGageScale.x = _currentHP/_maxHP*_baseGageScale.x;
					if (Triangle)
					{
						UpdateOffset((1.0f-(_currentHP/_maxHP))*MaskOffsetX);
					}
					else
					{
						Gage.transform.localScale = _currentGageScale;
					}
				}
			}
			else
			{
				// Without a gauge, any ball hit destroys the brick.
				_currentHP = 0.0f;
				RemoveBrick();
			}
		}

		// Stages split at thirds of max HP, and any collision runs this, not just balls. With max
		// 9: above 6 first sprite, 4 to 6 second, 1 to 3 third, 0 or below pieces.
		if (gameObject.name.Contains("Mega"))
		{
			if (_currentHP > _maxHP * 2f / 3f)
			{
				//1st Sprite
				gameObject.GetComponent<SpriteRenderer>().sprite = MegaSprite[0];
			}else if(_currentHP <= _maxHP*2f/3f && _currentHP> _maxHP*1f/3f)
			{
				//2nd Sprite
				print("1차 파손 스프라이트");
				if (!MegaEffect[0].activeSelf)
				{
					MegaEffect[0].SetActive(true);
				}
				gameObject.GetComponent<SpriteRenderer>().sprite = MegaSprite[1];
			}else if(_currentHP <= _maxHP * 1f/ 3f && 0f < _currentHP)
			{
				//3rd Sprite
				print("2차 파손 스프라이트");
				if (!MegaEffect[1].activeSelf)
				{
					MegaEffect[1].SetActive(true);
				}
				gameObject.GetComponent<SpriteRenderer>().sprite = MegaSprite[2];
			}else if(_currentHP <= 0f)
			{
				//pieces
				if (!MegaEffect[2].activeSelf)
				{
					// Unparented so deactivating the brick does not hide the piece effect.
					MegaEffect[2].transform.SetParent(null);
					MegaEffect[2].SetActive(true);
				}
				if (SceneManager.GetActiveScene().name == "GameScene")
				{
					csBossBrickController.Meganum--;
				}
				RemoveBrick();
			}
		}

		OnCollisionEnter2DImpl(col);
	}

	protected virtual void OnCollisionEnter2DImpl(Collision2D col)
	{
	}
    
	/// <summary>
	/// 계단식 HP 스프라이트 패턴 처리
	/// </summary>
	/// <param name="value">오프셋</param>
	private void UpdateOffset(float value)
	{
		// Reading .material gives this renderer its own material copy, so the offset affects only
		// this brick.
		_gageSpriteRenderer.material.SetTextureOffset("_Mask", new Vector2(value, 0.0f));
	}
    
	/// <summary>
	/// 체크 브롬 
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="data"></param>
	protected void MessagePlayBrickCheckBoom(object sender, object data)
	{
		var target = (Vector3)data;
		// The sender must be a BrickBase, or the cast throws.
		var brickBase = (BrickBase) sender;

		if (brickBase.lagerBoomType == LaserBoomType.Horizontal)
		{
			// A horizontal line removes bricks whose y is within 0.05 of the target.
			var minY = target.y - laserBoomRange;
			var maxY = target.y + laserBoomRange;

			if (minY <= transform.position.y)
			{
				if (maxY >= transform.position.y)
				{
					RemoveBrick();
				}
			}
		}
		else if (brickBase.lagerBoomType == LaserBoomType.Vertical)
		{
			var minX = target.x - laserBoomRange;
			var maxX = target.x + laserBoomRange;

			if (minX <= transform.position.x)
			{
				if (maxX >= transform.position.x)
				{
					RemoveBrick();
				}
			}
		}
		else if (brickBase.lagerBoomType == LaserBoomType.Cross)
		{
			var minY = target.y - laserBoomRange;
			var maxY = target.y + laserBoomRange;

			if (minY <= transform.position.y)
			{
				if (maxY >= transform.position.y)
				{
					RemoveBrick();
				}
			}

			// The cross's vertical line checks x within 0.04, not laserBoomRange.
			minY = target.x - 0.04f;
			maxY = target.x + 0.04f;

			if (minY <= transform.position.x)
			{
				if (maxY >= transform.position.x)
				{
					RemoveBrick();
				}
			}
		}
	}
}
