/*
 * Drives the main menu panel. It swaps button art for the language on wake, slides the logo and
 * menu buttons in and out with DOTween, counts the gold display toward new values, applies a
 * finished quick match's result to the player record once, and refreshes three red-dot markers
 * every two seconds. MainMenuUIController calls Show and UpdateInfo when the menu opens and Hide
 * when it leaves. HideBtn there kills the logo tween that Show stores. Gold refreshes also arrive
 * through the RoleInfoClass.UpdateGold event, which is subscribed only while the component is
 * enabled.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

///<summary>
/// 主菜单
/// </summary>
public class MainMenu : MonoBehaviour
{
    //显示金币的文本
    public Text CashText, GoldText;
    public Image powerbar;
    /// <summary>
    /// Red-dot markers for the daily reward, the timed reward and achievements. Update2Second shows
    /// them with scale one and hides them with scale zero rather than deactivating them.
    /// </summary>
    public Transform dailyred, timered, achievementred;
    /// <summary>
    /// Holds the logo slide started by the first Show, so MainMenuUIController.HideBtn can kill it.
    /// </summary>
    public Tween tweener;
    /// <summary>
    /// 需要修改的图片集（english）
    /// </summary>
    public List<Image> btn_img_list = new List<Image>();
    /// <summary>
    /// 需要修改的图片集（中文）
    /// </summary>
    public List<Sprite> btn_img_cn_list = new List<Sprite>();
    public RectTransform GoldTrans, Logo, QuickBtn, GymBtn, CareerBtn, ProfileBtn, Shop, TopBar;
    public Image LogoGlitter, LogoImg;
    public RectTransform settingbtn;

    void Awake()
    {
        UIAdapt();
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the event never calls UpdateGold on a disabled
        // menu.
        RoleInfoClass.UpdateGold += UpdateGold;
    }

    private void OnDisable()
    {
        RoleInfoClass.UpdateGold -= UpdateGold;
    }

    void Start()
    {
        // Runs Update2Second at once and then every 2 seconds for as long as the component lives.
        InvokeRepeating("Update2Second", 0, 2f);
    }

    void Update()
    {
        // Spins the settings button at 10 degrees per second around the screen axis.
        settingbtn.Rotate(Vector3.forward * Time.deltaTime * 10f);
    }


    /// <summary>
    /// UI适应
    /// </summary>
    public void UIAdapt()
    {
        if (!SellerioKit.IFEnglish)
        {
            // Sprites are matched by index, so btn_img_cn_list needs an entry for every image in
            // btn_img_list.
            for (int i = 0; i < btn_img_list.Count; i++)
            {
                btn_img_list[i].sprite = btn_img_cn_list[i];
            }
            // The Chinese layout hides the logo and its glitter overlay.
            Logo.gameObject.SetActive(false);
            LogoGlitter.gameObject.SetActive(false);
        }

    }


    public AskTutorialsMenu askturialsmenu;
    public static bool showturials;
    /// <summary>
    /// Separates the first Show, which waits for the logo fade before sliding anything, from later
    /// calls that snap the logo into place.
    /// </summary>
    public bool firstshow = true;

    ///<summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        if (firstshow)
        {
            firstshow = false;

            LogoGlitter.DOColor(new Color(1, 1, 1, 1), 1.5f);
            LogoImg.DOColor(new Color(1, 1, 1, 1), 1.5f).OnComplete(() =>
            {
                // Runs only after the 1.5 second logo fade. Button durations step from 0.5 to 0.7
                // seconds, so the buttons arrive one after another from the top.
                tweener = Logo.DOAnchorPos(new Vector2(354.7f, 126.5f), 1);
                TopBar.DOAnchorPos(new Vector2(0, -34.78f), 1);
                QuickBtn.DOAnchorPos(new Vector2(244.93f, 104.75f), 0.5f);
                GymBtn.DOAnchorPos(new Vector2(242, -10.42f), 0.55f);
                CareerBtn.DOAnchorPos(new Vector2(242f, -84.19f), 0.6f);
                ProfileBtn.DOAnchorPos(new Vector2(242f, -156.6f), 0.65f);
                Shop.DOAnchorPos(new Vector2(242f, -230.9f), 0.7f);
                //判断是否显示过教程  如果在主菜单显示过则不会再次直接显示
                showturials = PlayerPrefs.GetInt("showturials") != 0;
                // PlayerPrefs.GetInt returns 0 for a missing key, so on the first run the flag is
                // written as 1 and the tutorial prompt opens once; later runs skip it.
                if (!showturials)
                {
                    showturials = true;
                    PlayerPrefs.SetInt("showturials", 1);
                    askturialsmenu.Show();
                }
            });
        }
        else
        {
            LogoGlitter.DOColor(new Color(1, 1, 1, 1), 1.5f);
            LogoImg.DOColor(new Color(1, 1, 1, 1), 1.5f);
            // The logo is placed directly at its final spot instead of sliding in.
            Logo.anchoredPosition = new Vector2(354.7f, 126.5f);
            TopBar.DOAnchorPos(new Vector2(0, -34.78f), 1);
            QuickBtn.DOAnchorPos(new Vector2(244.93f, 104.75f), 0.5f);
            GymBtn.DOAnchorPos(new Vector2(242, -10.42f), 0.55f);
            CareerBtn.DOAnchorPos(new Vector2(242f, -84.19f), 0.6f);
            ProfileBtn.DOAnchorPos(new Vector2(242f, -156.6f), 0.65f);
            Shop.DOAnchorPos(new Vector2(242f, -230.9f), 0.7f);
        }

    }

    ///<summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        // Resets everything to the start state that Show tweens from: transparent logo images, the
        // top bar above the screen, and buttons parked at x about 900 to the right.
        LogoGlitter.color = new Color(1, 1, 1, 0);
        LogoImg.color = new Color(1, 1, 1, 0);
        TopBar.anchoredPosition = new Vector2(0, 34.79f);
        QuickBtn.anchoredPosition = new Vector2(902.93f, 104.75f);
        GymBtn.anchoredPosition = new Vector2(900f, -10.42f);
        CareerBtn.anchoredPosition = new Vector2(900f, -84.19f);
        ProfileBtn.anchoredPosition = new Vector2(900f, -156.6f);
        Shop.anchoredPosition = new Vector2(900f, -230.9f);
    }

    /// <summary>
    /// 刷新显示信息：显示等级，负载等
    /// </summary>
    public void UpdateInfo()
    {
        UpdateGold();
        // power is divided by 8 for the bar fill, so a power of 4 fills half the bar.
        powerbar.fillAmount = PlayerInfo.playerinfo.power / 8f;
        //如果刚刚比赛完毕 则获得结果
        if (GameModel.gamemodel == GameModelEnum.Quick)
        {
            // After a quick match, the stored result is applied to the player record.
            GetResult();
        }
        //职业生涯中显示
        else if (GameModel.gamemodel == GameModelEnum.Career)
        {
            // In career mode the menu goes straight to the career screen. That handler ignores the
            // call if another button was pressed within its 0.5 second cooldown.
            MainMenuUIController._instance.OnCareerBtnClick();
        }
    }


    /// <summary>
    /// 更新金币
    /// </summary>
    public void UpdateGold()
    {
        if (gameObject.activeInHierarchy)
        {
            // Stops a running count before starting a new one, so two counts never write GoldText
            // at once. The string overload of StartCoroutine is what lets StopCoroutine find the
            // count by name.
            StopCoroutine("ChangeGoldText");
            StartCoroutine("ChangeGoldText", PlayerInfo.playerinfo.gold);
        }
        else
        {
            // Coroutines cannot start on an inactive object, so both texts are set directly. This
            // is the only path that writes the cash text.
            CashText.text = PlayerInfo.playerinfo.cash.ToString();
            GoldText.text = PlayerInfo.playerinfo.gold.ToString();
        }
    }

    ///<summary>
    /// 金币数字变化
    /// </summary>
    public IEnumerator ChangeGoldText(int gold)
    {
        //当前金币值
        int nowgoldtext = int.Parse(GoldText.text);
        // Counts the shown value from the current text to gold over at most 50 steps of 0.02
        // seconds, about one second. From 100 to 1100 the step is 1000 / 50 = 20. A gap of 30
        // gives 30 / 50 = 0, so the step becomes 2 and the loop stops after 15 steps on reaching
        // the target. The start value is parsed from GoldText, so the text must hold a plain
        // integer.
        int chazhi = gold - nowgoldtext;
        if (chazhi != 0)
        {
            //如果是正数
            if (chazhi > 0)
            {
                for (int i = 0; i < 50; i++)
                {
                    yield return new WaitForSeconds(0.02f);
                    int offset = chazhi / 50;
                    if (offset == 0)
                    {
                        offset = 2;
                    }
                    nowgoldtext += offset;
                    // Stops before writing a value at or past the target, so the text never
                    // overshoots; the last line then writes the exact amount.
                    if (nowgoldtext >= gold)
                    {
                        break;
                    }
                    GoldText.text = nowgoldtext.ToString();
                }
            }
            //如果差值是负数
            else
            {
                for (int i = 0; i < 50; i++)
                {
                    yield return new WaitForSeconds(0.02f);
                    int offset = Mathf.Abs(chazhi) / 50;
                    if (offset == 0)
                    {
                        offset = 2;
                    }
                    nowgoldtext -= offset;
                    if (nowgoldtext <= gold)
                    {
                        break;
                    }
                    GoldText.text = nowgoldtext.ToString();
                }
            }
        }
        // Also covers a zero difference and any remainder left by the integer division.
        GoldText.text = gold.ToString();
    }

    /// <summary>
    /// 获取比赛结果
    /// </summary>
    public void GetResult()
    {
        // got marks the current result as used, so reopening the menu cannot add the same match
        // twice.
        if (!GameResult.got)
        {
            //得到玩家数据
            RoleInfoClass roleinfo = PlayerInfo.playerinfo;
            if (GameResult.result.win)
            {
                // A win adds one to the progress of achievement 1001.
                roleinfo.GetAchivementProgress(1001, 1);
            }
            roleinfo.GetGold(GameResult.result.rewardgold);
            //是否 得到奖励过了
            GameResult.got = true;
            roleinfo.wincount += GameResult.result.won;
            roleinfo.lostcount += GameResult.result.lost;
            roleinfo.knockdownwincount += GameResult.result.ko;
            roleinfo.beknockdownlosecount += GameResult.result.lostbyko;
            roleinfo.knockdowncount += GameResult.result.knockdown;
            roleinfo.counterattackcounts += GameResult.result.counterattack;
            roleinfo.hitcount += GameResult.result.punches;
            roleinfo.drawncount += GameResult.result.avoid;
            roleinfo.hittargetcount += GameResult.result.hittarget;
            // Saves only after every counter has been added.
            GameDataReader.SaveRoleInfo();
        }
    }

    /// <summary>
    /// 两秒钟刷新
    /// </summary>
    public void Update2Second()
    {
        if (GameTimer.cangetreward)
        {
            timered.localScale = Vector3.one;
        }
        else
        {
            timered.localScale = Vector3.zero;
        }

        // The daily marker is inverted: it shows while today has not been signed.
        if (DailyRewardMenu.TodayIfSigned())
        {
            dailyred.localScale = Vector3.zero;
        }
        else
        {
            dailyred.localScale = Vector3.one;

        }

        if (PlayerInfo.playerinfo.AchievementCanGetReward())
        {
            achievementred.localScale = Vector3.one;
        }
        else
        {
            achievementred.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// 点击金币加号（播放视频）
    /// </summary>
    public  void OnGoldPlusBtnClick()
    {
        // Plays the UI close sound, then requests a gold video reward with the argument 100.
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        //播放视频
        MainSceneController.PlayVedio(VideoRewardType.Gold,100);
    }
}
