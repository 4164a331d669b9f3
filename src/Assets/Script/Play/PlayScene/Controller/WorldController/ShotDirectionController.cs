/*
 * Chooses between the normal aim trajectory (ShotDirection1) and the rotating one (ShotDirection2)
 * by setting their Use flags. The choice depends on the equipped ball, on battle mode with the
 * battle ball, and on the two-shot message. Start applies the equipped ball first and the
 * battle-mode override second, and a boss continue reapplies the equipped-ball rule.
 */
using UnityEngine;

public class ShotDirectionController : MonoBehaviour
{
    public const float CHECK_WELL_Y_POS = -1.9f;
    public ShotDirection ShotDirection1;                        // 기존 궤적
    public ShotDirectionRotate ShotDirection2;                  // 회전궤적
    public BattleObjectController battleObjectController;

    private void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Play_Ball_Twoshot_Enable, MessagePlayBallTwoshotEnable);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayContinue);
        MessageManager.Instance.Subscribe(MessageID.Play_Boss_Continue, MessagePlayContinue);
    }

    /// <summary>
    /// The order matters: CheckBattleBall runs after CheckShotDirection, so in battle mode a
    /// Character_002 battle ball overrides the defaults just set.
    /// </summary>
    private void Start()
    {
        CheckShotDirection();
        CheckBattleBall();
    }

    void CheckBattleBall()
    {
        // Without a battle controller assigned, no override is applied.
        if (battleObjectController == null)
            return;

        if ((ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode) == ModeType.Battle)
        {
            switch (battleObjectController.battleBallID)
            {
                // 회전탄
                case CharacterID.Character_002:
                    ShotDirection1.Use = false;
                    ShotDirection2.Use = true;
                    break;
                default:
                    break;
            }
        }
    }

    void MessagePlayContinue(object sender, object data)
    {
        CheckShotDirection();
    }

    void MessagePlayBallTwoshotEnable(object sender, object data)
    {
        int round = (int)data;

        Debug.Log("MessagePlayBallTwoshotEnable:" + round + "    GameObject Name: " + name );

        // Round 1 switches to the rotating trajectory; every other round value restores the normal
        // one.
        if (1 == round)
        {
            ShotDirection1.Use = false;
            ShotDirection2.Use = true;
        }
        else
        {
            ShotDirection1.Use = true;
            ShotDirection2.Use = false;
        }
    }

    void CheckShotDirection()
    {
        // Both trajectory objects are deactivated here, whatever the ball.
        ShotDirection1.gameObject.SetActive(false);
        ShotDirection2.gameObject.SetActive(false);

        CharacterID currentBall = UserManager.Instance.CurrentBallID;
        // For Character_002 the Use flags are left as they were. Every other ball gets the normal
        // trajectory.
        switch (currentBall)
        {
            // 회전탄
            case CharacterID.Character_002:
                break;
            default:
                ShotDirection1.Use = true;
                ShotDirection2.Use = false;
                break;
        }
    }
}
