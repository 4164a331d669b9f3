/*
 * Runs the boss stage board. On wake it reads the saved mode and keeps itself active only for
 * modes other than None, Normal and Item; it then subscribes to game messages and, outside battle
 * mode, builds the board from the boss ID at once. In battle mode it waits for a map-create
 * message to supply that ID. Ball-stop, brick-remove, continue and score messages update the turn,
 * move and brick counters, persist them through StageSaveManager, and send game-over, next-turn or
 * all-broken messages. When the last brick falls, a slow-motion camera zoom runs and then restores
 * time, frame rate and camera before the all-broken message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BossBrickController : Singleton<BossBrickController>
{
    private int turnNum = 3;

    /// <summary>
    /// Gage bricks still standing. It is set from the gage count after creation and drops by one
    /// per remove message; at zero or below, outside battle mode, the all-broken sequence starts.
    /// </summary>
    private int _brickCount = 0;

    private static BossBrickController instance;

    /// <summary>
    /// Turn limit. It comes from the boss data's Turn, is replaced by the saved Moves on resume,
    /// and is raised by continue messages and AddMoves. The game ends when _turn reaches it.
    /// </summary>
    private int _moves = 0;
    /// <summary>
    /// Turns used so far. It rises by one when all balls stop, and is also set from saved data and
    /// from Play_Brick_Ready data.
    /// </summary>
    private int _turn = 0;
    /// <summary>
    /// Counts every placement whose object name contains "Mega". When isMega is set and this is
    /// zero or below, a brick removal is treated as clearing the board.
    /// </summary>
    public int Meganum =0;
    /// <summary>
    /// Once true, the ball-stop and brick-remove handlers return at once, so no further turns,
    /// saves or game over are processed.
    /// </summary>
    private bool _allBroken = false;
    /// <summary>
    /// Sum of all Play_Boss_Score values; it is sent with the game-over message.
    /// </summary>
    private long _score = 0;

    /// <summary>
    /// Physics step saved before the slow motion changes it, so EndLastBrickSlowDirection can put
    /// it back.
    /// </summary>
    private float _fixedDeltaTime = 0;

    private GameObject _Obstacles = null;
    /// <summary>
    /// Root object that holds every spawned stage object; CreateBrick creates it. SaveBrickInfo,
    /// CreateBrickControl and Update use it, so CreateBrick must have run before them.
    /// </summary>
    private GameObject _bossBricks = null;

    /// <summary>
    /// Saved vsync setting and frame rate, restored when the slow motion ends.
    /// </summary>
    private int _saveVSyncCount = 0;
    private int _saveTargetFrameRate = 0;
    /// <summary>
    /// Running counter shared by gage bricks and items, so each gets a distinct Number used as a
    /// dictionary key and a save key. Because numbering follows stage data order, the same stage
    /// yields the same numbers, which lets a later load match saved entries.
    /// </summary>
    private int _brickNumber = 0;

    public bool isMove = false;
    /// <summary>
    /// Set when any placed object's name contains "Mega".
    /// </summary>
    bool isMega =false;
    /// <summary>
    /// BrickControl attached to the stage's control object or to the fallback wall; while it is
    /// set, CreateBrickControl does nothing.
    /// </summary>
    BrickControl brickControl = null;

    /// <summary>
    /// Lookup from Number to gage brick, and below to item, so LoadBrickInfo can apply saved state.
    /// </summary>
    Dictionary<int, BrickBossGage> _brickBossGageDic = new Dictionary<int, BrickBossGage>();
    Dictionary<int, CharacterBossItem> _characterBossItemDic = new Dictionary<int, CharacterBossItem>();

    private void Awake ()
    {
        instance = this;
        
        // The reward video is set even when the controller then deactivates itself.
        Singleton<AdManager>.Instance.SetRewardVideo(AdManager.RewardType.Item);

        var active = true;

        // None, Normal and Item modes switch this object off; Battle and any other mode keep it
        // running.
        if (ModeType.None == (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode) || 
            ModeType.Normal == (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode) ||
            ModeType.Item == (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode))
        {
            active = false;
        }
        
        gameObject.SetActive(active);

        // Returning here skips all subscriptions, so an inactive controller reacts to no messages.
        if (false == active)
        {
            return;
        }

        MessageManager.Instance.Subscribe(MessageID.Play_Ball_All_Stop, MessagePlayBallAllStop);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Remove, MessagePlayBrickRemove);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayBossContinue);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Score, MessagePlayBossScore);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Item_Get, MessagePlayBallItemGet);
        MessageManager.Instance.Subscribe(MessageID.Play_Save_BrickInfo, MessagePlaySaveBrickInfo);

        MessageManager.Instance.Subscribe(MessageID.Battle_Map_Create, MessageBattleMapCreate);

        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready, MessagePlayBrickReady);

        // Outside battle mode the board is built from the saved BossID right away; battle mode
        // builds it in MessageBattleMapCreate instead.
        if ((ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode) != ModeType.Battle)
        {
            int bossID = (int)TempDataManager.Instance.GetData(TempDataManager.Key.BossID);
            BossData bossData = BossDataManager.Instance.GetBossData(bossID);
            // Default turn limit from boss data, replaced below if a saved game exists.
            _moves = bossData.Turn;

            // CreateBrick waits one frame before reading anything, so the saved turn and moves
            // restored just below are in place before the board loads.
            StartCoroutine(CreateBrick(bossID));

            Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Move_BrickBoard);

            if (StageSaveManager.Instance.HasLastPlayedData() && null != StageSaveManager.Instance.BossData)
            {
                _turn = StageSaveManager.Instance.BossData.Turn;
                _moves = StageSaveManager.Instance.BossData.Moves;
            }

            // 보스스테이지 아이템추가
            StartCoroutine(CheckRewardItem());
        }
    }

    /// <summary>
    /// Data carries the turn number; a null payload leaves _turn unchanged. MessagePlayBallAllStop
    /// sends this same message with _turn, so this controller also receives its own value.
    /// </summary>
    private void MessagePlayBrickReady(object sender, object data)
    {
        if (null != data)
        {
            _turn = (int)data;
        }
    }
    /// <summary>
    /// After half a second, shows the reward popup offering the boss stage life item.
    /// </summary>
    private IEnumerator CheckRewardItem()
    {
        yield return new WaitForSeconds(0.5f);
        // 클라이언트 테스트용 팝업
        var popup = Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.RewardGetItemPopup, new Vector3(800, 0, 0)).
           GetComponent<RewardGetItemPopup>();
        // Test 아이템추가팝업
        string message = TextManager.Instance.GetText(TextManager.Text.BossAdsItemPopup);
        popup.SetInfo(message, "LIFE X <color=red>2</color>", "icon_life", ItemID.BossStageLife);
    }
    /// <summary>
    /// Starts the last-brick close-up. The camera target is pinned to y 0.58 and z -10, and x is
    /// clamped to -1.07..1.07. For example, a brick at x 1.5 moves the camera to (1.07, 0.58, -10),
    /// and one at x -0.4 keeps x -0.4.
    /// </summary>
    private void StartLastBrickSlowDirection(Vector3 brickPos)
    {
        //보스스테이지에서, 타임라인 다음으로 발사할 수 있는 공이 플레이어가 사용할 수 있는 마지막 공일 때 
        //(정확히, 남은 공이 한개라서 플레이어가 선택할 수 있는 상황일 경우), 
        //BG와 블록들은 어두워지고, 타임라인에 남은 마지막 공만 발사 직전까지 정보를 보여주며 슬로우 모션 연출 시작한다

        //공 발사 순간까지 슬로우 모션 연출 시작

        brickPos.y = 0.58f;
        brickPos.z = -10;

        if(-1.07f > brickPos.x)
        {
            brickPos.x = -1.07f;
        }
        else if(1.07f < brickPos.x)
        {
            brickPos.x = 1.07f;
        }

        //카메라 이동 
        Camera.main.transform.DOMove(brickPos, 0.1f).SetEase(Ease.OutQuart);

        // Must be saved before the next line overwrites it; EndLastBrickSlowDirection restores it.
        _fixedDeltaTime = Time.fixedDeltaTime;

        //물리 랙 이슈로 조금 더 부드럽게 보이도록 수정
        Time.fixedDeltaTime = 0.004166667f;


        TimeManager.Instance.SetTimeScale(0.05f);

        // Vsync and frame rate are saved before being changed. Vsync is set to 0 because Unity
        // ignores targetFrameRate while vSyncCount is above zero.
        _saveVSyncCount = QualitySettings.vSyncCount;
        _saveTargetFrameRate = Application.targetFrameRate;

        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        // 부드러운 연출을 위해, DOTween 사용, 슬로우 모션 연출 종료
        DOTween.To(() => { return  Camera.main.orthographicSize; }, (x) => { Camera.main.orthographicSize = x; }, 3, 0.1f).SetEase(Ease.OutQuart)
            .OnComplete(() => { StartCoroutine(EndLastBrickSlowDirection()); });

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Slow, true);
    }

    /// <summary>
    /// Ends the close-up. After a short wait it resumes time and then restores the physics step,
    /// vsync and frame rate. It pans and zooms back to the default view (0, -0.67) at size 5, sends
    /// Play_UI_Activity 1 to match the 0 sent on removal, and finally reports all bricks broken
    /// with the current turn.
    /// </summary>
    private IEnumerator EndLastBrickSlowDirection()
    {
        yield return new WaitForSeconds(0.03f);

        TimeManager.Instance.ResumeForce();

        //정상 TimeScale 1.0f 일 때로 체크 아닐 경우 트윈에서 걸림.
        Time.fixedDeltaTime = _fixedDeltaTime;
       QualitySettings.vSyncCount = _saveVSyncCount;
        Application.targetFrameRate = _saveTargetFrameRate;

        Camera.main.transform.DOMove(new Vector3(0, -0.67f,-10), 0.2f);

        DOTween.To(() => { return Camera.main.orthographicSize; }, (x) => { Camera.main.orthographicSize = x; }, 5, 0.2f);
        // 타임라인 복귀 (ActivityTimelineChanged) , 타임라인 복원 손가락 모양 아이콘처리

        yield return new WaitForSeconds(0.3f);

        MessageManager.Instance.Send(MessageID.Play_UI_Activity, this, 1);

        yield return new WaitForSeconds(0.4f);
        
            _allBroken = true;
            MessageManager.Instance.Send(MessageID.Play_Boss_BrickAllBroken, this, _turn);
    }
        
    /// <summary>
    /// Ends a turn when every ball has stopped. Brick state is saved before the new turn is stored,
    /// so both describe the same turn. For example, with _moves 3 and _turn going from 2 to 3, the
    /// difference is 0 and the game is over with the current score; otherwise the next turn is
    /// announced.
    /// </summary>
    private void MessagePlayBallAllStop(object sender, object data)
    {
        if (_allBroken)
        {
            return;
        }

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Move_BrickBoard);

        _turn++;
        SaveBrickInfo();
        StageSaveManager.Instance.SetTurn(_turn);
        
        if (_moves - _turn == 0)
        {
            MessageManager.Instance.Send(MessageID.Play_Boss_GameOver, this, _score);
        }
        else
        {

            MessageManager.Instance.Send(MessageID.Play_Brick_Ready, this, _turn);
        }
    }

    /// <summary>
    /// Counts down for every remove message, whatever the sender. A removed gage brick is saved
    /// with HP 0 at once, so a reload treats it as gone.
    /// </summary>
    private void MessagePlayBrickRemove(object sender, object data)
    {
        if (_allBroken)
        {
            return;
        }

        _brickCount--;
        
        BrickBase removeBrick = sender as BrickBase;

        if (null != removeBrick)
        {
            BrickBossGage gage = removeBrick.GetComponent<BrickBossGage>();

            if (null != gage)
            {
                StageSaveManager.Instance.SetBossBrickInfo(gage.Number, 0);
            }


            var modeType = (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode);
            if (modeType != ModeType.Battle)
            {
                // With 5 gage bricks, the fifth removal brings _brickCount to 0 and starts the
                // all-broken sequence. A Mega stage can also end here once Meganum is at or below
                // zero. Battle mode never reaches this check.
                if (_brickCount <=0 ||(Meganum <= 0 && isMega == true))  
                {
                    //브릭이 전부 파괴됐음을 알리는 처리
                    MessageManager.Instance.Send(MessageID.Play_UI_Activity, this, 0);

                    //Boss : 타임라인에 남은 공이 한 개 일 때의 슬로우 모션 체크
                    StartLastBrickSlowDirection(removeBrick.transform.position);

                    // Set here so that further removals and ball stops during the slow motion are
                    // ignored.
                    _allBroken = true;
                }
            }
            
        }
    }

    /// <summary>
    /// Grants extra moves after a game over. For example, _moves 10 at _turn 10 with data 5 gives
    /// 15. Turn and moves are persisted before the resume message is sent.
    /// </summary>
    private void MessagePlayBossContinue(object sender, object data)
    {
        _moves += (int)data;
        StageSaveManager.Instance.SetTurn(_turn);
        StageSaveManager.Instance.SetBossMoves(_moves);
        MessageManager.Instance.Send(MessageID.Play_Brick_Ready_ContinueAfter, this, _turn);
    }

    private void MessagePlayBossScore(object sender, object data)
    {
        _score += (int)data;
    }

    /// <summary>
    /// Only a CharacterBossItem sender is recorded, marking that item as taken in the save.
    /// </summary>
    private void MessagePlayBallItemGet(object sender, object data)
    {
        CharacterBossItem item = sender as CharacterBossItem;

        if (null != item)
        {
            StageSaveManager.Instance.SetBossItemInfo(item.Number, true);
        }
    }

    private void MessagePlaySaveBrickInfo(object sender, object data)
    {
        SaveBrickInfo();
    }

    /// <summary>
    /// Battle-mode entry point; the boss ID arrives as the message data.
    /// </summary>
    private void MessageBattleMapCreate(object sender, object data)
    {
        int bossID = (int)data;
        
        StartCoroutine(CreateBrick(bossID));

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Move_BrickBoard);

    }

    /// <summary>
    /// Walks only the root's direct children. A gage brick is saved with its HP, or 0 once removed;
    /// a child without a gage is checked for an item. Children with neither, such as obstacles, are
    /// not saved.
    /// </summary>
    private void SaveBrickInfo()
    {
        for (int i = 0; i < _bossBricks.transform.childCount; ++i)
        {
            BrickBossGage gage = _bossBricks.transform.GetChild(i).GetComponent<BrickBossGage>();

            if (null != gage)
            {
                StageSaveManager.Instance.SetBossBrickInfo(gage.Number, gage.IsRemove ? 0 : gage.HP);
            }
            else
            {
                CharacterBossItem item = _bossBricks.transform.GetChild(i).GetComponent<CharacterBossItem>();

                if (null != item)
                {
                    StageSaveManager.Instance.SetBossItemInfo(item.Number, item.IsRemove);
                }
            }
        }
    }

    /// <summary>
    /// Returns true whenever saved boss data exists, even if its lists are empty; only then does
    /// CreateBrick skip writing a fresh save. Saved numbers with no matching object are ignored,
    /// and items are removed only when saved as removed.
    /// </summary>
    private bool LoadBrickInfo()
    {
        bool hasSave = false;

        if (StageSaveManager.Instance.HasLastPlayedData() && null != StageSaveManager.Instance.BossData)
        {
            hasSave = true;

            for (int i = 0; i < StageSaveManager.Instance.BossData.BossBrickInfoList.Count; ++i)
            {
                StageSaveManager.BossBrickInfo info = StageSaveManager.Instance.BossData.BossBrickInfoList[i];
                BrickBossGage gage = null;

                _brickBossGageDic.TryGetValue(info.Number, out gage);
                

                if (null != gage)
                {
                    gage.UpdateHP(info.CurrentHP);
                }
            }

            for (int i = 0; i < StageSaveManager.Instance.BossData.BossItemInfoList.Count; ++i)
            {
                StageSaveManager.BossItemInfo info = StageSaveManager.Instance.BossData.BossItemInfoList[i];
                CharacterBossItem item = null;

                _characterBossItemDic.TryGetValue(info.Number, out item);

                if (null != item && true == info.IsRemove)
                {
                    item.RemoveBall();
                }
            }
        }

        return hasSave;
    }

    /// <summary>
    /// Builds the board in stage data order: it instantiates each placement, applies scale and
    /// rotation, numbers gage bricks and items, and attaches move and rotate tweens. It then sets
    /// HP and ball counts, merges obstacle colliders, announces the start, and loads the saved
    /// state or writes a first save.
    /// </summary>
    IEnumerator CreateBrick(int bossID)
    {
        yield return null;
        
        BossData bossData = BossDataManager.Instance.GetBossData(bossID);
        // Stage layout is looked up by the boss's ObjectName, which also names the root object.
        BossStageData stageData = BossDataManager.Instance.GetBossStageData(bossData.ObjectName);

        // 오브젝트 루트
        _bossBricks = new GameObject();
        _bossBricks.name = bossData.ObjectName;
        // The root keeps local values, so it sits at this controller's origin.
        _bossBricks.transform.SetParent(transform, false);

        // Keyed by position index for the animation lookups below; two placements sharing a
        // position index would make Add throw.
        Dictionary<int, GameObject> stageObjects = new Dictionary<int, GameObject>();
        List<GameObject> checkObstacleBrickList = new List<GameObject>();

        Vector3 pos = Vector3.zero;
        for (int i = 0; i < stageData.Objects.Count; i++)
        {
            // Only exact "Obstacle_Brick1" placements take part in collider merging.
            bool isObstacleBrick = stageData.Objects[i].Name.Equals("Obstacle_Brick1");

            int index = 0;
            GameObject obj = null;

            int scaleType = 0;
            for (int j = 0; j < stageData.Objects[i].PositionIndexes.Count; j++)
            {
                // Scale types are optional per object; without them type 0 is used. The scale type
                // picks the resource folder through GetStageObjectsPath.
                if (null != stageData.Objects[i].ScaleTypeIndexes)
                {
                    index = stageData.Objects[i].ScaleTypeIndexes[j];
                    scaleType = stageData.ScaleTypes[index];
                }
                else
                {
                    scaleType = 0;
                }
                string path = MTool_BoardController.GetStageObjectsPath((BlockItemType)scaleType, stageData.Objects[i].Name);

                Object prefab = Resources.Load(path + stageData.Objects[i].Name);
                // Counted per placement, so a Mega object placed three times adds 3 to Meganum.
                if (stageData.Objects[i].Name.Contains("Mega"))
                {
                    print("Mega!");
                    isMega = true;
                    Meganum++;
                }
                    
                // index is reused: from here on it is the position index. Positions is a flat list
                // of x and y values, so index 4 reads x from Positions[4] and y from Positions[5].
                index = stageData.Objects[i].PositionIndexes[j];
                pos.x = stageData.Positions[index];
                pos.y = stageData.Positions[index + 1];

                obj = Instantiate(prefab) as GameObject;
                obj.name = stageData.Objects[i].Name + j;
                // Because SetParent below keeps local values, this position ends up relative to
                // the root rather than in world space.
                obj.transform.position = pos;

                // Gage bricks and items draw from the same counter, so with a brick, an item and a
                // brick in that order they get 1, 2 and 3.
                BrickBossGage gage = obj.GetComponent<BrickBossGage>();

                if (null != gage)
                {
                    _brickNumber++;
                    gage.ObjectName = stageData.Objects[i].Name;
                    gage.Number = _brickNumber;
                    _brickBossGageDic.Add(_brickNumber, gage);
                }

                CharacterBossItem item = obj.GetComponent<CharacterBossItem>();
                if(null != item)
                {
                    _brickNumber++;
                    item.Number = _brickNumber;
                    _characterBossItemDic.Add(_brickNumber, item);
                }

                // The control object is chosen by position index, not by object order.
                if (index == stageData.ControllObjectIndex)
                {
                    brickControl = obj.AddComponent<BrickControl>();
                }

                // A negative scale index means no scale or rotation. Scale applies only to names
                // containing the listed substrings, while rotation reads Rotations with the same
                // index when it is in range.
                if (0 <= stageData.Objects[i].ScaleIndexes[j])
                {
                    if (stageData.Objects[i].Name.Contains("Obstacle_Object") ||
                       stageData.Objects[i].Name.Contains("Obstacle_Wall") ||
                       stageData.Objects[i].Name.Contains("Obstacle_Triangle")||
                       stageData.Objects[i].Name.Contains("Mega"))
                    {
                        float scale = stageData.Scales[stageData.Objects[i].ScaleIndexes[j]];
                        obj.transform.localScale = new Vector3(scale, scale, scale);
                    }
                }

                if (0 <= stageData.Objects[i].ScaleIndexes[j])
                {
                    if (null != stageData.Rotations && stageData.Rotations.Count > stageData.Objects[i].ScaleIndexes[j])
                    {
                        float rotation = stageData.Rotations[stageData.Objects[i].ScaleIndexes[j]];
                        obj.transform.rotation = Quaternion.Euler(0, 0, rotation);
                    }
                }

                obj.transform.SetParent(_bossBricks.transform, false);

                stageObjects.Add(index, obj);

                if (isObstacleBrick)
                {
                    checkObstacleBrickList.Add(obj);
                }
            }
        }
        
        TweenMove tweenMove = null;

        // Each move tween loops back and forth to Value[2] and Value[3], with y shifted by this
        // controller's local y. Every Index must match a placed position index, or the dictionary
        // lookup throws.
        for (int i = 0; i < stageData.MoveAnimations.Count; i++)
        {
            BossStageData.MoveAnimation moveAnimation = stageData.MoveAnimations[i];
            tweenMove = stageObjects[moveAnimation.Index].AddComponent<TweenMove>();
            tweenMove.To.x = moveAnimation.Value[2];
            tweenMove.To.y = moveAnimation.Value[3] + transform.localPosition.y;
            tweenMove.Duration = moveAnimation.Duration;
            tweenMove.Loop = TweenBase.TweenLoop.Yoyo;
        }

        TweenRotate tweenRotate = null;

        // Rotating objects spin a full 360 degrees around z and restart each loop.
        for (int i = 0; i < stageData.RotateAnimations.Count; i++)
        {
            BossStageData.RotateAnimation rotateAnimation = stageData.RotateAnimations[i];
            tweenRotate = stageObjects[rotateAnimation.Index].AddComponent<TweenRotate>();
            tweenRotate.To.z = 360;
            tweenRotate.Duration = rotateAnimation.Duration;
            tweenRotate.Loop = TweenBase.TweenLoop.Restart;
        }

        // Every gage gets the boss HP, and names containing "Mega" are then given MegaHP instead.
        // All gages, Mega ones included, count toward _brickCount.
        BrickBossGage[] bossBrickGageList = _bossBricks.GetComponentsInChildren<BrickBossGage>();

        if (null != bossBrickGageList)
        {
            for (int i = 0; i < bossBrickGageList.Length; ++i)
            {
                bossBrickGageList[i].SetHP(bossData.HP);
                if (bossBrickGageList[i].gameObject.name.Contains("Mega"))
                {
                    bossBrickGageList[i].SetHP(bossData.MegaHP);
                }
            }

            _brickCount = bossBrickGageList.Length;
        }
        

        CharacterBossItem[] bossPlusBallList = _bossBricks.GetComponentsInChildren<CharacterBossItem>();
        
        if (null != bossPlusBallList)
        {
            for (int i = 0; i < bossPlusBallList.Length; ++i)
            {
                bossPlusBallList[i].SetBallCount(bossData.PlusBallCount);
            }
        }

        CreateObstacleBrickCollision(checkObstacleBrickList);
        
        // Destroy calls from the collider merge complete at the end of the frame, so after this
        // yield the merged colliders are the only ones left.
        yield return null;

        MessageManager.Instance.Send(MessageID.Play_Boss_Start, this, null);

        // A fresh game writes its initial brick and item state and saves at once, so a resume
        // always has data to load.
        if (false == LoadBrickInfo())
        {
            SaveBrickInfo();

            StageSaveManager.Instance.Save();
        }
    }

    /// <summary>
    /// Node in a neighbour graph of obstacle bricks; the links are filled by distance in
    /// CreateObstacleBrickCollision.
    /// </summary>
    private class ObstacleInfo
    {
        public GameObject Brick = null;
        public ObstacleInfo LeftBrick = null;
        public ObstacleInfo UpBrick = null;
        public ObstacleInfo RightBrick = null;
        public ObstacleInfo DownBrick = null;
    }

        /// <summary>
        /// Replaces runs of touching obstacle bricks with one long collider on the first brick of
        /// each run. The first brick's collider offset, size and scale serve as the template for
        /// all of them.
        /// </summary>
        void CreateObstacleBrickCollision(List<GameObject> objectList)
    {
        if(objectList.Count == 0)
        {
            return;
        }

        Dictionary<string, ObstacleInfo> obstacleInfoDic = new Dictionary<string, ObstacleInfo>();
        Dictionary<string, ObstacleInfo> collisionInfoDic = new Dictionary<string, ObstacleInfo>();

        // 기존 콜라이더 크기
        float defaultBrickSize = 0.32f;

        // 옵셋값y 기존
        Vector2 defaultOffSet = objectList[0].GetComponent<BoxCollider2D>().offset;

        // 원래 콜라이더 사이즈
        Vector2 defaultColliderSize = objectList[0].GetComponent<BoxCollider2D>().size;
                
        // Converts world distances into the collider's local units. For example, a local scale of
        // 0.5 gives a factor of 2, so a 0.64 world span becomes 1.28.
        Vector2 scaleSize = new Vector2(1.0f / objectList[0].transform.localScale.x, 1.0f / objectList[0].transform.localScale.y);

        float distance = 0.0f;
        Transform targetTr;
        Transform otherTr;
        
        
        
        ObstacleInfo info = null;

        // 전체 블록 BrickObject리스트
        for (int i = 0; i < objectList.Count; ++i)
        {
            info = new ObstacleInfo();
            info.Brick = objectList[i];
            // Keyed by object name; names are the object name plus the placement index, so each is
            // distinct within the obstacle brick list.
            obstacleInfoDic.Add(objectList[i].name, info);
        }

        
        for (int i = 0; i < objectList.Count; ++i)
        {
            targetTr = objectList[i].transform;
            
            for (int j = 0; j < objectList.Count; ++j)
            {
                if (i == j)
                {
                    continue;
                }

                otherTr = objectList[j].transform;
                // Vector2타입은 z를 제외한 거리

                distance = Vector2.Distance(targetTr.position, otherTr.position);

                // Two bricks are neighbours when their centres are less than 0.32 apart. For
                // example, with the target at x 0 and the other at x 0.3 on the same row, the
                // distance is 0.3 and the x difference -0.3 exceeds 0.16 in size, so the other
                // becomes its right neighbour. Each pair is seen from both sides, but only the
                // left or upper brick sets the link.
                if (defaultBrickSize > distance)
                {

                    // 타겟블록x값 - 다른블록 x값 < 0 이고 거리가 블록 크기의 절반보다 크면 => 오른쪽에블록있음
                    float diff = targetTr.position.x - otherTr.position.x;

                    if (0 > diff)
                    {
                        if (defaultBrickSize / 2f < Mathf.Abs(diff))
                        {
                            ObstacleInfo targetInfo = null;

                            obstacleInfoDic.TryGetValue(targetTr.name, out targetInfo);
                            ObstacleInfo otherInfo = null;

                            obstacleInfoDic.TryGetValue(otherTr.name, out otherInfo);
                            targetInfo.RightBrick = otherInfo;
                            
                            if (null != otherInfo)
                            {
                                otherInfo.LeftBrick = targetInfo;
                            }
                        }
                    }
                    
                    //y값이 다를 경우
                    diff = targetTr.position.y - otherTr.position.y;

                    // A positive y difference larger than 0.16 means the other brick lies below
                    // the target.
                    if (0 < diff)
                    {
                        if (defaultBrickSize / 2f < Mathf.Abs(diff))
                        {
                            ObstacleInfo targetInfo = null;
                            
                            obstacleInfoDic.TryGetValue(targetTr.name, out targetInfo);
                            ObstacleInfo otherInfo = null;

                            obstacleInfoDic.TryGetValue(otherTr.name, out otherInfo);
                            targetInfo.DownBrick = otherInfo;

                            if (null != otherInfo)
                            {
                                otherInfo.UpBrick = targetInfo;
                            }
                        }
                    }
                }
                

            }
        }


        // Run heads are bricks with a right neighbour but no left one, or a lower neighbour but no
        // upper one.
        foreach (KeyValuePair<string, ObstacleInfo> item in obstacleInfoDic)
        {
            
            if(false == collisionInfoDic.ContainsKey(item.Key))
            {
                if (null != item.Value.RightBrick && null == item.Value.LeftBrick)
                {
                    collisionInfoDic.Add(item.Key, item.Value);
                }
                else if(null != item.Value.DownBrick && null == item.Value.UpBrick)
                {
                    collisionInfoDic.Add(item.Key, item.Value);
                }
            }
        }

        ObstacleInfo loopObstacleInfo = null;
        
        // For each head, the horizontal run is walked right and the vertical run downward.
        // Followers lose their colliders, and the head gets a box stretched to the farthest one.
        // For example, bricks at x 0, 0.3 and 0.6 at scale 1 give offSetX 0.6, so the box grows by
        // 0.6 and its centre moves right by 0.3.
        foreach (KeyValuePair<string, ObstacleInfo> item in collisionInfoDic)
        {
            int brickCount = 0;
            //양옆 방향을 자동으로 합쳐준다.

            // 가장왼쪽에 블록을 찾아야함
            if (null == item.Value.LeftBrick)
            {
                loopObstacleInfo = item.Value.RightBrick;
                
                //이어져있는 블록 offset만큼 늘리기
                float offSetX = 0;

                // 양옆에 블록이 하나만 존재해도, 공과 충돌 하기 위해서는 ,
                // 제일 왼쪽에 블록에 박스콜라이더를 제일 오른쪽에 있는 블록의 x포지션까지 늘려쳐야함.
                while (null != loopObstacleInfo)
                {
                    Destroy(loopObstacleInfo.Brick.GetComponent<BoxCollider2D>());

                    float valueX = loopObstacleInfo.Brick.transform.position.x - item.Value.Brick.transform.position.x;

                    if (offSetX < valueX)
                    {
                        offSetX = valueX;
                    }

                    brickCount++;
                    
                    loopObstacleInfo = loopObstacleInfo.RightBrick;
                }

                if (0 < brickCount)
                {
                    Destroy(item.Value.Brick.GetComponent<BoxCollider2D>());

                    BoxCollider2D box = item.Value.Brick.AddComponent<BoxCollider2D>();
                    
                    offSetX *= scaleSize.x;
                    box.offset = new Vector2(defaultOffSet.x + offSetX / 2f, defaultOffSet.y);
                    box.size = new Vector2(defaultColliderSize.x + offSetX, defaultColliderSize.y);
                }
            }

            brickCount = 0;

            // Vertical runs grow downward, so the offset is subtracted from y.
            if (null == item.Value.UpBrick)
            {
                loopObstacleInfo = item.Value.DownBrick;

                //이어져있는 블록 offset만큼 늘리기
                float offSetY = 0;
                
                while (null != loopObstacleInfo)
                {
                    Destroy(loopObstacleInfo.Brick.GetComponent<BoxCollider2D>());

                    float valueY = item.Value.Brick.transform.position.y - loopObstacleInfo.Brick.transform.position.y;

                    if (offSetY < valueY)
                    {
                        offSetY = valueY;
                    }

                    brickCount++;
                    
                    loopObstacleInfo = loopObstacleInfo.DownBrick;
                }

                if (0 < brickCount)
                {
                    Destroy(item.Value.Brick.GetComponent<BoxCollider2D>());

                    BoxCollider2D box = item.Value.Brick.AddComponent<BoxCollider2D>();
                    
                    offSetY *= scaleSize.y;
                    box.offset = new Vector2(defaultOffSet.x, defaultOffSet.y-offSetY/2f);
                    box.size = new Vector2(defaultColliderSize.x, defaultColliderSize.y+ offSetY);
                }
            }
        }
        
    }

    /// <summary>
    /// Adds a control wall only if stage data supplied none. It loads a fixed wall prefab and
    /// parents it to the root without keeping world values, so its set position ends up relative to
    /// the root.
    /// </summary>
    public void CreateBrickControl()
    {
        if(null != brickControl)
        {
            return;
        }
        // 1.BrickController 생성 오브젝트,컴포넌트 불러옴.
        string objectName = "Obstacle_Object_Wall04";

        string path = MTool_BoardController.GetStageObjectsPath(BlockItemType.Figure,objectName);
        Object prefab = Resources.Load(path + objectName);

        GameObject obj = Instantiate(prefab) as GameObject;
        obj.transform.position = new Vector3(0.06f, -2.082f, 0);

        brickControl = obj.AddComponent<BrickControl>();
        //2.Boss stage 오브젝트에 넣어줌
        obj.transform.localScale = Vector3.one;
        obj.transform.SetParent(_bossBricks.transform, false);

    }

    void Update()
    {
        
        // F2 sends a check-boom message from the first brick found under the root, at that brick's
        // position.
        if(Input.GetKeyDown(KeyCode.F2))
        {
            // 테스트 메시지, 블록의 변화 감지 및 변화가 일어났을 때 붙어있는 블록체크
            BrickBase brick = _bossBricks.GetComponentInChildren<BrickBase>();
            MessageManager.Instance.Send(MessageID.Play_Brick_Check_Boom, brick, brick.transform.position);
        }
    }

    /// <summary>
    /// Raises the turn limit and saves it; unlike the continue message, it announces nothing.
    /// </summary>
    public void AddMoves(int count)
    {
        _moves += count;
        StageSaveManager.Instance.SetBossMoves(_moves);
    }

    public override void OnDestroy()
    {

    }
}
