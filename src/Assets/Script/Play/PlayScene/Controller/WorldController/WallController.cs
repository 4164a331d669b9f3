/*
 * Animates the three play-area walls: a looping start blink, a warning blink on the top wall, and
 * hiding the top wall on game over. Awake activates either the special or the normal wall set,
 * based on a selected special item, and takes its first three children as top, left and right. The
 * start loop runs until the first shot, and continue shows the top wall again.
 */
using System.Collections;
using UnityEngine;

public class WallController : MonoBehaviour
{
    /// <summary>
    /// Both the blink length and the spacing between the steps of the start loop, in seconds.
    /// </summary>
    const float START_ANIMATION_DEALY = 0.5f;
    public GameObject NormalWall;
    public GameObject SpecialWall;

    Wall _top;
    Wall _left;
    Wall _right;

    void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Play_Start, MessagePlayStart);
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Shot, MessagePlayBallShot);
        MessageManager.Instance.Subscribe(MessageID.Play_Warning, MessagePlayWarning);

        MessageManager.Instance.Subscribe(MessageID.Play_GameOver, MessagePlayGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_GameOver, MessagePlayGameOver);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayContinue);

        GameObject wall = null;
        // Only one wall set is activated. Its children must be ordered top, left, right and each
        // must carry a Wall component.
        if (UserManager.Instance.IsSelectedSpecialItem(SpecialItemID.Wall))
        {
            wall = SpecialWall;
        }
        else
        {
            wall = NormalWall;
        }
        wall.SetActive(true);

        _top    = wall.transform.GetChild(0).GetComponent<Wall>();
        _left   = wall.transform.GetChild(1).GetComponent<Wall>();
        _right  = wall.transform.GetChild(2).GetComponent<Wall>();
    }

    void MessagePlayStart(object sender, object data)
    {
        PlayStartAnimation();
    }

    void MessagePlayBallShot(object sender, object data)
    {
        StopStartAnimation();
    }

    void MessagePlayWarning(object sender, object data)
    {
        int stage = (int)data;

        // A stage of 0 stops the top wall's blink. Every other stage value makes it blink with a
        // 0.2 second period.
        switch (stage)
        {
            // 위험도 0
            case 0:
                _top.StopBlink();
                break;
            // 위험도 1
            default:
                _top.PlayBlink(0.2f, true);
                break;
        }
    }

    /// <summary>
    /// 게임 종료
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePlayGameOver(object sender, object data)
    {
        // The blink is stopped before hiding, so the wall is not left blinking if it is shown
        // again.
        _top.StopBlink();
        _top.gameObject.SetActive(false);
    }

    void MessagePlayContinue(object sender, object data)
    {
        _top.gameObject.SetActive(true);
    }

    /// <summary>
    /// 벽 깜빡임.
    /// </summary>
    void PlayStartAnimation()
    {
        StartCoroutine(StartAnimation());
    }

    /// <summary>
    /// With a 0.5 second step: left blinks at 0 s, right at 0.5 s, top at 1.0 s, all three at 2.0
    /// s, and all stop at 2.5 s. At 3.0 s the coroutine starts a new copy of itself, so it loops
    /// until StopStartAnimation is called.
    /// </summary>
    IEnumerator StartAnimation()
    {
        _left.PlayBlink(START_ANIMATION_DEALY);
        yield return new WaitForSeconds(START_ANIMATION_DEALY);

        _right.PlayBlink(START_ANIMATION_DEALY);
        yield return new WaitForSeconds(START_ANIMATION_DEALY);

        _top.PlayBlink(START_ANIMATION_DEALY);

        yield return new WaitForSeconds(START_ANIMATION_DEALY * 2);
        _left.PlayBlink(START_ANIMATION_DEALY);
        _right.PlayBlink(START_ANIMATION_DEALY);
        _top.PlayBlink(START_ANIMATION_DEALY);
        yield return new WaitForSeconds(START_ANIMATION_DEALY);
        _left.StopBlink();
        _right.StopBlink();
        _top.StopBlink();

        yield return new WaitForSeconds(START_ANIMATION_DEALY);
        // A new coroutine is started instead of looping inside this one, and the old one then
        // ends.
        PlayStartAnimation();
    }

    void StopStartAnimation()
    {
        // Stops every coroutine on this component, which ends the self-restarting start loop. The
        // blink stops below clear any blink that is still running.
        StopAllCoroutines();
        _left.StopBlink();
        _right.StopBlink();
        _top.StopBlink();
    }
}
