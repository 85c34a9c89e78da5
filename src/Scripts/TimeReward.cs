/*
 * Runs the timed gold-reward panel, which holds three reels. OnStartScroll clears the gold total
 * and shows the timer mask. Each RewardTextScroll reports its landed number to OnScrollExit, and
 * the third report stops the reels, resets the count and opens GetRewardMenu with the summed gold.
 * Show and Hide pop the panel in and out and start or stop the rotating glitter.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class TimeReward : MonoBehaviour
{
    public int finishcount;
    public int gold;
    public List<RewardTextScroll> rewardrextscrolllist;
    public RectTransform Glitter;
    public bool rotaglitter = false;
    public Image[] images;
    public Text[] texts;
    public Tween tweener;
    /// <summary>
    /// Static flag that is true between OnStartScroll and OnStopScroll; Awake clears it.
    /// </summary>
    public static bool scrolling;


    public GameObject timerMask;


    void Awake()
    {
        scrolling = false;
        images = transform.GetComponentsInChildren<Image>();
        texts = transform.GetComponentsInChildren<Text>();
    }

    public void Show()
    {

        for (int i = 0; i < images.Length; i++)
        {
            if (!images[i].name.Equals("BtnMask"))
            {
                images[i].color = Color.white;
            }
        }

        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].color = Color.white;
        }

        tweener = transform.DOScale(Vector3.one, 0.3f).OnComplete(() =>
        {
            // The glitter appears only after the pop-in finishes; Hide kills this tween so a quick
            // close cannot reactivate it.
            Glitter.gameObject.SetActive(true);
        });
        rotaglitter = true;
    }

    public void Hide()
    {
        tweener.Kill();
        Glitter.gameObject.SetActive(false);
        for (int i = 0; i < images.Length; i++)
        {
            if (!images[i].name.Equals("BtnMask"))
            {
                // Color.white * 0 is (0,0,0,0), so elements fade to fully transparent.
                images[i].DOColor(Color.white * 0.00f, 0.3f);
            }
        }
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].DOColor(Color.white * 0.00f, 0.3f);
        }
        transform.DOScale(Vector3.one*1.2f, 0.3f).OnComplete(() =>
        {
            transform.localScale = Vector3.zero;
        });
        rotaglitter = false;
    }

    void Update()
    {
        if (rotaglitter)
        {
            // Rotates one degree about z per frame, so the spin speed follows the frame rate.
            Glitter.Rotate(Vector3.forward);
        }
    }

    public void OnScrollExit(int gold)
    {
        finishcount++;
        this.gold += gold;
        // finishcount counts landed reels. For example, reels landing on 40, 25 and 71 give gold
        // 136 at the third call.
        if (finishcount == 3)
        {
            OnStopScroll();
            finishcount = 0;
            GetReward();
        }
    }

    public void GetReward()
    {
        for (int i = 0; i < rewardrextscrolllist.Count; i++)
        {
            rewardrextscrolllist[i].stop = true;
        }
        ShowRewardBox();
    }
    public void ShowRewardBox()
    {
        GetRewardMenu._instance.Show(gold);
        MainMenuUIController._instance.mainmenu.Update2Second();
    }

    public void OnCloseBtnClick()
    {
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
    }

    public void OnStartScroll()
    {
        scrolling = true;
        gold = 0;
        timerMask.SetActive(true);
    }

    public void OnStopScroll()
    {
        scrolling = false;
        timerMask.SetActive(false);
    }
}
