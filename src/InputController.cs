/*
 * Reads the player's touch or mouse input on this object's collider and converts it into an aim
 * value and angle that it broadcasts through MessageManager. OnMouseDown classifies the press as a
 * ball drag, an aim above the selected shot pivot, or a press below it, and in Battle mode also
 * checks which player's input rectangle was hit; Update then recomputes a move rate clamped to
 * -1..1 while dragging and sends drag messages when the angle changes; OnMouseUp sends the
 * touch-up that fires the shot. Whether input is accepted is held in _inputEnable, which message
 * handlers switch on and off according to game flow, shot state and the auto-shot item.
 * Play_Direction_Show picks which of the two shot pivots and direction controllers is active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InputController : MonoBehaviour
{
    /// <summary>
    /// Fraction of the screen width a horizontal drag must cover to move the rate by 1; for example
    /// on a 1000-pixel-wide screen, a 175-pixel drag gives 0.5.
    /// </summary>
    private const float MOVE_X_RATE = 0.35f;
    /// <summary>
    /// Base angle limit in degrees; GetMaxDegree adjusts it by the pivot's x position and the drag
    /// side.
    /// </summary>
    public const float MAX_DEGREE = -82f;

    public Transform BallCheckPointTop;
    public Transform BallCheckPointBottom;
    public Transform ShotDirection;
    public Transform ShotDirection2;

    /// <summary>
    /// Pivot all aim calculations use; ShotDirection by default, switched by Play_Direction_Show.
    /// </summary>
    private Transform selectShotDirection;

    private Vector3 _beginPosition;
    private bool _touchDown;     // 마우스가 눌려 있는지 검사
    private bool _drag;
    /// <summary>
    /// Current aim in -1..1, negative to the left of the pivot and positive to the right.
    /// </summary>
    private float _moveRate;
    float _angle, _preAngle;
    /// <summary>
    /// Offset added in the below-pivot case so the aim starts at the pressed position instead of
    /// the centre.
    /// </summary>
    float _baseMoveRate;
    /// <summary>
    /// _ballInput marks a press on the ball itself; _screenInput marks a press above the pivot that
    /// aims directly at the pointer.
    /// </summary>
    bool _ballInput, _screenInput;
    /// <summary>
    /// True from a ball shot until the ball reset message; while true, resume and auto-shot-stop
    /// keep input disabled.
    /// </summary>
    bool _shotFire;
    bool _autoShot;
    Vector2 _dir;

    Vector3 _ballPosition;

    public GameObject shotDirectionController;
    public GameObject shotDirectionController2;

    public int shotDirectionIdx;
    ModeType modeType;
    public RectTransform battleBottomInputRect;
    public RectTransform battleTopInputRect;

    public PlayController playController;

    private bool _inputEnable = true;

    void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready, MessagePlayBrickReady);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready_ContinueAfter, MessagePlayBrickReadyContinueAfter);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Bottom_Arrival, MessagePlayBrickBottomArrival);
        MessageManager.Instance.Subscribe(MessageID.Play_GameOver, MessagePlayGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Item_Buy, MessagePlayItemBuy);
        MessageManager.Instance.Subscribe(MessageID.Shop_Buy_PopupClose, MessageShopBuyPopupClose);

        MessageManager.Instance.Subscribe(MessageID.Play_Boss_BrickAllBroken, MessagePlayBossBrickAllBroken);
        MessageManager.Instance.Subscribe(MessageID.Play_Pause, MessagePlayPause);
        MessageManager.Instance.Subscribe(MessageID.Play_Resume, MessagePlayResume);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Clean, MessagePlayBrickClean);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_GameOver, MessagePlayBossGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayBossContinue);
        MessageManager.Instance.Subscribe(MessageID.Play_InputLock, MessagePlayInputLock);

        MessageManager.Instance.Subscribe(MessageID.Play_Item_Use_AutoShot, MessagePlayItemUseAutoShot);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Shot, MessagePlayBallShot);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Reset, MessagePlayBallReset);
        MessageManager.Instance.Subscribe(MessageID.Play_AutoShot_Stop, MessagePlayAutoShotStop);

        MessageManager.Instance.Subscribe(MessageID.Play_Touch_Cancel, MessagePlayTouchCancel);

        MessageManager.Instance.Subscribe(MessageID.Play_Direction_SetPosition, MessagePlayDirectionSetPosition);
        MessageManager.Instance.Subscribe(MessageID.Play_Direction_Show, MessagePlayDirectionShow);

        // Mode is read once here, so a mode change later in the scene is not seen by this
        // controller.
        modeType = (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode);

        selectShotDirection = ShotDirection;
    }

    private void OnMouseDown()
    {
        // Multi-touch presses are ignored, and a press during an ongoing drag does not restart it.
        if (1 < Input.touchCount)
        {
            return;
        }

        if (_drag == true)
        {
            return;
        }

        if (_inputEnable == false || Time.timeScale == 0)
        {
            return;
        }

        // 드래그시 기준이 되는 위치
        _beginPosition = Input.mousePosition;
        _baseMoveRate = 0;

        Vector3 topScreenPos = Camera.main.WorldToScreenPoint(BallCheckPointTop.position);
        Vector3 bottomScreenPos = Camera.main.WorldToScreenPoint(BallCheckPointBottom.position);

        _ballInput = false;
        // Counts as a press on the ball when the pointer is vertically between the two check
        // points and within 12 screen pixels horizontally of the last position received through
        // Play_Direction_SetPosition.
        if (topScreenPos.y >= Input.mousePosition.y &&
            bottomScreenPos.y <= Input.mousePosition.y)
        {
            Vector3 ballScreenPos = Camera.main.WorldToScreenPoint(_ballPosition);
            float distanceX = Mathf.Abs(ballScreenPos.x - Input.mousePosition.x);
            if (12 > distanceX)
            {
                _ballInput = true;
            }
        }

        // In Battle mode a press on the ball starts nothing; otherwise the press is accepted only
        // when the bottom rectangle is hit by player index 0 or the top rectangle by player index
        // 1.
        if (modeType == ModeType.Battle)
        {
            if (_ballInput == false)
            {
                Vector2 localTopPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(battleTopInputRect, _beginPosition, Camera.main, out localTopPos);
                Vector2 localBottomPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(battleBottomInputRect, _beginPosition, Camera.main, out localBottomPos);

                bool isCorrect = false;
                if (battleBottomInputRect.rect.Contains(localBottomPos))
                {
                    if (playController.battlePlayerIdx == 0)
                    {
                        isCorrect = true;
                    }
                }
                else if(battleTopInputRect.rect.Contains(localTopPos))
                {
                    if (playController.battlePlayerIdx == 1)
                    {
                        isCorrect = true;
                    }
                }

                if(isCorrect == true)
                {
                    _touchDown = true;      
                    _drag = true;
                    Vector3 wp = Camera.main.WorldToScreenPoint(selectShotDirection.position);
                    if (Input.mousePosition.y > wp.y)
                    {
                        // 기준점에서 마우스 클릭한 곳까지 벡터
                        Vector2 dir = Input.mousePosition - wp;
                        // Angle from straight up, made negative on the right, then divided by the
                        // side's limit. With the pivot at x 0 the limit is -82, so a 45-degree
                        // press to the left gives about -0.55 and to the right about 0.55.
                        var angle = Vector2.Angle(Vector2.up, dir.normalized);
                        if (0 < dir.x)
                        {
                            angle *= -1;
                        }
                        _baseMoveRate = (angle / GetMaxDegree(dir.x));

                        _screenInput = true;
                    }
                    else
                    {
                        // Below the pivot, a centred strip 53% of the screen wide maps linearly
                        // onto -1..1. On a 1000-pixel screen the strip runs from 235 to 765, so a
                        // press at 500 gives 0 and at 235 gives -1; presses outside the strip
                        // leave the base at 0.
                        float width = Screen.width * 0.53f;
                        float left = (Screen.width / 2) - (width / 2);

                        if (left <= Input.mousePosition.x)
                        {
                            if (left + width >= Input.mousePosition.x)
                            {
                                float offsetX = (Input.mousePosition.x - left);
                                _baseMoveRate = ((offsetX / width) * 2) - 1;
                            }
                        }

                        _screenInput = false;
                    }
                    MessageManager.Instance.Send(MessageID.Play_Touch_Down, this, null);
                }                
            }
        }
        else
        {
            // Outside Battle mode every accepted press starts a drag, including a press on the
            // ball.
            _touchDown = true;
            _drag = true;

            if (_ballInput == false)
            {
                Vector3 wp = Camera.main.WorldToScreenPoint(selectShotDirection.position);
                if (Input.mousePosition.y > wp.y)
                {
                    // 기준점에서 마우스 클릭한 곳까지 벡터
                    Vector2 dir = Input.mousePosition - wp;
                    var angle = Vector2.Angle(Vector2.up, dir.normalized);
                    if (0 < dir.x)
                    {
                        angle *= -1;
                    }
                    _baseMoveRate = (angle / GetMaxDegree(dir.x));

                    _screenInput = true;
                }
                else
                {
                    float width = Screen.width * 0.53f;
                    float left = (Screen.width / 2) - (width / 2);

                    if (left <= Input.mousePosition.x)
                    {
                        if (left + width >= Input.mousePosition.x)
                        {
                            float offsetX = (Input.mousePosition.x - left);
                            _baseMoveRate = ((offsetX / width) * 2) - 1;
                        }
                    }

                    _screenInput = false;
                }
            }
            MessageManager.Instance.Send(MessageID.Play_Touch_Down, this, null);
        }
    }

    private void OnMouseUp()
    {
        if (1 < Input.touchCount)
        {
            return;
        }        

        if (_inputEnable == false || _touchDown == false || Time.timeScale == 0)
        {
            return;
        }

        _drag = false;
        _touchDown = false;

        // The active direction index travels with the touch-up, and input stays disabled until a
        // message such as Play_Brick_Ready re-enables it.
        MessageManager.Instance.Send(MessageID.Play_Touch_Up, this, shotDirectionIdx);
        _inputEnable = false;
        _ballInput = false;
    }

    private void Update()
    {
        if (_inputEnable == false)
        {
            return;
        }

        if (_drag == true)
        {
            if (1 < Input.touchCount)
            {                
                return;
            }

            // A ball drag measures only horizontal movement from the press; an above-pivot press
            // re-aims at the pointer every frame; a below-pivot press adds the movement to the
            // base from the press position.
            if (_ballInput == true)
            {
                _moveRate = (Input.mousePosition.x - _beginPosition.x) / Screen.width / MOVE_X_RATE;
            }
            else if (_screenInput == true)
            {
                Vector3 wp = Camera.main.WorldToScreenPoint(selectShotDirection.position);
                // 기준점에서 마우스 클릭한 곳까지 벡터
                _dir = Input.mousePosition - wp;
                var angle = Vector2.Angle(Vector2.up, _dir.normalized);
                if (0f < _dir.x)
                {
                    angle *= -1;
                }
                _moveRate = angle / GetMaxDegree(_dir.x);
            }
            else
            {
                _moveRate = ((Input.mousePosition.x - _beginPosition.x) / Screen.width) / MOVE_X_RATE + _baseMoveRate;
            }


            // Clamping keeps the rate in -1..1 before it is turned into an angle.
            if (1 < _moveRate)
            {
                _moveRate = 1;
            }
            else if (-1 > _moveRate)
            {
                _moveRate = -1;
            }

            // The angle is the limit for the rate's side scaled by the rate; with the pivot at x
            // 0, a rate of 1 gives -82 degrees and -1 gives 82.
            _angle = GetMaxDegree(_moveRate) * _moveRate;
            // Messages go out only when the angle changes; _preAngle starts at 0, so a drag that
            // stays at 0 sends nothing.
            if (_preAngle != _angle)
            {
                MessageManager.Instance.Send(MessageID.Play_Touch_Drag, this, _moveRate);
                
                if(modeType == ModeType.Battle)
                {
                    if (shotDirectionIdx == 0)
                    {
                        MessageManager.Instance.Send(MessageID.Play_Touch_Drag_Euler, this, _angle);
                    }
                    else
                    {
                        // The second player's direction receives the negated angle.
                        MessageManager.Instance.Send(MessageID.Play_Touch_Drag_Euler, this, -_angle);
                    }
                }
                else
                {
                    MessageManager.Instance.Send(MessageID.Play_Touch_Drag_Euler, this, _angle);
                }                

                _preAngle = _angle;
            }
        }
    }

    /// <summary>
    /// Gives the signed angle limit for one side of the pivot, shrinking it on the side the pivot
    /// is shifted toward. With the pivot at x 2, a leftward value gives -82 - 2 × 1.4 = -84.8 and a
    /// rightward one -82 + 2 × 6 = -70; at x -2 the two results swap sides. A dir of exactly 0 uses
    /// the left-side branch.
    /// </summary>
    private float GetMaxDegree(float dir)
    {
        float degree = 0;
        if (0f >= dir)
        {
            float val = 0;
            if(selectShotDirection.position.x > 0)
            {
                val = 1.4f;
            }
            else
            {
                val = 6;
            }

            degree = MAX_DEGREE - (selectShotDirection.position.x * val);
        }
        else
        {
            float val = 0;
            if (selectShotDirection.position.x > 0)
            {
                val = -6;
            }
            else
            {
                val = -1.4f;
            }

            degree = MAX_DEGREE - (selectShotDirection.position.x * val);
        }

        return degree;
    }

    private void MessagePlayBrickReady(object sender, object data)
    {
        // With auto shot active, input is left as it is and a touch-up is sent on the next frame
        // instead of waiting for the player.
        if (_autoShot == false)
        {
            _inputEnable = true;
            _shotFire = false;
        }
        else
        {
            StartCoroutine(AutoShot());
        }
    }

    IEnumerator AutoShot()
    {
        yield return null;
        // Unlike a real touch-up, this sends null rather than the direction index.
        MessageManager.Instance.Send(MessageID.Play_Touch_Up, this, null);
    }

    private void MessagePlayBrickReadyContinueAfter(object sender, object data)
    {
        _inputEnable = true;
        _autoShot = false;
        _shotFire = false;
    }

    private void MessagePlayBrickBottomArrival(object sender, object data)
    {
        _inputEnable = false;
    }

    private void MessagePlayGameOver(object sender, object data)
    {
        _inputEnable = false;
    }

    private void MessagePlayItemBuy(object sender, object data)
    {

    }

    private void MessageShopBuyPopupClose(object sender, object data)
    {

    }

    private void MessagePlayBossBrickAllBroken(object sender, object data)
    {
        _inputEnable = false;
    }

    private void MessagePlayPause(object sender, object data)
    {
        _inputEnable = false;
    }

    private void MessagePlayResume(object sender, object data)
    {
        // After a pause, input is restored only if no shot is in flight.
        if(_shotFire == false)
        {
            _inputEnable = true;
        }        
    }

    private void MessagePlayBrickClean(object sender, object data)
    {
        _inputEnable = false;
    }

    private void MessagePlayBossGameOver(object sender, object data)
    {
        _inputEnable = false;
    }

    private void MessagePlayBossContinue(object sender, object data)
    {
        _inputEnable = true;
        _autoShot = false;
        _shotFire = false;
    }

    private void MessagePlayInputLock(object sender, object data)
    {
        // Payload is a bool that sets input on or off directly.
        _inputEnable = (bool)data;
    }

    private void MessagePlayItemUseAutoShot(object sender, object data)
    {
        _autoShot = true;
        // Turning auto shot on during a shot keeps input off; otherwise input stays as it was, and
        // the next brick-ready message fires automatically.
        if(_shotFire == true)
        {
            _inputEnable = false;
        }       
    }

    private void MessagePlayBallShot(object sender, object data)
    {
        _shotFire = true;
        _inputEnable = false;
    }

    private void MessagePlayBallReset(object sender, object data)
    {
        _shotFire = false;
    }

    private void MessagePlayAutoShotStop(object sender, object data)
    {
        // Stopping auto shot re-enables input unless a shot is in flight.
        _autoShot = false;
        if(_shotFire == true)
        {
            _inputEnable = false;
        }
        else
        {
            _inputEnable = true;
        }
    }

    /// <summary>
    /// Ends the drag without sending a touch-up, so no shot is fired and input stays enabled for
    /// another press.
    /// </summary>
    private void MessagePlayTouchCancel(object sender, object data)
    {
        if (_inputEnable == false || _touchDown == false || Time.timeScale == 0)
        {
            return;
        }

        _drag = false;
        _touchDown = false;
    }

    void MessagePlayDirectionSetPosition(object sender, object data)
    {
        _ballPosition = (Vector3)data;
    }

    void MessagePlayDirectionShow(object sender, object data)
    {
        // Index 0 selects the first pivot and controller; any other value selects the second.
        shotDirectionIdx = (int)data;

        if(shotDirectionIdx == 0)
        {
            selectShotDirection = ShotDirection;

            var sc = shotDirectionController.GetComponent<ShotDirectionController>();
            // Only the chosen controller's two directions are subscribed to touch-up and shown,
            // and the other controller's are unsubscribed and hidden.
            sc.ShotDirection1.SubscribePlayTouchUp();
            sc.ShotDirection2.SubscribePlayTouchUp();
            shotDirectionController.SetActive(true);

            sc = shotDirectionController2.GetComponent<ShotDirectionController>();
            sc.ShotDirection1.UnSubscribePlayTouchUp();
            sc.ShotDirection2.UnSubscribePlayTouchUp();
            shotDirectionController2.SetActive(false);


            
        }
        else
        {
            selectShotDirection = ShotDirection2;

            var sc = shotDirectionController.GetComponent<ShotDirectionController>();
            sc.ShotDirection1.UnSubscribePlayTouchUp();
            sc.ShotDirection2.UnSubscribePlayTouchUp();
            shotDirectionController.SetActive(false);

            sc = shotDirectionController2.GetComponent<ShotDirectionController>();
            sc.ShotDirection1.SubscribePlayTouchUp();
            sc.ShotDirection2.SubscribePlayTouchUp();
            shotDirectionController2.SetActive(true);

           
        }
    }
}
