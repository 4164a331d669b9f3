/*
 * A gauge brick whose removal destroys its HP text. Only the first call marks it removed, sends
 * the remove message and deactivates the object one frame later instead of despawning it through
 * the factory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrickBossGage : BrickGage
{
    public string ObjectName;
    
    public override void RemoveBrick()
    {
        if (null != hpText)
        {
            Destroy(hpText.gameObject);
        }

        if (_isRemove)
        {
            return;
        }

        _isRemove = true;
        MessageManager.Instance.Send(MessageID.Play_Brick_Remove, this, MessageID.Play_Brick_Remove);

        StartCoroutine(Remove());
    }
    
    IEnumerator Remove()
    {
        yield return null;
        
        gameObject.SetActive(false);
    }
}
