/*
 * Picks the brick sprite, and the gauge sprite when Gage is set, by the colour index stored in
 * TempDataManager. The index must be valid for both arrays.
 */
using UnityEngine;

public class BrickColor : MonoBehaviour
{
    public Sprite[] BrickSprite;
    public Sprite[] GageSprite;
    public SpriteRenderer Gage;
    
    void Start()
    {
        int colorIndex = (int)TempDataManager.Instance.GetData(TempDataManager.Key.BrickColorIndex);
        GetComponent<SpriteRenderer>().sprite = BrickSprite[colorIndex];

        if(null != Gage)
        {
            Gage.sprite = GageSprite[colorIndex];
        }
    }
}
