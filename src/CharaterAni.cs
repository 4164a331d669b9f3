/*
 * Plays frame-by-frame sprite animations on this object's SpriteRenderer, loading one sprite from
 * Resources at each step, every delayTime seconds. The static AniType is shared by all instances;
 * a value of 0 to 3 requests an animation, and Update turns it into a running state of 10 to 13
 * with fresh counters. Each show method advances the frame and sets AniType back to 0 when it
 * finishes. On start the object disables itself if the SoundManager's ClickPoint is zero or less.
 */
using UnityEngine;

public class CharaterAni : MonoBehaviour
{
    SpriteRenderer Image;
    int AniCount;
    float AniTime;
    int loopCount;
    private Vector2 ChangePos;
    public float delayTime = 0.06f;
    /// <summary>
    /// Values 0 to 3 are requests matching CAC_TYPE, and 10 to 13 are the running states. Because
    /// the field is static, setting it affects every instance.
    /// </summary>
    public static int AniType;
    public enum CAC_TYPE { IDLE = 0, LEFT_RIGHT = 1, UP_DOWN = 2, RELOAD = 3 }

    void Start()
    {
        // Resets the shared state to the idle request, which also overrides any request made
        // before this instance started.
        AniType = 0;
        Image = this.gameObject.GetComponent<SpriteRenderer>();
        AniTime = Time.time;
        if(Singleton<SoundManager>.Instance.ClickPoint <= 0)
        {
           this.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Time.time is scaled time, so steps stop advancing while the time scale is zero.
        if (AniTime + delayTime < Time.time)
        {
            switch (AniType)
            {
                //기본 애니 
                case (int)CAC_TYPE.IDLE:
                    loopCount = 0;
                    AniCount = 1;
                    AniType = 10;
                    break;
                // 잡는 애니[오른쪽 drag]
                case (int)CAC_TYPE.LEFT_RIGHT:
                    loopCount = 0;
                    AniCount = 1;
                    AniType = 11;
                    break;
                // 잡는 애니[왼쪽 drag]
                case (int)CAC_TYPE.UP_DOWN:
                    loopCount = 0;
                    AniCount = 1;
                    AniType = 12;
                    break;
                // 잡는 애니[발사]
                case (int)CAC_TYPE.RELOAD:
                    loopCount = 0;
                    AniCount = 1;
                    AniType = 13;
                    break;
                // 기본
                case 10:
                    Ani_HI_Show();
                    break;
                // 오른쪽 Drag
                case 11:
                    Ani_Right_Show();
                    break;
                // 왼쪽 Drag
                case 12:
                    Ani_Leftt_Show();
                    break;
                // 발사
                case 13:
                    Ani_Reload_Show();
                    break;
            
            }

            // The timer restarts after every step, including request steps, so each animation
            // waits one delay before showing its first frame.
            AniTime = Time.time;
        }
    }
    /// <summary>
    /// Plays frames 1 to 40 once and then sets the idle request again, so the idle animation
    /// repeats.
    /// </summary>
    void Ani_HI_Show()
    {
        Image.sprite = Resources.Load<Sprite>("Textures/CharacterAni/0/A_HI" + AniCount);
        AniCount++;
        if (AniCount > 40)
        {
            AniType = 0;
        }
    }
    /// <summary>
    /// Loops frames 1 to 7. After the third loop loopCount reaches 3 and the idle request is set,
    /// so the animation plays three times, 21 frames in all.
    /// </summary>
    void Ani_Right_Show()
    {
        Image.sprite = Resources.Load<Sprite>("Textures/CharacterAni/1/A_Right" + AniCount);
        AniCount++;
        if (AniCount > 7)
        {
            loopCount++;
            AniCount = 1;
        }
        if (loopCount > 2)
        {
            AniType = 0;
        }
    }
    void Ani_Leftt_Show()
    {
        Image.sprite = Resources.Load<Sprite>("Textures/CharacterAni/2/A_Leftt" + AniCount);
        AniCount++;
        if (AniCount > 7)
        {
            loopCount++;
            AniCount = 1;
        }
        if (loopCount > 2)
        {
            AniType = 0;
        }
    }
    void Ani_Reload_Show()
    {
        Image.sprite = Resources.Load<Sprite>("Textures/CharacterAni/3/A_Reload" + AniCount);
        AniCount++;
        if (AniCount > 7)
        {
            loopCount++;
            AniCount = 1;
        }
        if (loopCount > 2)
        {
            AniType = 0;
        }
    }

}
