/*
 * Shows the end-of-game reward panel with a gold amount, and lets the player either take it or
 * request a video for double. Show stores the amount, fades in the backdrop and scales the panel
 * up. Taking the reward credits the gold, hides the panel and saves. The showing flag stops the
 * reward from being taken twice.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏结束后，胜者选择获得金币与2倍金币的界面
/// </summary>
public class GetRewardMenu : MonoBehaviour
{
    // 获得的金币
    public int gold;
    // UI后面的背景
    public Image BackImage;
    public Transform rewardmenu;
    public Text GoldText;
    /// <summary>
    /// Set in Awake, so it refers to the last instance that woke.
    /// </summary>
    public static GetRewardMenu _instance;

    public Image yesbtnimg;
    public Image doublecoinimg;

    public Sprite yesbtn_cn;
    public Sprite doublecoin_cn;

    // 是否正在显示
    public bool showing=false;

    private void Awake()
    {
        _instance = this;
        UIAdapt();
    }

    /// <summary>
    /// 显示界面,给当前界面附着金币数量
    /// </summary>
    /// <param name="gold"></param>
    public void Show(int gold)
    {
        this.gold = gold;
        showing = true;
        GoldText.text = gold.ToString();
        // The root is unhidden at once, while the backdrop and the inner panel animate over 0.3
        // seconds.
        transform.localScale = Vector3.one;
        BackImage.DOColor(new Color(0,0,0,0.7f),0.3f);
        rewardmenu.DOScale(Vector3.one, 0.3f);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public void Hide()
    {
        if (showing == true)
        {
            // Cleared before the tween starts, so clicks during the 0.3 second shrink are ignored;
            // the root collapses only when the tween completes.
            showing = false;
            BackImage.DOColor(new Color(0, 0, 0, 0), 0.3f);
            rewardmenu.DOScale(Vector3.zero,0.3f).OnComplete(()=> {
                transform.localScale = Vector3.zero;
                showing = false;
            });
        }
    }

    #region BtnMethod==============================================================

    /// <summary>
    /// 获得奖励按钮被触发调用方法
    /// </summary>
    public void OnGetRewardBtnClick()
    {
        // Stops the gold from being awarded again once Hide has started.
        if (!showing)
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        AddGoldTween.addgoldtween.StartTween(GoldText.rectTransform, MainMenuUIController._instance.mainmenu.GoldTrans);
        //玩家应用奖励金币
        PlayerInfo.playerinfo.GetGold(gold);
        //隐藏自身
        this.Hide();
        //保存数据
        GameDataReader.SaveRoleInfo();
    }

    /// <summary>
    /// 触发播放视频按钮方法
    /// </summary>
    public void OnPlayVedioBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        // Passes double the stored amount, so a 150 gold reward requests 300; this panel stays
        // open.
        MainSceneController.PlayVedio(VideoRewardType.Gold,this.gold*2);
    }

    #endregion

    /// <summary>
    /// 适应UI图片
    /// </summary>
    public void UIAdapt()
    {
        if (SellerioKit.IFEnglish == false)
        {
            yesbtnimg.sprite = yesbtn_cn;
            doublecoinimg.sprite = doublecoin_cn;
        }
    }
}
