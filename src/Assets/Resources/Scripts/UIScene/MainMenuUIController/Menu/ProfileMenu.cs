/*
 * Swaps the profile panel's labels and back sprite for the language, and fades the panel in and
 * out. Awake gathers the panel's own Image plus every child image and text so that Show and Hide
 * can tween each one. In Chinese it swaps the back sprite and writes the ten stat labels. The stat
 * values themselves come from MainMenuUIController.UpdateProfile.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 个人资料界面
/// </summary>
public class ProfileMenu : MonoBehaviour {

    public List<Image> imagelist;

    public List<Text> textlist,datalist;

    /// <summary>
    /// (中文)返回按钮
    /// </summary>
    public Sprite back_cn;
    void Awake()
    {
        imagelist = new List<Image>();
        imagelist.Add(GetComponent<Image>());
        // imagelist[0] is the panel's own Image, which receives the Chinese back sprite.
        imagelist.AddRange(GetComponentsInChildren<Image>().ChangeToList());
        textlist = GetComponentsInChildren<Text>().ChangeToList();

        if (!SellerioKit.IFEnglish)
        {
            imagelist[0].sprite = back_cn;
            // datalist is set in the Inspector and needs ten entries, in the same order
            // UpdateProfile fills the values.
            datalist[0].text = "胜利次数";
            datalist[1].text = "击倒获胜次数";
            datalist[2].text = "击倒次数";
            datalist[3].text = "出拳次数";
            datalist[4].text = "命中次数";
            datalist[5].text = "失败次数";
            datalist[6].text = "被击倒失败次数";
            datalist[7].text = "反击次数";
            datalist[8].text = "闪避次数";
            datalist[9].text = "获取金币";
        }
    }
    ///<summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        for (int i = 0; i < textlist.Count; i++)
        {
            textlist[i].DOColor(new Color(1, 1, 1, 1), 0.3f);
        }

        for (int i = 0; i < imagelist.Count; i++)
        {
            // An image named BtnMask keeps its alpha on Show, though Hide fades it out with the
            // rest.
            if (imagelist[i].name != "BtnMask")
            {
                imagelist[i].DOColor(new Color(1, 1, 1, 1), 0.3f);
            }
            imagelist[i].rectTransform.localScale = Vector3.one;
        }
        // Pops the panel from scale zero to one over 0.3 seconds.
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.3f);
    }
    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        for (int i = 0; i < textlist.Count; i++)
        {
            textlist[i].DOColor(new Color(1, 1, 1, 0), 0.3f);
        }

        for (int i = 0; i < imagelist.Count; i++)
        {
            imagelist[i].DOColor(new Color(1, 1, 1, 0), 0.3f);
        }
        // Grows slightly to 1.1 while fading, then collapses to zero scale.
        transform.DOScale(Vector3.one * 1.1f, 0.3f).OnComplete(() =>
        {
            transform.localScale = Vector3.zero;
        });
    }

    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    public  void OnCloseBtnClick()
    {
        // Only plays the close sound.
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
    }
}
