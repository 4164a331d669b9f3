/*
 * Keeps one resume slot for the last normal/item stage or boss stage and mirrors it to a JSON
 * file, loaded once when the static instance is built. The private Normal and Boss accessors
 * replace the slot with fresh data whenever the held data does not match the mode (and, for
 * bosses, the boss ID) read from TempDataManager. They also record the scene root that was active
 * then, and HasLastPlayedData stays false while that root lives. The per-brick and per-item
 * setters only change memory, so a Save, ArrangeNormalBricks, SetTurn or SetBossMoves call must
 * follow for the file to change. Clear drops both the slot and the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JsonFx.Json;
using UnityEngine;

// 마지막으로 플레이한 스테이지(이어하기) 저장. 한 슬롯: 노멀/아이템 판 또는 보스 스테이지 하나.
// 파일: Application.persistentDataPath/data_stage (JSON). 배틀 모드는 저장/복원하지 않음.
public class StageSaveManager
{
	/// <summary>
	/// Created at type initialisation, so the constructor's file read happens on first use of the
	/// class.
	/// </summary>
	public static StageSaveManager Instance = new StageSaveManager();

	private readonly string SAVE_PATH = Application.persistentDataPath + "/data_stage";

	/// <summary>
	/// Holds a NormalSaveData, a BossSaveData or null; never both kinds at once.
	/// </summary>
	private StageSaveManager.SaveData _data;

	// 데이터를 새로 만든 씬의 루트 오브젝트: 그 씬이 끝나기 전에는 이어하기 대상이 아님
	private GameObject _createdSceneRoot;

	/// <summary>
	/// Returns the slot as stored, without checking whether it belongs to the current mode; callers
	/// test HasLastPlayedData first.
	/// </summary>
	public StageSaveManager.SaveData Data
	{
		get
		{
			return this._data;
		}
	}

	/// <summary>
	/// Null when the slot is empty or holds normal data.
	/// </summary>
	public StageSaveManager.BossSaveData BossData
	{
		get
		{
			return this._data as StageSaveManager.BossSaveData;
		}
	}

	/// <summary>
	/// A missing file, unreadable text or failed parse all leave _data null, so the game simply
	/// starts without resume data.
	/// </summary>
	public StageSaveManager()
	{
		try
		{
			if (File.Exists(this.SAVE_PATH))
			{
				StageSaveManager.SaveFile file = JsonReader.Deserialize<StageSaveManager.SaveFile>(File.ReadAllText(this.SAVE_PATH));
				// If a file somehow held both slots, the normal one wins; Save only ever writes
				// one of them.
				this._data = (file.Normal != null) ? (StageSaveManager.SaveData)file.Normal : file.Boss;
			}
		}
		catch (Exception ex)
		{
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
	}

	/// <summary>
	/// Unboxes whatever scene data was pushed; with nothing pushed, TempDataManager returns
	/// ModeType.None.
	/// </summary>
	private ModeType CurrentMode
	{
		get
		{
			return (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode);
		}
	}

	/// <summary>
	/// Falls back to boxed 0 when no boss ID was pushed.
	/// </summary>
	private int CurrentBossID
	{
		get
		{
			return (int)TempDataManager.Instance.GetData(TempDataManager.Key.BossID);
		}
	}

	// 저장된 데이터가 지금 모드(보스면 같은 보스)의 것인지
	private bool IsCurrent(StageSaveManager.SaveData data)
	{
		// Example: a boss slot saved for boss 3 is not current while boss 5 is being played; a
		// normal slot passes for any boss ID because the cast below yields null.
		if (data == null || data.ModeType != this.CurrentMode)
		{
			return false;
		}
		StageSaveManager.BossSaveData boss = data as StageSaveManager.BossSaveData;
		return boss == null || boss.BossID == this.CurrentBossID;
	}

	public bool HasLastPlayedData()
	{
		// False within the scene that created the slot, so data built during this play is not
		// offered as a resume; Unity's overloaded null check makes a destroyed root compare equal
		// to null. Battle never resumes.
		return this._createdSceneRoot == null && this.CurrentMode != ModeType.Battle && this.IsCurrent(this._data);
	}

	private StageSaveManager.NormalSaveData Normal
	{
		get
		{
			// A mismatched or boss-typed slot is replaced in memory here; the file keeps the old
			// data until the next Save.
			if (!this.IsCurrent(this._data) || !(this._data is StageSaveManager.NormalSaveData))
			{
				this._data = new StageSaveManager.NormalSaveData() { ModeType = this.CurrentMode };
				// Marks this scene as the creator, which blocks HasLastPlayedData until the scene
				// root is gone.
				this._createdSceneRoot = GameSceneManager.Instance.GetCurrentRootScene();
			}
			return (StageSaveManager.NormalSaveData)this._data;
		}
	}

	private StageSaveManager.BossSaveData Boss
	{
		get
		{
			if (!this.IsCurrent(this._data) || !(this._data is StageSaveManager.BossSaveData))
			{
				// A fresh boss slot starts its move counter from the boss table's Turn value.
				this._data = new StageSaveManager.BossSaveData() { ModeType = this.CurrentMode, BossID = this.CurrentBossID, Moves = BossDataManager.Instance.GetBossData(this.CurrentBossID).Turn };
				this._createdSceneRoot = GameSceneManager.Instance.GetCurrentRootScene();
			}
			return (StageSaveManager.BossSaveData)this._data;
		}
	}

	public void SetNormalCurrentLine(int currentLine)
	{
		this.Normal.CurrentLine = currentLine;
	}

	/// <summary>
	/// Upserts one brick entry keyed by Number with a linear search; it does not write the file.
	/// </summary>
	public void SetNormalBrickInfo(int number, int rowIndex, BrickType brickType, Vector3 localPosition, float currentHp, bool isSideRemove, bool isRemove)
	{
		List<StageSaveManager.NormalBrickInfo> list = this.Normal.NormalBrickInfoList;
		StageSaveManager.NormalBrickInfo info = list.Find((StageSaveManager.NormalBrickInfo x) => x.Number == number);
		if (info == null)
		{
			info = new StageSaveManager.NormalBrickInfo() { Number = number };
			list.Add(info);
		}
		info.RowIndex = rowIndex;
		info.BrickType = brickType;
		info.PositionX = localPosition.x;
		info.PositionY = localPosition.y;
		info.CurrentHP = currentHp;
		// Keeps the highest HP seen for this brick. Example: calls with 10 then 7 leave MaxHP 10
		// and CurrentHP 7. A new entry starts at 0, so the first positive HP becomes the max.
		info.MaxHP = Mathf.Max(info.MaxHP, currentHp);
		info.IsSideRemove = isSideRemove;
		info.IsRemove = isRemove;
	}

	// 턴 끝: 없어진 벽돌을 지우고 저장
	public void ArrangeNormalBricks(int currentLine)
	{
		// Reading Normal once avoids repeating the current-slot check and keeps both writes on the
		// same object.
		StageSaveManager.NormalSaveData normal = this.Normal;
		normal.CurrentLine = currentLine;
		// Only fully removed bricks are pruned; side-removed entries stay in the list with their
		// flag.
		normal.NormalBrickInfoList.RemoveAll((StageSaveManager.NormalBrickInfo x) => x.IsRemove);
		this.Save();
	}

	public void SetTurn(int turn)
	{
		// May create a new boss slot first if the current one does not match the boss being
		// played.
		this.Boss.Turn = turn;
		this.Save();
	}

	public void SetBossMoves(int moves)
	{
		this.Boss.Moves = moves;
		this.Save();
	}

	/// <summary>
	/// Upserts the HP for a boss brick by Number; memory only until the next Save.
	/// </summary>
	public void SetBossBrickInfo(int number, float currentHp)
	{
		List<StageSaveManager.BossBrickInfo> list = this.Boss.BossBrickInfoList;
		StageSaveManager.BossBrickInfo info = list.Find((StageSaveManager.BossBrickInfo x) => x.Number == number);
		if (info == null)
		{
			info = new StageSaveManager.BossBrickInfo() { Number = number };
			list.Add(info);
		}
		info.CurrentHP = currentHp;
	}

	/// <summary>
	/// Upserts a boss item's removed flag by Number; memory only until the next Save.
	/// </summary>
	public void SetBossItemInfo(int number, bool isRemove)
	{
		List<StageSaveManager.BossItemInfo> list = this.Boss.BossItemInfoList;
		StageSaveManager.BossItemInfo info = list.Find((StageSaveManager.BossItemInfo x) => x.Number == number);
		if (info == null)
		{
			info = new StageSaveManager.BossItemInfo() { Number = number };
			list.Add(info);
		}
		info.IsRemove = isRemove;
	}

	public void Save()
	{
		// Nothing to write without a slot; battle data is never persisted even if it was created.
		if (this._data == null || this._data.ModeType == ModeType.Battle)
		{
			return;
		}
		try
		{
			// The two casts of one object leave exactly one field non-null, which tells the loader
			// which subclass was stored.
			StageSaveManager.SaveFile file = new StageSaveManager.SaveFile()
			{
				Normal = this._data as StageSaveManager.NormalSaveData,
				Boss = this._data as StageSaveManager.BossSaveData
			};
			File.WriteAllText(this.SAVE_PATH, JsonWriter.Serialize(file));
		}
		catch (Exception ex)
		{
			// Write failures are only logged; the in-memory slot stays as it was.
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
	}

	// 판이 끝났을 때 (게임 오버, 클리어): 이어하기 데이터 삭제
	public void Clear()
	{
		// _createdSceneRoot is left as is; the next Normal or Boss access replaces it along with
		// the new slot. File.Delete does not throw when the file is already absent.
		this._data = null;
		File.Delete(this.SAVE_PATH);
	}

	/// <summary>
	/// Fields shared by both slot kinds; BallCount is written by the play controller when it saves
	/// the stage.
	/// </summary>
	public class SaveData
	{
		public ModeType ModeType;
		public int BallCount;
	}

	/// <summary>
	/// Number is the key used by SetNormalBrickInfo; entries with IsRemove set are dropped at the
	/// end of each turn.
	/// </summary>
	public class NormalBrickInfo
	{
		public int Number;
		public int RowIndex;
		public BrickType BrickType;
		public float PositionX;
		public float PositionY;
		public float CurrentHP;
		public float MaxHP;
		public bool IsSideRemove;
		public bool IsRemove;
	}

	public class NormalSaveData : StageSaveManager.SaveData
	{
		/// <summary>
		/// Holds the turn (line) counter that the play controller restores as its turn, with a
		/// minimum of 1.
		/// </summary>
		public int CurrentLine;
		public int Score;
		/// <summary>
		/// Initialised so a fresh slot can be upserted into without a null check.
		/// </summary>
		public List<StageSaveManager.NormalBrickInfo> NormalBrickInfoList = new List<StageSaveManager.NormalBrickInfo>();
	}

	public class BossBrickInfo
	{
		public int Number;
		public float CurrentHP;
	}

	public class BossItemInfo
	{
		public int Number;
		public bool IsRemove;
	}

	/// <summary>
	/// Moves starts from the boss table; StartPositionX/Y hold the ball launch point saved at the
	/// end of a boss turn.
	/// </summary>
	public class BossSaveData : StageSaveManager.SaveData
	{
		public int BossID;
		public int Turn;
		public int Moves;
		public long Score;
		public float StartPositionX;
		public float StartPositionY;
		public List<StageSaveManager.BossBrickInfo> BossBrickInfoList = new List<StageSaveManager.BossBrickInfo>();
		public List<StageSaveManager.BossItemInfo> BossItemInfoList = new List<StageSaveManager.BossItemInfo>();
	}

	/// <summary>
	/// Wrapper written to disk so the JSON records which slot kind it holds; only one field is
	/// filled when saving.
	/// </summary>
	public class SaveFile
	{
		public StageSaveManager.NormalSaveData Normal;
		public StageSaveManager.BossSaveData Boss;
	}
}
