/*
 * Drives the revive prompt: Awake sets English or Chinese text and art, the play button asks
 * MainSceneController for a RePlay reward video, and the close button declines the revive by
 * calling BeKO on the fight's countdown and then hides the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayVedioForRePlay : MonoBehaviour {
    public CoundDown counddown;

    public Text text;

    public Image playvedio_img;
    public Sprite playvedio_cn;

    void Awake()
    {
        if (SellerioKit.IFEnglish)
        {
            text.text = "Watch an ad to continue?";
            
        }else
        {
            playvedio_img.sprite = playvedio_cn;
            text.text = "你被击倒了，是否播放视频复活？";
        }
    }
	void Start () 
    {
        // Fetched from FightSceneScriptManager in Start, which replaces any value set on the
        // public field before then.
        counddown = FightSceneScriptManager._instance.counddown;
    }

    public void OnPlayBtnClick()
    {
        MainSceneController.PlayVedio(VideoRewardType.RePlay, 0);
    }

    public void OnCloseBtnClick()
    {
        counddown.BeKO();
        Hide();
    }

    public void Show()
    {
        // Shown and hidden by scale rather than SetActive, so the object and its scripts stay
        // active while the prompt is hidden.
        transform.localScale = Vector3.one;
    }

    public void Hide()
    {
        transform.localScale = Vector3.zero;
    }
}
