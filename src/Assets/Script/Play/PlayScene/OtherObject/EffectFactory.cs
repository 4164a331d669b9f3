/*
 * Spawns and despawns short-lived effects from several SpawnPool components on the same object,
 * found by pool name in Awake. PlayEffect picks the pool for each Effect value, spawns the prefab
 * named after that value, and schedules despawn after the particle duration or after the fade
 * time. The three collision pools stop spawning above a count limit. PlusImage is the only effect
 * that PlayEffect does not despawn; instead it gets a back-reference so it can despawn itself
 * through Despawn, which routes each Effect to its pool.
 */
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

[RequireComponent(typeof(SpawnPool))]
public class EffectFactory : MonoBehaviour
{
    public enum Effect
    {
        CircleParticle,             // 보스전 추가
        StartParticle,              // 보스전 추가
        BrickBreakerParticle,
        ItemParticle,
        PlusImage,
        WallItemParticle
    }

    const string EffectCollisonStarPool = "EffectCollison_Star";
    const string EffectCollisonCirclePool   = "EffectCollison_Circle";      // 보스전 추가
    const string EffectCollisonBrickPool    = "EffectCollison_Brick";
    const string EffectEtcPool              = "EffectEtc";
    const string EffectUseWallItem          = "WallItemParticle";
    /// <summary>
    /// Compared with each collision pool's Count before spawning. A spawn happens only while Count
    /// is at most 10.
    /// </summary>
    const int EFFECT_COLLISON_COUNT_LIMIT   = 10;

    public GameObject BottomParticle;

    private SpawnPool _effectPool_CollisonStar;                         // 보스전 추가
    private SpawnPool _effectPool_CollisonBrick;
    private SpawnPool _effectPool_CollisonCircle;                       // 보스전 추가
    private SpawnPool _effectPool_Etc;
    private SpawnPool _effectPool_WallItem;

    private void Awake()
    {
        // Each of the five pool names has to match a SpawnPool on this object, since OnDisable and
        // PlayEffect use the fields without null checks.
        SpawnPool[] spawnPools = GetComponents<SpawnPool>();
        for (int i = 0; i < spawnPools.Length; i++)
        {
            // 보스전 추가
            if (EffectCollisonStarPool.Equals(spawnPools[i].poolName))
                _effectPool_CollisonStar = spawnPools[i];
            // 보스전 추가
            else if (EffectCollisonCirclePool.Equals(spawnPools[i].poolName))
                _effectPool_CollisonCircle = spawnPools[i];
            else if (EffectCollisonBrickPool.Equals(spawnPools[i].poolName))
                _effectPool_CollisonBrick = spawnPools[i];
            else if (EffectEtcPool.Equals(spawnPools[i].poolName))
                _effectPool_Etc = spawnPools[i];
            else if (EffectUseWallItem.Equals(spawnPools[i].poolName))
                _effectPool_WallItem = spawnPools[i];
        }
    }

    private void OnDisable()
    {
        // Returns every spawned effect to its pool when this object is disabled, including effects
        // still waiting on a delayed despawn.
        _effectPool_CollisonCircle.DespawnAll();
        _effectPool_CollisonStar.DespawnAll();
        _effectPool_CollisonBrick.DespawnAll();
        _effectPool_Etc.DespawnAll();
        _effectPool_WallItem.DespawnAll();
    }

    public Transform PlayEffect(Effect effect, Vector3 position)
    {
        Transform effectObject = null;

        switch (effect)
        {
            // 보스전 추가
            case Effect.StartParticle:
                // When the limit check fails, effectObject stays null, nothing is positioned, and
                // the caller gets null.
                if (EFFECT_COLLISON_COUNT_LIMIT >= _effectPool_CollisonStar.Count)
                {
                    effectObject = _effectPool_CollisonStar.Spawn(effect.ToString());
                    Despawn(effect, effectObject, effectObject.GetComponent<ParticleSystem>().duration);
                }
                break;
            // 보스전 추가
            case Effect.CircleParticle:
                if (EFFECT_COLLISON_COUNT_LIMIT >= _effectPool_CollisonCircle.Count)
                {
                    effectObject = _effectPool_CollisonCircle.Spawn(effect.ToString());
                    // Despawns just after the BrickCollisionEffect fade ends. With the default
                    // Duration of 0.3, that is 0.4 seconds.
                    Despawn(effect, effectObject, effectObject.GetComponent<BrickCollisionEffect>().Duration + 0.1f);
                }
                break;

            case Effect.BrickBreakerParticle:
                if (EFFECT_COLLISON_COUNT_LIMIT >= _effectPool_CollisonBrick.Count)
                {
                    effectObject = _effectPool_CollisonBrick.Spawn(effect.ToString());
                    Despawn(effect, effectObject, effectObject.GetComponent<ParticleSystem>().duration);
                }
                break;
            case Effect.ItemParticle:
                // ItemParticle and PlusImage both come from the Etc pool and have no count limit.
                effectObject = _effectPool_Etc.Spawn(effect.ToString());
                Despawn(effect, effectObject, effectObject.GetComponent<ParticleSystem>().duration);
                break;
            case Effect.PlusImage:
                effectObject = _effectPool_Etc.Spawn(effect.ToString());
                var plusImage = effectObject.GetComponent<PlusImage>();
                if (null != plusImage)
                {
                    // PlusImage gets no scheduled despawn here. It despawns itself through this
                    // factory once its Play runs.
                    plusImage.EffectFactory = this;
                }
                break;
            case Effect.WallItemParticle:
                effectObject = _effectPool_WallItem.Spawn(effect.ToString());
                Despawn(effect, effectObject, effectObject.GetComponent<ParticleSystem>().duration);
                break;
        }

        if (null != effectObject)
        {
            // The position is set after spawning and after the despawn is scheduled, and only when
            // something was spawned.
            effectObject.position = position;
        }

        return effectObject;
    }

    public void Despawn(Effect effect, Transform effectObject, float delay = 0f )
    {
        switch (effect)
        {
            // 보스전 추가
            case Effect.CircleParticle:
                _effectPool_CollisonCircle.Despawn(effectObject, delay);
                break;

            case Effect.BrickBreakerParticle:
                _effectPool_CollisonBrick.Despawn(effectObject, delay);
                break;
            // 보스전 추가
            case Effect.StartParticle:
                _effectPool_CollisonStar.Despawn(effectObject, delay);
                break;

            case Effect.WallItemParticle:
                _effectPool_WallItem.Despawn(effectObject, delay);
                break;
            // ItemParticle and PlusImage both land in the default branch, which returns them to
            // the Etc pool.
            default:
                _effectPool_Etc.Despawn(effectObject, delay);
                break;
        }
    }
}
