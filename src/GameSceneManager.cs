using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : Singleton<GameSceneManager>
{
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    // 씬마다 씬 이름과 같은 이름의 루트 오브젝트가 있음
    public GameObject GetCurrentRootScene()
    {
        return GameObject.Find("/" + SceneManager.GetActiveScene().name);
    }
}
