/*
 * Lets the player pay for the auto-shot item once for the life of this button and then switch it
 * on and off. The first click pays with an owned item, or with diamonds at the item's price, or
 * offers the diamond shop when neither is possible; a successful payment starts auto shot in the
 * same click. Each later click alternates between sending Play_Item_Use_AutoShot with a pulsing
 * icon and sending Play_AutoShot_Stop with the icon restored. A continue message clears the active
 * state without sending the stop message.
 */
using UnityEngine;

using DG.Tweening;

using UnityEngine.UI;

public class AutoShotButton : MonoBehaviour 
{
	public GameObject ItemCount;
	public GameObject ItemPrice;
	
	public Text ItemCountValue;
	public Text ItemPriceValue;
	
	public Image ItemIcon;
	
	public Button ItemButton;
	
	private ItemData _autoShotItemData;
	private bool _itemBought = false;
	private bool _used = false;

	void Awake()
	{
		_autoShotItemData = ItemDataManager.Instance.GetData(ItemID.ItemE);
		
		MessageManager.Instance.Subscribe(MessageID.Shop_Buy_ItemListRefrash, MessageShopBuyItemListRefrash);
		MessageManager.Instance.Subscribe(MessageID.Play_Brick_Ready_ContinueAfter, MessagePlayBrickReadyContinueAfter);
	}
	
	// Use this for initialization
	void Start() 
	{
		ItemPriceValue.text = _autoShotItemData.Price.ToString();
		UpdateItemCount ();
	}
	
	private void MessageShopBuyItemListRefrash(object sender, object data) 
	{
		UpdateItemCount();
	}
	
	// 이어하기 
	private void MessagePlayBrickReadyContinueAfter(object sender, object data) 
	{
		ItemButton.interactable = true;
		_used = false;
		
		DOTween.Kill(ItemIcon);
		ItemIcon.color = Color.white;
	}
	
	// 다이아샵닫음
	private void MessagePopupClose(object sender, object data)
	{
		// The handler only removes itself, and only when the diamond shop closes; other popups
		// closing leave it registered.
		if(data.Equals(PopupManager.Popup.DiamondShopPopup)) {	
			MessageManager.Instance.Unsubscribe(MessageID.Popup_Close, MessagePopupClose);
		}
	}
	
	public void OnClickButton()
	{					
		if(_itemBought == false) {
			bool isUsedItem = false;
			// 아이템 수량 체크
			if(0 < UserManager.Instance.GetItemCount(ItemID.ItemE)) {
				UserManager.Instance.UseItem(ItemID.ItemE);
				isUsedItem = true;
			} else if(UserManager.Instance.CheckDiamond(_autoShotItemData.Price)) { // 다이아몬드 개수 체크(구매) 	
				
				UserManager.Instance.UseDiamond(_autoShotItemData.Price);
				MessageManager.Instance.Send(MessageID.User_Update_Diamond, null, null);
				isUsedItem = true;
			} else { // 다이아몬드가 부족하다면
				Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.YesOrNo, TextManager.Instance.GetText(TextManager.Text.LackDiamond), 
				(bool yes) => 
				{
					if(yes) {						
						MessageManager.Instance.Subscribe(MessageID.Popup_Close, MessagePopupClose);
						Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.DiamondShopPopup);
					}
				});
			}
			
			if(isUsedItem) {
				_itemBought = true;
				// Clearing this lets the check below turn auto shot on in this same click.
				_used = false;
				
				ItemCount.SetActive(false);
				ItemPrice.SetActive(false);
			
				MessageManager.Instance.Send(MessageID.User_Update_Diamond, this, null);	
			}
		}
		
		if(_used == false && _itemBought == true) {
			Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Item_ItemA);
			
			MessageManager.Instance.Send(MessageID.Play_Item_Use_AutoShot, this, null);

			// The icon pulses forever between full and 0.3 alpha, half a second each way, until
			// StopAutoShot or a continue message kills the tween.
			ItemIcon.DOFade(0.3f, 0.5f).SetEase(Ease.Linear)
					.SetLoops(-1, LoopType.Yoyo);
			
			_used = true;
		}
		
		// 사용완료한 것을 또 클릭했다면.		
		else if(_used == true) {
			StopAutoShot();
			
			MessageManager.Instance.Send(MessageID.Play_AutoShot_Stop, this, null);
		}
	}
	
	private void UpdateItemCount()
	{
		var itemCount = UserManager.Instance.GetItemCount(ItemID.ItemE);
		// With no items left, the price is shown instead of a count.
		if (itemCount == 0) {
			ItemCount.SetActive(false);
			ItemPrice.SetActive(true);
		} else {
			ItemCount.SetActive(true);
			ItemPrice.SetActive(false);
			
			ItemCountValue.text = itemCount.ToString();
		}
	}
	
	private void StopAutoShot()
	{
		_used = false;
				
		DOTween.Kill(ItemIcon);
		ItemIcon.color = Color.white;	
	}
}
