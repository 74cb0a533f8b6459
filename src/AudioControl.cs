/*
 * Plays music and one-shot sound effects from clips loaded from Resources/Audio, looked up by clip
 * name, and ties the two volumes to sliders and PlayerPrefs. Start builds the clip table, restores
 * the saved volumes (default 1) and applies them, and only then subscribes to the sliders. Until
 * Start has run, PlayMusic and PlaySound find no clip and do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioControl : MonoBehaviour
{
    public static AudioControl Instance;

    [HeaderAttribute("Music 音量")]
    public Slider MusicSlider;

    [HeaderAttribute("Sound 音量")]
    public Slider SoundSlider;

    [HeaderAttribute("Music 源")]
    public AudioSource MusicAudio;

    [HeaderAttribute("Sound 源")]
    public AudioSource SoundAudio;

    public delegate void PlayMusicCallback();

    Dictionary<string,AudioClip> audioDict= new Dictionary<string, AudioClip>();

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio");
  
        for (int i = 0; i < clips.Length; i++)
        {
            string name = clips[i].name;
            // Indexer assignment is used instead of Add, so clips that share a name keep the last
            // one loaded rather than throwing.
            audioDict[name] = clips[i];
        }


        float mv = 1;
        float sv = 1;

        if (PlayerPrefs.HasKey("MusicV"))
        {
            mv = PlayerPrefs.GetFloat("MusicV");
        }
        if (PlayerPrefs.HasKey("SoundV"))
        {
            sv = PlayerPrefs.GetFloat("SoundV");
        }

        // No listeners are attached yet, so these assignments trigger nothing; the two calls below
        // apply and save the volumes.
        MusicSlider.value = mv;
        SoundSlider.value = sv;

        ChangeMusicVolume(mv);
        ChangeSoundVolume(sv);

        MusicSlider.onValueChanged.AddListener(ChangeMusicVolume);
        SoundSlider.onValueChanged.AddListener(ChangeSoundVolume);
    }

    public void PlayMusic(string path, PlayMusicCallback _callback = null)
    {
        // An unknown name is ignored, and any music already playing carries on.
        if (audioDict.ContainsKey(path))
        {
            MusicAudio.clip = audioDict[path];

            // The callback fires after one clip length; stopping or replacing the music cancels the
            // pending coroutine.
            float time = MusicAudio.clip.length;
            MusicAudio.Play();
            StopAllCoroutines();
            StartCoroutine(PlayMusicAfter(time, _callback));
        }
    }

    IEnumerator PlayMusicAfter(float time, PlayMusicCallback _callback)
    {
        // WaitForSeconds uses scaled time, so a changed Time.timeScale shifts when the callback
        // fires relative to the clip.
        yield return new WaitForSeconds(time);

        if (_callback != null)
        {
            _callback();
        }
    }

    public void StopMusic()
    {
        MusicAudio.Stop();
        StopAllCoroutines();
    }

    public void PlaySound(string path)
    {
        if (audioDict.ContainsKey(path))
        {
            AudioClip aud = audioDict[path];
            SoundAudio.PlayOneShot(aud);
        }
    }

    public void StopSound()
    {
        SoundAudio.Stop();
    }
    /// <summary>
    /// 音乐的音量改变
    /// </summary>
    private void ChangeMusicVolume(float v)
    {
        MusicAudio.volume = v;
        PlayerPrefs.SetFloat("MusicV", v);
    }
    /// <summary>
    /// 音效的音量改变
    /// </summary>
    private void ChangeSoundVolume(float v)
    {
        SoundAudio.volume = v;
        PlayerPrefs.SetFloat("SoundV", v);
    }

}
