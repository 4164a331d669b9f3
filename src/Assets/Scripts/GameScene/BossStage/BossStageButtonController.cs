/*
 * Builds the boss-stage map: one button per boss from the mode's boss enumerator, laid out four
 * per row in a snake pattern under Content, with lines joining linked bosses. Start builds BossA;
 * a reload message wipes Content and rebuilds for the mode stored in TempDataManager. Each
 * placement records the boss position in _buttonPositions so CreateLine can find the earlier
 * linked boss, which is why a button is placed before its line. After building, Content is resized
 * to fit the rows and scrolled to the row of the last played stage saved in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class BossStageButtonController : MonoBehaviour {

	/// <summary>
	/// Buttons per row; also the row divisor in the height and scroll math.
	/// </summary>
	private const int VERTICAL_SLOT_COUNT = 4;
	
	public UnityEngine.Object StageButton;
	public UnityEngine.Object MegaStageButton;
	public UnityEngine.Object StageLine;
	public Transform Content;
	public GameObject BossD50StageBuyButton;
	public ScrollRect scrollRect;

	/// <summary>
	/// Incremented in CreateButton for each built boss with a recorded clear time.
	/// </summary>
	public int clearNum;

	/// <summary>
	/// Column gap and row gap, in Content local units.
	/// </summary>
	private Vector2 _buttonSpace = new Vector2(164, 267);
	/// <summary>
	/// Local position of the first button; later rows go downward from here.
	/// </summary>
	private Vector2 _startPos = new Vector2(-250, -165);
	/// <summary>
	/// Boss ID to placed position; Add throws on a repeated ID, so it is cleared before each build.
	/// </summary>
	private Dictionary<int, Vector2> _buttonPositions = new Dictionary<int, Vector2>();
	private List<GameObject> buttonList = new List<GameObject> ();
	private List<GameObject> lineList = new List<GameObject> ();

	/// <summary>
	/// Normalized scroll distance per row used by SetScrollPos.
	/// </summary>
	public float verticalItemHeight = 0.044f;

	void Awake() {
		MessageManager.Instance.Subscribe (MessageID.BossStage_Loading, MessageBossStageLoading);
		MessageManager.Instance.Subscribe (MessageID.BossStage_Reload, MessageBossStageReload);
		MessageManager.Instance.Subscribe (MessageID.SetBossMapScroll, MessageSetBossMapScroll);
	}

	void Start () {
		CreateBossButtons (ModeType.BossA);
	}

	void MessageBossStageLoading(System.Object sender, System.Object data) {
		Singleton<PopupManager>.Instance.ShowLoading (false);
	}

	void MessageBossStageReload(System.Object sender, System.Object data) {
		// Destroys every child of Content, buttons and lines alike, before rebuilding.
		for (int i = 0; i < Content.childCount; ++i) {
			Destroy (Content.GetChild(i).gameObject);
		}
		_buttonPositions.Clear ();

		CreateBossButtons ();
	}

	void CreateBossButtons() {
		// The stored value must be a boxed ModeType or the cast throws.
		ModeType mode = (ModeType) TempDataManager.Instance.GetData (TempDataManager.Key.Mode);

		// BossD without the purchase uses the 21-button builder and shows the buy button.
		if (ModeType.BossD.Equals(mode) && !UserManager.Instance.HasBossD50Stage()) {
			BossD50StageBuyButton.SetActive (true);
            CreateBossDButtons (BossDataManager.Instance.GetBossEnumerator (mode));
		} else {
			BossD50StageBuyButton.SetActive (false);
            CreateButtons (BossDataManager.Instance.GetBossEnumerator (mode));
		}

		int lastPlayedNumber = PlayerPrefs.GetInt ("LastPlayed" + mode + "Number", 0);
		if (0 < lastPlayedNumber) {
			Vector3 pos = Content.localPosition;
			// Scrolls by whole rows: last played 21 gives (21 - 1) / 4 = 5 rows, so y = 5 * 267 =
			// 1335.
			pos.y = _buttonSpace.y * ((lastPlayedNumber - 1) / VERTICAL_SLOT_COUNT);
			Content.localPosition = pos;
		}
	}

	public void CreateBossButtons(ModeType mode) {
		_buttonPositions.Clear ();

		// BossD without the purchase and BossE both show the buy button, but every mode uses the
		// 100-button builder here.
		if (ModeType.BossD.Equals(mode) && !UserManager.Instance.HasBossD50Stage()) {
			BossD50StageBuyButton.SetActive (true);
            CreateButtons (BossDataManager.Instance.GetBossEnumerator (mode));
        } else if (ModeType.BossE.Equals(mode)) {
            BossD50StageBuyButton.SetActive(true);
            CreateButtons(BossDataManager.Instance.GetBossEnumerator(mode));
        } else {
			BossD50StageBuyButton.SetActive (false);
            CreateButtons (BossDataManager.Instance.GetBossEnumerator (mode));
		}

		int lastPlayedNumber = PlayerPrefs.GetInt ("LastPlayed" + mode + "Number", 0);
		if (0 < lastPlayedNumber) {
			Vector3 pos = Content.localPosition;
			pos.y = _buttonSpace.y * ((lastPlayedNumber - 1) / VERTICAL_SLOT_COUNT);
			Content.localPosition = pos;
		}
	}

    /// <summary>
    /// Same layout as CreateButtons, but stops at 21 buttons and ignores HasStage when enabling.
    /// </summary>
    private void CreateBossDButtons(IEnumerator bossDataEnumerator) {
        if (null == bossDataEnumerator) {
            return;
        }

        BossData bossData;
        int buttonCount = 0;

        // Runs after the null check, so a null enumerator leaves the old buttons in place.
        DeleteBtns();

        int prevBossId = 0;
        while (bossDataEnumerator.MoveNext()) {
            bossData = bossDataEnumerator.Current as BossData;
            if (null != bossData) {
                int offset = 0;
                // 4줄 마다 반전
                Vector3 startPos = _startPos;
                // Odd rows count columns from the right: buttonCount 5 is row 1, offset 3, column
                // |3 - 1| = 2, so the position is (-250 + 328, -165 - 267) = (78, -432).
                if (1 == (buttonCount / VERTICAL_SLOT_COUNT) % 2) offset = VERTICAL_SLOT_COUNT - 1;

                Vector2 vPos = new Vector2(startPos.x + _buttonSpace.x * Mathf.Abs(offset - buttonCount % VERTICAL_SLOT_COUNT),
                    startPos.y - _buttonSpace.y * (buttonCount / VERTICAL_SLOT_COUNT));
                _buttonPositions.Add(bossData.BossID, vPos);

                bool buttonEnable = true;
                // A button is enabled only if the boss placed before it has a clear shot count
                // above zero; the first row of four is always enabled.
                if (0 < buttonCount) buttonEnable = 0 < UserManager.Instance.GetBossClearShotCount(prevBossId);
                if (buttonCount < VERTICAL_SLOT_COUNT) buttonEnable = true;

                prevBossId = bossData.BossID;
                
                GameObject button = CreateButton(vPos, bossData, buttonEnable);
                buttonList.Add(button);

                GameObject line = CreateLine(buttonCount, bossData);
                if (null != line) lineList.Add(line);

                buttonCount++;

                // Caps this map at 21 buttons.
                if (21 <= buttonCount) break;
            }
        }

        // content's height
        int contentHeightSlotCount = buttonCount / VERTICAL_SLOT_COUNT;
        // Rows rounded up plus one spare: 21 buttons give 5, then 6, then 7 rows, so height is 7 *
        // 267 = 1869.
        if (0 < buttonCount % VERTICAL_SLOT_COUNT) ++contentHeightSlotCount;
        contentHeightSlotCount++;
        Vector2 contentSize = Content.GetComponent<RectTransform>().sizeDelta;
        contentSize.y = contentHeightSlotCount * _buttonSpace.y;
        Content.GetComponent<RectTransform>().sizeDelta = contentSize;
    }

    private void DeleteBtns() {
        for(int i=0; i<buttonList.Count; ++i) {
            // DestroyImmediate removes them in this frame, before new buttons are added under
            // Content.
            DestroyImmediate(buttonList[i]);
        }
        buttonList.Clear();

        for (int i = 0; i < lineList.Count; ++i) {
            DestroyImmediate(lineList[i]);
        }
        lineList.Clear();
    }

    private void CreateButtons(IEnumerator bossDataEnumerator) {
        // Unlike CreateBossDButtons, old buttons are removed even when the enumerator is null.
        DeleteBtns();

        if (null == bossDataEnumerator) {
            return;
        }

        BossData bossData;
        int buttonCount = 0;

        int prevBossId = 0;
		while (bossDataEnumerator.MoveNext ()) {
			bossData = bossDataEnumerator.Current as BossData;
			if (null != bossData) {
				int offset = 0;
				// 4줄 마다 반전
				Vector3 startPos = _startPos;
				if (1 == (buttonCount / VERTICAL_SLOT_COUNT) % 2)
					offset = VERTICAL_SLOT_COUNT - 1;

				Vector2 vPos = new Vector2 (startPos.x + _buttonSpace.x * Mathf.Abs (offset - buttonCount % VERTICAL_SLOT_COUNT),
					startPos.y - _buttonSpace.y * (buttonCount / VERTICAL_SLOT_COUNT));
				_buttonPositions.Add (bossData.BossID, vPos);

				bool buttonEnable = true;
				if (0 < buttonCount)
					buttonEnable = 0 < UserManager.Instance.GetBossClearShotCount (prevBossId);
				if (buttonCount < VERTICAL_SLOT_COUNT)
					buttonEnable = true;
				// A boss the user already holds via HasStage is enabled whatever the previous
				// clear.
				if(UserManager.Instance.HasStage(bossData.BossID))
					buttonEnable = true;

				prevBossId = bossData.BossID;

				GameObject button = CreateButton (vPos, bossData, buttonEnable);
				buttonList.Add (button);

				GameObject line = CreateLine (buttonCount, bossData);
				if (null != line)
					lineList.Add (line);

				buttonCount++;

				// Caps a regular map at 100 buttons.
				if (100 <= buttonCount)
					break;
			}
		}

        // content's height
        int contentHeightSlotCount = buttonCount / VERTICAL_SLOT_COUNT;
        if (0 < buttonCount % VERTICAL_SLOT_COUNT) ++contentHeightSlotCount;
        contentHeightSlotCount++;
        Vector2 contentSize = Content.GetComponent<RectTransform>().sizeDelta;
        contentSize.y = contentHeightSlotCount * _buttonSpace.y;
        Content.GetComponent<RectTransform>().sizeDelta = contentSize;
    }
	
	/// <summary>
	/// Instantiates a stage button under Content and fills it with the boss icon, name, stars,
	/// clear time and shot count.
	/// </summary>
	GameObject CreateButton(Vector2 buttonPosition, BossData bossData, bool buttonEnable) {
		GameObject button;
		// Mega button when the ID mod 1000 is a multiple of 20 and the ID is at most 5000: 1020
		// qualifies, 1021 and 5020 do not.
		if(bossData.BossID % 1000 % 20 == 0 && bossData.BossID <= 5000) {
			button = Instantiate (MegaStageButton) as GameObject;
		} else {
			button = Instantiate (StageButton) as GameObject;
		}

		button.transform.localScale = Vector3.one;
		button.transform.localPosition = buttonPosition;
		// worldPositionStays false keeps the scale and position set above relative to Content.
		button.transform.SetParent (Content, false);

		UIBossStageButton bossButton = button.GetComponent<UIBossStageButton> ();

		// A missing icon in Resources yields null.
		Sprite icon = Resources.Load<Sprite> ("Textures/BossStageIcon/" + bossData.IconName);


		int clearShotCount = UserManager.Instance.GetBossClearShotCount(bossData.BossID);

        string clearTime = string.Empty;
        int clearSeconds = UserManager.Instance.GetBossClearTime(bossData.BossID);
        // Zero or negative seconds leaves the time empty; 3725 seconds shows 01:02:05.
        if (0 < clearSeconds) {
            TimeSpan ts = TimeSpan.FromSeconds(clearSeconds);
            clearNum++;
            clearTime = string.Format ("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
        }

        bossButton.SetStageInfo (bossData.BossID, icon, bossData.Name, bossData.StarCount(clearShotCount), clearTime, clearShotCount, buttonEnable);

		return button;
	}

	/// <summary>
	/// Draws a connector from the boss's LinkStage to this boss only if the linked boss was already
	/// placed in this build; otherwise returns null.
	/// </summary>
	GameObject CreateLine(int index, BossData bossData) {
		GameObject line = null;

		Vector2 parentPos;
		if (0 < bossData.LinkStage && _buttonPositions.TryGetValue (bossData.LinkStage, out parentPos)) {
			Vector2 pos;
			_buttonPositions.TryGetValue (bossData.BossID, out pos);

			Vector2 lineOffset = pos - parentPos;

			Quaternion rotation = Quaternion.identity;
			Vector3 scale = Vector3.one;
			// Same row: parent (-250, -165) to (-86, -165) gives offset (164, 0), halved to 82 and
			// raised 20, so the line sits at (-168, -145).
			if(lineOffset.y == 0) {		// 가로
				lineOffset.x /= 2f;
				lineOffset.y += 20f;
				rotation = Quaternion.identity;
			} else {					// 세로
				lineOffset.y /= 2f;
				// Different rows: turned 90 degrees and stretched 1.5 times to span the row gap.
				rotation = Quaternion.Euler(0, 0, 90);
				scale.x *= 1.5f;
			}

			Vector2 linePosition = parentPos + lineOffset;

			line = Instantiate (StageLine) as GameObject;
			line.transform.localScale = scale;
			line.transform.localPosition = linePosition;
			line.transform.localRotation = rotation;
			line.transform.SetParent (Content, false);
			// First child renders behind the buttons.
			line.transform.SetAsFirstSibling ();

			// Pulses alpha to 0.3 and back each second forever when the preceding ID is cleared
			// and this one is not; any other uncleared boss gets the gray line.
			if (0 < UserManager.Instance.GetBossClearShotCount (bossData.BossID - 1) && 0 >= UserManager.Instance.GetBossClearShotCount (bossData.BossID)) {
				line.GetComponent<Image> ().DOFade (0.3f, 1f).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
			} else if (0 >= UserManager.Instance.GetBossClearShotCount (bossData.BossID)) {
				line.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/StageLine_Gray");
			}
		}

		return line;
	}

	int GetScrollLineIdx(int bossMapId) {
		BossData boss = BossDataManager.Instance.GetBossData (bossMapId);
		// Row index from the boss Number, four per row.
		return boss.Number / VERTICAL_SLOT_COUNT;
    }

    public void SetScrollPos(int bossMapId) {
		int lineIdx = GetScrollLineIdx (bossMapId);
		// Number 10 gives row 2 and 1 - 0.044 * 2 = 0.912, where 1 is the top.
		scrollRect.verticalNormalizedPosition = 1.0f - verticalItemHeight * lineIdx;
    }

    void MessageSetBossMapScroll(System.Object sender, System.Object data) {
        // The message data must be a boxed int boss ID.
        SetScrollPos((int)data);
    }
}
