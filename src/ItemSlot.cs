using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 아이템 모드 하단 아이템 슬롯
/// </summary>
public class ItemSlot : MonoBehaviour
{
    public Image Icon;
    public Text Count;
    public Button Button;

    private ItemData _itemData;
    private int _count;
    private int _currentLine;
    private bool _ready;
    private bool _shot;
    private float _shotTime;

    void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready, MessagePlayBrickReady);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready_ContinueAfter, MessagePlayBrickReady);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Shot, MessagePlayBallShot);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_All_Stop, MessagePlayBallAllStop);
        MessageManager.Instance.Subscribe(MessageID.Play_GameOver, MessagePlayGameOver);
    }

    void Update()
    {
        if (null != _itemData)
        {
            // A slot with no items stays clickable, so a tap can request a purchase.
            Button.interactable = (0 >= _count) || IsUsable();
        }
    }

    public void SetInfo(ItemData data, Sprite icon, int count, int currentLine)
    {
        _itemData = data;
        _currentLine = currentLine;
        Icon.sprite = icon;
        UpdateCount(count);
    }

    public void UpdateCount(int count)
    {
        _count = count;
        Count.text = count.ToString();
    }

    /// <summary>
    /// 지금 쓸 수 있는지 (발사 전 / 발사 중, 쿨타임, 사용 가능 턴)
    /// </summary>
    public bool IsUsable()
    {
        // A negative EnableTurnCount turns this gate off. With EnableTurnCount 3, use is blocked
        // while _currentLine is 0 to 2.
        if (0 <= _itemData.EnableTurnCount && _currentLine < _itemData.EnableTurnCount)
        {
            return false;
        }

        // Before the shot, only TurnReadyUse decides.
        if (_ready)
        {
            return _itemData.TurnReadyUse;
        }

        // After the shot, CoolTime counts from the shot: a shot at 10.0 s with CoolTime 2 is
        // usable from 12.0 s. Outside both phases the result is false.
        return _shot && _itemData.BallShotUse && _itemData.CoolTime <= Time.time - _shotTime;
    }

    public void OnClickButton()
    {
        // With no items left, a tap asks to buy instead of using.
        if (0 >= _count)
        {
            MessageManager.Instance.Send(MessageID.Play_Item_Buy, this, _itemData);
            return;
        }

        if (!IsUsable())
        {
            return;
        }

        // The use is recorded and saved before Play_Item_Use is sent, so listeners read the
        // decreased count.
        UserManager.Instance.UseItem(_itemData.ItemID);
        UserManager.Instance.SaveDefaultData();
        MessageManager.Instance.Send(MessageID.Play_Item_Use, this, _itemData);
    }

    private void MessagePlayBrickReady(object sender, object data)
    {
        _ready = true;
        _shot = false;
    }

    private void MessagePlayBallShot(object sender, object data)
    {
        _ready = false;
        _shot = true;
        _shotTime = Time.time;
    }

    private void MessagePlayBallAllStop(object sender, object data)
    {
        _shot = false;
        // Each finished turn advances the line used by the EnableTurnCount gate.
        _currentLine++;
    }

    private void MessagePlayGameOver(object sender, object data)
    {
        // Clears both phases, so IsUsable stays false until the next ready message.
        _ready = false;
        _shot = false;
    }
}
