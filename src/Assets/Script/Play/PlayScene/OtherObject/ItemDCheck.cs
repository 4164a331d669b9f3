/*
 * Swings an object back and forth between plus and minus 82 degrees, each sweep taking half a
 * second, and asks the ball for a random direction on every Play call. Outside Item mode the swing
 * ends by itself after two seconds. Stop ends it early and resets the state.
 */
using DG.Tweening;
using UnityEngine;

public class ItemDCheck : MonoBehaviour
{
    const float DEGREE = 82;
    const float ANIMATION_SPEED = 0.5f;
    const float PLAY_TIME = 2.0f;

    private Tween _stopTween;                   // 어떤 연출로 플레이 중지를 원할 경우 중지 함수에서 사용할 수 있도록 처리..
    private bool _animation = false;

    /// <summary>
    /// 아이템D 플레이.
    /// </summary>
    public void Play()
    {
        if (false == _animation)
        {
            gameObject.SetActive(true);
            transform.rotation = Quaternion.Euler(0, 0, DEGREE);
            // Starts at +82 degrees and yoyos to -82 and back indefinitely, one sweep per 0.5
            // seconds.
            transform.DORotate(new Vector3(0, 0, DEGREE * -1), ANIMATION_SPEED, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

            // 사격 모드로 들어갔다면 듀레이션이 돌았을 시점에서 함수 호출.
            if ((ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode) != ModeType.Item)
            {
                // The delayed call keeps _animation true after it hides the object. Later Play
                // calls then only resend the random-direction message until Stop clears the flag.
                _stopTween = DOVirtual.DelayedCall(PLAY_TIME, () =>
                {
                    transform.DOKill(false);
                    gameObject.SetActive(false);
                });
            }

            _animation = true;
        }

        // Sent on every Play, including calls made while the swing is already running.
        MessageManager.Instance.Send(MessageID.Play_Ball_RandomDir, this);
    }

    public void Stop()
    {
        // Cleared before the active check, so Stop also resets the flag after the delayed call has
        // already hidden the object.
        _animation = false;

        if (!gameObject.activeSelf)
            return;

        transform.DOKill(false);
        if (null != _stopTween)
        {
            _stopTween.Kill(false);
            _stopTween = null;
        }
        gameObject.SetActive(false);
    }
}
