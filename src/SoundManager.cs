/*
 * Plays looping background music on a dedicated child AudioSource, and short effects and voices on
 * pooled AudioSource objects. Clips are loaded lazily from Resources/Sounds/ by enum name on first
 * request and cached in two dictionaries. Each effect spawns a pooled source, plays the clip once
 * and despawns the source shortly after the clip ends; a cap limits how many play together unless
 * the call is forced. The mute state is persisted in PlayerPrefs and restored in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using PathologicalGames;
using DG.Tweening;

   
public class SoundManager : Singleton<SoundManager>
{
    #region 변수
    private const string AudioSourceObjectName = "AudioSource";
    private const string SoundDirectory = "Sounds/";

    Dictionary<BGM, AudioClip> _bgmDic = new Dictionary<BGM, AudioClip>();
    Dictionary<string, AudioClip> _audioDic = new Dictionary<string, AudioClip>();

    private AudioSource BGMSource = null;
    private bool _preLoad = false;
    private bool _mute;
    private bool _playingBGM;
    private SpawnPool _spawnPool;
    public bool IsPlayingBGM { get { return _playingBGM; } }

    public bool IsMute { get { return _mute; } }

    /// <summary>
    /// Non-forced sounds are dropped while the pool's Count is at or above this value.
    /// </summary>
    const int SOUND_PLAY_LIMIT_COUNT = 23;
    #endregion

    #region 타입
    /// <summary>
    /// Enum names are clip names: PlayBGM loads Sounds/ plus the name from Resources, and NONE only
    /// stops playback.
    /// </summary>
    public enum BGM
    {
        NONE,
        BGM_Danger,
    }

    /// <summary>
    /// These names double as clip names under Sounds/, because PlayFX passes fx.ToString() to
    /// PlaySound; VOICE names work the same way.
    /// </summary>
    public enum FX
    {
        FX_ButtonClick=0,
        FX_Coll_Brick,
        FX_Coll_Wall,
        FX_Fire_Ball,
        FX_GameOver,
        FX_Move_BrickBoard,
        FX_NewRecord,
        FX_PlusBall,
        FX_PlusItem,
        FX_Init_Ball,
        FX_PlayUI_ButtonClick,
        FX_Item_ItemA,
        FX_Item_ItemB,
        FX_Item_ItemC,
        FX_Item_ItemD,
        FX_Item_Wear,
        FX_RotationWall,
        FX_ObstacleBrick,
        FX_Slow,
        FX_Booming,
        FX_Line_damage,
        FX_Line_item,
        FX_Line_Booming,
    }

    public enum VOICE
    {
        VOICE_AllClear=0,
        VOICE_BallPlus,
        VOICE_Danger,
        VOICE_GameStart,
        VOICE_GameOver,
        VOICE_GlowBricks,
        VOICE_ItemGet,
        VOICE_MissionClear,
        VOICE_MissionFail,
        VOICE_Reload,

        VOICE_OneShotClear,
        VOICE_TwoShotClear,
        VOICE_TreeShotClear,
    }

    #endregion


    void Awake()
    {

        gameObject.AddComponent<AudioSource>();
        GameObject bgmObject = new GameObject();
        bgmObject.name = "BGMSource";
        BGMSource = bgmObject.AddComponent<AudioSource>();
        BGMSource.transform.parent = transform;

        // The pool is parented to this object, and sounds are spawned by the name AudioSource, so
        // the prefab at Prefabs/AudioSource must keep that name.
        _spawnPool = PoolManager.Pools.Create("SoundsSource", gameObject);
        GameObject prefab = Resources.Load<GameObject>("Prefabs/AudioSource");
        if(null != prefab)
        {
            _spawnPool.CreatePrefabPool(new PrefabPool(prefab.transform));
        }

        // Mute is restored before any sound can play, since PlaySound returns early while muted.
        if (1 == PlayerPrefs.GetInt("Mute", 0))
            SetMute(true);
    }

    public void PreLoad()
    {
        if (_preLoad)
            return;

        _preLoad = true;
    }

    /// <summary>
    /// Any cached entry is replaced, so calling this again reloads the clip.
    /// </summary>
    private void PreLoad_BGM(BGM bgm)
    {
        if (_bgmDic.ContainsKey(bgm))
            _bgmDic.Remove(bgm);

        _bgmDic.Add(bgm, Resources.Load<AudioClip>(SoundDirectory + bgm));
    }

    private void PreLoad_FX(string fileName)
    {
        if (_audioDic.ContainsKey(fileName))
            _audioDic.Remove(fileName);

        _audioDic.Add(fileName, Resources.Load<AudioClip>(SoundDirectory + fileName));
    }
    

    
    public void PlayBGM(BGM bgm)
    {
        // The current track always stops first, so PlayBGM(BGM.NONE) just silences the music.
        BGMSource.Stop();
        if (BGM.NONE != bgm)
        {
            AudioClip clip = null;
            if (!_bgmDic.TryGetValue(bgm, out clip))
            {
                PreLoad_BGM(bgm);
                if (!_bgmDic.TryGetValue(bgm, out clip))
                {
                    Debug.LogError("PlayBGM - Not Loaded:" + bgm);
                    return;
                }
            }

            BGMSource.clip = clip;
            BGMSource.loop = true;
		    BGMSource.Play ();

            _playingBGM = true;

            // While muted, the track starts and is paused at once, so SetMute(false) resumes it
            // through UnPause; _playingBGM is already true in that case.
            if (_mute)
            {
                BGMSource.Pause();
            }
        }
        
    }

    /// <summary>
    /// Restarts from the beginning whichever clip PlayBGM(bgm) last assigned.
    /// </summary>
    public void PlayBGM()
    {
        BGMSource.Play();
        _playingBGM = true;
    }

    public void UnPauseBGM()
    {
        BGMSource.UnPause();
    }

    public void PauseBGM()
    {
        BGMSource.Pause();
    }

    public void StopBGM()
    {
        BGMSource.Stop();
        _playingBGM = false;
    }

    public void PlayFX(FX fx, bool force=false)
    {
        PlaySound(fx.ToString(), force);
    }

    /// <summary>
    /// Voices always pass force, so they ignore the concurrency cap.
    /// </summary>
    public void PlayVoice(VOICE voice)
    {
        PlaySound(voice.ToString(), true);
    }

    private void PlaySound(string fileName, bool force = false)
    {
        if (_mute)
            return;

        // Example: when the pool's Count is 23, a non-forced effect is skipped without notice; at
        // 22 it plays.
        if (SOUND_PLAY_LIMIT_COUNT > _spawnPool.Count || force)
        {
            AudioClip clip = null;
            if (!_audioDic.TryGetValue(fileName, out clip))
            {
                PreLoad_FX(fileName);
                if (!_audioDic.TryGetValue(fileName, out clip))
                {
                    Debug.LogError("PlayFX - Not Loaded:" + fileName);
                    return;
                }
            }


            Transform audioSourceObject = _spawnPool.Spawn(AudioSourceObjectName);
            AudioSource audioSource = audioSourceObject.GetComponent<AudioSource>();

            if (null != audioSource)
            {
                audioSource.PlayOneShot(clip);
                // An empty tween acts as a timer lasting clip.length + 0.2 s, e.g. 1.5 s for a 1.3
                // s clip, and then despawns the source; SetUpdate(true) runs it on unscaled time,
                // so sources are still returned while Time.timeScale is 0.
                DOTween.To(x => { }, 0f, 0f, clip.length + 0.2f)
                    .SetUpdate(true)
                    .OnComplete(() =>
                        {
                            _spawnPool.Despawn(audioSourceObject);
                        }
                    )
                    .SetUpdate(true);
            }
        }
        
    }

    /// <summary>
    /// The choice is saved to PlayerPrefs under Mute as 1 or 0 for Awake to restore; muting pauses
    /// the music instead of stopping it.
    /// </summary>
    public void SetMute(bool mute)
    {
        _mute = mute;
        if (_mute)
        {
            PauseBGM();
            PlayerPrefs.SetInt("Mute", 1);
        }

        else
        {
            UnPauseBGM();
            PlayerPrefs.SetInt("Mute", 0);
        }
    }

    /// <summary>
    /// Stored in PlayerPrefs under ClickPoint; reading it returns 100 when nothing has been saved.
    /// </summary>
    public int ClickPoint
    {
        set
        {
            PlayerPrefs.SetInt("ClickPoint", value);
        }

        get
        {
            return PlayerPrefs.GetInt("ClickPoint", 100);
        }
    }
}
