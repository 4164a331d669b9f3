/*
 * Turns game messages into visual feedback: Awake subscribes each handler to a MessageManager ID,
 * and each handler either asks EffectFactory for a pooled-style effect at a position, toggles
 * scene objects for background, warning and game-over states, or instantiates a prefab under this
 * transform. Message payloads are cast directly, so each sender must pass the type its handler
 * expects (Vector3, float, ModeType, TouchState or an object array). The _gameOver flag links the
 * handlers: both game-over messages set it, the boss continue message clears it, and while it is
 * set warning messages are ignored. The CharacterEffect preference, read once in Awake, suppresses
 * the optional particles.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class EffectController : MonoBehaviour
{
    /// <summary>
    /// Factory used for the short particle and image effects; PlayEffect returns the spawned
    /// object, which the plus-ball handler relies on.
    /// </summary>
    public EffectFactory EffectFactory;
    public GameObject GameOver;    
    public GameObject BottomWallEffect;
    public GameObject BottomWallWaningEffect;
    public GameObject BackgroundEffect;
    public GameObject BackgroundWarningEffect;
    public GameObject BackgroundBossEffect;
    public GameObject BoxCol;
    public GameObject horizontalBoomEffect;
    public GameObject verticalBoomEffect;
    public GameObject boomEffect;
    public GameObject barItemEffect;

    /// <summary>
    /// Set by either game-over message and cleared only by the continue message; blocks warning
    /// updates in between.
    /// </summary>
    private bool _gameOver;
    /// <summary>
    /// When false, only the optional particles are skipped; the CircleParticle on brick and
    /// ball-item hits still plays.
    /// </summary>
    bool _characterEffect = true;
    

    private void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Collison_Wall, MessagePlayEffectCollisonWall);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Collison_Brick, MessagePlayEffectCollisonBrick);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Collison_BallItem, MessagePlayEffectCollisonBallItem);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_BackgroundEffect, MessagePlayEffectBackgroundEffect);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Use_WallItem, MessagePlayEffectUseWallItem);
        MessageManager.Instance.Subscribe(MessageID.Play_GameOver, MessagePlayGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_GameOver, MessagePlayBossGameOver);
        // The boss-brick-arrival message shares the boss game-over handler, so it produces the
        // same game-over visuals.
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Brick_ArriveOver, MessagePlayBossGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Warning, MessagePlayWarning);
        MessageManager.Instance.Subscribe(MessageID.Play_Brick_Destroy, MessagePlayBrickDestroy);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayContinue);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_BoxCol, MessagePlayEffectBoxCol);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_PlusBall, MessagePlayEffectPlusBall);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Horizontal_Boom, MessagePlayEffectHorizontalBoom);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Vertical_Boom, MessagePlayEffectVerticalBoom);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Boom, MessagePlayEffectBoom);
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Bar_Item, MessagePlayEffectBarItem);

        // Stored values other than 1 disable the extra particles; with nothing stored the default
        // of 1 keeps them on.
        _characterEffect = (1 == PlayerPrefs.GetInt("CharacterEffect", 1));
    }

    private void MessagePlayEffectCollisonWall(object sender, object data)
    {
        if(_characterEffect == true)
        {
            EffectFactory.PlayEffect(EffectFactory.Effect.CircleParticle, (Vector3)data);
            EffectFactory.PlayEffect(EffectFactory.Effect.StartParticle, (Vector3)data);
        }
    }

    private void MessagePlayEffectCollisonBrick(object sender, object data)
    {
        EffectFactory.PlayEffect(EffectFactory.Effect.CircleParticle, (Vector3)data);
        if (_characterEffect == true)
        {
            EffectFactory.PlayEffect(EffectFactory.Effect.BrickBreakerParticle, (Vector3)data);
        }
    }

    private void MessagePlayEffectUseWallItem(object sender, object data)
    {
        if (_characterEffect == true)
        {
            EffectFactory.PlayEffect(EffectFactory.Effect.WallItemParticle, (Vector3)data);
        }
    }

    private void MessagePlayEffectCollisonBallItem(object sender, object data)
    {
        EffectFactory.PlayEffect(EffectFactory.Effect.CircleParticle, (Vector3)data);
        if (_characterEffect == true)
        {
            EffectFactory.PlayEffect(EffectFactory.Effect.ItemParticle, (Vector3)data);
        }
    }

    private void MessagePlayEffectBackgroundEffect(object sender, object data)
    {
        // Normal and Item modes show the regular background; every other ModeType shows the boss
        // background. The warning background is left untouched here.
        switch ((ModeType)data)
        {
            case ModeType.Normal:
            case ModeType.Item:
                BackgroundBossEffect.SetActive(false);
                BackgroundEffect.SetActive(true);
                break;
            default:
                BackgroundBossEffect.SetActive(true);
                BackgroundEffect.SetActive(false);
                break;
        }
       
    }

    /// <summary>
    /// Hides both bottom-wall variants so neither the normal nor the warning wall shows behind the
    /// game-over object.
    /// </summary>
    private void MessagePlayGameOver(object sender, object data)
    {
        BottomWallEffect.SetActive(false);
        BottomWallWaningEffect.SetActive(false);
        GameOver.SetActive(true);

        _gameOver = true;
    }

    private void MessagePlayBossGameOver(object sender, object data)
    {
        BottomWallEffect.SetActive(false);
        BottomWallWaningEffect.SetActive(false);
        GameOver.SetActive(true);

        _gameOver = true;
    }

    private void MessagePlayWarning(object sender, object data)
    {
        if (_gameOver == true)
        {
            return;
        }

        // Any TouchState other than Normal is treated as the warning state, swapping both the
        // bottom wall and the background to their warning versions.
        if ((TouchState)data == TouchState.Normal)
        {
            BottomWallEffect.SetActive(true);
            BottomWallWaningEffect.SetActive(false);
            BackgroundEffect.SetActive(true);
            BackgroundWarningEffect.SetActive(false);
            BackgroundBossEffect.SetActive(false);
        }
        else
        {
            BottomWallEffect.SetActive(false);
            BottomWallWaningEffect.SetActive(true);
            BackgroundEffect.SetActive(false);
            BackgroundWarningEffect.SetActive(true);
            BackgroundBossEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the normal, non-warning visuals and clears _gameOver so warnings are handled again;
    /// the boss background is not changed here.
    /// </summary>
    private void MessagePlayContinue(object sender, object data)
    {
        _gameOver = false;
        BottomWallEffect.SetActive(true);
        BottomWallWaningEffect.SetActive(false);
        BackgroundEffect.SetActive(true);
        BackgroundWarningEffect.SetActive(false);
        GameOver.SetActive(false);
        print("뀨뀨임");
    }

    /// <summary>
    /// Reuses the single BoxCol object rather than spawning one, so a second message before it
    /// hides moves it and starts another timed hide.
    /// </summary>
    private void MessagePlayEffectBoxCol(object sender, object data)
    {
        BoxCol.SetActive(true);
        BoxCol.transform.position = (Vector3)data;

        // The hide delay is the particle system's configured duration, read from the component on
        // BoxCol.
        StartCoroutine(DisableObject(BoxCol, BoxCol.GetComponent<ParticleSystem>().duration));
    }

    private void MessagePlayEffectPlusBall(object sender, object data)
    {
        // Expects an object array: element 0 is the Vector3 spawn position and element 1 the int
        // passed to PlusImage.Play.
        var value = data as object[];

        var effect = EffectFactory.PlayEffect(EffectFactory.Effect.PlusImage, (Vector3)value[0]);
        var plusImage = effect.GetComponent<PlusImage>();
        plusImage.Play((int)value[1]);        
    }

    private void MessagePlayBrickDestroy(object sender, object data)
    {
        if (_characterEffect == true)
        {
            EffectFactory.PlayEffect(EffectFactory.Effect.BrickBreakerParticle, (Vector3)data);
        }
    }

    /// <summary>
    /// Deactivates the target after the given number of seconds of scaled time.
    /// </summary>
    IEnumerator DisableObject(GameObject target, float delay)
    {
        yield return new WaitForSeconds(delay);
        target.SetActive(false);
    }
    

    void MessagePlayEffectHorizontalBoom(object sender, object data)
    {
        // Payload is only the row's y value; the effect is centred at world x 0.
        float posY = (float)data;
        GameObject horizontalBoom = Instantiate(horizontalBoomEffect);
        horizontalBoom.transform.parent = this.transform;
        horizontalBoom.transform.position = new Vector3(0, posY, 0);
    }

    void MessagePlayEffectVerticalBoom(object sender, object data)
    {
        // Payload is the column's x value; the effect is shifted 0.13 to the right and 0.61 below
        // the y it was instantiated at, keeping the prefab's own vertical placement.
        float posX = (float)data + 0.13f;
        GameObject verticalBoom = Instantiate(verticalBoomEffect);
        verticalBoom.transform.parent = this.transform;
        verticalBoom.transform.position = new Vector3(posX, verticalBoom.transform.position.y - 0.61f, 0);
    }

    void MessagePlayEffectBoom(object sender, object data)
    {
        GameObject boom = Instantiate(boomEffect);
        boom.transform.parent = this.transform;
        boom.transform.position = (Vector3)data;
    }

    void MessagePlayEffectBarItem(object sender, object data)
    {
        GameObject barItem = Instantiate(barItemEffect);
        barItem.transform.parent = this.transform;
        barItem.transform.position = (Vector3)data;
    }
}
