/*
 * Lists diamond packs set in the inspector and buys them through Billing. A paid result adds the
 * diamonds, notifies listeners with User_Update_Diamond and logs the sale; an unpaid one shows
 * PurchaseFailText.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 다이아몬드 상점 : 스토어 결제로 다이아몬드 묶음 판매
/// </summary>
public class DiamondShopPopup : MonoBehaviour
{
	[Serializable]
	public class DiamondPack
	{
		public string Sku;
		public int Diamond;
		public int Price;
	}

	public DiamondPack[] Packs;
	public Text[] PackTexts;
	public string PurchaseFailText;

	void Start()
	{
		// PackTexts needs at least one entry per pack; a pack of 100 diamonds at price 1200 reads
		// "100 / 1200".
		for (int i = 0; i < Packs.Length; i++)
			PackTexts[i].text = Packs[i].Diamond + " / " + Packs[i].Price;
	}

	public void OnClickBuy(int index)
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

		DiamondPack pack = Packs[index];
		Billing.Purchase(pack.Sku, delegate (bool paid)
		{
			if (paid)
			{
				UserManager.Instance.AddDiamond(pack.Diamond);
				MessageManager.Instance.Send(MessageID.User_Update_Diamond, this, null);
				AnalyticsManager.Instance.Purchase(pack.Sku, pack.Price);
			}
			else
			{
				Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, PurchaseFailText, null);
			}
		});
	}

	public void OnClickClose()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
		// Popup_Close carries which popup is closing and is sent before the popup is removed.
		MessageManager.Instance.Send(MessageID.Popup_Close, this, PopupManager.Popup.DiamondShopPopup);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
}
