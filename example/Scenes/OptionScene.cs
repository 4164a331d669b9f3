/*
 * Builds the option screen: an Option object whose OptionController receives a child Text for each
 * state, the effect button image with two sprites from Resources, the coupon and Google buttons,
 * and two tab objects.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilders;

// OptionScene: popups go under /OptionScene/Canvas (MainCanvas); the option screen is /OptionScene/Option
// (OptionController), e.g. `click /OptionScene/Option OnClickSound`, `click /OptionScene/Option OnClickLanguage /OptionScene/Option/Tab2/2`.
public static class OptionSceneBuilder
{
	public static void Build()
	{
		GameObject root = new GameObject("OptionScene");
		root.SetActive(false);
		GameObject canvas = Child(root, "Canvas");
		canvas.tag = "MainCanvas";

		GameObject option = Child(root, "Option");
		OptionController c = option.AddComponent<OptionController>();
		c.GoogleSignState = Child(option, "GoogleSignState").AddComponent<Text>();
		c.MuteState = Child(option, "MuteState").AddComponent<Text>();
		c.PushState = Child(option, "PushState").AddComponent<Text>();
		c.FacebookState = Child(option, "FacebookState").AddComponent<Text>();
		c.EffectState = Child(option, "EffectState").AddComponent<Text>();
		// Resources.Load returns null when a sprite is missing, which leaves that field null.
		c.EffectBtnImg = Child(option, "EffectButton").AddComponent<Image>();
		c.EffectOnSprite = Resources.Load<Sprite>("Textures/Option/EffectOn");
		c.EffectOffSprite = Resources.Load<Sprite>("Textures/Option/EffectOff");
		c.CouponButton = Child(option, "CouponButton").AddComponent<Button>();
		c.GoogleButton = Child(option, "GoogleButton").AddComponent<Button>();
		c.Tab1 = Child(option, "Tab1");
		c.Tab2 = Child(option, "Tab2");
		for (int i = 1; i <= 16; i++)	// language buttons, named by OptionController's _languageDic keys
			Child(c.Tab2, i.ToString()).AddComponent<Image>();
		// Tab2 is hidden only after its sixteen children exist, so they start hidden with it,
		// while Tab1 stays visible.
		c.Tab2.SetActive(false);
		root.SetActive(true);
	}
}
