/*
 * Runs one play scene's ball loop for normal, item, boss and battle modes, driven almost entirely
 * by MessageManager messages subscribed in Awake. Start restores turn, score and ball count from
 * the resume slot, builds the ball pool, and in battle starts the first round. A shot message
 * launches the balls one by one from a coroutine. A ball counts as back when its collision message
 * arrives, when Update finds it has gone kinematic, or when a reset message marks every launched
 * ball at once. Once all are back, EndTurn moves the launch point, advances the turn, saves best
 * score and resume data, and sends Play_Ball_All_Stop. In battle the two players alternate turns
 * and a round ends when every map brick is removed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 게임 진행 (공 발사, 공 회수, 턴 종료, 점수, 위험, 게임오버, 배틀 턴)
/// </summary>
public class PlayController : MonoBehaviour
{
    /// <summary>
    /// 공 발사 간격
    /// </summary>
    private const float SHOT_INTERVAL = 0.08f;
    /// <summary>
    /// 첫 공 위치 x 제한
    /// </summary>
    private const float SHOT_LIMIT_X = 2.5f;

    public CharacterFactory CharacterFactory;
    public InputController InputController;
    /// <summary>
    /// 노멀/아이템 모드 벽돌
    /// </summary>
    public BrickController BrickController;
    /// <summary>
    /// 바닥 한 줄 위 (위험)
    /// </summary>
    public BoxCollider2D WarningLine;
    /// <summary>
    /// 바닥 (게임오버)
    /// </summary>
    public BoxCollider2D BottomLine;
    /// <summary>
    /// 배틀 / 보스 맵
    /// </summary>
    public BossBrickController BossBrickController;
    public BattleObjectController BattleObjectController;
    /// <summary>
    /// Start count for normal and item play; battle replaces it with 1 and boss play with the boss
    /// table's value.
    /// </summary>
    public int StartBallCount = 1;
    public Text ScoreText;
    public Text BestScoreText;
    public Text BallCountText;

    /// <summary>
    /// 배틀 : 0 = 1P(아래) 발사, 1 = 2P(위) 발사
    /// </summary>
    public int battlePlayerIdx;

    private ModeType _mode;
    /// <summary>
    /// Ball pool that only grows; the first _firedCount entries are the ones launched this shot.
    /// </summary>
    private List<CharacterBase> _balls = new List<CharacterBase>();
    /// <summary>
    /// Balls counted as back this shot; EndTurn starts when its size reaches _firedCount.
    /// </summary>
    private List<CharacterBase> _returnedBalls = new List<CharacterBase>();
    private int _ballCount;
    private int _firedCount;
    /// <summary>
    /// True from the accepted shot until EndTurn begins; blocks new shots and enables return
    /// tracking.
    /// </summary>
    private bool _shooting;
    /// <summary>
    /// True while the Fire coroutine is still launching, so Update does not end the turn before
    /// every ball has left.
    /// </summary>
    private bool _firing;
    /// <summary>
    /// Set by the first returning ball of a shot, which alone decides the next launch point.
    /// </summary>
    private bool _firstBack;
    private Vector3 _shotPosition;
    /// <summary>
    /// Launch point for the next turn; it equals the current one until a ball returns.
    /// </summary>
    private Vector3 _nextPosition;
    private Coroutine _fireCoroutine;

    private int _score;
    private int _bestScore;
    /// <summary>
    /// Ensures the new-record sound and message play only once per scene.
    /// </summary>
    private bool _newRecord;
    private int _turn = 1;
    private bool _gameOver;

    /// <summary>
    /// Boss score is a long to match the saved and cleared score fields.
    /// </summary>
    private long _bossScore;
    private float _playTime;
    /// <summary>
    /// Set when every battle map brick is gone; EndTurn then finishes the round instead of swapping
    /// players.
    /// </summary>
    private bool _roundOver;
    private bool _battleControlCreated;

    private void Awake()
    {
        // Mode is read once here, before Start and before any message arrives, and stays fixed for
        // the scene.
        _mode = (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode);

        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Shot, MessagePlayBallShot);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Bottom_Collision, MessagePlayBallBack);
        // The lambdas tag bottom-wall returns as player 0 and top-wall returns as player 1 before
        // the common return path runs.
        MessageManager.Instance.Subscribe(MessageID.Battle_Play_Ball_Bottom_Collision, (sender, data) => MessageBattleBallBack(sender, data, 0));
        MessageManager.Instance.Subscribe(MessageID.Battle_Play_Ball_Top_Collision, (sender, data) => MessageBattleBallBack(sender, data, 1));
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Reset, MessagePlayBallReset);
        // Brick clean-up ends a shot the same way an explicit ball reset does.
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Clean, MessagePlayBallReset);
        // All three item messages carry a ball count to add.
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Item_Get, MessagePlayBallAdd);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_ItemDestroy_Get, MessagePlayBallAdd);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Item_Add, MessagePlayBallAdd);
        MessageManager.Instance.Subscribe(MessageID.Play_Normal_Score, MessagePlayNormalScore);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Score, MessagePlayBossScore);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready, MessagePlayBrickReady);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready_ContinueAfter, MessagePlayBrickReady);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayContinue);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_BrickAllBroken, MessagePlayBossBrickAllBroken);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_GameOver, MessagePlayBossGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Remove, MessagePlayBrickRemove);
        MessageManager.Instance.Subscribe(MessageID.Battle_Ball_Create, MessageBattleBallCreate);
        MessageManager.Instance.Subscribe(MessageID.Popup_Open, MessagePopupOpen);
    }

    private void Start()
    {
        _ballCount = StartBallCount;

        switch (_mode)
        {
            case ModeType.Normal:
            case ModeType.Item:
                // Normal and item play keep separate best scores.
                _bestScore = ModeType.Normal == _mode ? UserManager.Instance.NormalModeBestScore : UserManager.Instance.ItemModeBestScore;
                // Null unless a current normal slot exists that was not created in this scene.
                var normalData = StageSaveManager.Instance.HasLastPlayedData() ? StageSaveManager.Instance.Data as StageSaveManager.NormalSaveData : null;
                if (null != normalData)
                {
                    // A saved line of 0 still starts on turn 1.
                    _turn = Mathf.Max(1, normalData.CurrentLine);
                    _score = normalData.Score;
                    // Resume never lowers the ball count below the scene's start count.
                    _ballCount = Mathf.Max(_ballCount, normalData.BallCount);
                }
                MessageManager.Instance.Send(MessageID.Play_Start, this, null);
                break;
            case ModeType.Battle:
                _ballCount = 1;
                break;
            // Every other mode is handled as a boss stage.
            default:
                BossData bossData = BossDataManager.Instance.GetBossData((int)TempDataManager.Instance.GetData(TempDataManager.Key.BossID));
                _ballCount = bossData.StartBallCount;
                // Boss resume data is used only when it matches the current boss ID; the BossData
                // check excludes a normal slot.
                if (StageSaveManager.Instance.HasLastPlayedData() && null != StageSaveManager.Instance.BossData)
                {
                    _bossScore = StageSaveManager.Instance.BossData.Score;
                    // As with normal play, the saved count can only raise the boss's start count.
                    _ballCount = Mathf.Max(_ballCount, StageSaveManager.Instance.BossData.BallCount);
                }
                MessageManager.Instance.Send(MessageID.Play_Boss_Data, this, bossData);
                break;
        }

        MessageManager.Instance.Send(MessageID.Play_Effect_BackgroundEffect, this, _mode);

        // The first launch point comes from the input controller's aim marker.
        _shotPosition = InputController.ShotDirection.position;
        CreateBalls(_shotPosition, _ballCount);

        if (ModeType.Battle == _mode)
        {
            StartBattleRound();
        }
        else
        {
            // Battle skips this because StartBattleRound positions each player's launcher itself.
            MessageManager.Instance.Send(MessageID.Play_Direction_SetPosition, this, _shotPosition);
        }
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Only ScoreText is null-checked; when it is set, the best-score and ball-count texts are
        // updated with it.
        if (null != ScoreText)
        {
            ScoreText.text = _score.ToString();
            // Shows the live score once it passes the stored best. Example: score 120 with best
            // 100 shows 120.
            BestScoreText.text = Mathf.Max(_score, _bestScore).ToString();
            BallCountText.text = "x" + _ballCount;
        }
    }

    private void Update()
    {
        // 벽돌이 바닥에 닿음 : 벽돌 준비 (Play_Brick_Ready) 전에 게임오버
        if ((ModeType.Normal == _mode || ModeType.Item == _mode) && !_gameOver && BrickController.CheckBrickCollison(BottomLine))
        {
            // GameOver sets _gameOver, so this check triggers only once.
            GameOver();
        }

        // Play time runs only in boss modes and stops at game over or clear.
        if (ModeType.Normal != _mode && ModeType.Item != _mode && ModeType.Battle != _mode && !_gameOver)
        {
            int second = (int)_playTime;
            _playTime += Time.deltaTime;
            // Sends the time only when the whole second changes. Example: 2.98 plus 0.05 gives
            // 3.03, so second 3 is sent once.
            if (second != (int)_playTime)
            {
                MessageManager.Instance.Send(MessageID.Play_Boss_PlayTime, this, (int)_playTime);
            }
        }

        // 스스로 멈춘 공 (화면 밖, 잘못된 방향) 도 돌아온 것으로 처리
        if (_shooting && !_firing)
        {
            // Checked only after launching has finished, so balls that have not been launched are
            // never inspected.
            for (int i = 0; i < _firedCount; i++)
            {
                // A ball that has become kinematic is treated as stopped and counted as back at
                // its current position.
                if (!_returnedBalls.Contains(_balls[i]) && _balls[i].GetComponent<Rigidbody2D>().isKinematic)
                {
                    BallBack(_balls[i], _balls[i].transform.position);
                }
            }

            if (_returnedBalls.Count >= _firedCount)
            {
                // EndTurn clears _shooting before its first yield, so this branch does not start a
                // second EndTurn on the next frame.
                StartCoroutine(EndTurn());
            }
        }
    }

    /// <summary>
    /// Backgrounding the app opens the same pause flow as the pause button.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            OnClickPause();
        }
    }

    /// <summary>
    /// 일시정지 버튼
    /// </summary>
    public void OnClickPause()
    {
        MessageManager.Instance.Send(MessageID.Play_Pause, this, null);
    }

    /// <summary>
    /// 부족한 공 생성 (공끼리는 충돌하지 않음)
    /// </summary>
    private void CreateBalls(Vector3 position, int count)
    {
        // Battle uses the battle ball type; other modes use the user's selected ball.
        CharacterID ballID = (ModeType.Battle == _mode) ? BattleObjectController.battleBallID : UserManager.Instance.CurrentBallID;

        // Tops the pool up to the requested size and never removes balls.
        while (_balls.Count < count)
        {
            var ball = CharacterFactory.CreateCharacter(ballID).GetComponent<CharacterBase>();
            ball.ResetBall();
            ball.transform.position = position;

            var col = ball.GetComponent<Collider2D>();
            foreach (var other in _balls)
            {
                // Each new ball ignores every ball already in the pool, so all pairs end up
                // non-colliding.
                Physics2D.IgnoreCollision(col, other.GetComponent<Collider2D>(), true);
            }
            _balls.Add(ball);
        }
    }

    private void MessagePlayBallShot(object sender, object data)
    {
        // Shots are ignored while balls are out or after game over.
        if (_shooting || _gameOver)
        {
            return;
        }

        // The shot data is an array of boxed float angles, one per trajectory.
        object[] angles = data as object[];

        Vector3 position = _shotPosition;
        if (ModeType.Battle == _mode)
        {
            // In battle each player launches from their own marker instead of the shared launch
            // point.
            position = (0 == battlePlayerIdx) ? InputController.ShotDirection.position : InputController.ShotDirection2.position;
        }

        // Example: 5 balls and 2 trajectories launch 5; 1 ball and 2 trajectories launch 2.
        int count = Mathf.Max(_ballCount, angles.Length);     // 궤적마다 한 발 (회전탄 : 두 궤적 = 투샷)
        CreateBalls(position, count);

        _shooting = true;
        _firstBack = false;
        _firedCount = 0;
        _returnedBalls.Clear();
        // Until a ball returns, the next launch point stays where this shot started.
        _nextPosition = position;

        _fireCoroutine = StartCoroutine(Fire(angles, position, count));
    }

    private IEnumerator Fire(object[] angles, Vector3 position, int count)
    {
        // Set before the first yield, so Update never sees an active shot with nothing launched
        // and _firing false.
        _firing = true;
        yield return null;

        for (int i = 0; i < count; i++)
        {
            var ball = _balls[i];
            ball.transform.position = position;
            // Angles repeat in a cycle. Example: 2 angles and 5 balls give angles 0, 1, 0, 1, 0.
            ball.Fire((float)angles[i % angles.Length], i);
            // Raised after each launch so return checks cover only balls already in flight.
            _firedCount = i + 1;

            Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Fire_Ball);

            // Example: 10 balls leave over 9 gaps of 0.08 s, 0.72 s in total.
            yield return new WaitForSeconds(SHOT_INTERVAL);
        }

        _firing = false;
    }

    private void MessagePlayBallBack(object sender, object data)
    {
        // The sender is the ball and the data is its boxed landing position.
        BallBack(sender as CharacterBase, (Vector3)data);
    }

    /// <summary>
    /// 배틀 : 아래 벽에 닿은 공은 1P, 위 벽에 닿은 공은 2P 의 회수
    /// </summary>
    private void MessageBattleBallBack(object sender, object data, int playerIdx)
    {
        MessageManager.Instance.Send(MessageID.Battle_Ball_Count_Update, this, playerIdx);
        MessagePlayBallBack(sender, data);
    }

    private void BallBack(CharacterBase ball, Vector3 position)
    {
        // Ignores returns outside a shot, from objects not in the pool, and repeats from the same
        // ball.
        if (!_shooting || !_balls.Contains(ball) || _returnedBalls.Contains(ball))
        {
            return;
        }

        _returnedBalls.Add(ball);

        // Battle keeps fixed launch markers, so returns there never move the launch point.
        if (!_firstBack && ModeType.Battle != _mode)
        {
            // 첫 공이 다음 발사 위치
            _firstBack = true;
            // Keeps the landing x within ±2.5 and the original launch height. Example: landing x
            // 3.1 becomes 2.5.
            _nextPosition = new Vector3(Mathf.Clamp(position.x, -SHOT_LIMIT_X, SHOT_LIMIT_X), _shotPosition.y, 0f);
            MessageManager.Instance.Send(MessageID.Play_Direction_SetPosition, this, _nextPosition);
        }
    }

    private void MessagePlayBallReset(object sender, object data)
    {
        if (!_shooting)
        {
            return;
        }

        // Stopping the coroutine leaves unlaunched balls uncounted, because _firedCount no longer
        // grows.
        if (null != _fireCoroutine)
        {
            StopCoroutine(_fireCoroutine);
        }
        _firing = false;

        // Marks every launched ball as back, so Update's count check ends the turn on its next
        // run.
        for (int i = 0; i < _firedCount; i++)
        {
            if (!_returnedBalls.Contains(_balls[i]))
            {
                _returnedBalls.Add(_balls[i]);
            }
        }

        // Pulls the balls and the aim marker to the next launch point.
        MessageManager.Instance.Send(MessageID.Play_Ball_Set_Position, this, _nextPosition);
        MessageManager.Instance.Send(MessageID.Play_Direction_SetPosition, this, _nextPosition);
    }

    /// <summary>
    /// 모든 공이 돌아옴 : 공 모으기, 다음 줄
    /// </summary>
    private IEnumerator EndTurn()
    {
        // Cleared first so Update cannot start another EndTurn while this one waits.
        _shooting = false;

        // 떨어지는 아이템 공을 기다림
        while (FallingItemBalls().Any())
        {
            yield return null;
        }

        if (ModeType.Battle == _mode)
        {
            // The round is over: input is unlocked and the score update is sent. No player swap or
            // save happens.
            if (_roundOver)
            {
                MessageManager.Instance.Send(MessageID.Play_InputLock, this, false);
                string balls = $"balls 1P {BattleObjectController.ballCount1pText.text} 2P {BattleObjectController.ballCount2pText.text}";
                MessageManager.Instance.Send(MessageID.Battle_Score_Update, this, null);
                Debug.Log($"[play] battle round over: {balls}, wins 1P {BattleObjectController.battleScoreText1p.text.Split('\n')[0]} 2P {BattleObjectController.battleScoreText2p.text.Split('\n')[0]}, winner mark {(BattleObjectController.winnerList[0].activeSelf ? 1 : 2)}P, loser mark {(BattleObjectController.loserList[0].activeSelf ? 1 : 2)}P");
                yield break;
            }

            // 1 - index toggles between players 0 and 1.
            ShowBattlePlayer(1 - battlePlayerIdx);
            Debug.Log($"[play] battle turn: {battlePlayerIdx + 1}P, map hp {MapHP()}");
            MessageManager.Instance.Send(MessageID.Play_Ball_All_Stop, this, null);
            yield break;
        }

        // The first ball's landing point becomes the launch point for the new turn.
        _shotPosition = _nextPosition;
        MessageManager.Instance.Send(MessageID.Play_Ball_Set_Position, this, _shotPosition);
        MessageManager.Instance.Send(MessageID.Play_Direction_SetPosition, this, _shotPosition);

        if (ModeType.Normal == _mode || ModeType.Item == _mode)
        {
            // Only normal and item play count turns and best scores here.
            _turn++;
            SaveBest();
        }
        // Saving happens after the turn increment, but CurrentLine in the file is written by other
        // calls, not here.
        SaveStage();

        MessageManager.Instance.Send(MessageID.Play_Ball_All_Stop, this, null);
    }

    /// <summary>
    /// 이어하기 데이터 : 점수, 공 개수 (보스는 발사 위치까지)
    /// </summary>
    private void SaveStage()
    {
        // Normal and item play write score and ball count into the current normal slot.
        if (ModeType.Normal == _mode || ModeType.Item == _mode)
        {
            ((StageSaveManager.NormalSaveData)StageSaveManager.Instance.Data).Score = _score;
            StageSaveManager.Instance.Data.BallCount = _ballCount;
        }
        else if (null != StageSaveManager.Instance.BossData)
        {
            StageSaveManager.Instance.BossData.Score = _bossScore;
            StageSaveManager.Instance.BossData.BallCount = _ballCount;
            // The boss slot also keeps the launch point for the next turn.
            StageSaveManager.Instance.BossData.StartPositionX = _shotPosition.x;
            StageSaveManager.Instance.BossData.StartPositionY = _shotPosition.y;
        }
    }

    /// <summary>
    /// 일시정지 팝업 (버튼, Escape, 앱 일시정지) : 지금 이 순간의 판 저장 (Play_Save_BrickInfo).
    /// 떨어지는 중인 아이템 공은 바로 획득, 날아가는 공은 다시 열면 발사 위치에
    /// </summary>
    private void MessagePopupOpen(object sender, object data)
    {
        // Reacts only to the pause popup, and never after game over or in battle.
        if (PopupManager.Popup.Pause != (PopupManager.Popup)data || _gameOver || ModeType.Battle == _mode)
        {
            return;
        }

        // Falling item balls are settled now so the saved state does not depend on them.
        foreach (var item in FallingItemBalls())
        {
            item.DestroyBallItem();
        }
        // Order matters: bricks are written into the slot, then score and balls, and only then
        // does Save write the file.
        MessageManager.Instance.Send(MessageID.Play_Save_BrickInfo, this, null);
        SaveStage();
        StageSaveManager.Instance.Save();
    }

    /// <summary>
    /// 남은 벽돌 : 줄.칸:체력 (공 벽돌은 B)
    /// </summary>
    private string Board()
    {
        // Builds a one-line board dump for the turn log.
        var board = new List<string>();
        // Ordered by row, then left to right.
        foreach (var brick in BrickController.BrickBoard.GetComponentsInChildren<BrickBase>().OrderBy(b => b.RowIndex).ThenBy(b => b.transform.localPosition.x))
        {
            var gage = brick as BrickGage;
            var move = brick as BrickBallMove;
            // Removed bricks and side-removed ball bricks are left out.
            if (!brick.IsRemove && (null == move || !move.IsSideRemove))
            {
                // The column is x divided by 0.75 and rounded. Example: x 1.5 gives column 2.
                // Non-gauge bricks print B instead of HP.
                board.Add($"{brick.RowIndex}.{Mathf.RoundToInt(brick.transform.localPosition.x / 0.75f)}:{(null != gage ? gage.HP.ToString() : "B")}");
            }
        }
        return string.Join(" ", board);
    }

    private List<CharacterItem> FallingItemBalls()
    {
        // Scans the scene on every call for item balls that are unparented, not removed and tagged
        // Ball_Item; EndTurn polls it every frame.
        return FindObjectsOfType<CharacterItem>().Where(item => !item.IsRemove && null == item.transform.parent && item.CompareTag("Ball_Item")).ToList();
    }

    private void MessagePlayBallAdd(object sender, object data)
    {
        // Battle ignores ball gains; its ball count stays fixed.
        if (ModeType.Battle != _mode)
        {
            _ballCount += (int)data;
            UpdateUI();
        }
    }

    private void MessagePlayNormalScore(object sender, object data)
    {
        if (ModeType.Normal != _mode && ModeType.Item != _mode)
        {
            return;
        }

        _score += (int)data;
        UpdateUI();

        // Only a nonzero previous best can be beaten. Example: best 100 and score 101 trigger it
        // once; a first game with best 0 never does.
        if (!_newRecord && 0 < _bestScore && _bestScore < _score)
        {
            _newRecord = true;
            Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_NewRecord);
            MessageManager.Instance.Send(MessageID.Play_Score_New_Record, this, null);
        }
    }

    private void MessagePlayBossScore(object sender, object data)
    {
        // Adds in any mode; only boss saves and the boss clear read it.
        _bossScore += (int)data;
    }

    private void SaveBest()
    {
        // Every mode other than Normal writes the item-mode fields; this is only called from
        // normal and item play.
        if (ModeType.Normal == _mode)
        {
            UserManager.Instance.NormalModeBestScore = _score;
            UserManager.Instance.NormalModeBestTurn = _turn;
        }
        else
        {
            UserManager.Instance.ItemModeBestScore = _score;
            UserManager.Instance.ItemModeBestTurn = _turn;
        }
        // Stores the current score and turn and then persists the score data.
        UserManager.Instance.SaveScoreData();
    }

    /// <summary>
    /// 벽돌 이동 완료 : 위험 체크
    /// </summary>
    private void MessagePlayBrickReady(object sender, object data)
    {
        // Warnings apply only to normal and item play, and not after game over.
        if ((ModeType.Normal != _mode && ModeType.Item != _mode) || _gameOver)
        {
            return;
        }

        Debug.Log($"[play] turn {_turn} score {_score} balls {_ballCount} bricks {Board()}");
        // Sends 1 when a brick touches the warning line, otherwise 0.
        MessageManager.Instance.Send(MessageID.Play_Warning, this, BrickController.CheckBrickCollison(WarningLine) ? 1 : 0);
    }

    /// <summary>
    /// 바닥 도착 : 게임오버 (BrickController 는 이후 Play_Brick_Ready 를 보내지 않음)
    /// </summary>
    private void GameOver()
    {
        _gameOver = true;
        SaveBest();
        // A finished run leaves no resume data.
        StageSaveManager.Instance.Clear();
        // The best shown at game over is whichever is larger, the current score or the stored
        // best.
        int best = Mathf.Max(_score, _bestScore);

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_GameOver);
        MessageManager.Instance.Send(MessageID.Play_Brick_Bottom_Arrival, this, null);
        Debug.Log($"[play] game over: score {_score} best {best} turn {_turn}");
        // Game-over data is an array of score, best and turn.
        MessageManager.Instance.Send(MessageID.Play_GameOver, this, new object[] { _score, best, _turn });
    }

    private void MessagePlayContinue(object sender, object data)
    {
        // Clearing the flag lets shots, timers and game-over checks run again.
        _gameOver = false;
    }

    private void MessagePlayBossGameOver(object sender, object data)
    {
        _gameOver = true;
        // Marks the boss run as over and deletes its resume data.
        StageSaveManager.Instance.Clear();
    }

    /// <summary>
    /// 보스 클리어
    /// </summary>
    private void MessagePlayBossBrickAllBroken(object sender, object data)
    {
        // Guards against a second all-broken message after the stage has ended.
        if (_gameOver)
        {
            return;
        }
        _gameOver = true;

        int bossID = (int)TempDataManager.Instance.GetData(TempDataManager.Key.BossID);
        // The data is a zero-based shot index. Example: 0 means the stage was cleared in 1 shot.
        int shotCount = (int)data + 1;
        int playTime = (int)_playTime;

        // Only clears in 1 to 3 shots get the shot-clear effect.
        if (3 >= shotCount)
        {
            MessageManager.Instance.Send(MessageID.Play_Boss_ShotClearDirenction, this, shotCount);
        }

        // Records the clear before the resume slot is deleted and the clear message is sent.
        UserManager.Instance.ClearBoss(bossID, playTime, shotCount, _bossScore);
        UserManager.Instance.SaveStageClearData();
        StageSaveManager.Instance.Clear();

        // Clear data is play time, shot count, boss score and a trailing null entry.
        MessageManager.Instance.Send(MessageID.Play_Boss_GameClear, this, new object[] { playTime, shotCount, _bossScore, null });
    }

    ///////////////////////////////////////////////////////////////
    // 배틀
    ///////////////////////////////////////////////////////////////
    private void StartBattleRound()
    {
        // Each round starts with no map clear recorded.
        _roundOver = false;

        // 이전 맵 삭제 (패들은 유지)
        for (int i = 0; i < BossBrickController.transform.childCount; i++)
        {
            var child = BossBrickController.transform.GetChild(i).gameObject;
            if (!child.name.EndsWith("_Obstacle_Object"))
            {
                Destroy(child);
            }
        }

        // The map ID is pushed under the BossID key so map creation reads it like a boss ID.
        int mapID = BattleObjectController.GetRandomMapID();
        TempDataManager.Instance.PushData(TempDataManager.Key.BossID, mapID);
        MessageManager.Instance.Send(MessageID.Battle_Map_Create, this, mapID);
        Debug.Log($"[play] battle round start: map {mapID}");

        // Paddle controls are created once per scene and reused by later rounds.
        if (!_battleControlCreated)
        {
            _battleControlCreated = true;
            MessageManager.Instance.Send(MessageID.Battle_Brick_Control_Create, this, null);
        }

        // Player 1 always opens a round.
        ShowBattlePlayer(0);
        MessageManager.Instance.Send(MessageID.Play_InputLock, this, true);
    }

    private void ShowBattlePlayer(int playerIdx)
    {
        // Sets whose turn it is; MessagePlayBallShot uses this index to choose the launch marker.
        battlePlayerIdx = playerIdx;

        Vector3 position = (0 == playerIdx) ? InputController.ShotDirection.position : InputController.ShotDirection2.position;
        MessageManager.Instance.Send(MessageID.Play_Direction_Show, this, playerIdx);
        MessageManager.Instance.Send(MessageID.Play_Ball_Set_Position, this, position);
    }

    /// <summary>
    /// Sums remaining gauge HP on the map, used only for the battle log.
    /// </summary>
    private float MapHP()
    {
        float hp = 0;
        foreach (var brick in BossBrickController.GetComponentsInChildren<BrickGage>())
        {
            hp += brick.IsRemove ? 0 : brick.HP;
        }
        return hp;
    }

    private void MessageBattleBallCreate(object sender, object data)
    {
        // A battle ball-create message starts a new round.
        StartBattleRound();
    }

    private void MessagePlayBrickRemove(object sender, object data)
    {
        if (ModeType.Battle != _mode || _roundOver)
        {
            return;
        }

        // Any brick still standing means the round goes on.
        foreach (var brick in BossBrickController.GetComponentsInChildren<BrickBase>())
        {
            if (!brick.IsRemove)
            {
                return;
            }
        }

        // 맵의 벽돌이 모두 깨짐 : 공이 다 돌아오면 라운드 종료
        _roundOver = true;
        // If balls are still out, EndTurn starts when they return and then sees _roundOver;
        // otherwise the round ends now.
        if (!_shooting)
        {
            StartCoroutine(EndTurn());
        }
    }
}
