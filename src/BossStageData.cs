using System.Collections.Generic;

// 보스 스테이지 배치 (Resources/Datas/Boss/<BossData.ObjectName>.json)
public class BossStageData
{
    /// <summary>
    /// The index lists point into the shared arrays of BossStageData, so several objects can reuse
    /// the same position or scale entries.
    /// </summary>
    public class StageObject
    {
        public string Name;                     // 오브젝트 프리팹 이름
        public List<int> PositionIndexes;       // Positions 안의 x 위치 (y = 다음 값)
        public List<int> ScaleTypeIndexes;      // ScaleTypes 안의 위치 (null = BlockItemType 0)
        public List<int> ScaleIndexes;          // Scales/Rotations 안의 위치 (-1 = 없음)
    }

    public class MoveAnimation
    {
        public int Index;                       // 오브젝트의 위치 인덱스
        public List<float> Value;               // from x, from y, to x, to y
        public float Duration;
    }

    public class RotateAnimation
    {
        public int Index;
        public float Duration;
    }

    public List<StageObject> Objects = new List<StageObject>();
    public List<int> ScaleTypes = new List<int>();
    public List<float> Positions = new List<float>();
    public List<float> Scales = new List<float>();
    /// <summary>
    /// Has no initializer, unlike the other lists, so it stays null when the JSON omits it.
    /// </summary>
    public List<float> Rotations;
    public int ControllObjectIndex = -1;        // BrickControl 을 붙일 위치 인덱스 (-1 = 없음)
    public List<MoveAnimation> MoveAnimations = new List<MoveAnimation>();
    public List<RotateAnimation> RotateAnimations = new List<RotateAnimation>();
}
