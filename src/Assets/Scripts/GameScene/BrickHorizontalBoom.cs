/*
 * Blows up a horizontal-line brick: the first RemoveBrick call plays a boom sound, sends removal,
 * a row effect at its y and a check-boom with its position, then hides and deactivates it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 가로 브릭 부서짐 별도처리
/// </summary>
public class BrickHorizontalBoom : BrickBossGage 
{

	protected override void AwakeImpl()
	{
		base.AwakeImpl();
	}
    
	/// <summary>
	/// 브릭 종류 파괴 
	/// </summary>
	public override void RemoveBrick()
	{
		if (null != hpText)
		{
			Destroy(hpText.gameObject);
		}

		if (_isRemove)
			return;

		// Set before broadcasting, so repeat calls return early.
		_isRemove = true;

		
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Line_Booming);
		MessageManager.Instance.Send(MessageID.Play_Brick_Remove, this, MessageID.Play_Brick_Remove);
		MessageManager.Instance.Send(MessageID.Play_Effect_Horizontal_Boom, this, transform.position.y);
		MessageManager.Instance.Send(MessageID.Play_Brick_Check_Boom, this, transform.position);

		StartCoroutine(Remove());
	}

	private IEnumerator Remove()
	{
		SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
		for (int i = 0; i < spriteRenderers.Length; i++)
		{
			spriteRenderers[i].enabled = false;
		}

		yield return null;
		// Sprites stay hidden for one frame plus 0.2 seconds before the object is deactivated.
		yield return new WaitForSeconds(0.2f);

		gameObject.SetActive(false);
	}
}
