/*
 * Works like the five-look ball but cycles through three child objects. Init shows only the first,
 * and Fire shows one per shot number before firing.
 */
using UnityEngine;

public class CharacterVarious02 : CharacterNormal 
{
    public override void Init()
    {
        // 참조용 오브젝트들 모두 비활성화...
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);

        // 초기상태는 1번만 쓰기로 함...
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public override void Fire(float angle, int shotNumber)
    {
        // 참조용 오브젝트들 모두 비활성화...
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);

        // Shot 1 shows child 0, shot 3 gives -1 and wraps to child 2, and shot 4 shows child 0
        // again. At least three children are needed.
        int onObjectNumber = shotNumber % 3 - 1;
        if (0 > onObjectNumber)
            onObjectNumber = 2;

        transform.GetChild(onObjectNumber).gameObject.SetActive(true);

        Fire(angle);
    }
}
