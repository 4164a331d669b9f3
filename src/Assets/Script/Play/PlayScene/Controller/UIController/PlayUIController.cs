/*
 * Shows the play scene's HUD, pause popup, reward banners and game-over or boss-clear screens in
 * response to messages from MessageManager, and picks which mode-specific HUD to show. Awake
 * switches on one mode panel from the mode stored in TempDataManager, then subscribes each
 * handler. The private _gameOver flag is shared across handlers: game over and boss clear set it,
 * either continue message clears it, and the pause handler checks it. Game-over screens are shown
 * from coroutines after a fixed 2.3 second wait. Boss screens read the current boss id from
 * TempDataManager and its data from BossDataManager.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayUIController : MonoBehaviour
{
    public GameObject Canvas;

    public GameObject BestScoreDirection;               // 최고 점수 경신 연출

    public ShotClearDirection ShotClearDirection;       // 발사 클리어 연출

    public UIGameOver GameOver;
    public UIGameOverBoss GameOverBoss;
    public UIGameClearBoss GameClearBoss;

    public ItemGetDirection ItemGetDirection;

    // UI 정보
    public GameObject NormalMode;
    public GameObject ItemMode;
    public GameObject BossMode;
    public GameObject BattleMode;
    public GameObject UIShadow;

    /// <summary>
    /// 게임이 종료되었습니다.
    /// </summary>
    bool _gameOver = false;

    private void Awake()
    {
        // Both directions start hidden. The best-score one is shown only by the new-record
        // message, and ShotClearDirection only receives a shot count here.
        BestScoreDirection.SetActive(false);
        ShotClearDirection.gameObject.SetActive(false);

        // 모드별로 UI 설정
        ModeType modeType = (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode);
        // Only one panel is switched on. Any mode other than Normal, Item or Battle falls through
        // to the boss panel.
        if (modeType == ModeType.Normal)
            NormalMode.SetActive(true);
        else if (modeType == ModeType.Item)
            ItemMode.SetActive(true);
        else if (modeType == ModeType.Battle)
            BattleMode.SetActive(true);
        else
            BossMode.SetActive(true);

        // Play_Boss_Continue is subscribed twice, to MessagePlayContinue and
        // MessagePlayBossContinue. Both only clear _gameOver, so the handlers may run in either
        // order.
        MessageManager.Instance.Subscribe(MessageID.Play_Score_New_Record, MessagePlayScoreBestScoreRecord);
        MessageManager.Instance.Subscribe(MessageID.Play_Pause, MessagePlayPause);
        MessageManager.Instance.Subscribe(MessageID.Play_GameOver, MessagePlayGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Item_Get, MessagePlayItemGet);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayContinue);
        MessageManager.Instance.Subscribe(MessageID.Play_Item_Buy, MessagePlayItemBuy);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_GameClear, MessagePlayBossGameClear);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_GameOver, MessagePlayBossGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Brick_ArriveOver, MessagePlayBossBrickArriveOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayBossContinue);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_ShotClearDirenction, MessagePlayShotClearDirenction);
        MessageManager.Instance.Subscribe(MessageID.Play_UI_Activity, MessagePlayUIActivity);
        MessageManager.Instance.Subscribe(MessageID.Play_Touch_Down, MessagePlayTouchDown);
        MessageManager.Instance.Subscribe(MessageID.Play_Touch_Up, MessagePlayTouchUp);
        MessageManager.Instance.Subscribe(MessageID.Play_Touch_Cancel, MessagePlayTouchCancel);
    }

    /// <summary>
    /// 점수 최고 기록 경신
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayScoreBestScoreRecord(object sender, object data)
    {
        BestScoreDirection.SetActive(true);
    }

    /// <summary>
    /// 일시 정지
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayPause(object sender, object data)
    {
        // Pause requests are ignored once a game-over or boss-clear screen is up, so the pause
        // popup cannot open over it.
        if (_gameOver)
        {
            return;
        }

        // This check keeps repeated pause messages from opening a second pause popup.
        if (Singleton<PopupManager>.Instance.IsOpenedPopup(PopupManager.Popup.Pause))
        {
            return;
        }

        Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.Pause);
    }

    /// <summary>
    /// 게임 종료
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayGameOver(object sender, object data)
    {
        // Set right away rather than after the delay, so a pause request during the 2.3 second
        // wait is already blocked.
        _gameOver = true;

        object[] dataList = data as object[];
        // The payload must be an object[] with at least three boxed ints, read as score, best
        // score and turn count. For example { 120, 300, 15 } shows score 120, best 300 and turn 15
        // after 2.3 seconds.
        StartCoroutine(ShowGameOver(2.3f, (int)dataList[0], (int)dataList[1], (int)dataList[2]));
    }

    /// <summary>
    /// 아이템 획득
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayItemGet(object sender, object data)
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlusItem, false);

        // The payload is either an ItemData or a CharacterData, and the two as-casts tell them
        // apart.
        ItemData itemData = data as ItemData;
        CharacterData characterData = data as CharacterData;

        string iconName = string.Empty;
        ItemID itemID = ItemID.None;

        // If the payload is neither type, the icon name stays empty and the id stays ItemID.None,
        // and Play is still called.
        if (itemData != null)
        {
            iconName = itemData.IconName;
            itemID = itemData.ItemID;
        }
        else if (characterData != null)
        {
            iconName = characterData.IconName;
            // A character reward has no item id, so it is passed as ItemID.None.
            itemID = ItemID.None;
        }

        ItemGetDirection.Play(itemID, ResourceManager.Instance.GetIcon(iconName));
    }

    /// <summary>
    /// 아이탬 판매 팝업
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayItemBuy(object sender, object data)
    {
        ItemData itemData = data as ItemData;

        Debug.Log("MessagePlayItemBuy:");

        // The ShowPopup result is used without a null check. The popup prefab must carry a
        // BuyPopup component, and itemData must be non-null for the IconName lookup.
        var obj = Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.BuyPopup);
        obj.GetComponent<BuyPopup>().BuyItem(itemData, ResourceManager.Instance.GetIcon(itemData.IconName));
    }

    /// <summary>
    /// 계속하기.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayContinue(object sender, object data)
    {
        // Clears the flag so that pausing works again after a continue.
        _gameOver = false;
    }

    ///////////////////////////////////////////////////////////////
    // 보스전 추가 UI
    ///////////////////////////////////////////////////////////////
    #region << 보스전 UI >>
    /// <summary>
    /// 보스전 스테이지 클리어.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayBossGameClear(object sender, object data)
    {
        // The clear panel is activated before SetInfo fills it.
        GameClearBoss.gameObject.SetActive(true);

        int currentBossID = (int)TempDataManager.Instance.GetData(TempDataManager.Key.BossID);
        BossData bossData = BossDataManager.Instance.GetBossData(currentBossID);

        object[] dataList = data as object[];

        // dataList[3] is the reward, as either an ItemData or a CharacterData. If it is neither,
        // the name stays empty and the icon stays null.
        ItemData itemData = dataList[3] as ItemData;
        CharacterData characterData = dataList[3] as CharacterData;

        string rewordName = string.Empty;
        Sprite itemIcon = null;

        if (itemData != null)
        {
            rewordName = itemData.Name;
            itemIcon = ResourceManager.Instance.GetIcon(itemData.IconName);
        }
        else if (characterData != null)
        {
            rewordName = characterData.Name;
            itemIcon = ResourceManager.Instance.GetIcon(characterData.IconName);
        }

        // The cast types fix the payload layout: [0] int, [1] int, [2] long, [3] reward. Besides
        // the boss name it passes currentBossID + 1, so boss id 3 passes 4.
        GameClearBoss.SetInfo(bossData.Name2, (int)dataList[0], (long)dataList[2], currentBossID + 1, (int)dataList[1],
            rewordName, itemIcon);
        // Set last, after the screen is filled, so any later pause message is ignored.
        _gameOver = true;
    }

    /// <summary>
    /// 보스전 탄환이 스테이지 바닥에 도달.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayBossGameOver(object sender, object data)
    {
        // This handler does not set _gameOver itself, so the pause check is not blocked during the
        // delay.
        StartCoroutine(ShowBossGameOver(data));
    }

    IEnumerator ShowBossGameOver(object data)
    {
        // Waits the same 2.3 seconds as the normal game over before reading any data.
        yield return new WaitForSeconds(2.3f);

        int currentBossID = (int)TempDataManager.Instance.GetData(TempDataManager.Key.BossID);
        BossData bossData = BossDataManager.Instance.GetBossData(currentBossID);

        // The payload here is a single boxed long score, unlike the object[] used by ArriveOver.
        long currentScore = (long)data;
        // The stored best score is read before ClearBoss records the new one, so the comparison
        // below uses the previous value.
        long bestScore = UserManager.Instance.GetBossScore(currentBossID);

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_GameOver, true);

        // Records the run with zeros in the two middle arguments and the final score in the last
        // one.
        UserManager.Instance.ClearBoss(currentBossID, 0, 0, currentScore);

        GameOverBoss.gameObject.SetActive(true);

        // The screen shows the larger of the stored and current scores. For example, stored 1200
        // and current 1500 shows 1500.
        if (bestScore < currentScore)
            bestScore = currentScore;

        GameOverBoss.SetInfo(bossData.Name2, currentScore, bestScore, BossDataManager.ContinueTurn);

        yield return null;
    }

    /// <summary>
    /// 보스전 탄환 도달 제한.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayBossBrickArriveOver(object sender, object data)
    {
        StartCoroutine(ArriveOver(data));
    }

    /// <summary>
    /// Same flow as ShowBossGameOver. The difference is that the payload is an object[] of two
    /// boxed ints, current score and best score, instead of one long.
    /// </summary>
    IEnumerator ArriveOver(object data)
    {
        yield return new WaitForSeconds(2.3f);

        int currentBossID = (int)TempDataManager.Instance.GetData(TempDataManager.Key.BossID);
        BossData bossData = BossDataManager.Instance.GetBossData(currentBossID);

        object[] dataList = data as object[];

        int currentScore = (int)dataList[0];
        int bestScore = (int)dataList[1];

        // The int score is widened to the long parameter that ClearBoss takes in the other path.
        UserManager.Instance.ClearBoss(currentBossID, 0, 0, currentScore);

        GameOverBoss.gameObject.SetActive(true);

        // For example, with payload { 800, 650 } the best shown becomes 800.
        if (bestScore < currentScore)
            bestScore = currentScore;

        GameOverBoss.SetInfo(bossData.Name2, currentScore, bestScore, BossDataManager.ContinueTurn);

        yield return null;
    }

    /// <summary>
    /// 계속하기.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayBossContinue(object sender, object data)
    {
        // Clears the same flag as MessagePlayContinue.
        _gameOver = false;
    }

    /// <summary>
    /// 발사 클리어 연출
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayShotClearDirenction(object sender, object data)
    {
        // The payload must be a boxed int shot count.
        ShotClearDirection.SetShotCount((int)data);
    }

    /// <summary>
    /// UI 활성화 / 비활성화
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayUIActivity(object sender, object data)
    {
        // Only the int 1 shows the canvas. Any other int value hides it.
        Canvas.SetActive(1 == (int)data);
    }

    void MessagePlayTouchDown(object sender, object data)
    {
        // The shadow stays visible from touch down until a touch up or a touch cancel hides it.
        UIShadow.SetActive(true);
    }

    void MessagePlayTouchUp(object sender, object data)
    {
        UIShadow.SetActive(false);
    }

    void MessagePlayTouchCancel(object sender, object data)
    {
        UIShadow.SetActive(false);
    }

    /// <summary>
    /// Fills in the scores before activating the panel, so it first appears with the new values.
    /// </summary>
    IEnumerator ShowGameOver(float delay, int score, int best, int turn)
    {
        yield return new WaitForSeconds(delay);

        GameOver.SetScore(score, best, turn);
        GameOver.gameObject.SetActive(true);
    }
    #endregion
}
