/*
 * A shop purchase popup. One of BuyItem, BuyBall or BuySpecialItem fills the labels, keeps the
 * data being bought and sets the base price and currency. OnClickBuy then checks the balance,
 * grants the purchase, spends the currency and closes the popup. Each Buy method nulls the other
 * two data fields, and OnClickBuy and OnClickClose choose their refresh messages by which field is
 * set. While the popup is active it pauses the TimeManager and counts down, once per second, the
 * wait before the next rewarded video; that countdown is reloaded whenever an ad-end message
 * arrives.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BuyPopup : MonoBehaviour
{
    public UnityEngine.UI.Image Icon;
    public UnityEngine.UI.Text Count;
    public UnityEngine.UI.Text Price;
    public UnityEngine.UI.Text Name;
    public UnityEngine.UI.Text Content;
    public GameObject CountController;
    public GameObject Diamond;
    public GameObject Badge;
    public GameObject Star;

    /// <summary>
    /// After a Buy method runs, only one of these three is non-null, and OnClickBuy grants
    /// whichever one is set.
    /// </summary>
    private ItemData _itemData = null;
    private CharacterData _ballData = null;
    private SpecialItemData _specialItemData = null;
    /// <summary>
    /// Quantity multiplier. OnEnable resets it to 1, and only item purchases can show the plus and
    /// minus controls.
    /// </summary>
    int _count = 0;
    /// <summary>
    /// _basePrice is the unit price taken from the data. _price is _basePrice times _count, and it
    /// is the amount that is checked and charged.
    /// </summary>
    int _basePrice = 0;
    int _price = 0;
    MoneyType _moneyType = MoneyType.None;

    //-----Video
    int _rewardVideoSecondCheck = 0;
    /// <summary>
    /// _rewardVideoSecondCheck holds the whole seconds left before the next rewarded video.
    /// _secondCheck adds up unscaled frame time so that Update can take off one second at a time.
    /// </summary>
    float _secondCheck = 0f;
    /// <summary>
    /// Remaining rewarded-video count, read from AdManager in OnEnable.
    /// </summary>
    int _leftCount = 0;

    public Text RewardCheckTime;
    public GameObject rewardInfo;

    void Awake()
    {
        // Registered in Awake rather than OnEnable, so the handler is added once for the object's
        // lifetime even though the popup is shown many times.
        MessageManager.Instance.Subscribe(MessageID.Ad_End_RewardVideo, MessageAdEndRewardVideo);

        
    }

    void OnEnable()
    {
        // On every show the video reward type is set to diamonds and the wait time is read again,
        // so the countdown starts from AdManager's current state.
        Singleton<AdManager>.Instance.SetRewardVideo(AdManager.RewardType.Diamond);
        _rewardVideoSecondCheck = Singleton<AdManager>.Instance.GetRewardVideoLeftTime();
        _leftCount = Singleton<AdManager>.Instance.GetRewardVideoLeftCount();
        CheckVideoReward();

        _count = 1;

        // Game time stays paused while the popup is active; OnDisable calls Resume to pair with
        // this.
        TimeManager.Instance.Pause();
    }

    void OnDisable()
    {
        TimeManager.Instance.Resume();
    }

    /// <summary>
    /// Sets up an item purchase priced per unit in diamonds. The count label first shows the data's
    /// BuyCount, and it is replaced by "x n" once plus or minus is pressed.
    /// </summary>
    public void BuyItem(ItemData itemData, Sprite itemSprite)
    {
        _ballData = null;
        _itemData = itemData;
        _specialItemData = null;

        Icon.sprite = itemSprite;
        Count.text = "x " + _itemData.BuyCount.ToString();
        Price.text = _itemData.Price.ToString();
        Name.text = _itemData.Name;
        Content.text = _itemData.Content;

        // Both prices start equal, so at count 1 the charge is the unit price; for example, a
        // price of 30 becomes 90 after two plus clicks.
        _basePrice = _price = _itemData.Price;
        _moneyType = MoneyType.Diamond;

        // Random boxes hide the quantity controls, so they are bought one at a time.
        if (itemData.ItemID == ItemID.ItemRandomBox)
        {
            CountController.SetActive(false);
        }

        Diamond.SetActive(true);
        Badge.SetActive(false);
        Star.SetActive(false);
    }

    /// <summary>
    /// Sets up a ball purchase. The currency comes from the ball data, and after all three currency
    /// icons are hidden, only the matching one is shown again.
    /// </summary>
    public void BuyBall(CharacterData ballData, Sprite itemSprite)
    {
        _ballData = ballData;
        _itemData = null;
        _specialItemData = null;

        Icon.sprite = itemSprite;
        Count.text = string.Empty;
        Price.text = _ballData.Price.ToString();
        Name.text = _ballData.Name;
        Content.text = _ballData.Content;

        _basePrice = _price = _ballData.Price;
        _moneyType = _ballData.MoneyType;

        CountController.SetActive(false);
        Diamond.SetActive(false);
        Badge.SetActive(false);
        Star.SetActive(false);

        // A currency other than these three leaves every currency icon hidden.
        switch(_moneyType)
        {
            case MoneyType.Diamond:
                Diamond.SetActive(true);
                break;

            case MoneyType.Badge:
                Badge.SetActive(true);
                break;

            case MoneyType.Star:
                Star.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Special items are always priced in diamonds and have no quantity control.
    /// </summary>
    public void BuySpecialItem(SpecialItemData specialItemData, Sprite itemSprite)
    {
        _ballData = null;
        _itemData = null;
        _specialItemData = specialItemData;

        Icon.sprite = itemSprite;
        Count.text = string.Empty;
        Price.text = specialItemData.Price.ToString();
        Name.text = specialItemData.Name;
        Content.text = specialItemData.Content;

        _basePrice = _price = specialItemData.Price;
        _moneyType = MoneyType.Diamond;

        CountController.SetActive(false);
        Diamond.SetActive(true);
        Badge.SetActive(false);
        Star.SetActive(false);
    }

    /// <summary>
    /// Closing without buying still sends a list refresh: the item list when an item was shown, and
    /// the ball list in every other case, including special items.
    /// </summary>
    public void OnClickClose()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);

        if (_itemData != null)
        {
            MessageManager.Instance.Send(MessageID.Shop_Buy_ItemListRefrash, this, null);
        }
        else
        {
            MessageManager.Instance.Send(MessageID.Shop_Buy_BallListRefrash, this, null);
        }

        Debug.Log("Close");
        MessageManager.Instance.Send(MessageID.Shop_Buy_PopupClose, this, null);
        // Popup_Close carries the popup id so listeners can tell which popup closed; after that
        // the object itself is closed.
        MessageManager.Instance.Send(MessageID.Popup_Close, this, PopupManager.Popup.BuyPopup);

        Singleton<PopupManager>.Instance.ClosePopup(gameObject);
    }

    /// <summary>
    /// The steps run in order: a balance check for the current currency that returns early with a
    /// notice, then granting by whichever data field is set, then spending _price, then the same
    /// close messages as OnClickClose.
    /// </summary>
    public void OnClickBuy()
    {
        //구매한 아이템 저장.

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Item_Wear, false);

        if (_moneyType == MoneyType.Diamond)
        {
            // A diamond shortfall shows a Yes/No notice that opens the diamond shop on yes. A
            // badge or star shortfall only shows an OK notice.
            if (UserManager.Instance.CheckDiamond(_price) == false)
            {
                Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.YesOrNo, TextManager.Instance.GetText(TextManager.Text.LackDiamond), delegate (bool yes)
                {
                    if (yes)
                    {
                        Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.DiamondShopPopup);
                    }
                });

                return;
            }
        }
        else if (_moneyType == MoneyType.Badge)
        {
            if (UserManager.Instance.CheckBadge(_price) == false)
            {
                Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, TextManager.Instance.GetText(TextManager.Text.LackBadge), null);
                return;
            }
        }
        else if (_moneyType == MoneyType.Star)
        {
            if (UserManager.Instance.CheckStar(_price) == false)
            {
                Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, TextManager.Instance.GetText(TextManager.Text.LackStar), null);
                return;
            }
        }

        if (_itemData != null)
        {
            AnalyticsManager.Instance.SendEvent("아이템 구매", _itemData.Name);

            // Adds _count items. The last argument is true only while the item shop popup is not
            // open.
            UserManager.Instance.AddItem(_itemData.ItemID, _count, !Singleton<PopupManager>.Instance.IsOpenedPopup(PopupManager.Popup.ItemShopPopup));
            MessageManager.Instance.Send(MessageID.Shop_Buy_ItemListRefrash, this, null);
        }
        else if (_ballData != null)
        {
            AnalyticsManager.Instance.SendEvent("공 구매", _ballData.Name);

            // A bought ball is also selected right away.
            UserManager.Instance.AddCharacter(_ballData.CharacterID);
            UserManager.Instance.SelectBall(_ballData.CharacterID);
            MessageManager.Instance.Send(MessageID.Shop_Buy_BallListRefrash, this, null);
        }
        else if (_specialItemData != null)
        {
            AnalyticsManager.Instance.SendEvent("스페셜 아이템 구매", _specialItemData.Name);

            // The two packs also grant characters and extra special items, and each included
            // special item is selected with true. Other special item ids go straight to granting
            // the item itself.
            switch (_specialItemData.SpecialItemID)
            {
                case SpecialItemID.ItemPack1:
                    UserManager.Instance.AddCharacter(CharacterID.Character_003);
                    UserManager.Instance.AddCharacter(CharacterID.Character_011);

                    UserManager.Instance.AddSpecialItem(SpecialItemID.Guide);
                    UserManager.Instance.AddSpecialItem(SpecialItemID.Wall);

                    UserManager.Instance.SelectSpecialItem(SpecialItemID.Guide, true);
                    UserManager.Instance.SelectSpecialItem(SpecialItemID.Wall, true);

                    MessageManager.Instance.Send(MessageID.Shop_Buy_BallListRefrash, this, null);

                    break;

                case SpecialItemID.ItemPack2:
                    UserManager.Instance.AddCharacter(CharacterID.Character_003);
                    UserManager.Instance.AddCharacter(CharacterID.Character_012);

                    UserManager.Instance.AddSpecialItem(SpecialItemID.Guide);
                    UserManager.Instance.AddSpecialItem(SpecialItemID.Wall);
                    UserManager.Instance.AddSpecialItem(SpecialItemID.Brick);

                    UserManager.Instance.SelectSpecialItem(SpecialItemID.Guide, true);
                    UserManager.Instance.SelectSpecialItem(SpecialItemID.Wall, true);
                    UserManager.Instance.SelectSpecialItem(SpecialItemID.Brick, true);

                    MessageManager.Instance.Send(MessageID.Shop_Buy_BallListRefrash, this, null);

                    break;
            }

            // The bought special item is added and selected with false, after any pack contents.
            UserManager.Instance.AddSpecialItem(_specialItemData.SpecialItemID);
            UserManager.Instance.SelectSpecialItem(_specialItemData.SpecialItemID, false);

            MessageManager.Instance.Send(MessageID.Shop_Buy_SpecialItemListRefrash, this, null);
        }

        // The same _price that was checked is deducted here, after granting. If _moneyType is
        // None, nothing is charged.
        if (_moneyType == MoneyType.Diamond)
        {
            UserManager.Instance.UseDiamond(_price);
            MessageManager.Instance.Send(MessageID.User_Update_Diamond, null, null);
        }
        else if (_moneyType == MoneyType.Badge)
        {
            UserManager.Instance.UseBadge(_price);
            MessageManager.Instance.Send(MessageID.User_Update_Badge, null, null);
        }
        else if (_moneyType == MoneyType.Star)
        {
            UserManager.Instance.UseStar(_price);
            MessageManager.Instance.Send(MessageID.User_Update_Star, null, null);
        }

        MessageManager.Instance.Send(MessageID.Shop_Buy_PopupClose, this, null);
        MessageManager.Instance.Send(MessageID.Popup_Close, this, PopupManager.Popup.BuyPopup);
        Singleton<PopupManager>.Instance.ClosePopup(gameObject);
    }


    public void OnClickPlus()
    {
        _count++;

        UpdateCountAndPrice();
    }

    /// <summary>
    /// Quantity never falls below one: decrementing from 1 gives 0, which is set back to 1.
    /// </summary>
    public void OnClickMinus()
    {
        _count--;

        if (0 >= _count)
        {
            _count = 1;
        }

        UpdateCountAndPrice();
    }

    /// <summary>
    /// Recomputes the charge from the unit price; for example, base 50 and count 3 give 150 with
    /// the label "x 3".
    /// </summary>
    void UpdateCountAndPrice()
    {
        _price = _basePrice * _count;

        Count.text = "x " + _count;
        Price.text = _price.ToString();
    }

    /// <summary>
    /// Returns at once if no rewarded video is available. Otherwise it asks for confirmation in a
    /// reward popup and plays the ad only on yes.
    /// </summary>
    public void OnClickVideoReward()
    {
        if (Singleton<AdManager>.Instance.IsShowRewardedVideoAd() == false)
        {
            return;
        }

        Singleton<PopupManager>.Instance.ShowRewardPopup(delegate (bool yes)
        {
            if (yes)
            {
                AnalyticsManager.Instance.SendEvent("보상", "비디오(보석) 보상");
                Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick, false);

                Singleton<AdManager>.Instance.ShowRewardedVideoAd(OnVideoReward);
            }
        });
    }

    /// <summary>
    /// Ad callback: a completed watch adds 10 diamonds and broadcasts the diamond update.
    /// </summary>
    void OnVideoReward(bool watched)
    {
        if (watched == true)
        {
            UserManager.Instance.AddDiamond(10);
            MessageManager.Instance.Send(MessageID.User_Update_Diamond, this, null);
        }
    }

    /// <summary>
    /// When an ad ends, the wait is read again and the sub-second accumulator is cleared, so the
    /// countdown restarts on a whole second.
    /// </summary>
    void MessageAdEndRewardVideo(object sender, object data)
    {
        _rewardVideoSecondCheck = Singleton<AdManager>.Instance.GetRewardVideoLeftTime();
        _secondCheck = 0f;
        CheckVideoReward();
    }

    /// <summary>
    /// Shows the reward info when a video is available; otherwise it shows the timer label and
    /// fills in the remaining time.
    /// </summary>
    void CheckVideoReward()
    {
        if (Singleton<AdManager>.Instance.IsShowRewardedVideoAd() == true)
        {
            rewardInfo.SetActive(true);
            RewardCheckTime.gameObject.SetActive(false);
        }
        else
        {
            rewardInfo.SetActive(false);
            RewardCheckTime.gameObject.SetActive(true);
            UpdateRewardTime();
        }
    }

    /// <summary>
    /// Formats the remaining seconds as mm:ss from TimeSpan parts; for example, 125 seconds shows
    /// "02:05".
    /// </summary>
    void UpdateRewardTime()
    {
        if (0 < _rewardVideoSecondCheck)
        {
            TimeSpan ts = TimeSpan.FromSeconds(_rewardVideoSecondCheck);
            RewardCheckTime.text = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
        }
        else
        {
            // At zero the label is cleared and the reward info is shown again.
            RewardCheckTime.text = string.Empty;

            if (rewardInfo.activeSelf == false)
            {
                rewardInfo.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Uses unscaled delta time, so the countdown does not depend on Time.timeScale.
    /// </summary>
    void Update()
    {
        if (0 < _rewardVideoSecondCheck)
        {
            _secondCheck += Time.unscaledDeltaTime;

            // The accumulator is reset to zero rather than reduced by one second, so any time past
            // the full second is dropped.
            if (1f < _secondCheck)
            {
                _rewardVideoSecondCheck -= 1;
                UpdateRewardTime();
                _secondCheck = 0f;
            }
        }
    }
}
