/*
 * Plays sound effects through one AudioSource. Awake keeps the object across scene loads and
 * stores it as the instance. Play puts clips[index] in as the current clip, and UpdateVolume
 * copies GameSetting.soundvolume.
 */
using UnityEngine;

public class SoundEffectAudioController : MonoBehaviour
{
    public static SoundEffectAudioController _instance;
    public AudioSource audiosource;
    public AudioClip[] clips;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        _instance = this;
    }

    public void UpdateVolume()
    {
        audiosource.volume = GameSetting.soundvolume;
    }

    public void Play(int index)
    {
        // Replacing the clip and calling Play restarts the source, which cuts off any effect still
        // playing.
        audiosource.clip = clips[index];
        audiosource.Play();
    }
}
