/*
 * Holds sound volumes and match settings in static fields. Awake loads them from PlayerPrefs and
 * writes 0.5 volume defaults on the first run, and SaveSettingInfo stores new values. Both then
 * push the volumes to the background-music and sound-effect controllers, whose _instance must
 * already exist.
 */
using UnityEngine;

///<summary>
///游戏内的设置（声音大小，时间）
///</summary>

public class GameSetting : MonoBehaviour
{ 
    public static float musicvolume;
    public static float soundvolume;

    public static int roundnumber;//设置回合数
    public static int roundtime;//设置局时间

    /// <summary>
    /// PlayerPrefs
    /// int:firstgetvolume为0不存在，设置初始音量
    /// float:musicvolume，对应的音量数据
    /// float:soundvolume，对应的音量数据
    /// 
    /// int:roundnumber，回合数
    /// int:roundtime，局时间
    /// </summary>
    public void Awake()
    {
        // Restores normal game speed whenever this component wakes.
        Time.timeScale = 1;

        // A stored 0, which is also what a missing key returns, marks the first run.
        if (PlayerPrefs.GetInt("firstgetvolume")== 0)//第一次获取，设置初始数据
        {
            PlayerPrefs.SetInt("firstgetvolume", 1);

            musicvolume = 0.5f;
            soundvolume = 0.5f;

            PlayerPrefs.SetFloat("musicvolume", musicvolume);
            PlayerPrefs.SetFloat("soundvolume", soundvolume);
        }
        else
        {
            musicvolume = PlayerPrefs.GetFloat("musicvolume");
            soundvolume = PlayerPrefs.GetFloat("soundvolume");
        }

        // A stored 0 counts as unset and falls back to 3 rounds and a round time of 1, so a saved
        // 0 also comes back as the default.
        roundnumber = PlayerPrefs.GetInt("roundnumber") == 0 ? 3: PlayerPrefs.GetInt("roundnumber");
        roundtime = PlayerPrefs.GetInt("roundtime") == 0 ? 1 : PlayerPrefs.GetInt("roundtime");



        BgmAudioController._instance.UpdateVolume();
        SoundEffectAudioController._instance.UpdateVolume();
    }
    public static void SaveSettingInfo(float _musicvolume,float _soundvolume,int _roundnumber,int _roundtime)
    {
        musicvolume = _musicvolume;
        soundvolume = _soundvolume;
        roundnumber = _roundnumber;
        roundtime = _roundtime;


        PlayerPrefs.SetFloat("musicvolume", musicvolume);
        PlayerPrefs.SetFloat("soundvolume", soundvolume);
        PlayerPrefs.SetInt("roundnumber", roundnumber);
        PlayerPrefs.SetInt("roundtime", roundtime);


        BgmAudioController._instance.UpdateVolume();
        SoundEffectAudioController._instance.UpdateVolume();
    }
}
