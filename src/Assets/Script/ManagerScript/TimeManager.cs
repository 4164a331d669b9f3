/*
 * Nested pause control over Unity's Time.timeScale. Each Pause adds to a counter and forces scale
 * 0, and only the Resume that brings the counter back to zero restores the stored scale. Example:
 * Pause, Pause, Resume leaves time stopped.
 */
using UnityEngine;

// Time.timeScale 관리: Pause/Resume 은 중첩 가능
public class TimeManager
{
	public static TimeManager Instance = new TimeManager();

	private int _pauseCount;

	private float _timeScale = 1f;

	public void Pause()
	{
		this._pauseCount++;
		Time.timeScale = 0f;
	}

	public void Resume()
	{
		// A Resume with no pending Pause is ignored, so the counter never goes negative.
		if (0 < this._pauseCount && --this._pauseCount == 0)
		{
			Time.timeScale = this._timeScale;
		}
	}

	/// <summary>
	/// Drops every pending pause and any custom scale at once.
	/// </summary>
	public void ResumeForce()
	{
		this._pauseCount = 0;
		this._timeScale = 1f;
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Only the stored value changes while paused; it takes effect when the last Resume runs.
	/// </summary>
	public void SetTimeScale(float timeScale)
	{
		this._timeScale = timeScale;
		if (this._pauseCount == 0)
		{
			Time.timeScale = timeScale;
		}
	}
}
