// Stand-in for UnityEngine's AudioSource and AudioClip: nothing is heard; a clip "plays" for its length (no Unity here).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	// isPlaying stays true for the clip's length of unscaled time (audio ignores Time.timeScale), or while looping.
	public class AudioSource : Behaviour
	{
		bool _playing;
		float _start, _pausedAt = -1f, _oneShotEnd = -1f;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		static float Now { get { return Time.unscaledTime; } }
		float Elapsed { get { return (_pausedAt >= 0f ? _pausedAt : Now) - _start; } }
		public bool isPlaying
		{
			get { return (_playing && _pausedAt < 0f && clip != null && (loop || Elapsed < clip.length)) || Now < _oneShotEnd; }
		}
		public float time
		{
			get { return !_playing || clip == null ? 0f : loop ? Elapsed % clip.length : Mathf.Min(Elapsed, clip.length); }
			set { _start = (_pausedAt >= 0f ? _pausedAt : Now) - value; }
		}
		public void Play() { _playing = true; _pausedAt = -1f; _start = Now; }
		public void Stop() { _playing = false; _pausedAt = -1f; _oneShotEnd = -1f; }
		public void Pause() { if (_playing && _pausedAt < 0f) _pausedAt = Now; }
		public void UnPause() { if (_pausedAt >= 0f) { _start += Now - _pausedAt; _pausedAt = -1f; } }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) _oneShotEnd = Mathf.Max(_oneShotEnd, Now + c.length); }
	}
}
