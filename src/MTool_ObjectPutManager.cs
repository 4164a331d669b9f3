using UnityEngine;

/// <summary>
/// 맵툴 오브젝트 배치 상태 (선택한 블록 크기, 오브젝트, 브러시)
/// </summary>
public class MTool_ObjectPutManager : MonoBehaviour
{
    /// <summary>
    /// Only the last one to wake is kept in Instance; nothing here resets it.
    /// </summary>
    public static MTool_ObjectPutManager Instance;

    public enum Input
    {
        ObjectPut,
        ObjectModify,
    }

    public enum Brush
    {
        Drawing,
        Erase,
    }

    public BlockItemType blockSizeType = BlockItemType.OneByOne;
    public Input InputType = Input.ObjectPut;
    public Brush BrushType = Brush.Drawing;
    public string SelectedObjectName = string.Empty;

    void Awake()
    {
        Instance = this;
    }
}
