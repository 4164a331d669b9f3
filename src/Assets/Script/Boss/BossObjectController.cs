/*
 * Turns single-pointer presses and drags into a steering value for boss mode, and uses game
 * messages to decide when that input is accepted. Awake keeps the object active only outside
 * Normal and Item modes and subscribes the handlers. Update polls the primary mouse button:
 * MouseDown fixes a start point and a base rate from where the press landed, and each dragged
 * frame sends the clamped rate in Play_Touch_Drag_Boss_Control. MouseUp then sends
 * Play_Touch_Up_Boss_Control. The message handlers share the _inputEnable, _shotFire and _autoShot
 * flags, and nothing is read from the pointer while _inputEnable is false.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boss 모드 공튕기기 오브젝트 관리
/// </summary>
public class BossObjectController : MonoBehaviour
{
    /// <summary>
    /// 이동 x 비율
    /// </summary>
    private const float MOVE_X_RATE = 0.35f;
    /// <summary>
    /// 최대 각도
    /// </summary>
    public const float MAX_DEGREE = -82;

    /// <summary>
    /// 스크린 경계 위치
    /// </summary>
    public Transform ScreenBoundary;

    /// <summary>
    /// 시작 위치
    /// </summary>
    private Vector3 _beginPosition;
    /// <summary>
    /// 터치 다운 여부
    /// </summary>
    private bool _touchDown;
    /// <summary>
    /// 드래그 여부
    /// </summary>
    private bool _drag;
    /// <summary>
    /// 이동 비율
    /// </summary>
    private float _moveRate;
    /// <summary>
    /// 기분 이동 비율
    /// </summary>
    private float _baseMoveRate;
    /// <summary>
    /// 입력 활성화 여부
    /// </summary>
    private bool _inputEnable;
    /// <summary>
    /// 슛 발사 여부
    /// </summary>
    private bool _shotFire;
    /// <summary>
    /// 자동슛 여부
    /// </summary>
    private bool _autoShot;

    /// <summary>
    /// 회전 판단 기준 x 비율
    /// </summary>
    private float _move_x_rate;
    /// <summary>
    /// 회전 방향
    /// </summary>
    private Vector2 _dir;
    /// <summary>
    /// 공 위치
    /// </summary>
    private Vector3 _ballPosition;

    /// <summary>
    /// Mode is read from TempDataManager, and the object stays active only when the mode is neither
    /// Normal nor Item, the inverse of BrickController's test. When it is deactivated here, no
    /// handlers are subscribed and Unity never runs its Update.
    /// </summary>
    private void Awake()
    {
        bool enable = !((ModeType.Normal == (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode))
            || (ModeType.Item == (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode)));
        gameObject.SetActive(enable);

        if (enable)
        {
            // 메시지 수신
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
            MessageManager.Instance.Subscribe(MessageID.Play_Ball_All_Stop, MessagePlayBallAllStop);
            MessageManager.Instance.Subscribe(MessageID.Play_AutoShot_Stop, MessagePlayAutoShotStop);
        }
    }

    private void MouseDown()
    {
        // A second finger cancels handling, so multi-touch never starts a drag.
        if (1 < Input.touchCount)
        {
            return;
        }

        // _drag is cleared only in MouseUp, so every new press is refused until a release has been
        // processed.
        if (_drag)
        {
            // 드래그가 끝나지 않았을 경우
            return;
        }

        // Presses are ignored while time is stopped through a zero timeScale, not only while input
        // is disabled.
        if (!_inputEnable
            || 0f == Time.timeScale)
        {
            return;
        }

        _touchDown = true;

        _beginPosition = Input.mousePosition;
        _drag = true;

        // Reset first so a press outside the touch band starts from 0, which makes the drag purely
        // relative to where it began.
        _baseMoveRate = 0f;

        // 터치 여부 체크
        Vector3 screenBoundaryScreenPosition = Camera.main.WorldToScreenPoint(ScreenBoundary.position);

        // The check is done in screen pixels by projecting the boundary through the main camera. A
        // press above it uses a full-width band with a 0.5 divisor; a press below it uses a
        // centred band 53% of the width with MOVE_X_RATE.
        if (Input.mousePosition.y > screenBoundaryScreenPosition.y)
        {
            // 화면 경계선보다 높으면
            float touchWidth = Screen.width;
            // Screen.width / 2 is integer division, so on an odd width such as 1081 the band's
            // left edge is 540 - 540.5 = -0.5.
            float halfScreenWidth = Screen.width / 2;
            float touchBorderMinPosition = halfScreenWidth - touchWidth / 2;

            if (touchBorderMinPosition <= Input.mousePosition.x)
            {
                if (touchBorderMinPosition + touchWidth >= Input.mousePosition.x)
                {
                    float xPosition = Input.mousePosition.x - touchBorderMinPosition;
                    // Maps the press across the band to -1..1; on a 1000-pixel screen a press at
                    // x=250 gives 250/1000*2-1 = -0.5.
                    _baseMoveRate = xPosition / touchWidth * 2f - 1;

                    _move_x_rate = 0.5f;
                }
            }
        }
        else
        {
            // Below the boundary on a 1000-pixel screen the band is 530 wide and starts at 235. A
            // press at x=500 gives a base of 265/530*2-1 = 0, and one at x=765 gives 1.
            float touchWidth = Screen.width * 0.53f;
            float halfScreenWidth = Screen.width / 2;
            float touchBorderMinPosition = halfScreenWidth - touchWidth / 2;

            _move_x_rate = MOVE_X_RATE;

            if (touchBorderMinPosition <= Input.mousePosition.x)
            {
                if (touchBorderMinPosition + touchWidth >= Input.mousePosition.x)
                {
                    float beginX = Input.mousePosition.x - touchBorderMinPosition;
                    _baseMoveRate = beginX / touchWidth * 2f - 1;
                }
            }
        }
    }
    private void MouseUp()
    {
        if (1 < Input.touchCount)
        {
            return;
        }

        // The _touchDown check makes a release count only after a press this component accepted.
        if (!_inputEnable
            || !_touchDown
            || 0f == Time.timeScale)
        {
            return;
        }

        _drag = false;
        _touchDown = false;

        // Sent only for an accepted release, with this component as sender and no data.
        MessageManager.Instance.Send(MessageID.Play_Touch_Up_Boss_Control, this);
    }

    private void Update()
    {
        // Press and release are read only past this check, so a release that happens while input
        // is disabled is not seen and _drag stays set until a later release is handled.
        if (!_inputEnable)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            MouseDown();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            MouseUp();
        }

        if (_drag)
        {
            if (1 < Input.touchCount)
            {
                return;
            }

            // Horizontal travel since the press, as a fraction of screen width, is divided by the
            // band's divisor and added to the base. On a 1000-pixel screen below the boundary,
            // moving 70 pixels right from a centred press gives 0.07/0.35 + 0 = 0.2.
            _moveRate = ((Input.mousePosition.x - _beginPosition.x) / (float)Screen.width) / _move_x_rate + _baseMoveRate;

            // Clamped to -1..1, so dragging past either end holds the extreme value.
            if (1f < _moveRate)
            {
                _moveRate = 1f;
            }
            else if (-1 > _moveRate)
            {
                _moveRate = -1f;
            }

            // Sent on every dragging frame, even when the pointer has not moved.
            MessageManager.Instance.Send(MessageID.Play_Touch_Drag_Boss_Control, this, _moveRate);
        }
    }

    /// <summary>
    /// 벽돌 이동 완료 시 발생하는 메시지 처리
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    private void MessagePlayBrickReady(object sender, object data)
    {
        // With auto-shot active, the input flags are left unchanged and the coroutine is started
        // instead.
        if (!_autoShot)
        {
            _inputEnable = true;
            _shotFire = false;
        }
        else
        {
            StartCoroutine(AutoShot());
        }
    }
    private IEnumerator AutoShot()
    {
        yield return null;
    }
    /// <summary>
    /// 라인 이동 후 계속 시 발생
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    private void MessagePlayBrickReadyContinueAfter(object sender, object data)
    {
        // Every flag is cleared, so input stays off until a later message such as
        // Play_Brick_Bottom_Arrival or a Play_Brick_Ready without auto-shot turns it on.
        _inputEnable = false;
        _autoShot = false;
        _shotFire = false;

        Debug.Log($"MessagePlayBrickReadyContinueAfter:{_inputEnable}");
    }
    /// <summary>
    /// 벽돌 바닥 도착 시 메시지 처리
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    private void MessagePlayBrickBottomArrival(object sender, object data)
    {
        _inputEnable = true;

        Debug.Log($"MessagePlayBrickBottomArrival:{_inputEnable}");
    }
    /// <summary>
    /// 게임오버 메시지 처리
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    private void MessagePlayGameOver(object sender, object data)
    {
        _inputEnable = false;

        Debug.Log($"MessagePlayGameOver:{_inputEnable}");
    }
    /// <summary>
    /// 마트에서 아이템 구매 시 메시지 처리
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    private void MessagePlayItemBuy(object sender, object data)
    {
    }
    /// <summary>
    /// 아이템 구매 팝업에서 닫기 버튼 클릭 시 메시지 처리
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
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
        // Input comes back only if a shot is in flight; before a shot, input stays off after a
        // pause until another enabling message.
        if (_shotFire)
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
        _inputEnable = false;
        _autoShot = false;
        _shotFire = false;
    }
    private void MessagePlayInputLock(object sender, object data)
    {
        // data must be a boxed bool, and true turns input on; any other type, including null,
        // throws on the unboxing cast.
        _inputEnable = (bool)data;
    }
    private void MessagePlayItemUseAutoShot(object sender, object data)
    {
        // Both flags are set, so input opens at once and the next Play_Brick_Ready starts AutoShot
        // instead of reopening input.
        _autoShot = true;
        _inputEnable = true;
    }
    private void MessagePlayBallShot(object sender, object data)
    {
        // Input stays enabled while balls are in flight, which lets Resume and AutoShot_Stop
        // restore it from _shotFire.
        _shotFire = true;
        _inputEnable = true;
    }
    private void MessagePlayBallReset(object sender, object data)
    {
        _shotFire = false;
        _inputEnable = false;
    }
    private void MessagePlayBallAllStop(object sender, object data)
    {
        _inputEnable = false;
    }
    private void MessagePlayAutoShotStop(object sender, object data)
    {
        // Afterwards, input mirrors whether a shot is in flight.
        _autoShot = false;
        if (_shotFire)
        {
            _inputEnable = true;
        }
        else
        {
            _inputEnable = false;
        }
    }
}
