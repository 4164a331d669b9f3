/*
 * Base for pooled bricks, holding the factory that despawns them, a grid number and row, a type
 * and a removal flag. OnEnable resets the flag and calls OnEnableImpl for subclass setup.
 * RemoveBrick sends the remove message and despawns after 0.02 seconds. DestroyBrick waits the
 * given delay, sends a destroy message with the position and optionally a remove message, then
 * runs DestroyBrickImpl and despawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrickBase : MonoBehaviour
{
    [HideInInspector]
    public BrickFactory BrickManager;

    public int Number;
    public int RowIndex;

    public BrickType BrickType;

    BoxCollider2D _collider;

    public enum LaserBoomType
    {
        None = 0,
        Vertical = 1,
        Horizontal = 2,
        Cross = 3,
        Vertical_2 = 4,
        Vertical_3 = 5,
        Vertical_4 = 6,
        Horizontal_2 = 7,
        Horizontal_3 = 8,
        Horizontal_4 = 9,
        Cross_2 = 10,
        Cross_3 = 11,
        Cross_4 = 12,
    }
    public LaserBoomType lagerBoomType = LaserBoomType.None;

    protected bool _isRemove = false;
    public bool IsRemove
    {
        get { return _isRemove; }
    }


    void OnEnable()
    {
        // The collider is fetched on enable rather than in Awake, so Intersects returns false
        // until the brick has been enabled once.
        _collider = GetComponent<BoxCollider2D>();
        _isRemove = false;

        OnEnableImpl();
    }

    public virtual void RemoveBrick()
    {
        if (false == _isRemove)
        {
            _isRemove = true;
            MessageManager.Instance.Send(MessageID.Play_Brick_Remove, this, MessageID.Play_Brick_Remove);
            BrickManager.Despawn(this, 0.02f);
        }
    }

    protected virtual void OnEnableImpl()
    {
    }

    public void DestroyBrick(bool removeNotice, float delay = 0f)
    {
        // The flag is set at once, so handlers that check IsRemove ignore the brick while the
        // delay runs.
        _isRemove = true;
        StartCoroutine(DestoryBirckCoroutine(removeNotice, delay));
    }

    IEnumerator DestoryBirckCoroutine(bool removeNotice, float delay)
    {
        yield return new WaitForSeconds(delay); 
        MessageManager.Instance.Send(MessageID.Play_Brick_Destroy, this, transform.position);

        if (removeNotice)
        {
            // Here the remove message carries Play_Brick_Destroy as its data, while RemoveBrick
            // passes Play_Brick_Remove, so the data differs between the two paths.
            MessageManager.Instance.Send(MessageID.Play_Brick_Remove, this, MessageID.Play_Brick_Destroy);
        }
        DestroyBrickImpl();
        BrickManager.Despawn(this);
    }

    protected virtual void DestroyBrickImpl()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag.Equals("Item_ItemBCheckor"))
        {
            DestroyBrick(true);
        }
    }

    public bool Intersects(BoxCollider2D col)
    {
        bool result = false;
        if (null != _collider)
        {
            result = _collider.bounds.Intersects(col.bounds);
        }
        return result;
    }
}
