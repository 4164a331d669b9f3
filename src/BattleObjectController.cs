/*
 * Runs the two-player battle screen. It subscribes to battle messages in Awake, turns each touch
 * in the top or bottom input area into drag messages for the 1P or 2P obstacle, and counts balls
 * per player for each round. When a score update arrives, the player who used fewer balls gets the
 * point and the winner and loser markers show for a second. A new round then starts after another
 * second, until either score reaches 3 and the game-over popup is shown. It also spawns the
 * mirrored pair of obstacles that both players drag, and picks random battle maps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleObjectController : MonoBehaviour
{
    public Text ballCount1pText;
    public Text ballCount2pText;
    public Text battleScoreText1p;
    public Text battleScoreText2p;

    /// <summary>
    /// Balls used by each player in the current round. A count update message raises them and
    /// InitBattleBallCount zeroes them, while a shot only resets their texts.
    /// </summary>
    private  int ballCount1p;
    private  int ballCount2p;

    /// <summary>
    /// Rounds won by each player; the match ends once either one reaches 3.
    /// </summary>
    private int score1p;
    private int score2p;

    /// <summary>
    /// Both lists are indexed by player, with index 0 for 1P and index 1 for 2P, so each needs at
    /// least two entries for setWinnerUi.
    /// </summary>
    public List<GameObject> loserList;
    public List<GameObject> winnerList;

    /// <summary>
    /// GetRandomMapID and MessageBattleBrickControlCreate pick an index from 0 to 9, so each of
    /// these lists needs at least ten entries.
    /// </summary>
    public List<int> battleMapList;
    public List<string> battleBrickControlList;
	public BossBrickController bossBrickController;
    
    public int bossMapID;

    public RectTransform bottomInputRect;
    public RectTransform topInputRect;

    /// <summary>
    /// Maps a finger ID to the obstacle name that finger controls; that name is sent with every
    /// drag message for the finger.
    /// </summary>
    Dictionary<int, string> touchList = new Dictionary<int, string>();

    public CharacterID battleBallID;

    void Awake(){
        Singleton<AdManager>.Instance.SetRewardVideo(AdManager.RewardType.Item);
        MessageManager.Instance.Subscribe(MessageID.Battle_Ball_Count_Update, MessageBattleBallCountUpdate);
        MessageManager.Instance.Subscribe(MessageID.Battle_Score_Update, MessageBattleScoreUpdate);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Shot, MessagePlayBallShot);
        MessageManager.Instance.Subscribe(MessageID.Battle_Brick_Control_Create, MessageBattleBrickControlCreate);
    }

    /// <summary>
    /// Zeroes the counters and texts before the first round, then offers the reward item popup.
    /// </summary>
    void Start(){
        InitBattleBallCount();
        CheckRewardItem();
    }

    void CheckRewardItem()
    {
        string msg = TextManager.Instance.GetText(TextManager.Text.BattleAdsItemPopup);
        GameObject popup = Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.RewardGetItemPopup, new Vector3(800.0f, 0, 0));
        RewardGetItemPopup rewardPopup = popup.GetComponent<RewardGetItemPopup>();
        rewardPopup.SetInfo(msg, "POWER BALL", "icon_two_line_ball", ItemID.Ball);
    }

    // Update is called once per frame
    void Update()
    {
        CheckMobileInput();
    }

    private void CheckPcInput()
    {
        Vector2 topMousePos = Input.mousePosition;

        // Left, Right, Middle
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 localTopPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(topInputRect, topMousePos, Camera.main, out localTopPos);
            Vector2 localBottomPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(bottomInputRect, topMousePos, Camera.main, out localBottomPos);

            if (bottomInputRect.rect.Contains(localBottomPos))
            {
                if (!touchList.ContainsValue("BottomInput"))
                    touchList[1] = "BottomInput";
            }

            else if (topInputRect.rect.Contains(localTopPos))
            {
                if (!touchList.ContainsValue("TopInput"))
                    touchList[1] = "TopInput";
            }
        }

        // Drag
        else if (Input.GetMouseButton(0))
        {
            if (touchList.ContainsValue("BottomInput"))
                MessageManager.Instance.Send(MessageID.Play_Touch_Drag_Battle_Control, "2P_Obstacle_Object", topMousePos);
            else if (touchList.ContainsValue("TopInput"))
                MessageManager.Instance.Send(MessageID.Play_Touch_Drag_Battle_Control, "1P_Obstacle_Object", topMousePos);
        }

        // Up
        else if (Input.GetMouseButtonUp(0))
        {
            if (touchList.ContainsValue("BottomInput"))
                touchList.Remove(1);

            if (touchList.ContainsValue("TopInput"))
                touchList.Remove(0);
        }
    }

    private void CheckMobileInput()
    {
        if (0 < Input.touchCount)
        {
            // Every active touch is handled each frame, so both players can drag at once, and
            // fingerId keeps a finger bound to its obstacle across frames.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                switch (touch.phase)
                {
                    // Hold
                    case TouchPhase.Began:
                        Vector2 localTopPos;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(topInputRect, touch.position, Camera.main, out localTopPos);
                        Vector2 localBottomPos;
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(bottomInputRect, touch.position, Camera.main, out localBottomPos);

                        // The bottom area is tested first, so a touch inside both rectangles goes
                        // to 2P. A touch in neither area is ignored, and its later moves send
                        // nothing.
                        if (bottomInputRect.rect.Contains(localBottomPos))
                        {
                            // A finger that is already registered keeps its first obstacle.
                            if (!touchList.ContainsKey(touch.fingerId))
                                touchList[touch.fingerId] = "2P_Obstacle_Object";
                        }

                        else if (topInputRect.rect.Contains(localTopPos))
                        {
                            if (!touchList.ContainsKey(touch.fingerId))
                                touchList[touch.fingerId] = "1P_Obstacle_Object";
                        }
                        break;

                    // Drag
                    case TouchPhase.Moved:
                        if (touchList.ContainsKey(touch.fingerId)){
                            // Sends the current screen position, not a delta, with the obstacle
                            // name passed as the sender.
                            MessageManager.Instance.Send(MessageID.Play_Touch_Drag_Battle_Control, touchList[touch.fingerId], touch.position);
                        }
                            break;

                    // Up
                    case TouchPhase.Ended:
                    // Removing a finger that was never registered does nothing, since
                    // Dictionary.Remove just returns false.
                    case TouchPhase.Canceled:
                        touchList.Remove(touch.fingerId);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// data is the player number: 0 means 1P and any other value means 2P. The text shows the count
    /// with a leading minus, so a third ball for 1P shows "-3".
    /// </summary>
    void MessageBattleBallCountUpdate(object sender, object data)
    {
        int playerNumber = (int)data;
        if (playerNumber == 0)
        {
            ballCount1p++;
            ballCount1pText.text = "-" + ballCount1p.ToString();
        }else
        {
            ballCount2p++;
            ballCount2pText.text = "-" + ballCount2p.ToString();
        }
    }
    
    void MessageBattleScoreUpdate(object sender, object data)
    {
        // The player who used fewer balls wins the round, and a tie goes to 2P. For example, if 1P
        // used 2 and 2P used 4, score1p rises.
        if (ballCount1p < ballCount2p)
        {
            score1p++;
            // 적은 구슬 회수로 승리한 플레이어 Ui 표시.
            setWinnerUi(1);
        }
        else{
            score2p++;
            // 적은 구슬 회수로 승리한 플레이어 Ui 표시.
            setWinnerUi(2);
        }

        // Each score text shows that player's own score in yellow on top and the opponent's below
        // it, so the two panels mirror each other.
        battleScoreText1p.text = "<color=yellow>" + score1p + "</color>" + "\n" + score2p;
        battleScoreText2p.text = "<color=yellow>" + score2p + "</color>" + "\n" + score1p;

        // Delay...
        StartCoroutine(RePlayGame());
    }

    /// <summary>
    /// Waits one second with the markers showing, then hides them. While both scores are under 3,
    /// the next round begins after BattlePlayInit's own one-second wait, so rounds are two seconds
    /// apart.
    /// </summary>
    IEnumerator RePlayGame()
    {
        yield return new WaitForSeconds(1.0f);
        HideWinnerUiAll();
        if(score1p < 3 && score2p < 3){
            StartCoroutine(BattlePlayInit());
        }else{
            BattleGameOver();
        }
    }

    void BattleGameOver()
    {
        // Reached only when a score has reached 3, so any value of score1p other than 3 means 2P
        // won.
        if(score1p == 3)
        {
            // 1P 게임 승리.
            setWinnerUi(1);
        }else
        {
            // 2P 게임 승리.
            setWinnerUi(2);
        }

        Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.BattleGameOverPopup);
    }

    void HideWinnerUiAll()
    {
        for(int i = 0; i < loserList.Count; i++)
        {
            loserList[i].SetActive(false);
        }
        for(int ii = 0; ii < winnerList.Count; ii++)
        {
            winnerList[ii].SetActive(false);
        }
    }

    /// <summary>
    /// Player 1 turns on winnerList[0] and loserList[1]; any other value turns on winnerList[1] and
    /// loserList[0].
    /// </summary>
    void setWinnerUi(int player){
        if(player == 1){
            loserList[0].SetActive(false);
            loserList[1].SetActive(true);
            winnerList[0].SetActive(true);
            winnerList[1].SetActive(false);
        }else{
            loserList[0].SetActive(true);
            loserList[1].SetActive(false);
            winnerList[0].SetActive(false);
            winnerList[1].SetActive(true);
        }
    }

    IEnumerator BattlePlayInit(){
        yield return new WaitForSeconds(1.0f);
        // The counters are reset before the new ball is created, so the new round's count starts
        // at zero.
        InitBattleBallCount();
        MessageManager.Instance.Send(MessageID.Battle_Ball_Create, this, 0);
        MessageManager.Instance.Send(MessageID.Play_Brick_Ready, this, null);
    }

    /// <summary>
    /// Only the texts go back to "00" while the counters keep their values, so the next count
    /// update shows the running total again.
    /// </summary>
    void MessagePlayBallShot(object sender, object data)
    {
        ballCount1pText.text = "00";
        ballCount2pText.text = "00";
    }

    private void InitBattleBallCount()
    {
        ballCount1p = 0;
        ballCount2p = 0;
        ballCount1pText.text = "00";
        ballCount2pText.text = "00";
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to 9; the
    /// chosen ID is also kept in bossMapID.
    /// </summary>
    public int GetRandomMapID()
    {
        int randomMap = UnityEngine.Random.Range(0,10);
        bossMapID = battleMapList[randomMap];
        return bossMapID;
    }

    private void MessageBattleBrickControlCreate(object sender, object data)
    {
        // Uses the same 0 to 9 index range as GetRandomMapID, and both players get the same
        // randomly chosen obstacle.
        int brickControl = UnityEngine.Random.Range(0,10);
        string obstacleName = battleBrickControlList[brickControl];
        string scenePath = MTool_BoardController.GetStageObjectsPath(BlockItemType.Figure, obstacleName);
        // The prefab is loaded from Resources by its folder path followed by its own name.
        Object obstaclePrefab = Resources.Load(scenePath + obstacleName);
        GameObject instanceObject1p = Instantiate(obstaclePrefab) as GameObject;
        // These names match the strings CheckMobileInput stores per finger and sends with each
        // drag.
        instanceObject1p.name = "1P_Obstacle_Object";
        instanceObject1p.AddComponent<BattleBrickControl>();
        // Parenting with worldPositionStays false makes the position, scale and rotation set next
        // relative to the boss brick controller.
        instanceObject1p.transform.SetParent(bossBrickController.transform, false);
        instanceObject1p.transform.localPosition = new Vector3(0.0f, 4.18f, -10.0f);
        instanceObject1p.transform.localScale = Vector3.one;
        // The 1P copy sits at the top (y 4.18) and is turned 180 degrees to face down, while the
        // 2P copy at y -3.2 keeps its prefab rotation.
        instanceObject1p.transform.localEulerAngles = new Vector3(0f, 0f, 180);

        GameObject instanceObject2p = Instantiate(obstaclePrefab) as GameObject;
        instanceObject2p.name = "2P_Obstacle_Object";
        instanceObject2p.AddComponent<BattleBrickControl>();
        instanceObject2p.transform.SetParent(bossBrickController.transform, false);
        instanceObject2p.transform.localPosition = new Vector3(0.0f, -3.2f, -10.0f);
        instanceObject2p.transform.localScale = Vector3.one;
    }
}
