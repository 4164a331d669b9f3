/*
 * Movement rules for a standard ball. It handles speed-up and random-direction messages by
 * adjusting the shot. When the ball leaves the play bounds or nearly stops, it is reset to its
 * start position, nudged 0.1 lower each time. FixedUpdate also restores the speed when it falls
 * clearly below the current magnitude, skipping one step after an item is used.
 */
using UnityEngine;

public class CharacterNormal : CharacterBase 
{
    /// <summary>
    /// Play bounds in world units; battle mode checks only the left and right bounds.
    /// </summary>
    const float BOUND_BOX_OUT_CHECK_LEFT = -3.3f;
    const float BOUND_BOX_OUT_CHECK_RIGHT = 3.3f;
    const float BOUND_BOX_OUT_CHECK_TOP = 3.3f;

    protected override void AwakeImpe()
    {
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_SpeedUp, MessagePlayBallSpeedUp);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_RandomDir, MessagePlayBallRandomDir);
    }

    public virtual void SetFireNumber(int number)
    {
    }

    private void MessagePlayBallSpeedUp(object sender, object data)
    {
        _usedItem = true;

        // When the ball is already moving, its direction is kept and only its speed changes.
        _currentMagnitude = Shot_Magnitude_SpeedUp;
        if (_moving)
            _rigidbody.velocity = _rigidbody.velocity.normalized * _currentMagnitude;
    }

    private void MessagePlayBallRandomDir(object sender, object data)
    {
        _usedItem = true;

        float limitAngle = Mathf.Abs(-82.0f);
        // Gives an angle from -82 to 82 degrees off straight up, and a positive angle tilts toward
        // negative x. For example, if Range returns 100, the angle is 18 degrees and the ball
        // leans left.
        float randAngle = UnityEngine.Random.Range(0, limitAngle * 2) - limitAngle;
        Quaternion quat = Quaternion.Euler(0, 0, randAngle);
        _shotDirection = quat * Vector3.up;

        // If the ball is not moving yet, the new direction is only stored in _shotDirection and
        // _randomDir is set instead.
        if (_moving)
            _rigidbody.velocity = _shotDirection * _currentMagnitude;
        else
            _randomDir = true;
    }

    protected override void RemoveBallImpl()
    {
        MessageManager.Instance.Unsubscribe(MessageID.Play_Ball_SpeedUp, MessagePlayBallSpeedUp);
        MessageManager.Instance.Unsubscribe(MessageID.Play_Ball_RandomDir, MessagePlayBallRandomDir);
    }

    void Update()
    {
		if(modeType == ModeType.Battle){
            if (BOUND_BOX_OUT_CHECK_LEFT > transform.position.x || BOUND_BOX_OUT_CHECK_RIGHT < transform.position.x)
            {
                // Forcing a move and resetting to the start position, lowered by 0.1, recovers a
                // ball that left the sides or, outside battle mode, the top.
                _forceMove = true;
                // 다시 시작할때는 보정해줌...
                _startPosition.y -= 0.1f;
                SetBallPosition(_startPosition);
            }
		}
        else{
            if (BOUND_BOX_OUT_CHECK_LEFT > transform.position.x || BOUND_BOX_OUT_CHECK_RIGHT < transform.position.x ||
                BOUND_BOX_OUT_CHECK_TOP < transform.position.y)
            {
                _forceMove = true;
                // 다시 시작할때는 보정해줌...
                _startPosition.y -= 0.1f;
                SetBallPosition(_startPosition);
            }
        }
    }
    
    void FixedUpdate()
    {
        // 아이템 사용시 첫 프레임에 강제로 CurrentMagnitude 가 고정됨.
        // 그 문제 해결.
        if (_usedItem)
        {
            // Skips one physics step right after an item has changed the velocity.
            _usedItem = false;
            return;
        }
        
        // Only a launched, moving ball that is not already being reset is corrected. A ball with
        // both velocity components under 1 is reset, and one slower than _currentMagnitude by more
        // than 1 is brought back up to it. For example, with a magnitude of 10, a speed of 8.5
        // becomes 10 while 9.5 is left alone.
        if (null == _rigidbody || !_checkStart || _forceMove || !_moving)
            return;

        // 잘못된 방향 움직임일 경우...
        if (1.0f > Mathf.Abs(_rigidbody.velocity.x) && 1.0f > Mathf.Abs(_rigidbody.velocity.y))
        {
            _forceMove = true;
            // 다시 시작할때는 보정해줌...
            _startPosition.y -= 0.1f;
            SetBallPosition(_startPosition);
            return;
        }

        // 각도가 변경된 경우...
        if (_currentMagnitude - 1.0f > _rigidbody.velocity.magnitude)
            _rigidbody.velocity = _rigidbody.velocity.normalized * _currentMagnitude;
    }
}
