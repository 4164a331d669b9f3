using UnityEngine;

/// <summary>
/// 맵툴 보드 (스테이지 오브젝트 프리팹 경로는 게임에서도 사용)
/// </summary>
public class MTool_BoardController : MonoBehaviour
{
    /// <summary>
    /// 블록 크기별 스테이지 오브젝트 프리팹 폴더 (Resources 경로, '/' 로 끝남)
    /// </summary>
    public static string GetStageObjectsPath(BlockItemType type, string objectName)
    {
        // Every path ends with '/', so callers append the prefab name directly. TwoByThree maps to
        // the 3x2 folder. OneByOne and any other type fall back to 1x1.
        switch (type)
        {
            case BlockItemType.TwoByTwo:
                return "Prefabs/StageObjects/2x2/";
            case BlockItemType.TwoByThree:
                return "Prefabs/StageObjects/3x2/";
            case BlockItemType.ThreeByThree:
                return "Prefabs/StageObjects/3x3/";
            case BlockItemType.Figure:
                return "Prefabs/StageObjects/Figure/";
            case BlockItemType.Mega:
                return "Prefabs/StageObjects/Mega/";
            default:
                return "Prefabs/StageObjects/1x1/";
        }
    }
}
