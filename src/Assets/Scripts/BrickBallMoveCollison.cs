/*
 * Collider on the moving ball part of a BrickBallMove. A Ball hit disables it, so collection
 * happens once until OnEnable, and then calls GetBall. Touching Wall_Bottom destroys the brick
 * with a remove notice.
 */
using UnityEngine;

public class BrickBallMoveCollison : MonoBehaviour
{
    public BrickBallMove BrickBallMove;

    private void OnEnable()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Ball"))
        {
            GetComponent<BoxCollider2D>().enabled = false;
            BrickBallMove.GetBall();
        }
        else if(col.gameObject.tag.Equals("Wall_Bottom"))
        {
            BrickBallMove.DestroyBrick(true);
        }
    }
}
