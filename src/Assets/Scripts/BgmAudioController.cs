/*
 * Holds a background-music player that survives scene loads, reachable through the static
 * reference Awake sets, and swaps clips by array index.
 */
using UnityEngine;

public class BgmAudioController : MonoBehaviour
{

    public static BgmAudioController _instance;
    public AudioSource bgmaudiosource;
    public AudioClip[] clips;

    public int index;
    void Awake ()
    {
        DontDestroyOnLoad(this.gameObject);
        _instance = this;
    }

    void Start () 
    {
        
    }
    public void UpdateVolume()
    {
        bgmaudiosource.volume = GameSetting.musicvolume;
    }

    public void Play(int index)
    {
        bgmaudiosource.Stop();
        this.index = index;
        // An index outside clips throws here, after playback has already stopped.
        bgmaudiosource.clip = clips[index];
        bgmaudiosource.Play();
    }
}
