/*
 * Drives the options screen: sound, push and character-effect toggles, Google and Facebook
 * sign-in, tabs, language choice and several popups. The effect and push flags live in PlayerPrefs
 * and default to 1 when never saved. Mute and sign-in state live in their managers. Each handler
 * changes the state first and then calls the matching Update method to redraw its label. Awake
 * fills the language table before OnEnable reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionController : MonoBehaviour
{
    // 타이틀 ==========
    public Text GoogleSignState;
    public Text MuteState;
    public Text PushState;
    public Text FacebookState;
    // 탭 바=============
    public GameObject Tab1;
    public GameObject Tab2;
    // 버튼 ==============
    public Button CouponButton;
    public Button GoogleButton;
    // 버튼 ==============
    public Image EffectBtnImg;
    public Text EffectState;
    public Sprite EffectOnSprite;
    public Sprite EffectOffSprite;

    /// <summary>
    /// Keys are language button object names, "1" to "16", and values are the country codes passed
    /// to TextManager. OnClickLanguage looks up by key, while SelectLanguage searches by value.
    /// </summary>
    private Dictionary<string, string> _languageDic = new Dictionary<string, string>();

    public void Awake()
    {
        UpdateGoogleButtonText();
        UpdateMuteButtonText();
        UpdatePushButtonText();

        // Add throws on a duplicate key, so calling Awake a second time on the same instance would
        // throw.
        _languageDic.Add("1", "KOR");
        _languageDic.Add("2", "USA");
        _languageDic.Add("3", "JPN");
        _languageDic.Add("4", "CHN");
        _languageDic.Add("5", "TWN");
        _languageDic.Add("6", "DEU");
        _languageDic.Add("7", "ITA");
        _languageDic.Add("8", "ESP");
        _languageDic.Add("9", "FRA");
        _languageDic.Add("10", "IDN");
        _languageDic.Add("11", "PRT");
        _languageDic.Add("12", "VNM");
        _languageDic.Add("13", "TUR");
        _languageDic.Add("14", "THA");
        _languageDic.Add("15", "RUS");
        _languageDic.Add("16", "IND");

        if (Singleton<SNSManager>.Instance.IsFacebookAuntificated)
        {
            FacebookState.text = "Logout";
        }
        else
        {
            FacebookState.text = "Login with Facebook";
        }

        // Reads the saved effect flag, defaulting to 1 (on), to set the button art at start.
        UpdateButtonImage(PlayerPrefs.GetInt("CharacterEffect", 1));
    }

    public void OnEnable()
    {
        // Runs after Awake, so the table is filled. It highlights the current country code's
        // button and also passes that code to ChangeLanguage again.
        SelectLanguage(TextManager.Instance.CurrentContryCode);
    }

   
    public void OnClickSaveAndLoad()
    {
        AnalyticsManager.Instance.SendEvent("저장 및 불러오기", "구글");
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
        string warning = string.Empty;
        TextManager.Instance.TryGetText("OptionSaveLoadwarning", out warning);

        GameObject popupObj = Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.NoticePopup);
        NoticePopup noticePopup = popupObj.GetComponent<NoticePopup>();
        // The callback does not check its argument. When it runs, the save/load popup opens at
        // once if Google is connected, otherwise only after a successful login. A failed login
        // shows nothing.
        noticePopup.Set(NoticePopup.ButtonType.OK, warning, (yes) =>
        {
            if (Singleton<GoogleManager>.Instance.IsConnected())
            {
                ShowSaveLoadPopup();
            }
            else
            {
                Singleton<GoogleManager>.Instance.Login((succeed) =>
                {
                    if (succeed)
                    {
                        UpdateGoogleButtonText();

                        ShowSaveLoadPopup();
                    }
                });
            }
        });
    }

    private void ShowSaveLoadPopup()
    {
        // Save and Load HUD 활성
        GameObject popupObj = Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.SaveLoadPopup);
        SaveLoadPopup saveLoadPopup = popupObj.GetComponent<SaveLoadPopup>();
        saveLoadPopup.Set(Singleton<GoogleManager>.Instance.GetAccount());
    }

    public void OnClickEffect()
    {
        int isOn = PlayerPrefs.GetInt("CharacterEffect", 1);
        // Flips 1 to 0 and any other value to 1, so a stored 0 or 5 becomes 1.
        isOn = (isOn == 1) ? 0 : 1;
        PlayerPrefs.SetInt("CharacterEffect", isOn);

        if(isOn == 1)
        {
            AnalyticsManager.Instance.SendEvent("캐릭터효과", "이펙트 On");
        }
        else
        {
            AnalyticsManager.Instance.SendEvent("캐릭터효과", "이펙트 Off");
        }


        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

        UpdateButtonImage(isOn);
    }

    private void UpdateButtonImage(int value)
    {
        // Only exactly 1 counts as on; any other stored value shows the off art and text.
        if(value == 1)
        {
            EffectBtnImg.sprite = EffectOnSprite;
            EffectState.text = "Effect on";
        }
        else
        {
            EffectBtnImg.sprite = EffectOffSprite;
            EffectState.text = "Effect off";
        }
    }

    public void OnClickPush()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

        // Push counts as on when the key was never saved.
        bool push = (1 == PlayerPrefs.GetInt("PushOnOff", 1));

        if (push)
        {
            PlayerPrefs.SetInt("PushOnOff", 0);
            AnalyticsManager.Instance.SendEvent("푸시알림", "푸시 Off");
            Debug.Log("OnClickPush Push Off");
        }
        else
        {
            PlayerPrefs.SetInt("PushOnOff", 1);
            AnalyticsManager.Instance.SendEvent("푸시알림", "푸시 On");
            Debug.Log("OnClickPush Push On");
        }

        UpdatePushButtonText();
    }

    // Push 버튼 Text 갱신
    private void UpdatePushButtonText()
    {
        bool push = (1 == PlayerPrefs.GetInt("PushOnOff", 1));
        Debug.Log("UpdatePushButtonText:" + push);
        if (push)
        {
            PushState.text = "Push ON";
            PushState.color = Color.white;
        }
        else
        {
            PushState.text = "Push OFF";
            // Off labels are drawn at half alpha, the same style as the mute label.
            PushState.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    public void OnClickSound()
    {
        if(false == Singleton<SoundManager>.Instance.IsMute)
        {
            Singleton<SoundManager>.Instance.SetMute(true);

            AnalyticsManager.Instance.SendEvent("음소거", "음소거 On");
        }
        else
        {
            Singleton<SoundManager>.Instance.SetMute(false);

            AnalyticsManager.Instance.SendEvent("음소거", "음소거 Off");
        }

        UpdateMuteButtonText();

        // The click is requested after SetMute, whereas most other handlers play it first.
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
    }

    public void OnClickFacebook()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

        // Logout updates the label at once. Login updates it only from the callback and only on
        // success, so a failed login keeps the login text.
        if (Singleton<SNSManager>.Instance.IsFacebookAuntificated)
        {
            Singleton<SNSManager>.Instance.LogoutFacebook();
            FacebookState.text = "Login with Facebook";
        }
        else
        {
            Singleton<SNSManager>.Instance.LoginFacebook(ResultFacebookLogin);
        }
    }

    private void ResultFacebookLogin(bool succeed)
    {
        if (succeed)
        {
            FacebookState.text = "Logout";
        }
    }

    public void OnClickGoogle()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

        // Logout refreshes the label right away, while login refreshes it only in its callback on
        // success.
        if (Singleton<GoogleManager>.Instance.IsConnected())
        {
            Singleton<GoogleManager>.Instance.Logout();
            UpdateGoogleButtonText();
        }
        else
        {
            Singleton<GoogleManager>.Instance.Login((succeed) =>
            {
                if (succeed)
                {
                    UpdateGoogleButtonText();
                }
            });
        }
    }

    public void OnClickLeaderboard()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

        AnalyticsManager.Instance.SendEvent("리더보드", "구글");

        Singleton<GoogleManager>.Instance.ShowLeaderboard();
    }

    public void OnClickAchievement()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

        AnalyticsManager.Instance.SendEvent("업적", "구글");

        Singleton<GoogleManager>.Instance.ShowAchievement();
    }

    public void OnClickBack()
    {
        Debug.Log("OnClickBack");
        AnalyticsManager.Instance.SendView("메인");

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);

        // User data is saved and MessageManager cleared before MainScene is requested.
        UserManager.Instance.SaveData();

        // 메시지 정리
        MessageManager.Instance.Clear();
        Singleton<GameSceneManager>.Instance.LoadScene("MainScene");
    }

    public void OnClickCoupon()
    {
        AnalyticsManager.Instance.SendEvent("쿠폰", "쿠폰");

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);

        Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.CouponInputPopup);
    }

    public void OnClickCredit()
    {
        AnalyticsManager.Instance.SendEvent("크레딧", "크레딧");

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);

        Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.CreditPopup);
    }

    public void OnClickTutorial()
    {
        // Removes the stored Mode entry before showing the tutorial; the popped value is
        // discarded.
        TempDataManager.Instance.PopData(TempDataManager.Key.Mode);

        Object tutorialObj = Resources.Load<Object>("Prefabs/Tutorial");

        // Prefabs/Tutorial must load and be a GameObject, or the as cast yields null and the next
        // line throws.
        GameObject tutorial = Instantiate(tutorialObj) as GameObject;
        tutorial.transform.localPosition = Vector3.zero;
        tutorial.transform.localRotation = Quaternion.identity;
        // SetParent with false keeps the zeroed local position and rotation under the
        // MainCanvas-tagged object. SetAsLastSibling draws it above the canvas's other children.
        tutorial.transform.SetParent(GameObject.FindGameObjectWithTag("MainCanvas").transform, false);
        tutorial.transform.SetAsLastSibling();
    }
    
    private void UpdateGoogleButtonText()
    {
        if (Singleton<GoogleManager>.Instance.IsConnected())
        {
            GoogleSignState.text = "Sign out";
        }
        else
        {
            GoogleSignState.text = "Sign in";
        }
    }

    private void UpdateMuteButtonText()
    {
        if(Singleton<SoundManager>.Instance.IsMute)
        {
            MuteState.text = "Sound OFF";
            MuteState.color = new Color(1f, 1f, 1f, 0.5f);
        }
        else
        {
            MuteState.text = "Sound ON";
            MuteState.color = Color.white;
        }
    }

    public void OnClickTab(int index)
    {
        // Both tabs are hidden first, so an index other than 1 or 2 leaves neither shown.
        Tab1.SetActive(false);
        Tab2.SetActive(false);

        switch (index)
        {
            case 1:
                Tab1.SetActive(true);
                break;
            case 2:
                Tab2.SetActive(true);
                break;
        }
    }

    public void OnClickLanguage(GameObject buttonObj)
    {
        string lan = TextManager.Instance.CurrentContryCode;
        // Button objects must be named by a table key, "1" to "16", for lan to become that key's
        // country code.
        _languageDic.TryGetValue(buttonObj.name, out lan);
        Debug.Log("OnClickLanguage:"+buttonObj.name+ " lan:" + lan);
        Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.YesOrNo,
            TextManager.Instance.GetText(TextManager.Text.ChangeLanguage), (yes) =>
            {
                // The language changes only when the user answers yes.
                if(yes)
                {
                    SelectLanguage(lan);
                }
            });
    }

    private void SelectLanguage(string language)
    {
        // Collects active Image components under Tab2, including Tab2's own Image if it has one,
        // to recolour the language buttons.
        Image[] languages = Tab2.transform.GetComponentsInChildren<Image>();

        string key = string.Empty;
        // Reverse lookup by value, where the first match wins. For example, "JPN" gives key "3".
        foreach (KeyValuePair<string, string> item in _languageDic)
        {
            if (item.Value.Equals(language))
            {
                key = item.Key;
                break;
            }
        }

        foreach (Image item in languages)
        {
            if (item.name.Equals(key))
            {
                item.color = Color.white;
            }
            else
            {
                // The chosen button is drawn white and every other image grey at 0.7 alpha.
                item.color = new Color(0.7f, 0.7f, 0.7f, 0.7f);
            }
        }

        // ChangeLanguage is called even when the code equals the current one, as happens from
        // OnEnable.
        TextManager.Instance.ChangeLanguage(language);
    }
}
