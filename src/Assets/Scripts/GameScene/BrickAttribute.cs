using UnityEngine;

/// <summary>
/// 브릭 속성
/// </summary>
public class BrickAttribute : MonoBehaviour
{
	/// <summary>
	/// 블럭 아이템 스케일 종류
	/// </summary>
	public BlockItemType itemScaleType;
}
