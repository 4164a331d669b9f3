/*
 * A coupon entry popup. OnClickOK passes any non-empty input to SetReward_PJS, which compares it,
 * ignoring case, with a fixed list of codes. The first use of a code grants 20 diamonds, 5 stars
 * and 5 badges and records the use in PlayerPrefs under a key for that code's index. It then shows
 * a notice for a granted, already used or unmatched code and closes. SetReward is a second reward
 * routine that handles three named codes and a slash-separated type-and-amount format.
 */
using System;
using UnityEngine;

public class CouponInputPopup : MonoBehaviour
{
	public UnityEngine.UI.InputField CouponInput = null;
    /// <summary>
    /// Per-code used flags, rebuilt from PlayerPrefs on each call.
    /// </summary>
    private int[] GetItemSave;
    /// <summary>
    /// A code's index in this array is its PlayerPrefs key suffix, so reordering the array changes
    /// which stored flag each code reads.
    /// </summary>
    private string[] CuponStringData = new string[] { "glowbricks love", "BlockDragonKing", "GlowCircle", "Archery Hit", "GalaxyDefense", "GalaxyRush" };

    public void OnClickOK()
	{
        if (string.IsNullOrEmpty(CouponInput.text)) 
        {
            return;
        }

        SetReward_PJS(CouponInput.text);
    }

    /// <summary>
    /// The three named codes give fixed rewards and set CouponUsed. Any other input is split on
    /// '/', and in each token the first character picks the reward while the rest is the amount;
    /// for example, "Y50/S10" adds 50 diamonds and 10 stars.
    /// </summary>
    void SetReward(string itemCode)
    {
        if (itemCode.Equals("AdvanceReservation"))
        {
            PlayerPrefs.SetInt("CouponUsed", 1);

            UserManager.Instance.AddDiamond(100);
            UserManager.Instance.AddItem(ItemID.ItemRandomBox, 10);
            UserManager.Instance.AddStar(30);
        }
        else if (itemCode.Equals("CrowdFunding"))
        {
            PlayerPrefs.SetInt("CouponUsed", 1);

            UserManager.Instance.AddDiamond(100);
            UserManager.Instance.AddItem(ItemID.ItemRandomBox, 10);
            UserManager.Instance.AddBadge(30);
        }
        else if (itemCode.Equals("GalaxyMobile001"))
        {
            PlayerPrefs.SetInt("CouponUsed", 1);

            UserManager.Instance.AddDiamond(100);
            UserManager.Instance.AddItem(ItemID.ItemRandomBox, 10);
            UserManager.Instance.AddStar(30);
        }
        else
        {
            string[] sResultArray = itemCode.Split('/');

            string sType = string.Empty;
            string sValue = string.Empty;

            for (int i = 0; i < sResultArray.Length; ++i)
            {
                // An empty token or a non-numeric amount throws; the exception is logged and the
                // loop goes on to the next token. An unknown type letter adds nothing, but the
                // data is still saved.
                try
                {
                    sType = sResultArray[i].Substring(0, 1);
                    sValue = sResultArray[i].Substring(1, (sResultArray[i].Length - 1));

                    switch (sType)
                    {
                        case "Y": // 다이아
                            UserManager.Instance.AddDiamond(Convert.ToInt32(sValue));
                            break;
                        case "D": // 상자
                            UserManager.Instance.AddItem(ItemID.ItemRandomBox, Convert.ToInt32(sValue));
                            break;
                        case "S": // 금별
                            UserManager.Instance.AddStar(Convert.ToInt32(sValue));
                            break;
                        case "B": // 레드별
                            UserManager.Instance.AddBadge(Convert.ToInt32(sValue));
                            break;
                    }

                    UserManager.Instance.SaveDefaultData();
                }
                catch(Exception e)
                {
                    Debug.LogError(e);
                }

            }
        }
        Singleton<PopupManager>.Instance.ClosePopup(gameObject);
    }


    void SetReward_PJS(string itemCode)
    {
        // 2 means no code matched, 0 means the reward was granted, and 1 means the code was
        // already used.
        int couponResult = 2;

        GetItemSave = new int[CuponStringData.Length];
        for (int i = 0; i < CuponStringData.Length; ++i)
        {
            GetItemSave[i] = getItemSaveData(i);
            // Both sides are lowercased, so input case does not matter; spaces are not trimmed.
            if (itemCode.ToLower() == CuponStringData[i].ToLower())
            {
                if ( GetItemSave[i] == 0)
                {
                    UserManager.Instance.AddDiamond(20);
                    UserManager.Instance.AddStar(5);
                    UserManager.Instance.AddBadge(5);
                    setItemSaveData(i, 1);
                    couponResult = 0;
                }
                else if (GetItemSave[i] == 1)
                {
                    couponResult = 1;
                }

            }
        }

        switch (couponResult)
        {
            case 0: // 보상지급
                Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, TextManager.Instance.GetText(TextManager.Text.CouponUsed), null);
                break;
            case 1: //다른 쿠폰코드 or 중복
                Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, TextManager.Instance.GetText(TextManager.Text.CouponAlreadyUsed), null);
                break;
            case 2: // 맞지 않는 코드
                Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, TextManager.Instance.GetText(TextManager.Text.CouponValid), null);
                break;
        }

        Singleton<PopupManager>.Instance.ClosePopup(gameObject);
    }

    /// <summary>
    /// Returns 0 when the key is unset, meaning unused; 1 marks a used code.
    /// </summary>
    int getItemSaveData(int index)
    {
        return PlayerPrefs.GetInt("ISD_" + index, 0);
    }

    void setItemSaveData(int index, int value)
    {
        PlayerPrefs.SetInt("ISD_" + index, value);
    }



    public void OnClickCancel()
	{
		Singleton<PopupManager>.Instance.ClosePopup(this.gameObject);
	}
}
