/*
 * Sells a BossD purchase for 20 diamonds through a yes/no popup; on yes it spends the diamonds,
 * records and saves the purchase, marks BossD stages cleared and broadcasts reload and diamond
 * updates, otherwise it offers the diamond shop.
 */
using UnityEngine;
using GameSparks.Core;

public class BossStageBossDBuyButton : MonoBehaviour {
	
	public void OnClick() {
		int bossPrice = 20;
		if (UserManager.Instance.CheckDiamond (bossPrice)) {
			Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.YesOrNo,
				string.Format(TextManager.Instance.GetText(TextManager.Text.BossDAdd50Stage)),
				(bool yes) => {
					if (yes) {
						UserManager.Instance.UseDiamond (bossPrice);
						UserManager.Instance.GotBossD50Stage();
						UserManager.Instance.SaveDefaultData ();

						{
							// Clears BossD bosses 1 to 20 and sets last played to 21, so the
							// rebuilt map scrolls to row (21 - 1) / 4 = 5.
							for (int i = 1; i <= 20; ++i) {
								int bossId = BossDataManager.GetBossID (ModeType.BossD, i);
								UserManager.Instance.ClearBoss (bossId, 0, 100, 0);
							}
							PlayerPrefs.SetInt ("LastPlayed" + ModeType.BossD + "Number", 21);
						}

						// Sent after saving so the map rebuild sees HasBossD50Stage as true.
						MessageManager.Instance.Send (MessageID.BossStage_Reload, this);
						MessageManager.Instance.Send (MessageID.User_Update_Diamond, this);
					}
				}
			);

		} else {
			Singleton<PopupManager>.Instance.ShowNoticePopup (NoticePopup.ButtonType.YesOrNo, 
				TextManager.Instance.GetText (TextManager.Text.LackDiamond),
				(bool yes) => {
					if (yes) {
						Singleton<PopupManager>.Instance.ShowPopup (PopupManager.Popup.DiamondShopPopup);
					}
				}
			);
		}
	}
}
