/*
 * Builds three shop lists once in Awake, from ItemDataManager, from CharacterDataManager and from
 * the SpecialItems set in the inspector, and keeps each slot in a dictionary keyed by its ID. Each
 * slot's click opens a new BuyPopup through PopupManager and hands it that entry and its icon. The
 * three Shop_Buy refresh messages are subscribed in Awake and dropped in OnDestroy; each one
 * redraws counts or owned marks from UserManager. Awake also runs each refresh once, so the lists
 * start correct.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 아이템 상점 : 아이템, 공, 스페셜 아이템 목록. 한 칸을 누르면 BuyPopup, 구매 메시지에 목록 갱신
// (스페셜 아이템은 카탈로그가 없어 이름, 설명, 가격을 이 팝업의 프리팹이 가짐)
public class ItemShopPopup : MonoBehaviour
{
    public ItemShopSlot Slot;
    public Transform ItemList;
    public Transform BallList;
    public Transform SpecialItemList;
    public List<SpecialItemData> SpecialItems;

    Dictionary<ItemID, ItemShopSlot> _items = new Dictionary<ItemID, ItemShopSlot>();
    Dictionary<CharacterID, ItemShopSlot> _balls = new Dictionary<CharacterID, ItemShopSlot>();
    Dictionary<SpecialItemID, ItemShopSlot> _specialItems = new Dictionary<SpecialItemID, ItemShopSlot>();

    void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Shop_Buy_ItemListRefrash, MessageShopBuyItemListRefrash);
        MessageManager.Instance.Subscribe(MessageID.Shop_Buy_BallListRefrash, MessageShopBuyBallListRefrash);
        MessageManager.Instance.Subscribe(MessageID.Shop_Buy_SpecialItemListRefrash, MessageShopBuySpecialItemListRefrash);

        // ItemDataManager enumerates untyped values, and each one is cast to ItemData; any other
        // value would throw InvalidCastException.
        IEnumerator iter = ItemDataManager.Instance.GetEnumerator();
        while (iter.MoveNext())
        {
            ItemData itemData = (ItemData)iter.Current;
            Sprite icon = ResourceManager.Instance.GetIcon(itemData.IconName);
            // Items priced 0 or below get no slot, so the refresh never touches them.
            if (0 < itemData.Price)
            {
                // Dictionary.Add throws on a repeated ItemID. The lambda captures this pass's
                // itemData and icon, because both are declared inside the loop.
                _items.Add(itemData.ItemID, AddSlot(ItemList, itemData.ItemID.ToString(), icon, itemData.Name, itemData.Price, () => Buy().BuyItem(itemData, icon)));
            }
        }

        // Every CharacterID is tried; a value with no data, or with MoneyType.None, is left out of
        // the ball list.
        foreach (CharacterID ballID in System.Enum.GetValues(typeof(CharacterID)))
        {
            CharacterData ballData = CharacterDataManager.Instance.GetData(ballID);
            if (null != ballData && MoneyType.None != ballData.MoneyType)
            {
                Sprite icon = ResourceManager.Instance.GetIcon(ballData.IconName);
                _balls.Add(ballID, AddSlot(BallList, ballID.ToString(), icon, ballData.Name, ballData.Price, () => Buy().BuyBall(ballData, icon)));
            }
        }

        foreach (SpecialItemData specialItemData in SpecialItems)
        {
            // Special items have no icon, so both the slot and BuyPopup get null for it.
            _specialItems.Add(specialItemData.SpecialItemID, AddSlot(SpecialItemList, specialItemData.SpecialItemID.ToString(), null, specialItemData.Name, specialItemData.Price, () => Buy().BuySpecialItem(specialItemData, null)));
        }

        // Set fills no count or owned mark, so each handler is called directly once with null
        // data, which the handlers ignore.
        MessageShopBuyItemListRefrash(this, null);
        MessageShopBuyBallListRefrash(this, null);
        MessageShopBuySpecialItemListRefrash(this, null);
    }

    void OnDestroy()
    {
        MessageManager.Instance.Unsubscribe(MessageID.Shop_Buy_ItemListRefrash, MessageShopBuyItemListRefrash);
        MessageManager.Instance.Unsubscribe(MessageID.Shop_Buy_BallListRefrash, MessageShopBuyBallListRefrash);
        MessageManager.Instance.Unsubscribe(MessageID.Shop_Buy_SpecialItemListRefrash, MessageShopBuySpecialItemListRefrash);
    }

    /// <summary>
    /// Slot is a template. Each copy is activated in case the template is inactive, and it is
    /// parented with worldPositionStays false so it keeps its local placement under the list.
    /// </summary>
    ItemShopSlot AddSlot(Transform list, string id, Sprite icon, string name, int price, System.Action onClick)
    {
        ItemShopSlot slot = Instantiate(Slot);
        slot.transform.SetParent(list, false);
        slot.gameObject.SetActive(true);
        slot.Set(id, icon, name, price, onClick);
        return slot;
    }

    /// <summary>
    /// This runs at click time, so each click shows a popup through PopupManager and returns its
    /// BuyPopup component.
    /// </summary>
    BuyPopup Buy()
    {
        return Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.BuyPopup).GetComponent<BuyPopup>();
    }

    void MessageShopBuyItemListRefrash(object sender, object data)
    {
        foreach (KeyValuePair<ItemID, ItemShopSlot> pair in _items)
        {
            // An owned count of 3 reads "x 3".
            pair.Value.Count.text = "x " + UserManager.Instance.GetItemCount(pair.Key);
        }
    }

    void MessageShopBuyBallListRefrash(object sender, object data)
    {
        foreach (KeyValuePair<CharacterID, ItemShopSlot> pair in _balls)
        {
            pair.Value.Owned.SetActive(UserManager.Instance.HasBall(pair.Key));
        }
    }

    void MessageShopBuySpecialItemListRefrash(object sender, object data)
    {
        foreach (KeyValuePair<SpecialItemID, ItemShopSlot> pair in _specialItems)
        {
            pair.Value.Owned.SetActive(UserManager.Instance.HasSpecialItem(pair.Key));
        }
    }

    public void OnClickClose()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        Singleton<PopupManager>.Instance.ClosePopup(gameObject);
    }
}
