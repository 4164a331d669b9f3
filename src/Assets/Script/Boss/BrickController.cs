/*
 * Builds and scrolls the brick board for Normal and Item modes and keeps the save data in step
 * with it. Start either rebuilds the rows from saved NormalSaveData or creates the first line.
 * CreateNewLine plans a seven-slot row through GetCheckBrick, SetSlot and GetBrickType, then
 * tweens the board down one row; at the end of the tween, SendBrickReady saves and sends
 * Play_Brick_Ready. Rows are kept in _bricks, oldest first, and are shared by collision checks,
 * saving, removal and the continue clean-up. Play_Ball_All_Stop adds a line, Play_Brick_Remove
 * drops bricks and may end the turn early, and Play_Boss_Continue clears the oldest non-empty
 * rows.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임상 벽돌 생성 및 끝 도달관리하는 타입
/// 벽돌 생성 :
/// 1) 줄 단위로 한개의 벽돌과 / 또는 글자깨기 타입
/// 2) 글자 깨기 타입도 외부에서 가능
/// </summary>
public class BrickController : MonoBehaviour
{
    // 벽돌 칸별 체크
    private const int BRICK_CHECK_B1 = 2;
    /// <summary>
    /// The slot codes are distinct bits (2, 4, 8) for brick widths 1, 2 and 3, so sets of allowed
    /// widths are combined with | and tested with &amp;. In the slot array, 0 means empty and -1
    /// marks a slot covered by a wider brick.
    /// </summary>
    private const int BRICK_CHECK_B2 = 4;
    private const int BRICK_CHECK_B3 = 8;

    /// <summary>
    /// 가로 갯수
    /// </summary>
    private const int HORIZONTAL_SLOT_COUNT = 7;
    /// <summary>
    /// 기본 벽돌 w 크기
    /// </summary>
    private const float BRICK_BASE_WIDTH = 0.75f;
    /// <summary>
    /// 기본 벽돌 h 크기
    /// </summary>
    private const float BRICK_BASE_HEIGHT = 0.5f;

    /// <summary>
    /// 한줄마다 증가하는 게이지형 벽돌의 기본 체력
    /// </summary>
    private const float BRICK_GAGE_HP_INCREASE_PER_LINE = 0.5f;

    /// <summary>
    /// 라인 계속 시 파괴 라인 갯수
    /// </summary>
    private const int CONTINUE_DESTROY_BLOCK_LINE = 6;
    /// <summary>
    /// 라인 계속 시 파괴 한줄당 딜레이
    /// </summary>
    private const float CONTINUE_DESTROY_BLOCK_LINE_DELAY = 0.15f;

    /// <summary>
    /// 벽돌 공장
    /// </summary>
    public BrickFactory BrickManager;
    /// <summary>
    /// 벽 블록 보드
    /// </summary>
    public Transform BrickBoard;

    /// <summary>
    /// 현재 라인
    /// </summary>
    private int _currentLine;
    /// <summary>
    /// 현재 위치
    /// </summary>
    private Vector3 _currentPosition;
    /// <summary>
    /// 벽돌이 하단 도착 여부
    /// </summary>
    private bool _brickBottomArrival;
    /// <summary>
    /// 공이 발사되었는지
    /// </summary>
    private bool _ballShot;

    /// <summary>
    /// 아이템 사용으로 라인클리어를 사용했는지 여부
    /// </summary>
    private int _checkLineClearItemUseLastTurn;
    /// <summary>
    /// 아이템 사용으로 라인클리어 연속 사용횟수
    /// </summary>
    private int _checkConsecutivelyClearItemUseCount;
    /// <summary>
    /// 아이템 사용으로 라인 클리어를 사용했는지 여부
    /// </summary>
    private bool _checkUseLineClearItem;

    /// <summary>
    /// 생성할 칸 체크
    /// </summary>
    private int[] _createBrickSlotCheck = new int[HORIZONTAL_SLOT_COUNT];

    /// <summary>
    /// 벽돌 리스트, 한줄의 벽돌 리스트를 담고 있음
    /// </summary>
    private List<List<BrickBase>> _bricks = new List<List<BrickBase>>();
    /// <summary>
    /// 좌,우 벽돌 삭제 벽돌
    /// </summary>
    private List<BrickBase> _sideRemovedbricks = new List<BrickBase>();
    /// <summary>
    /// 벽돌 번호
    /// </summary>
    private int _brickNumber = 1;

    /// <summary>
    /// The colour index is pushed before the mode check, so it is set even when this object ends up
    /// inactive. Integer Random.Range excludes its upper bound, giving 1 to 5.
    /// </summary>
    private void Awake()
    {
        // 벽돌 생성
        if (UserManager.Instance.IsSelectedSpecialItem(SpecialItemID.Brick))
        {
            TempDataManager.Instance.PushData(TempDataManager.Key.BrickColorIndex, UnityEngine.Random.Range(1, 6));
        }
        else
        {
            TempDataManager.Instance.PushData(TempDataManager.Key.BrickColorIndex, 0);
        }

        // 일반 모드인지, 아이템모드인지 체크
        bool inactiveGameObject = !((ModeType.Normal == (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode))
            || (ModeType.Item == (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode)));
        // Active only in Normal and Item modes; an object deactivated in Awake never receives
        // Start, so no line is built and no messages are handled.
        gameObject.SetActive(!inactiveGameObject);

        if (gameObject.activeSelf)
        {
            // 메시지 수신
            MessageManager.Instance.Subscribe(MessageID.Play_Ball_Shot, MessagePlayBallShot);
            MessageManager.Instance.Subscribe(MessageID.Play_Ball_All_Stop, MessagePlayBallAllStop);
            MessageManager.Instance.Subscribe(MessageID.Play_Brick_Remove, MessagePlayBrickRemove);
            MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayContinue);
            MessageManager.Instance.Subscribe(MessageID.Play_Brick_Bottom_Arrival, MessagePlayBrickBottomArrival);
            MessageManager.Instance.Subscribe(MessageID.Play_Item_Use, MessagePlayItemUse);
            MessageManager.Instance.Subscribe(MessageID.Play_Save_BrickInfo, MessagePlaySaveBrickInfo);

            // _currentPosition holds the board's target world position; each new line lowers its y
            // by BRICK_BASE_HEIGHT, and the board is tweened there.
            _currentPosition = BrickBoard.position;
        }
    }
    private IEnumerator Start()
    {
        yield return null;

        // 세이브데이터 체크
        if (StageSaveManager.Instance.HasLastPlayedData())
        {
            // If saved data exists but is not NormalSaveData, nothing is rebuilt and no new line
            // is created either.
            var normalData = StageSaveManager.Instance.Data as StageSaveManager.NormalSaveData;
            if (null != normalData)
            {
                _currentLine = normalData.CurrentLine;

                // 삭제 벽돌까지 설정되어야하므로
                SortedDictionary<int, List<BrickBase>> brickLineDic = new SortedDictionary<int, List<BrickBase>>();

                // Bricks are grouped by RowIndex in a SortedDictionary, so _bricks ends up in
                // ascending row order whatever order the save lists them in.
                for (int index = 0; index < normalData.NormalBrickInfoList.Count; index++)
                {
                    var brickInfo = normalData.NormalBrickInfoList[index];
                    BrickType brickType = brickInfo.BrickType;

                    var brickTransform = BrickManager.CreateBrick(brickType);

                    var brick = brickTransform.GetComponent<BrickBase>();
                    brick.Number = brickInfo.Number;
                    brick.BrickType = brickType;
                    brick.RowIndex = brickInfo.RowIndex;
                    brick.name = $"Brick{brickInfo.Number}";

                    // Tracks the highest saved number so new bricks get fresh numbers; saved
                    // numbers 1..40 make the next brick number 41.
                    if (_brickNumber < brickInfo.Number)
                    {
                        _brickNumber = brickInfo.Number;
                    }

                    List<BrickBase> rowBrickList = null;
                    if (!brickLineDic.TryGetValue(brickInfo.RowIndex, out rowBrickList))
                    {
                        rowBrickList = new List<BrickBase>();

                        brickLineDic.Add(brickInfo.RowIndex, rowBrickList);
                    }

                    rowBrickList.Add(brick);

                    // Only gauge bricks take HP from the save; ball bricks are given the current
                    // ball ID, so a ball change between sessions applies to restored bricks too.
                    switch (brickType)
                    {
                        case BrickType.Brick01G:
                        case BrickType.Brick02G:
                        case BrickType.Brick03G:
                            brickTransform.GetComponent<BrickGage>().SetHP(brickInfo.CurrentHP, brickInfo.MaxHP);
                            break;
                        case BrickType.Brick01B:
                        case BrickType.Brick02B:
                        case BrickType.Brick03B:
                            brickTransform.GetComponent<BrickBall>().SetBall(UserManager.Instance.CurrentBallID);
                            break;
                        case BrickType.Brick01BM:
                        case BrickType.Brick02BM:
                        case BrickType.Brick03BM:
                            brickTransform.GetComponent<BrickBall>().SetBall(UserManager.Instance.CurrentBallID);
                            if (brickInfo.IsSideRemove)
                            {
                                brickTransform.GetComponent<BrickBallMove>().ForceRemoveOnlyBrick();
                            }
                            break;
                    }

                    brickTransform.position = new Vector2(normalData.NormalBrickInfoList[index].PositionX, normalData.NormalBrickInfoList[index].PositionY);

                    // With worldPositionStays false, the transform's local values are kept, so the
                    // saved coordinates, which SaveBrickInfo records as local positions, are
                    // applied relative to the board.
                    brickTransform.SetParent(BrickBoard, false);

                    // 좌,우 삭제 벽돌 관리 리스트에 추가
                    if (brickInfo.IsSideRemove)
                    {
                        // Side-removed bricks also stay in their row list, so they sit in both
                        // collections.
                        _sideRemovedbricks.Add(brickTransform.GetComponent<BrickBall>());
                    }
                }

                // Moved past the highest saved number only when the save had bricks; an empty list
                // leaves it at 1.
                if (0 < normalData.NormalBrickInfoList.Count)
                {
                    _brickNumber++;
                }

                foreach (KeyValuePair<int, List<BrickBase>> kv in brickLineDic)
                {
                    _bricks.Add(kv.Value);
                }

                // Lowers the board one row per saved line; with CurrentLine 12 the target is 12 *
                // 0.5 = 6 units below the starting y, where CreateNewLine would have left it.
                for (int count = 0; count < normalData.CurrentLine; count++)
                {
                    _currentPosition.y -= BRICK_BASE_HEIGHT;
                }

                var brickboardPos = this.BrickBoard.transform.position;
                brickboardPos.y = _currentPosition.y;
                this.BrickBoard.transform.position = brickboardPos;

                yield return null;

                SendBrickReady();
            }
        }
        else
        {
            CreateNewLine();
        }
    }

    /// <summary>
    /// 새로운 줄 생성
    /// </summary>
    private void CreateNewLine()
    {
        List<BrickBase> brickList = new List<BrickBase>();

        // All seven slot codes are reset, so each line is planned from scratch.
        for (int index = 0; index < _createBrickSlotCheck.Length; index++)
        {
            _createBrickSlotCheck[index] = 0;
        }

        int count = 1;

        // 공체크
        // 0:홀수 1:짖수
        int createEnableBall = 0;

        if ((ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode) == ModeType.Normal)
        {
            if (_currentLine % 2 == 1)
            {
                createEnableBall = 0;
                if (10 >= _currentLine)
                {
                    // 1~10
                    count = Random.Range(1, 3);
                }
                else if (30 >= _currentLine)
                {
                    count = Random.Range(3, 7);
                }
                else if (50 >= _currentLine)
                {
                    count = Random.Range(4, 7);
                }
                else if (70 >= _currentLine)
                {
                    count = Random.Range(5, 7);
                }
                else if (100 >= _currentLine)
                {
                    count = Random.Range(5, 7);
                }
                else
                {
                    count = Random.Range(5, 7);
                }
            }
            else
            {
                createEnableBall = 1;

                if (10 >= _currentLine)
                {
                    // 1~10
                    count = 2;
                }
                else if (30 >= _currentLine)
                {
                    count = Random.Range(2, 5);
                }
                else if (50 >= _currentLine)
                {
                    count = Random.Range(3, 5);
                }
                else
                {
                    count = Random.Range(4, 5);
                }
            }
        }
        else
        {
            if (_currentLine % 2 == 1)
            {
                createEnableBall = 0;

                if (10 >= _currentLine)
                {
                    // 1~10
                    count = Random.Range(1, 3);
                }
                else if (30 >= _currentLine)
                {
                    count = Random.Range(3, 5);
                }
                else if (50 >= _currentLine)
                {
                    count = Random.Range(4, 6);
                }
                else if (70 >= _currentLine)
                {
                    count = Random.Range(5, 6);
                }
                else if (100 > _currentLine)
                {
                    count = Random.Range(4, 7);
                }
                else
                {
                    count = 7;
                }
            }
            else
            {
                createEnableBall = 1;

                if (10 >= _currentLine)
                {
                    // 1~10
                    count = 2;
                }
                else if (30 >= _currentLine)
                {
                    count = Random.Range(2, 3);
                }
                else if (50 >= _currentLine)
                {
                    count = Random.Range(2, 4);
                }
                else if (70 >= _currentLine)
                {
                    count = Random.Range(3, 5);
                }
                else if (100 > _currentLine)
                {
                    count = Random.Range(4, 5);
                }
                else
                {
                    count = 7;
                }
            }
        }

        int remainBrickCheck = 0;
        int createEnableBrick = 0;

        // Lines below 10, and odd lines from 10 on, take only single-slot bricks; even lines from
        // 10 on may also take 2- or 3-slot bricks.
        if (10 > _currentLine)
        {
            remainBrickCheck = BRICK_CHECK_B1;
        }
        else
        {
            if (_currentLine % 2 == 1)
            {
                remainBrickCheck = BRICK_CHECK_B1;
            }
            else
            {
                remainBrickCheck = BRICK_CHECK_B1 | BRICK_CHECK_B2 | BRICK_CHECK_B3;
            }
        }

        createEnableBrick = remainBrickCheck;

        // count is an upper bound: the loop also stops as soon as no free slot remains.
        for (int index = 0; index < count; index++)
        {
            int checkBrick = GetCheckBrick(createEnableBrick);

            // Retries random start slots until the chosen width fits. This ends because each
            // pick's allowed widths are limited to the longest free run measured after the
            // previous placement, and the first pick sees all seven slots free.
            while (true)
            {
                int randomSlotIndex = Random.Range(0, _createBrickSlotCheck.Length);
                if (SetSlot(randomSlotIndex, checkBrick))
                {
                    break;
                }
            }

            // 생성 가능한 벽돌 확인
            int brickConnectMaxCount = 0;
            int brickConnectCount = 0;

            // Measures the longest run of empty slots, checking the trailing run after the loop;
            // codes 0,0,2,0,0,0,0 give runs of 2 and 4, so the maximum is 4.
            for (int slotIndex = 0; slotIndex < _createBrickSlotCheck.Length; slotIndex++)
            {
                if (_createBrickSlotCheck[slotIndex] == 0)
                {
                    brickConnectCount++;
                }
                else
                {
                    if (brickConnectMaxCount < brickConnectCount)
                    {
                        brickConnectMaxCount = brickConnectCount;
                    }

                    brickConnectCount = 0;
                }
            }

            if (brickConnectMaxCount < brickConnectCount)
            {
                brickConnectMaxCount = brickConnectCount;
            }

            // A full row ends the line early; for example, a count of 7 that starts with a 3-slot
            // brick stops after four singles.
            if (brickConnectMaxCount == 0)
            {
                break;
            }
            else
            {
                // 한종류 벽돌 생성후 다음 벽돌 생성가능타입 체크
                if (BRICK_CHECK_B1 < checkBrick)
                {
                    // 2칸 또는 3칸 벽돌이므로
                    createEnableBrick = BRICK_CHECK_B1;
                    // Lowering remainBrickCheck as well keeps every later pick single-slot, so a
                    // line holds at most one wide brick.
                    remainBrickCheck = BRICK_CHECK_B1;
                }
                else if ((remainBrickCheck & BRICK_CHECK_B3) != 0
                    && 3 <= brickConnectMaxCount)
                {
                    // 남은 블록중 연결된 다음 벽돌이 3칸 이상이면 
                    createEnableBrick = BRICK_CHECK_B1 | BRICK_CHECK_B2 | BRICK_CHECK_B3;
                }
                else if ((remainBrickCheck & BRICK_CHECK_B2) != 0
                    && 2 <= brickConnectMaxCount)
                {
                    // 남은 블록중 연결된 다음 벽돌이 2칸 이상이면 
                    createEnableBrick = BRICK_CHECK_B1 | BRICK_CHECK_B2;
                }
                else
                {
                    // Only singles remain, because either the longest free run is too short for an
                    // allowed wider brick or wide bricks are not allowed on this line.
                    createEnableBrick = BRICK_CHECK_B1;
                }
            }
        }

        // GetBrickType returns None for empty (0) and covered (-1) slots, so a brick spawns only
        // at each placed brick's first slot. The ball allowance, scanned left to right, goes to
        // the leftmost brick of the line.
        for (int slotIndex = 0; slotIndex < _createBrickSlotCheck.Length; slotIndex++)
        {
            BrickType brickType = this.GetBrickType(_createBrickSlotCheck[slotIndex], ref createEnableBall);

            if (BrickType.None != brickType)
            {
                var brickTransform = BrickManager.CreateBrick(brickType);

                var brick = brickTransform.GetComponent<BrickBase>();
                brick.Number = _brickNumber;
                brick.BrickType = brickType;
                brick.RowIndex = _currentLine;
                brick.name = $"Brick{_brickNumber}";

                this._brickNumber++;

                brickList.Add(brick);

                switch (brick.BrickType)
                {
                    case BrickType.Brick01G:
                    case BrickType.Brick02G:
                    case BrickType.Brick03G:
                        float hp = _currentLine * BRICK_GAGE_HP_INCREASE_PER_LINE;
                        if (0f >= hp)
                        {
                            hp = 1.0f;
                        }
                        brickTransform.GetComponent<BrickGage>().SetHP(hp);
                        break;
                    case BrickType.Brick01B:
                    case BrickType.Brick01BM:
                    case BrickType.Brick02B:
                    case BrickType.Brick02BM:
                    case BrickType.Brick03B:
                    case BrickType.Brick03BM:
                        brickTransform.GetComponent<BrickBall>().SetBall(UserManager.Instance.CurrentBallID);
                        break;
                }

                brickTransform.SetParent(BrickBoard);
                brickTransform.localPosition = new Vector3(slotIndex * BRICK_BASE_WIDTH, _currentLine * BRICK_BASE_HEIGHT, 0f);
            }
        }

        // 현재 라인 갯수 최신화
        _currentLine++;

        // update save current line
        StageSaveManager.Instance.SetNormalCurrentLine(_currentLine);

        // 벽돌 최대 갯수 체크
        _bricks.Add(brickList);

        // 오래된 벽돌은 지워주기. 20개가 넘으면
        if (20 < _bricks.Count)
        {
            // 5줄 지우자
            for (int removeIndex = 0; removeIndex < 5; removeIndex++)
            {
                // With more than 20 rows tracked, the five oldest are dropped from _bricks only.
                // Their bricks are not destroyed here, but from then on they are not checked for
                // collisions, saved or counted when testing for an empty board.
                _bricks.RemoveAt(0);
            }
        }

        // With an unscaled board starting at y = P, row n sits at local n * 0.5 and the target
        // becomes P - (n + 1) * 0.5, so every new row ends up at P - 0.5 and older rows end 0.5
        // lower per line of age.
        _currentPosition.y -= BRICK_BASE_HEIGHT;

        // SendBrickReady runs from the tween's OnComplete, so Play_Brick_Ready goes out only after
        // the 0.3 s move finishes.
        BrickBoard.DOMoveY(_currentPosition.y, 0.3f).OnComplete(() => SendBrickReady()).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// 벽돌 정보 저장
    /// </summary>
    private void SaveBrickInfo()
    {
        BrickBase brick = null;
        BrickGage gageBrick = null;
        BrickBallMove ballBrick = null;

        float currentHp = 0;
        bool isSideRemove = false;
        bool isRemove = false;

        // Writes every tracked brick and then each brick in _sideRemovedbricks to
        // StageSaveManager, and ends with ArrangeNormalBricks for the current line. Rows dropped
        // by the 20-row trim are not written.
        for (int lineIndex = 0; lineIndex < _bricks.Count; lineIndex++)
        {
            for (int brickIndex = 0; brickIndex < _bricks[lineIndex].Count; brickIndex++)
            {
                brick = _bricks[lineIndex][brickIndex];

                currentHp = 0;
                isSideRemove = false;
                isRemove = false;

                switch (brick.BrickType)
                {
                    case BrickType.Brick01G:
                    case BrickType.Brick02G:
                    case BrickType.Brick03G:
                        gageBrick = brick as BrickGage;
                        currentHp = gageBrick.HP;

                        isRemove = (0f == currentHp);
                        break;

                    case BrickType.Brick01B:
                    case BrickType.Brick02B:
                    case BrickType.Brick03B:
                        break;

                    case BrickType.Brick01BM:
                    case BrickType.Brick02BM:
                    case BrickType.Brick03BM:
                        ballBrick = brick as BrickBallMove;
                        isSideRemove = ballBrick.IsSideRemove;
                        break;
                }

                isRemove = brick.IsRemove;

                StageSaveManager.Instance.SetNormalBrickInfo(brick.Number, brick.RowIndex, brick.BrickType, brick.transform.localPosition, currentHp, isSideRemove, isRemove);
            }
        }

        for (int index = 0; index < _sideRemovedbricks.Count; index++)
        {
            isSideRemove = false;
            isRemove = false;

            brick = _sideRemovedbricks[index];

            ballBrick = brick as BrickBallMove;

            // Only BrickBallMove bricks report their flags; any other brick in this list is saved
            // with both flags false.
            if (null != ballBrick)
            {
                isSideRemove = ballBrick.IsSideRemove;
                isRemove = ballBrick.IsRemove;
            }

            StageSaveManager.Instance.SetNormalBrickInfo(brick.Number, brick.RowIndex, brick.BrickType, brick.transform.localPosition, currentHp, isSideRemove, isRemove);
        }

        StageSaveManager.Instance.ArrangeNormalBricks(_currentLine);
    }
    private void SendBrickReady()
    {
        // Once Play_Brick_Bottom_Arrival has set _brickBottomArrival, finished board moves neither
        // save nor send Play_Brick_Ready until MessagePlayContinue clears the flag.
        if (!this._brickBottomArrival)
        {
            SaveBrickInfo();
            Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Move_BrickBoard);
            MessageManager.Instance.Send(message: MessageID.Play_Brick_Ready, sender: this);
        }
    }

    /// <summary>
    /// 벽돌 충돌 체크
    /// </summary>
    /// <param name="col">충돌 체크할 콜라이더</param>
    /// <returns>충돌 했으면 true, 아니면 false</returns>
    public bool CheckBrickCollison(BoxCollider2D col)
    {
        bool valid = false;

        // Returns true at the first brick not marked removed whose Intersects reports an overlap;
        // with no tracked rows, the result is false.
        for (int lineIndex = 0; lineIndex < _bricks.Count; lineIndex++)
        {
            for (int slotIndex = 0; slotIndex < _bricks[lineIndex].Count; slotIndex++)
            {
                if (_bricks[lineIndex][slotIndex].IsRemove)
                {
                    continue;
                }

                if (_bricks[lineIndex][slotIndex].Intersects(col))
                {
                    valid = true;
                    return valid;
                }
            }
        }

        return valid;
    }

    /// <summary>
    /// 칸에 체크하고나서 생성할 블록위치 설정
    /// </summary>
    /// <param name="index">생성할 블록 index</param>
    /// <param name="checkBrick">체크할 블록 체크</param>
    /// <returns>설정 성공하면 true, 실패하면 false</returns>
    private bool SetSlot(int index, int checkBrick)
    {
        bool valid = false;

        // Succeeds only if the start slot and, for wider bricks, the next one or two slots are
        // empty and inside the row; the start slot gets the width code and the following slots get
        // -1. A 3-slot brick starting at index 5 fails because index 7 is past the seven-slot row.
        switch (checkBrick)
        {
            case BRICK_CHECK_B3:
                if (_createBrickSlotCheck[index] == 0)
                {
                    int nextIndex = index + 1;

                    if (_createBrickSlotCheck.Length > nextIndex
                    && _createBrickSlotCheck[nextIndex] == 0)
                    {
                        nextIndex++;
                        if (_createBrickSlotCheck.Length > nextIndex
                        && _createBrickSlotCheck[nextIndex] == 0)
                        {
                            _createBrickSlotCheck[index] = checkBrick;
                            _createBrickSlotCheck[index + 1] = -1;
                            _createBrickSlotCheck[index + 2] = -1;
                            valid = true;
                        }
                    }
                }
                break;

            case BRICK_CHECK_B2:
                if (_createBrickSlotCheck[index] == 0)
                {
                    int nextIndex = index + 1;

                    if (_createBrickSlotCheck.Length > nextIndex && _createBrickSlotCheck[nextIndex] == 0)
                    {
                        _createBrickSlotCheck[index] = checkBrick;
                        _createBrickSlotCheck[index + 1] = -1;
                        valid = true;
                    }
                }
                break;

            // Any other code, in practice BRICK_CHECK_B1, takes a single empty slot.
            default:
                if (_createBrickSlotCheck[index] == 0)
                {
                    _createBrickSlotCheck[index] = checkBrick;
                    valid = true;
                }
                break;
        }

        return valid;
    }

    /// <summary>
    /// 생성받을 벽돌 체크
    /// </summary>
    /// <param name="createEnableBrick">생성 가능한 벽돌 체크</param>
    /// <returns>벽돌 체크 인덱스</returns>
    private int GetCheckBrick(int createEnableBrick)
    {
        int index = 0;

        // Rolls a width until it is in createEnableBrick; with only B1 allowed this takes three
        // rolls on average, and a mask with none of the three bits would never return.
        while (true)
        {
            switch (Random.Range(0, 3)) // 0 : 1칸 타입, 1 : 2칸 타입, 2 : 3칸 타입
            {
                case 0:
                    index = BRICK_CHECK_B1 & createEnableBrick;
                    break;

                case 1:
                    index = BRICK_CHECK_B2 & createEnableBrick;
                    break;

                case 2:
                    index = BRICK_CHECK_B3 & createEnableBrick;
                    break;
            }

            if (index != 0)
            {
                break;
            }
        }

        return index;
    }

    private BrickType GetBrickType(int checkIndex, ref int ballBrickLimitCount)
    {
        BrickType brickType = BrickType.None;

        // Non-positive codes (empty 0 or covered -1) yield BrickType.None.
        if (0 < checkIndex)
        {
            int brickTypeIndex = 0;

            // While the allowance lasts, the brick is a ball brick, BM for 1 or B for 2 with equal
            // odds, and the caller's counter is decremented through ref; otherwise it is a gauge
            // brick.
            if (0 < ballBrickLimitCount)
            {
                // 공 나올수잇는칸 1과 2 중 선택
                brickTypeIndex = Random.Range(1, 3);
                ballBrickLimitCount--;
            }
            else
            {
                brickTypeIndex = 0;
            }

            switch (checkIndex)
            {
                case BRICK_CHECK_B1:
                    if (brickTypeIndex == 0)
                    {
                        brickType = BrickType.Brick01G;
                    }
                    else if (brickTypeIndex == 1)
                    {
                        brickType = BrickType.Brick01BM;
                    }
                    else
                    {
                        brickType = BrickType.Brick01B;
                    }
                    break;

                case BRICK_CHECK_B2:
                    if (brickTypeIndex == 0)
                    {
                        brickType = BrickType.Brick02G;
                    }
                    else if (brickTypeIndex == 1)
                    {
                        brickType = BrickType.Brick02BM;
                    }
                    else
                    {
                        brickType = BrickType.Brick02B;
                    }
                    break;

                case BRICK_CHECK_B3:
                    if (brickTypeIndex == 0)
                    {
                        brickType = BrickType.Brick03G;
                    }
                    else if (brickTypeIndex == 1)
                    {
                        brickType = BrickType.Brick03BM;
                    }
                    else
                    {
                        brickType = BrickType.Brick03B;
                    }
                    break;
            }
        }

        return brickType;
    }

    private void SetSlotBrickIndex(int brickIndex)
    {
        while (true)
        {
            int slotIndex = Random.Range(0, _createBrickSlotCheck.Length);

            switch (brickIndex)
            {
                case BRICK_CHECK_B3:
                    if (_createBrickSlotCheck[slotIndex] == 0)
                    {
                        int nextSlotIndex = slotIndex + 1;
                        if (_createBrickSlotCheck.Length > nextSlotIndex && _createBrickSlotCheck[nextSlotIndex] == 0)
                        {
                            _createBrickSlotCheck[slotIndex] = brickIndex;
                            _createBrickSlotCheck[nextSlotIndex] = -1;
                        }

                        return;
                    }
                    break;

                case BRICK_CHECK_B2:
                    if (_createBrickSlotCheck[slotIndex] == 0)
                    {
                        int nextSlotIndex = slotIndex + 1;
                        if (_createBrickSlotCheck.Length > nextSlotIndex && _createBrickSlotCheck[nextSlotIndex] == 0)
                        {
                            _createBrickSlotCheck[slotIndex] = brickIndex;
                            _createBrickSlotCheck[nextSlotIndex] = -1;
                        }

                        return;
                    }
                    break;

                default:
                    if (_createBrickSlotCheck[slotIndex] == 0)
                    {
                        _createBrickSlotCheck[slotIndex] = brickIndex;

                        return;
                    }
                    break;
            }
        }
    }

    private void MessagePlayBallShot(object sender, object data)
    {
        // While _ballShot is true, clearing the board does not start CheckNextTurn.
        _ballShot = true;
    }
    private void MessagePlayBallAllStop(object sender, object data)
    {
        _ballShot = false;
        // Each stop of all balls adds exactly one line, then resets the line-clear flag for the
        // next turn.
        CreateNewLine();

        _checkUseLineClearItem = false;
    }
    private void MessagePlayBrickRemove(object sender, object data)
    {
        // sender must be a BrickBase; the save entry uses row 0 and HP 0 rather than the brick's
        // own values.
        var brick = sender as BrickBase;
        bool isRemove = brick.IsRemove;
        bool isSideRemove = false;

        var brickBall = sender as BrickBallMove;
        if (null != brickBall)
        {
            isSideRemove = brickBall.IsSideRemove;
        }

        StageSaveManager.Instance.SetNormalBrickInfo(brick.Number, 0, brick.BrickType, brick.transform.localPosition, 0f, isSideRemove, isRemove);

        if (isSideRemove)
        {
            // Side-removed bricks are kept once per Number, so repeated removal messages for the
            // same brick add no duplicates.
            var find = _sideRemovedbricks.Find(x => x.Number == brick.Number);
            if (null == find)
            {
                _sideRemovedbricks.Add(brick);
            }
        }

        for (int line = 0; line < _bricks.Count; line++)
        {
            // Stops at the first row that held the brick.
            if (_bricks[line].Remove(brick))
            {
                break;
            }
        }

        bool isEmpty = true;
        // The board counts as empty only when every tracked row is empty.
        for (int line = 0; line < _bricks.Count; line++)
        {
            if (0 < _bricks[line].Count)
            {
                isEmpty = false;

                break;
            }
        }

        if (isEmpty)
        {
            MessageManager.Instance.Send(message: MessageID.Play_Brick_Clean, sender: this);

            // With no ball in flight, CheckNextTurn ends the turn after 0.7 s.
            if (!this._ballShot)
            {
                StartCoroutine(this.CheckNextTurn());
            }
        }
    }
    private IEnumerator CheckNextTurn()
    {
        yield return new WaitForSeconds(0.7f);

        // 라인 클리어로 지웠는지 체크 후 처리
        // 라인 클리어 아이템을 사용했다면?
        if (_checkUseLineClearItem)
        {
            // 이전에 라인 클리어를 사용했다면?
            if (_checkLineClearItemUseLastTurn == 0)
            {
                _checkLineClearItemUseLastTurn = _currentLine;
            }
            else if (_currentLine - _checkLineClearItemUseLastTurn == 1)
            {
                // 라인클리어를 연속해서 사용할 경우
                _checkConsecutivelyClearItemUseCount++;
                _checkLineClearItemUseLastTurn = _currentLine;
            }
            else
            {
                //라인 클리어를 연속적으로 사용하지않을 경우
                _checkConsecutivelyClearItemUseCount = 0;
                _checkLineClearItemUseLastTurn = 0;
            }
        }
        else
        {
            // 라인 클리어 없이 지웠을 경우
            _checkConsecutivelyClearItemUseCount = 0;
            _checkLineClearItemUseLastTurn = 0;
        }

        // 라인 클리어를 사용하지 않았다
        _checkUseLineClearItem = false;

        // 공 나가느낌 처리
        MessageManager.Instance.Send(message: MessageID.Play_Ball_All_Stop, sender: this);


        // 라인 클리어를 연속적으로 사용했는지 체크 1회 이상이면 새 라인 추가
        if (1 <= _checkConsecutivelyClearItemUseCount)
        {
            Debug.Log($"<color=yellow>New New Line</color>:{_checkConsecutivelyClearItemUseCount}");
            // This class also handles Play_Ball_All_Stop, whose handler adds a line, so a streak
            // of one or more adds a second line this turn.
            CreateNewLine();
        }
    }

    private void MessagePlayContinue(object sender, object data)
    {
        // update stage save current line
        StageSaveManager.Instance.SetNormalCurrentLine(_currentLine);

        // 화면 이동을 다시 체크해줌
        _brickBottomArrival = false;

        // 상단 파괴해줌
        int findLineIndex = 0;
        // Finds the first non-empty row; if every row is empty, the index stays 0.
        for (int lineIndex = 0; lineIndex < _bricks.Count; lineIndex++)
        {
            if (_bricks[lineIndex].Count != 0)
            {
                findLineIndex = lineIndex;

                break;
            }
        }

        // Up to six rows from there are cleared, capped at the row count; with the first non-empty
        // index at 2 and 10 rows, indices 2 to 7 are cleared.
        int destroyLineIndex = findLineIndex + CONTINUE_DESTROY_BLOCK_LINE;
        if (_bricks.Count < destroyLineIndex)
        {
            destroyLineIndex = _bricks.Count;
        }

        float destroyDelay = 0;

        // Each row is destroyed 0.15 s after the previous one, with its own sound, and the row
        // lists are emptied at once, so later checks stop seeing those bricks while the
        // destruction plays out. For six rows the delays run 0, 0.15 … 0.75, and
        // Play_Brick_Ready_ContinueAfter follows 1.05 s after the call.
        for (int lineIndex = findLineIndex; lineIndex < destroyLineIndex; lineIndex++)
        {
            for (int brickIndex = 0; brickIndex < _bricks[lineIndex].Count; brickIndex++)
            {
                _bricks[lineIndex][brickIndex].DestroyBrick(false, destroyDelay);
            }

            StartCoroutine(PlayBricksDestroySoundEffect(destroyDelay));

            destroyDelay += CONTINUE_DESTROY_BLOCK_LINE_DELAY;
            _bricks[lineIndex].Clear();
        }

        StartCoroutine(ContinueGame(destroyDelay + CONTINUE_DESTROY_BLOCK_LINE_DELAY));
    }

    private IEnumerator PlayBricksDestroySoundEffect(float delay)
    {
        yield return new WaitForSeconds(delay);

        Singleton<SoundManager>.Instance.PlayFX(fx: SoundManager.FX.FX_PlusBall);
    }

    /// <summary>
    /// 벽돌 바닥 도착 시 메시지 처리
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    private void MessagePlayBrickBottomArrival(object sender, object data)
    {
        // Holds back SendBrickReady until MessagePlayContinue resets the flag.
        _brickBottomArrival = true;
    }
    /// <summary>
    /// 아이템 사용 시 메시지 처리
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    private void MessagePlayItemUse(object sender, object data)
    {
        // Data that is not ItemData is ignored.
        var itemData = data as ItemData;

        if (null != itemData)
        {
            if (!this._checkUseLineClearItem)
            {
                // Once an ItemB use is seen, the flag stays true for the rest of the turn; other
                // items cannot clear it, only MessagePlayBallAllStop and CheckNextTurn do.
                this._checkUseLineClearItem = (ItemID.ItemB == itemData.ItemID);
            }
        }
    }
    private void MessagePlaySaveBrickInfo(object sender, object data)
    {
        // Saves on request, producing the same entries as a finished board move.
        SaveBrickInfo();
    }

    private IEnumerator ContinueGame(float delay)
    {
        yield return new WaitForSeconds(delay);

        // BossObjectController handles this message by turning its input off and clearing its shot
        // and auto-shot flags.
        MessageManager.Instance.Send(message: MessageID.Play_Brick_Ready_ContinueAfter, sender: this);
    }
}
