/*
 * Runs the settings panel. Show copies the stored GameSetting values and the current quality level
 * into the sliders and pops the panel in. OnValueChanged snaps the stepped sliders and applies
 * volume live. Settings are saved through GameSetting.SaveSettingInfo on each mouse release while
 * the panel shows, and again from the back button. A changed quality choice is not applied here;
 * it goes to ChangeQualityConfirm, and the panel then deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
public class SettingMenu : MonoBehaviour
{
    public Slider musicslider;
    public Slider soundslider;
    public Slider roundnumberslider;
    public Slider roundtimeslider;
    public Slider qualityslider;

    public List<Image> imageslist;
    public ChangeQualityConfirm changeQualityConfirm;
    public bool showing;

    public Sprite setting_cn;
    void Awake()
    {
        showing = false;
        // The panel's own Image is added first, so it is imageslist[0], the image UIAdapt swaps
        // for setting_cn.
        imageslist = new List<Image>();
        imageslist.Add(GetComponent<Image>());
        imageslist.AddRange(GetComponentsInChildren<Image>().ChangeToList());
        UIAdapt();
    }
    public void Show()
    {
        for (int i = 0; i < imageslist.Count; i++)
        {
            // Images named "BtnMask" keep their colour on Show but still fade out in Hide.
            if (imageslist[i].name != "BtnMask")
            {
                imageslist[i].DOColor(new Color(1, 1, 1, 1), 0.3f);
            }
            imageslist[i].rectTransform.localScale = Vector3.one;
        }
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.3f);

        musicslider.value = GameSetting.musicvolume;
        soundslider.value = GameSetting.soundvolume;
        roundnumberslider.value = GameSetting.roundnumber;
        roundtimeslider.value = GameSetting.roundtime;

        // The quality slider uses 1 = High, 2 = Middle, 3 = Low, the same mapping
        // QualitySelectBtnUp reads back.
        switch (QualitySelect.selectQuality)
        {
            case SelectQuality.High:
                qualityslider.value = 1;
                break;
            case SelectQuality.Middle:
                qualityslider.value = 2;
                break;
            case SelectQuality.Low:
                qualityslider.value = 3;
                break;
        }

        showing = true;
    }

    /// <summary>
    /// index identifies the slider. 1 rounds the round count to 3, 6 or 9 (for example 5.2 becomes
    /// 6). 2 rounds the round time to 1, 2 or 3. 3 and 4 apply music and sound volume directly. 5
    /// rounds quality to 1, 2 or 3.
    /// </summary>
    public void OnValueChanged(int index)
    {
        switch (index)
        {
            case 1:
                if (roundnumberslider.value < 4.5f)
                {
                    roundnumberslider.value = 3;
                }
                else if(roundnumberslider.value>=4.5f&& roundnumberslider.value < 7.5)
                {
                    roundnumberslider.value = 6;
                }
                else
                {
                    roundnumberslider.value = 9;
                }
                break;
            case 2:
                if (roundtimeslider.value < 1.5f)
                {
                    roundtimeslider.value = 1;
                }
                else if(roundtimeslider.value >= 1.5f&& roundtimeslider.value < 2.5)
                {
                    roundtimeslider.value = 2;
                }
                else
                {
                    roundtimeslider.value = 3;
                }
                break;
            case 3:
                BgmAudioController._instance.bgmaudiosource.volume = this.musicslider.value;
                break;
            case 4:
                SoundEffectAudioController._instance.audiosource.volume = this.soundslider.value;
                break;
            case 5:
                if (qualityslider.value < 1.5f)
                {
                    qualityslider.value = 1;
                }else if(qualityslider.value >= 1.5f && qualityslider.value <2.5f)
                {
                    qualityslider.value = 2;
                }
                else
                {
                    qualityslider.value = 3;
                }
                break;
        }

    }

    public void Hide()
    {
        for (int i = 0; i < imageslist.Count; i++)
        {
            imageslist[i].DOColor(new Color(1, 1, 1, 0), 0.3f);
        }
        // The panel grows to 1.1 while fading, then collapses to zero scale when the tween
        // completes.
        transform.DOScale(Vector3.one*1.1f, 0.3f).OnComplete(() =>
        {
            transform.localScale = Vector3.zero;
        });

        showing = false;
    }

    /// <summary>
    /// Any left mouse release while the panel is open saves the slider values and checks for a
    /// quality change, so slider drags are saved on release.
    /// </summary>
    void Update()
    {
        if (showing)
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Round values are cast to int; after snapping they are whole numbers, so 6.0
                // becomes 6.
                GameSetting.SaveSettingInfo(musicslider.value, soundslider.value, (int)roundnumberslider.value, (int)roundtimeslider.value);
                QualitySelectBtnUp();
            }
        }
    }

    public void QualitySelectBtnUp()
    {
        SelectQuality quality;
        switch ((int)qualityslider.value)
        {
            case 1:
                quality = SelectQuality.High;
                break;
            case 2:
                quality = SelectQuality.Middle;
                break;
            default:
             quality = SelectQuality.Low;
                break;
        }

        // Choosing the level already in use returns early and the panel stays open; only a
        // different level opens the confirm dialog.
        if (QualitySelect.selectQuality == quality)
        {
            return;
        }

        switch (quality)
        {
            case SelectQuality.High:
                changeQualityConfirm.Show(SelectQuality.High);
             
                break;
            case SelectQuality.Middle:
                changeQualityConfirm.Show(SelectQuality.Middle);
           
                break;
            case SelectQuality.Low:
                changeQualityConfirm.Show(SelectQuality.Low);
             
                break;
        }
        // The panel leaves by deactivation rather than through the Hide animation.
        gameObject.SetActive(false);
    }

    public void UIAdapt()
    {
        if (SellerioKit.IFEnglish)
        {
            return;
        }
        imageslist[0].sprite = setting_cn;
    }

    public void OnBackBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        Hide();
        GameSetting.SaveSettingInfo(musicslider.value, soundslider.value,(int) roundnumberslider.value,(int) roundtimeslider.value);
    }
}
