/*
 * Obstacle brick that plays a sound when a ball hits it and, outside the MapTool scene,
 * deactivates itself once its y drops below -2.2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 장애물 브릭 
/// </summary>
public class BrickObstacle : MonoBehaviour 
{
    private void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag.Equals("Ball"))
		{
			Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ObstacleBrick);
        }
	}

	private void Update()
	{
		if (SceneManager.GetActiveScene().name != "MapTool")
		{
			if (transform.position.y < -2.2f)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
