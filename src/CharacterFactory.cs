/*
 * Creates balls from a SpawnPool. Each CharacterID has its prefab loaded from Resources once and
 * gets its own prefab pool, and later spawns reuse that pool. CreateCharacter and CreateItemBall
 * make sure the right behaviour component is on the spawned object, give it a reference back to
 * this factory and tag it, and Despawn returns it to the pool. Item balls are also created on
 * request by message and placed at the origin of a given parent.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

[RequireComponent(typeof(SpawnPool))]
public class CharacterFactory : MonoBehaviour 
{
    private SpawnPool _characterSpawnPool;
    /// <summary>
    /// Cache of loaded prefabs by ID; any ID stored here already has a prefab pool in the
    /// SpawnPool.
    /// </summary>
    private Dictionary<CharacterID, Transform> _characterPrefabs = new Dictionary<CharacterID, Transform>();

    void Awake()
    {
        _characterSpawnPool = GetComponent<SpawnPool>();

        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Item_Create, MessagePlayBallItemCreate);
    }

    public Transform SpawnCharacter(CharacterID ball)
    {
        // 해당 캐릭터 데이터 찾기.
        CharacterData data = CharacterDataManager.Instance.GetData(ball);

        // 스폰에 필요한 트랜스폼 얻기.
        Transform prefabTransform = null;
        if (false == _characterPrefabs.TryGetValue(ball, out prefabTransform))
        {
            // 프리팹 읽기.
            GameObject prefabObject = Resources.Load("Prefabs/Characters/" + data.ObjectName) as GameObject;
            prefabTransform = prefabObject.transform;
            _characterPrefabs.Add(ball, prefabTransform);

            PrefabPool newPool = new PrefabPool(prefabTransform);
            // One instance is preloaded for each new pool.
            newPool.preloadAmount = 1;
            _characterSpawnPool.CreatePrefabPool(newPool);
        }

        Transform newCharacterTransform = _characterSpawnPool.Spawn(prefabTransform);

        return newCharacterTransform;
    }

    public Transform CreateCharacter(CharacterID ball)
    {
        Transform newCharacterTransform = SpawnCharacter(ball);
        // Character_013 and Character_014 get the variant classes, and every other ID, including
        // Character_001, gets CharacterNormal.
        switch(ball)
        {
            case CharacterID.Character_001:
                SetComponent<CharacterNormal>(newCharacterTransform.gameObject);
                break;
            case CharacterID.Character_013:
                SetComponent<CharacterVarious01>(newCharacterTransform.gameObject);
                break;
            case CharacterID.Character_014:
                SetComponent<CharacterVarious02>(newCharacterTransform.gameObject);
                break;
            default:
                SetComponent<CharacterNormal>(newCharacterTransform.gameObject);
                break;
        }
        // Needs a CharacterBase component on the spawned object, either from the prefab or from
        // the behaviour just added.
        newCharacterTransform.GetComponent<CharacterBase>().CharacterFactory = this;
        newCharacterTransform.tag = "Ball";

        return newCharacterTransform;
    }

    /// <summary>
    /// Pooled objects come back with the components they had before, so an existing one is
    /// re-enabled instead of a duplicate being added.
    /// </summary>
    public void SetComponent<T>(GameObject gameObject) where T : Behaviour
    {
        T component = gameObject.GetComponent<T>();
        if (null == component)
            gameObject.AddComponent<T>();
        else
            component.enabled = true;
    }

	public Transform CreateItemBall(CharacterID ball)
    {
        Transform newCharacterTransform = SpawnCharacter(ball);
		SetComponent<CharacterItem>(newCharacterTransform.gameObject);
        newCharacterTransform.GetComponent<CharacterBase>().CharacterFactory = this;
        // Item balls are tagged Ball_Item, not Ball, so CharacterBossItem, which reacts to the
        // Ball tag, is not collected by them.
        newCharacterTransform.tag = "Ball_Item";

        return newCharacterTransform;
    }

    public void Despawn(CharacterBase ballObject, float dealy)
    {
        _characterSpawnPool.Despawn(ballObject.transform, dealy);
    }

    private void MessagePlayBallItemCreate(object sender, object data)
    {
        // data must be an object array with the CharacterID at index 0 and the parent Transform at
        // index 1.
        object[] tempData = data as object[];
        Transform parent = tempData[1] as Transform;
        Transform item = CreateItemBall((CharacterID)tempData[0]);
        // Setting localPosition after parenting puts the item at the parent's origin, whatever its
        // earlier world position was.
        item.SetParent(parent);
        item.localPosition = Vector3.zero;
    }
}
