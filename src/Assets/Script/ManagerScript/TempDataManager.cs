/*
 * Static key/value store for handing values from one scene to the next. PushData overwrites,
 * GetData returns a default when nothing was pushed so callers can unbox directly, and PopData
 * reads and then removes the value.
 */
using System.Collections.Generic;

// 씬 사이에 넘기는 임시 데이터
public class TempDataManager
{
	public static TempDataManager Instance = new TempDataManager();

	public enum Key
	{
		Mode,
		BossID,
		BrickColorIndex,
		PausePopup
	}

	private Dictionary<TempDataManager.Key, object> _dataDic = new Dictionary<TempDataManager.Key, object>();

	public void PushData(TempDataManager.Key key, object data)
	{
		this._dataDic[key] = data;
	}

	// 값이 없으면 기본값 (Mode = ModeType.None, 나머지 = 0): 호출부가 바로 언박싱함
	public object GetData(TempDataManager.Key key)
	{
		object data = null;
		if (this._dataDic.TryGetValue(key, out data))
		{
			return data;
		}
		if (key == TempDataManager.Key.Mode)
		{
			return ModeType.None;
		}
		// Every key except Mode falls back to boxed int 0, which suits the (int) casts used by
		// callers.
		return 0;
	}

	/// <summary>
	/// A missing key still returns the default, and the Remove call is then a no-op.
	/// </summary>
	public object PopData(TempDataManager.Key key)
	{
		object data = this.GetData(key);
		this._dataDic.Remove(key);
		return data;
	}
}
