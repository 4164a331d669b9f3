/*
 * Moves this object sideways to follow a drag position broadcast through MessageManager. Awake
 * subscribes the handler, which acts only when the object is active and its name equals the sender
 * string. It converts the screen point to world space and keeps the current y and z.
 */
using UnityEngine;

public class BattleBrickControl : MonoBehaviour
{
    private const float ScreenWidth = 5.7f;

    SpriteRenderer _spriteRenderer;
    Vector3 _pos;
    Vector3 _originPos;
    
    void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Play_Touch_Drag_Battle_Control, MessagePlayTouchDragBattleControl);

        _originPos = transform.position;
        _spriteRenderer = GetComponent <SpriteRenderer>();
    }

    void MessagePlayTouchDragBattleControl(System.Object sender, System.Object data)
    {
        if (false == gameObject.activeSelf)
        {
            return;
        }

        string control = (string)(sender);

        // 본인 컨트롤 쳐야지 움직임
        if (false == gameObject.name.Equals(control))
        {
            return;
        }

        Vector2 pos = (Vector2)(data);

        Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

        // Clamps x to the range -1.64 to 1.64. A drag that maps to x = 2.3 is stored as 1.64,
        // while -0.5 passes through unchanged.
        if(position.x < -1.64f)
        {
            position.x = -1.64f;
        }
        else if(position.x > 1.64f)
        {
            position.x = 1.64f;
        }

        transform.position = new Vector3(position.x, transform.position.y, transform.position.z);
    }
}
