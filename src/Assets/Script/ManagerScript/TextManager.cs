using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

// 텍스트 테이블 (Resources/Datas/Text.json: { 키: { 국가코드: 문장 } }). 없는 언어는 영어(USA).
public class TextManager
{
	public static TextManager Instance = new TextManager();

	private const string LANGUAGE_KEY = "Language";

	private const string DEFAULT_CODE = "USA";

	public enum Text
	{
		None = 0,
		BattleAdsItemPopup,
		BossAdsItemPopup,
		BossDAdd50Stage,
		ChangeLanguage,
		CouponAlreadyUsed,
		CouponUsed,
		CouponValid,
		ItemAName,
		ItemAContent,
		ItemBName,
		ItemBContent,
		ItemCName,
		ItemCContent,
		ItemDName,
		ItemDContent,
		ItemEName,
		ItemEContent,
		ItemFName,
		ItemFContent,
		ItemRandomBoxName,
		ItemRandomBoxContent,
		LackBadge,
		LackDiamond,
		LackStar,
		RewardAdsBtn
	}

	// Application.systemLanguage 이름 → 국가 코드
	private static readonly Dictionary<string, string> _languageCodes = new Dictionary<string, string>()
	{
		{ "Korean", "KOR" }, { "English", "USA" }, { "Japanese", "JPN" }, { "Chinese", "CHN" },
		{ "ChineseSimplified", "CHN" }, { "ChineseTraditional", "TWN" }, { "German", "DEU" }, { "Italian", "ITA" },
		{ "Spanish", "ESP" }, { "French", "FRA" }, { "Indonesian", "IDN" }, { "Portuguese", "PRT" },
		{ "Vietnamese", "VNM" }, { "Turkish", "TUR" }, { "Thai", "THA" }, { "Russian", "RUS" }
	};

	private Dictionary<string, Dictionary<string, string>> _textDic;

	private string _currentCode;

	/// <summary>
	/// The first read runs Init, which also loads the text table.
	/// </summary>
	public string CurrentContryCode
	{
		get
		{
			if (this._currentCode == null)
			{
				this.Init();
			}
			return this._currentCode;
		}
	}

	public void Init()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("Datas/Text");
		this._textDic = JsonReader.Deserialize<Dictionary<string, Dictionary<string, string>>>(textAsset.text);

		this._currentCode = PlayerPrefs.GetString(LANGUAGE_KEY, string.Empty);
		// A saved choice wins. Otherwise the system language is mapped, and unmapped languages
		// fall back to USA. For example, Korean gives KOR and Dutch gives USA.
		if (string.IsNullOrEmpty(this._currentCode) && !_languageCodes.TryGetValue(Application.systemLanguage.ToString(), out this._currentCode))
		{
			this._currentCode = DEFAULT_CODE;
		}
	}

	/// <summary>
	/// The code is not checked. Keys with no entry for it fall back to USA in TryGetText.
	/// </summary>
	public void ChangeLanguage(string countryCode)
	{
		this._currentCode = countryCode;
		PlayerPrefs.SetString(LANGUAGE_KEY, countryCode);
	}

	public string GetText(TextManager.Text textID)
	{
		string text = null;
		if (!this.TryGetText(textID.ToString(), out text))
		{
			// A missing key shows the enum name itself, and None shows nothing.
			text = (textID == TextManager.Text.None) ? string.Empty : textID.ToString();
		}
		return text;
	}

	public bool TryGetText(string key, out string text)
	{
		text = null;
		if (this._textDic == null)
		{
			this.Init();
		}
		Dictionary<string, string> texts = null;
		if (!this._textDic.TryGetValue(key, out texts))
		{
			return false;
		}
		// Falls back per key, current language first and then USA. Returns false with text null
		// when neither exists.
		return texts.TryGetValue(this.CurrentContryCode, out text) || texts.TryGetValue(DEFAULT_CODE, out text);
	}
}
