using PathologicalGames;
using UnityEngine;

/// <summary>
/// 브릭 팩토리
/// <para>브릭을 생성하는 역할을 한다.</para>
/// </summary>
[RequireComponent(typeof(SpawnPool))]
public class BrickFactory : MonoBehaviour
{
	private SpawnPool _brickSpawnPool;
	
	private void Awake()
	{
		_brickSpawnPool = GetComponent<SpawnPool>();
	}

	/// <summary>
	/// 브릭 생성
	/// </summary>
	/// <param name="brick">브릭 종류</param>
	public Transform CreateBrick(BrickType brick)
	{
		// The pool's prefab name must equal the BrickType name.
		var brickTransform = _brickSpawnPool.Spawn(brick.ToString());

		brickTransform.GetComponent<BrickBase>().BrickManager = this;

		return brickTransform;
	}

	/// <summary>
	/// 브릭 종류 회수
	/// </summary>
	public void Despawn(BrickBase brickObject, float dealy = 0f)
	{
		// dealy is in seconds; 0 returns the brick at once.
		_brickSpawnPool.Despawn(brickObject.transform, dealy);
	}
}
