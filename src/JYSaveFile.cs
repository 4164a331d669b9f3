using UnityEngine;

public class JYSaveFile : Singleton<JYSaveFile>
{
    // 게임 시작 버튼 누른 횟수 (전면 광고 간격)
    public int GamePlayClickCount
    {
        // Read from PlayerPrefs on every access. Returns 0 when the key was never set.
        get { return PlayerPrefs.GetInt("GamePlayClickCount", 0); }
        set { PlayerPrefs.SetInt("GamePlayClickCount", value); }
    }
}
