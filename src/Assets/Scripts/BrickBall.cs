/*
 * A brick that holds a ball item as the first child of its Ball transform. SetBall sends the ball
 * ID and the Ball transform with the item-create message. A hit from an object tagged Ball
 * detaches that child, collects it through CharacterItem.Get and removes the brick. Destroying the
 * brick detaches the child and calls DestroyBallItem on it instead.
 */
using UnityEngine;

public class BrickBall : BrickBase
{
    public Transform Ball;

    public void SetBall(CharacterID ballID)
    {
        object datas = new object[]
        {
            ballID,
            Ball
        };

        MessageManager.Instance.Send(MessageID.Play_Ball_Item_Create, this, datas);
    }

    public void GetBall()
    {
        // Ball must have at least one child here, because GetChild(0) throws otherwise.
        Transform t = Ball.GetChild(0);
        t.SetParent(null);

        CharacterItem item = t.GetComponent<CharacterItem>();
        if(null != item)
        {
            item.Get();
        }
        else
        {
            Debug.LogError("Not BallItem !!" + t.name);
        }

        RemoveBrick();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (IsRemove)
            return;

        if (col.gameObject.tag.Equals("Ball"))
        {
           GetBall();
        }
    }

    protected override void DestroyBrickImpl()
    {
        Debug.Log("DestroyBrickImpl:" + name);

        Transform t = Ball.GetChild(0);
        t.SetParent(null);

        CharacterItem item = t.GetComponent<CharacterItem>();
        if (null != item)
        {
            Debug.Log("DestroyBallItem");
            item.DestroyBallItem();
        }
    }
}
