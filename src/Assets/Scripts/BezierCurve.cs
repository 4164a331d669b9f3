/*
 * Moves a target transform along a cubic Bezier curve through four local-space control points.
 * Update advances it while bMove is set, either by StartMove or by the F1 key, adding deltaTime
 * times speed to time each frame. Once time reaches 1 the move stops and time resets to 0.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
    public delegate void BezierCallback();
    private BezierCallback mCallback = null;

    public bool bMove = false;

    public Vector3 pt0;
    public Vector3 pt1;
    public Vector3 pt2;
    public Vector3 pt3;

    public Transform target;

    public float time;

    public float speed;

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.F1))
        {
            bMove = true;
        }

        if (bMove)
        {
            UpdateMove();
        }
    }

    public void StartMove(BezierCallback callback)
    {
        mCallback = callback;
        bMove = true;
    }

    void UpdateMove()
    {
        time += Time.deltaTime * speed;
        target.localPosition = GetPointOnBezierCurve(pt0, pt1, pt2, pt3, time);

        if(time >= 1f)
        {
            bMove = false;
            time = 0f;

            // Only a StartMove that passed a callback hides this object, sends the effect message
            // with the target's world position and schedules the callback 0.8 seconds later. The
            // F1 path just stops.
            if(null != mCallback)
            {
                this.gameObject.SetActive(false);
                // 이펙트 표현
                MessageManager.Instance.Send(MessageID.Play_Effect_Bar_Item, this, target.position);

                Invoke("DelayCallBack", 0.8f);
            }
        }
    }

    private void DelayCallBack()
    {
        if(null != mCallback)
        {
            mCallback();
        }
    }
    
    private Vector3 GetPointOnBezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        float nt = 1.0f - t;
        float tt = t * t;
        float ntnt = nt * nt;

        float ttt = tt * t;
        float ntntnt = ntnt * nt;
        
        // This is the Bernstein form of the curve. At t = 0.5 the weights on p0 to p3 are 0.125,
        // 0.375, 0.375 and 0.125.
        Vector3 pos = ntntnt * p0 +
                    3.0f * ntnt * t * p1 +
                    3.0f * nt * tt * p2 +
                    ttt * p3;

        return pos;
    }
}
