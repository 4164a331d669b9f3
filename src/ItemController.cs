using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bottom item bar for non-Normal modes. It fills ItemSlots from the user's selected items and runs
/// an item's effect when Play_Item_Use arrives.
/// </summary>
public class ItemController : MonoBehaviour
{
    public ItemSlot[] ItemSlotList;
    public ItemBCheck ItemBCheck;
    public ItemCCheck ItemCCheck;
    public ItemDCheck ItemDCheck;
    public BossBrickController bossBrickController;

    private Dictionary<ItemID, ItemSlot> _itemSlotDic = new Dictionary<ItemID, ItemSlot>();

    private void Awake()
    {
        // The check overlays start hidden. Their Play methods are called when the matching item is
        // used.
        ItemBCheck.gameObject.SetActive(false);
        ItemCCheck.gameObject.SetActive(false);
        ItemDCheck.gameObject.SetActive(false);

        // In Normal mode the bar deactivates itself here, so Start does not run and no messages
        // are subscribed.
        gameObject.SetActive(ModeType.Normal != (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode));

        if (gameObject.activeSelf == true)
        {
            MessageManager.Instance.Subscribe(MessageID.Play_Item_Use, MessagePlayItemUse);
            MessageManager.Instance.Subscribe(MessageID.Shop_Buy_ItemListRefrash, MessageShopBuyItemListRefrash);
            MessageManager.Instance.Subscribe(MessageID.Play_Ball_All_Stop, MessagePlayBallAllStop);
        }
    }

    private void Start()
    {
        int currentLine = 0;
        if (StageSaveManager.Instance.HasLastPlayedData())
        {
            var mode = StageSaveManager.Instance.Data.ModeType;
            switch (mode)
            {
                case ModeType.Item:
                    var saveData = StageSaveManager.Instance.Data as StageSaveManager.NormalSaveData;
                    if(saveData != null)
                    {
                        // When an Item-mode save is resumed, slots start one line before the saved
                        // CurrentLine: a saved 5 gives 4. Any other save type leaves 0.
                        currentLine = saveData.CurrentLine - 1;
                    }
                    break;
            }
        }

        // There must be no more selected items than entries in ItemSlotList, or
        // ItemSlotList[count] goes out of range.
        var iter = UserManager.Instance.SelectedItemEnumerator();
        int count = 0;
        while (iter.MoveNext())
        {
            var itemID = (ItemID)iter.Current;
            // 아이템F (바닥 막대) 는 보스 스테이지 전용 : 남는 마지막 슬롯은 숨김
            if (ItemID.ItemF == itemID && ModeType.Item == (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode))
            {
                // In Item mode ItemF is skipped without advancing count. The remaining items fill
                // from the front and the last slot stays hidden.
                ItemSlotList[ItemSlotList.Length - 1].gameObject.SetActive(false);
                continue;
            }
            var itemData = ItemDataManager.Instance.GetData(itemID);
            ItemSlotList[count].SetInfo(itemData, ResourceManager.Instance.GetIcon(itemData.IconName), UserManager.Instance.GetItemCount(itemData.ItemID), currentLine);

            // With a repeated ItemID, only the first slot receives later count updates.
            if (_itemSlotDic.ContainsKey(itemData.ItemID) == false)
            {
                _itemSlotDic.Add(itemData.ItemID, ItemSlotList[count]);
            }

            ++count;
        }
    }

    private void MessagePlayItemUse(object sender, object data)
    {
        // data must be an ItemData. The count shown is re-read from UserManager, which ItemSlot
        // has already updated before sending.
        ItemData itemData = data as ItemData;

        ItemSlot itemSlot = null;
        if (_itemSlotDic.TryGetValue(itemData.ItemID, out itemSlot) == true)
        {
            itemSlot.UpdateCount(UserManager.Instance.GetItemCount(itemData.ItemID));
        }

        switch (itemData.ItemID)
        {
            case ItemID.ItemA:
                MessageManager.Instance.Send(MessageID.Play_Ball_SpeedUp, this, null);
                break;
            case ItemID.ItemB:
                ItemBCheck.Play();
                break;
            case ItemID.ItemC:
                ItemCCheck.Play();
                break;
            case ItemID.ItemD:
                ItemDCheck.Play();
                break;
            // ItemF creates the bricks before the last-ball shot is requested.
            case ItemID.ItemF:
                bossBrickController.CreateBrickControl();
                MessageManager.Instance.Send(MessageID.Play_Ball_Shot_LastBall, this, null);
                break;
        }
    }

    private void MessageShopBuyItemListRefrash(object sender, object data)
    {
        // This refreshes only items that already have a slot. An item that is not in _itemSlotDic
        // gets no slot here.
        var iter = UserManager.Instance.SelectedItemEnumerator();
        int count = 0;
        while (iter.MoveNext())
        {
            var itemID = (ItemID)iter.Current;
            ItemSlot itemSlot = null;
            if (_itemSlotDic.TryGetValue(itemID, out itemSlot) == true)
            {
                itemSlot.UpdateCount(UserManager.Instance.GetItemCount(itemID));
            }            

            ++count;
        }
    }

    void MessagePlayBallAllStop(object sender, object data)
    {
        // ItemBCheck is not stopped here.
        ItemCCheck.Stop();
        ItemDCheck.Stop();
    }

    private void Update()
    {
    }
}
