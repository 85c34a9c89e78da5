/*
 * Toggles a pause overlay with Escape or the buttons. Show freezes the game by setting
 * Time.timeScale to 0, and its tweens use SetUpdate(true) so they still run while time is frozen.
 * Hide restores the time scale only after its fade ends. The sliders write sound and music volume
 * to GameSetting and PlayerPrefs, and the exit button ends the fight as a give-up knockout.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {

    public Image backimage;
    public RectTransform pausemenu;
    public bool  showing = false;
    public Image pause_img;
    public Sprite pause_cn;
    public Text exit_text;
    public Text return_text;

    public Slider soundSlider;
    public Slider musicSlider;

    void Awake()
    {
        if(!SellerioKit.IFEnglish)
        {
            pause_img.sprite = pause_cn;
            exit_text.text = "退出";
            return_text.text = "返回比赛";
        }
    }

    public void Show()
    {
        soundSlider.value = GameSetting.soundvolume;
        musicSlider.value = GameSetting.musicvolume;

        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        showing = true;
        Advertisement.Instance.ShowAdmobBar();
        Time.timeScale = 0;
        this.transform.localScale = Vector3.one;
        backimage.DOColor(new Color(0, 0, 0, 0.7f), 0.5f).SetUpdate(true);
        pausemenu.DOScale(Vector3.one,0.3f).SetUpdate(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showing)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
    }

    /// <summary>
    /// Sets timeScale back to 0 every frame while the menu is shown, overriding any reset made
    /// earlier in that frame.
    /// </summary>
    void LateUpdate()
    {
        if (showing)
        {
            Time.timeScale = 0;
        }
    }

    public void Hide()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        showing = false;
        pausemenu.DOScale(Vector3.zero, 0.3f).SetUpdate(true);
        // If Show runs again before this fade ends, showing is true and the callback returns,
        // keeping the game paused.
        backimage.DOColor(new Color(0, 0, 0, 0), 0.3f).SetUpdate(true).OnComplete(() =>
         {
             if (showing)
             {
                 return;
             }
             Time.timeScale = 1f;
             this.transform.localScale = Vector3.zero;
             Advertisement.Instance.HideAdmobBar() ;
         });
    }

    /// <summary>
    /// giveup makes HideAll on the statistics screen set the gold reward to 0. playerbeknocked
    /// makes HideAll's knockout branch choose EnemyWin.
    /// </summary>
    public void OnExitBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        Hide();
        GameResult.result.giveup = true;

        
        FightSceneController.gamestop = true;
        FightSceneController._instance.playerbeknocked = true;
        FightSceneController._instance.KO();
    }

    public void OnSoundValueChange()
    {
        SoundEffectAudioController._instance.audiosource.volume = soundSlider.value;
        GameSetting.soundvolume = soundSlider.value;
        // Stored under the key soundvolume so the setting persists between runs.
        PlayerPrefs.SetFloat("soundvolume", GameSetting.soundvolume);
    }

    public void OnMusicValueChange()
    {

        GameSetting.musicvolume = musicSlider.value;
        BgmAudioController._instance.UpdateVolume();
        PlayerPrefs.SetFloat("musicvolume", GameSetting.musicvolume);
    }
}
