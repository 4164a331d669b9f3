/*
 * Drives a daily reward screen with two tabs. The first is a row of day icons tinted by the
 * player's progress, and the second is an ad-reward tab with ten claim buttons, blink effects and
 * a countdown to local midnight. Awake sets the rewarded-video type, may swap the seventh icon's
 * sprite and starts a once-per-second timer refresh. OnEnable recolors and animates the day icons
 * on every show. Watching a video records a view and restarts blinking on unclaimed slots, and
 * each numbered button claims its slot only when UserManager allows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DailyRewardUI : MonoBehaviour
{
    public Transform[] Icons;
    public Sprite SecondWeekReward;

    public Image dailyRewardBtnImg = null;
    public Image dailyAdRewardBtnImg = null;

    public Sprite dailyRewardSelectSpr = null;
    public Sprite dailyRewardNormalSpr = null;

    public Sprite dailyAdRewardSelectSpr = null;
    public Sprite dailyAdRewardNormalSpr = null;

    public GameObject dailyRewardGroup = null;
    public GameObject dailyAdRewardGroup = null;

    public Text remainAdRewardTimeText = null;
    /// <summary>
    /// The next local midnight, which is the countdown's target.
    /// </summary>
    private DateTime remainAdRewardTime;

    public List<BlinkAnimation> blinkAnimList = null;

    Color _gotRewardColor = Color.white;
    /// <summary>
    /// Dark tint for days not yet reached; reached days use plain white.
    /// </summary>
    Color _lockRewardColor = new Color(0.3f, 0.3f, 0.3f, 1f);

    /// <summary>
    /// When true, closing also loads MainScene; callers can set it to false so closing only shuts
    /// the popup.
    /// </summary>
    bool bMoveMainScene = true;
    public bool MoveMainScene { get { return bMoveMainScene; } set { bMoveMainScene = value; } }

    void Awake()
    {
        Singleton<AdManager>.Instance.SetRewardVideo(AdManager.RewardType.Item);

        if (UserManager.Instance.IsSecondWeekOver == true)
        {
            Icons[6].GetComponentInChildren<Image>().sprite = SecondWeekReward;
        }

        SetAdRewardTime();

        // Calls UpdateAdTime now and then every second by its method name, so the string must
        // match that method.
        InvokeRepeating("UpdateAdTime", 0f, 1f);
    }

    public void OnEnable()
    {
        DailyRewardData dailyRewardData = UserManager.Instance.DailyRewardData;
        // playDay counts from 1 while icon indexes count from 0; for example, playDay 3 pulses
        // Icons[2], brightens Icons[0] and Icons[1], and dims the rest.
        int playDay = UserManager.Instance.GetPlayDay();

        for (int i = 0; i < Icons.Length; ++i)
        {
            Image[] images = Icons[i].GetComponentsInChildren<Image>();

            for (int j = 0; j < images.Length; ++j)
            {
                // Kills tweens from an earlier show so the scale pulses do not stack.
                DOTween.Kill(images[j].transform, false);
            }

            if (playDay == i + 1)
            {
                for (int j = 0; j < images.Length; ++j)
                {
                    // Skips the image whose name matches the icon root, so only the other images
                    // are tinted.
                    if (images[j].name.Equals(Icons[i].name) == false)
                    {
                        images[j].color = _gotRewardColor;
                        // Scales to 1.15 and back once, 0.3 seconds each way, after a 0.1 second
                        // delay.
                        images[j].transform.DOScale(1.15f, 0.3f).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo).SetDelay(0.1f);
                    }
                }
            }
            else if (playDay > i + 1)
            {
                for (int j = 0; j < images.Length; ++j)
                {
                    if (images[j].name.Equals(Icons[i].name) == false)
                    {
                        images[j].color = _gotRewardColor;
                    }
                }
            }
            else
            {
                for (int j = 0; j < images.Length; ++j)
                {
                    if (images[j].name.Equals(Icons[i].name) == false)
                    {
                        images[j].color = _lockRewardColor;
                    }
                }
            }
        }
    }

    public void OnClickBack()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
        Close();
    }

    /// <summary>
    /// The index is not used; every day icon simply closes the screen.
    /// </summary>
    public void OnClickDailyItem(int index)
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
        Close();
    }

    void Close()
    {
        // Clears every MessageManager subscription before closing and before the optional scene
        // load.
        MessageManager.Instance.Clear();

        Singleton<PopupManager>.Instance.ClosePopup(gameObject);

        if (bMoveMainScene == true)
        {
            Singleton<GameSceneManager>.Instance.LoadScene("MainScene");
        }
    }

    public void OnDailyRewardBtn()
    {
        dailyRewardGroup.SetActive(true);
        dailyAdRewardGroup.SetActive(false);

        dailyRewardBtnImg.sprite = dailyRewardSelectSpr;
        dailyAdRewardBtnImg.sprite = dailyAdRewardNormalSpr;
    }
    public void OnDailyAdRewardBtn()
    {
        dailyRewardGroup.SetActive(false);
        dailyAdRewardGroup.SetActive(true);

        dailyRewardBtnImg.sprite = dailyRewardNormalSpr;
        dailyAdRewardBtnImg.sprite = dailyAdRewardSelectSpr;

        CheckRewardAdEffect();
    }

    public void OnRewardVideoBtn()
    {
        AnalyticsManager.Instance.SendEvent("보상", "비디오(보석) 보상");
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);

        Singleton<AdManager>.Instance.ShowRewardedVideoAd(OnVideoReward);
    }

    void OnVideoReward(bool watched)
    {
        if (watched == true)
        {
            UserManager.Instance.AddVideoViewData();
            CheckRewardAdEffect();
        }
    }

    /// <summary>
    /// Each button pairs a key counted from 1 with a blink index counted from 0, so key "1" stops
    /// blinkAnimList[0].
    /// </summary>
    public void OnViewRewardBtn1()
    {
        if (UserManager.Instance.IsRewardAdItem("1") == false)
            return;

        StopRewardAdEffect(0);
        UserManager.Instance.GainRewardAdItem("1");
    }
    public void OnViewRewardBtn2()
    {
        if (UserManager.Instance.IsRewardAdItem("2") == false)
            return;

        StopRewardAdEffect(1);
        UserManager.Instance.GainRewardAdItem("2");
    }
    public void OnViewRewardBtn3()
    {
        if (UserManager.Instance.IsRewardAdItem("3") == false)
            return;

        StopRewardAdEffect(2);
        UserManager.Instance.GainRewardAdItem("3");
    }
    public void OnViewRewardBtn4()
    {
        if (UserManager.Instance.IsRewardAdItem("4") == false)
            return;

        StopRewardAdEffect(3);
        UserManager.Instance.GainRewardAdItem("4");
    }
    public void OnViewRewardBtn5()
    {
        if (UserManager.Instance.IsRewardAdItem("5") == false)
            return;

        StopRewardAdEffect(4);
        UserManager.Instance.GainRewardAdItem("5");
    }
    public void OnViewRewardBtn6()
    {
        if (UserManager.Instance.IsRewardAdItem("6") == false)
            return;

        StopRewardAdEffect(5);
        UserManager.Instance.GainRewardAdItem("6");
    }
    public void OnViewRewardBtn7()
    {
        if (UserManager.Instance.IsRewardAdItem("7") == false)
            return;

        StopRewardAdEffect(6);
        UserManager.Instance.GainRewardAdItem("7");
    }
    public void OnViewRewardBtn8()
    {
        if (UserManager.Instance.IsRewardAdItem("8") == false)
            return;

        StopRewardAdEffect(7);
        UserManager.Instance.GainRewardAdItem("8");
    }
    public void OnViewRewardBtn9()
    {
        if (UserManager.Instance.IsRewardAdItem("9") == false)
            return;

        StopRewardAdEffect(8);
        UserManager.Instance.GainRewardAdItem("9");
    }
    public void OnViewRewardBtn10()
    {
        if (UserManager.Instance.IsRewardAdItem("10") == false)
            return;

        StopRewardAdEffect(9);
        UserManager.Instance.GainRewardAdItem("10");
    }

    /// <summary>
    /// Indexes past the end of the list are ignored, so a list with fewer blink animations than
    /// buttons is accepted.
    /// </summary>
    void StopRewardAdEffect(int idx)
    {
        if (blinkAnimList.Count <= idx)
            return;

        blinkAnimList[idx].Stop();
    }

    /// <summary>
    /// Midnight at the start of tomorrow in local time; for example, at 22:15 the target is the
    /// coming 00:00.
    /// </summary>
    public void SetAdRewardTime()
    {
        DateTime tomorrow = DateTime.Now;
        tomorrow = tomorrow.AddDays(1);
        remainAdRewardTime = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0);
    }

    public void UpdateAdTime()
    {
        // 자정이 지나면 다음 자정까지로
        if (remainAdRewardTime <= DateTime.Now)
        {
            SetAdRewardTime();
        }
        // Shows hours, minutes and seconds until midnight; for example, 22:15:30 gives "01:44:30".
        TimeSpan time = remainAdRewardTime - DateTime.Now;
        remainAdRewardTimeText.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
    }

    /// <summary>
    /// Starts blinking each slot whose flag is false and is not already blinking. The list index is
    /// the numeric key minus one, so key "4" maps to blinkAnimList[3].
    /// </summary>
    private void CheckRewardAdEffect()
    {
        Dictionary<string, bool> viewRewardDataList = UserManager.Instance.ViewRewardDataList;

        foreach (KeyValuePair<string, bool> data in viewRewardDataList)
        {
            if (data.Value == false)
            {
                int index = int.Parse(data.Key) - 1;
                if (blinkAnimList[index].bPlay == false)
                {
                    blinkAnimList[index].Play();
                }
            }
        }
    }
}
