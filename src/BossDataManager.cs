/*
 * Loads boss definitions from JSON text assets and indexes them by boss id and by boss mode, and
 * caches per-boss stage data on first use. A boss's mode is found by matching its object name
 * against the base-id keys and parsing the longest match as a ModeType. The static helpers turn a
 * mode or letter plus an index into a boss id by adding the index to that mode's base id.
 * AddBossData inserts or updates a boss in the same indexes, and Reload rebuilds everything from
 * the assets.
 */
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class BossDataManager
{
    /// <summary>
    /// Declared before _bossBaseID, and static initializers run in textual order. This constructor
    /// therefore runs while _bossBaseID is still null, and Init's null check builds the table so
    /// LoadData can use it.
    /// </summary>
    public static BossDataManager Instance = new BossDataManager();

    public const int MaxBossDStage = 20;
    public const int MaxBossStage = 100;
    public const int MaxEditorBossStage = 150;

    public const int ContinueTurn = 3;

    /// <summary>
    /// Maps each mode name to the base of its id range, and ids are base plus index. For example,
    /// BossC with index 5 gives 3005.
    /// </summary>
    private static Dictionary<string, int> _bossBaseID = CreateBossBaseID();

    private bool _init;
    private Dictionary<string, BossStageData> _bossStageDataDic = new Dictionary<string, BossStageData>();
    private Dictionary<ModeType, List<BossData>> _bossListDataDic = new Dictionary<ModeType, List<BossData>>();
    private Dictionary<int, BossData> _bossDataDic = new Dictionary<int, BossData>();

    public BossDataManager()
    {
        Init();
    }

    private static Dictionary<string, int> CreateBossBaseID()
    {
        return new Dictionary<string, int>()
        {
            {"BossA", 1000},
            {"BossB", 2000},
            {"BossC", 3000},
            {"BossD", 4000},
            {"BossE", 5000},
            {"BossF", 6000},
            {"BossG", 7000},
            {"BossH", 8000},
            {"BossI", 9000},
            {"BossJ", 10000},
            {"BossK", 11000},
            {"BossL", 12000},
            {"BossM", 13000},
            {"BossN", 14000},
            {"BossO", 15000},
            {"BossP", 16000},
            {"BossQ", 17000},
            {"BossR", 18000},
            {"BossS", 19000},
            {"BossT", 20000},
            {"BossU", 21000},
            {"BossV", 22000},
            {"BossW", 23000},
            {"BossX", 24000},
            {"BossY", 25000},
            {"BossZ", 26000},
            {"BossStorage", 100000}
        };
    }

    /// <summary>
    /// Runs once per instance; Reload is how the assets are read again.
    /// </summary>
    public void Init()
    {
        if (_init)
        {
            return;
        }

        _init = true;

        if (_bossBaseID == null)
        {
            _bossBaseID = CreateBossBaseID();
        }

        LoadData();
    }

    private void LoadData()
    {
        // Each text asset under Resources/Datas/BossInfo is deserialized as one BossData.
        var list = Resources.LoadAll<TextAsset>("Datas/BossInfo");

        foreach (var textAsset in list)
        {
            var resultData = JsonReader.Deserialize<BossData>(textAsset.text);

            // When two assets share a BossID, the one read first is kept and the other is only
            // logged.
            if (!_bossDataDic.ContainsKey(resultData.BossID))
            {
                _bossDataDic.Add(resultData.BossID, resultData);
            }
            else
            {
                Debug.Log("enumerator.Current:" + textAsset + " " + resultData);
            }
        }

        var enumerator = _bossDataDic.GetEnumerator();

        while (enumerator.MoveNext())
        {
            var bossData = enumerator.Current.Value;

            string bossType = string.Empty;

            foreach (var name in _bossBaseID.Keys)
            {
                // 가장 긴 키가 이김 (BossStorage 가 BossS 에 먼저 걸리지 않게)
                if (bossData.ObjectName.Contains(name) && name.Length > bossType.Length)
                {
                    bossType = name;
                }
            }

            // If no key occurs in the object name, bossType stays empty and Enum.Parse throws.
            // Every boss object name therefore has to contain one of the keys.
            ModeType modeType = (ModeType)System.Enum.Parse(typeof(ModeType), bossType);
            List<BossData> dataList = null;

            if (!_bossListDataDic.TryGetValue(modeType, out dataList))
            {
                dataList = new List<BossData>();
                _bossListDataDic.Add(modeType, dataList);
            }

            dataList.Add(bossData);
        }
    }

    /// <summary>
    /// Looks the boss up by id. A new one is built from the given fields and added to both indexes.
    /// An existing one only has its HP, ball counts and turn overwritten, keeping its type and
    /// number.
    /// </summary>
    public void AddBossData(BossData data)
    {
        var bossData = GetBossData(data.BossID);

        if (bossData == null)
        {
            bossData = new BossData()
            {
                Type = data.Type,
                Number = data.Number,
                HP = data.HP,
                StartBallCount = data.StartBallCount,
                PlusBallCount = data.PlusBallCount,
                Turn = data.Turn
            };
            
            Debug.Log("논두렁");
            string bossType = string.Empty;

            foreach (var name in _bossBaseID.Keys)
            {
                // 가장 긴 키가 이김 (BossStorage 가 BossS 에 먼저 걸리지 않게)
                if (bossData.ObjectName.Contains(name) && name.Length > bossType.Length)
                {
                    bossType = name;
                }
            }

            ModeType modeType = (ModeType) System.Enum.Parse(typeof(ModeType), bossType);
            List<BossData> dataList = null;

            if (!_bossListDataDic.TryGetValue(modeType, out dataList))
            {
                dataList = new List<BossData>();
                _bossListDataDic.Add(modeType, dataList);
            }

            dataList.Add(bossData);
            _bossDataDic.Add(bossData.BossID, bossData);
        }
        else
        {
            bossData.HP = data.HP;
            bossData.StartBallCount = data.StartBallCount;
            bossData.PlusBallCount = data.PlusBallCount;
            bossData.Turn = data.Turn;
        }
    }

    public BossData GetBossData(int bossID)
    {
        BossData data = null;
        _bossDataDic.TryGetValue(bossID, out data);

        return data;
    }

    public void RemoveAllBossStageData()
    {
        _bossStageDataDic.Clear();
    }

    /// <summary>
    /// Loads and caches stage data on first request. RemoveBossStageData and RemoveAllBossStageData
    /// drop entries, so the next call reads the asset again.
    /// </summary>
    public BossStageData GetBossStageData(string bossName)
    {
        BossStageData bossStageData = null;

        if (!_bossStageDataDic.TryGetValue(bossName, out bossStageData))
        {
            bossStageData = LoadBossStageData(bossName);
            _bossStageDataDic.Add(bossName, bossStageData);
        }

        return bossStageData;
    }

    public void RemoveBossStageData(string bossName)
    {
        _bossStageDataDic.Remove(bossName);
    }

    private BossStageData LoadBossStageData(string bossName)
    {
        // Stage files are looked up by boss name under Resources/Datas/Boss.
        TextAsset textAsset = Resources.Load<TextAsset>("Datas/Boss/" + bossName);
        return JsonReader.Deserialize<BossStageData>(textAsset.text);
    }

    /// <summary>
    /// Returns null rather than an empty enumerator when the mode has no bosses, so callers must
    /// check. GetBossCount returns 0 in the same case.
    /// </summary>
    public IEnumerator GetBossEnumerator(ModeType modeType)
    {
        IEnumerator result = null;
        List<BossData> list = null;

        if (_bossListDataDic.TryGetValue(modeType, out list))
        {
            result = list.GetEnumerator();
        }

        return result;
    }

    public int GetBossCount(ModeType modeType)
    {
        int result = 0;
        List<BossData> list = null;

        if (_bossListDataDic.TryGetValue(modeType, out list))
        {
            result = list.Count;
        }

        return result;
    }

    /// <summary>
    /// Clears all three indexes, including cached stage data, and reads the assets again; _init is
    /// left as it is.
    /// </summary>
    public void Reload()
    {
        _bossStageDataDic.Clear();
        _bossListDataDic.Clear();
        _bossDataDic.Clear();
        LoadData();
    }

    /// <summary>
    /// Uses the mode's enum name as the key, so BossC gives 3000. A mode with no entry falls back
    /// to 1000, the same base as BossA.
    /// </summary>
    public static int GetBaseID(ModeType type)
    {
        int value;
        if (!_bossBaseID.TryGetValue(type.ToString(), out value))
        {
            value = 1000;
        }
        return value;
    }

    /// <summary>
    /// Expects only the letter part and prefixes Boss, so C gives 3000. Passing BossC would look up
    /// BossBossC and fall back to 1000.
    /// </summary>
    public static int GetBaseID(string type)
    {
        int value;
        if (!_bossBaseID.TryGetValue("Boss" + type, out value))
        {
            value = 1000;
        }
        return value;
    }

    /// <summary>
    /// Base id plus index, with the same 1000 fallback, so an unknown mode with index 7 gives 1007.
    /// </summary>
    public static int GetBossID(ModeType type, int index)
    {
        int value;
        if (!_bossBaseID.TryGetValue(type.ToString(), out value))
        {
            value = 1000;
        }
        return value + index;
    }

    public static int GetBossID(string type, int index)
    {
        int value;
        if (!_bossBaseID.TryGetValue("Boss" + type, out value))
        {
            value = 1000;
        }

        return value + index;
    }
}
