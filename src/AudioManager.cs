/*
 * Keeps one object alive with two AudioSources: one for looping background music and one for
 * one-shot sound effects. Awake builds a map from clip name to index over the Sounds array and
 * restores both volumes from PlayerPrefs, and Start then plays the BGM_Test track. Each play call
 * turns the SoundName into a string with GetSoundName, looks that string up in the map and indexes
 * Sounds with the result. So every enum value that gets played needs a clip with exactly that
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : Singleton<AudioManager>
{
    public enum SoundName
    {
        ButtonClick,
        NPCHitItem,
        NPCHitScore,
        BGM_Test,
        Death,
        Jump,
        Land,
        CountDown,
        HugeStone,
        Plat,

    }

    public AudioClip[] Sounds;
    private Dictionary<string, int> soundMap = new Dictionary<string, int>();
    private AudioSource audio;//音乐声源
    private AudioSource audio_SE;

    private float sevol = 1f;
    private float bgmvol = 1f;
    /// <summary>
    /// Only stored here; each PlaySE call reads it, so a change affects the next effect and not one
    /// already playing.
    /// </summary>
    public float VolumeSE
    {
        get { return sevol; }
        set { sevol = value; }
    }
    public float VolumeBGM
    {
        get { return bgmvol; }
        set
        {
            bgmvol = value;
            if (audio != null)
            {
                audio.volume = bgmvol;
            }
        }
    }
    void Awake()
    {
        // Keeps the object, both sources and the name map across scene loads.
        DontDestroyOnLoad(this.gameObject);
        audio = this.gameObject.AddComponent<AudioSource>();//添加一个音乐声源组件
        audio_SE = this.gameObject.AddComponent<AudioSource>();//添加一个音乐声源组件
        audio.playOnAwake = false;//唤醒时不自动播放
        if (Sounds != null)
        {
            for (int i = 0; i < Sounds.Length; i++)
            {
                // Add throws if two clips share a name, and a null slot throws on .name, so Sounds
                // must hold distinct, non-null clips.
                soundMap.Add(Sounds[i].name, i);
            }
        }
        // Runs after both sources exist so that the VolumeBGM setter reaches the music source;
        // each volume defaults to 1 when nothing was saved.
        VolumeBGM = PlayerPrefs.GetFloat("Setting_BGM", 1);
        VolumeSE = PlayerPrefs.GetFloat("Setting_SE", 1);
    }
    // Use this for initialization
    void Start()
    {

        Singleton<AudioManager>.Instance.PlayBGM(SoundName.BGM_Test, true);
    }

    public void PlaySE(SoundName name)
    {
        // A volume of exactly zero skips playback; other values play at VolumeSE.
        if (VolumeSE != 0)
        {
            audio_SE.PlayOneShot(Sounds[soundMap[GetSoundName(name)]], VolumeSE);
        }
    }
    public void PlayBGM(SoundName name, bool loop = true)
    {
        // A SoundName whose string has no clip in the map throws KeyNotFoundException here.
        audio.clip = Sounds[soundMap[GetSoundName(name)]];
        audio.Play();
        audio.volume = bgmvol;
        audio.loop = loop;
    }
    public void PauseBGM()
    {
        // Guards the case where no BGM clip has been assigned yet.
        if (audio.clip != null)
            audio.Pause();
    }
    public void StopBGM()
    {
        if (audio.clip != null)
            audio.Stop();
    }
    public string GetSoundName(SoundName name)
    {
        string strname = string.Empty;
        switch (name)
        {
            case SoundName.ButtonClick:
                strname = "ButtonClick"; //按钮音效
                break;
            case SoundName.NPCHitItem:
                strname = "NPCHitItem";
                break;
            case SoundName.NPCHitScore:
                // The map lookup is case-sensitive, so the clip for NPCHitScore must carry this
                // exact casing.
                strname = "NPChitScore";//NPC收集到金币音效
                break;
            case SoundName.BGM_Test:
                strname = "BGM_Test";//背景音乐
                break;
            case SoundName.Death:
                strname = "Death";
                break;
            case SoundName.Jump:
                strname = "Jump";
                break;
            case SoundName.Land:
                strname = "Land";
                break;
            case SoundName.CountDown:
                strname = "CountDown";
                break;
            case SoundName.HugeStone:
                strname = "HugeStone";
                break;
            case SoundName.Plat:
                strname = "Plat";
                break;
            default:
                break;
        }
        return strname;
    }
    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    private void OnBGMValumeChange(float vol)
    {
        VolumeBGM = vol;
    }
    private void OnSEValumeChange(float vol)
    {
        VolumeSE = vol;
    }
}
