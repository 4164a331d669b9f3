/*
 * Blinks the Image on the same object by cycling its alpha while bPlay is set; Stop returns it to
 * full opacity.
 */
using UnityEngine;

using UnityEngine.UI;

public class BlinkAnimation : MonoBehaviour 
{
	public bool bPlay = false;
	public Image targetImage;
	
	private float time = 0.0f;
	
	// Use this for initialization
	void Start() 
	{
		// StopWatch targetImage
		targetImage = gameObject.GetComponent<Image>();
		
		Init();
	}
	
	public void Init()
	{
		time = 0.0f;
		targetImage.color = new Color(1.0f,1.0f,1.0f,1.0f);		
	}
	
	public void Play()
	{
		bPlay = true;
	}
	
	public void Stop()
	{
		bPlay = false;
		Init();
	}
	
	// Update is called once per frame
	void Update() 
	{
		if(targetImage == null) {
			Debug.Log("targetImage is null");
			return;
		}
		

		if(bPlay == true)
		{
			UpdateAnimation();
		}
	}
	
	void UpdateAnimation()
	{
		// Alpha falls from 1 to 0.5 over the first half second, then jumps back to 0.5 and climbs
		// to 1; time 0.25 and time 0.75 both give 0.75.
		if(time < 0.5f)
		{
			targetImage.color = new Color(1.0f,1.0f,1.0f,1.0f - time);
		}
		else
		{
			targetImage.color = new Color(1.0f,1.0f,1.0f,time);
			if(time > 1.0f)
			{
				time = 0.0f;
			}
		}
		
		time += Time.deltaTime;
	}
}
