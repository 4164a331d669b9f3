/*
 * Battle game-over buttons: both clear MessageManager, then rematch loads BattleGameScene and home
 * loads MainScene.
 */
using UnityEngine;

/// <summary>
/// 배틀 모드 게임오버 (승자 표시는 BattleObjectController)
/// </summary>
public class BattleGameOverPopup : MonoBehaviour
{
	public void OnClickRematch()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
		MessageManager.Instance.Clear();
		// Loading the battle scene again is what starts the new match.
		Singleton<GameSceneManager>.Instance.LoadScene("BattleGameScene");
	}

	public void OnClickHome()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
		MessageManager.Instance.Clear();
		Singleton<GameSceneManager>.Instance.LoadScene("MainScene");
	}
}
