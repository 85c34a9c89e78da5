/*
 * Routes every main-scene button to its sub-menu and keeps the single record of which one is open
 * in the static showingmenu; _instance gives other scripts access to the controller. Opening
 * handlers share one pattern: a 0.5 second click cooldown shared by all buttons, a UI sound, and
 * an early return if that menu is already open. After that they call HideCurrentyMenu to close the
 * previous menu, HideBtn to slide the main buttons away, then the menu's own Show, and set a new
 * showingmenu value. The matching Hide methods act only when showingmenu names their menu; they
 * bring the buttons back with ShowBtn and return showingmenu to MainMenu. The career screen
 * instead slides the whole main panel off-screen, and Escape closes whatever is open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUIController : MonoBehaviour {

    /// <summary>
    /// Set in Awake; MainMenu and PullRod reach this controller through it.
    /// </summary>
    public static MainMenuUIController _instance;
    /// <summary>
    /// Which sub-menu is open. Every open handler checks it to ignore repeat clicks, and
    /// HideCurrentyMenu switches on it to close the current menu.
    /// </summary>
    public static MainSceneMenu showingmenu;
    
    //为动画system打下伏笔
    public Animator anim;


    //各种菜单

    public MainMenu mainmenu;
    
    public CreateRoleMenu createmenu;

    public GymMenu gymmenu;

    public ShopMenu shopmenu;

    public DailyRewardMenu dailymenu;

    public SettingMenu settingmenu;

    public CareerMenu careermenu;

    /// <summary>
    /// UpdateProfile fills indices 0 to 10, so the array needs eleven entries.
    /// </summary>
    public Text[] ProfileMenuTexts;
    public Image profile_country_image;


    public FightReadyMenu fightreadtmenu;

    public AchievementMenu achievementmenu;

    public ExitMenu exitmenu;

    public ChoseSceneMenu chosescenemenu;

    public ProfileMenu profilemenu;


    public TimeReward timerewardmenu;


    public Text timetext;

    //选中标志
    public Transform[] BtnSelectCuror;


    public RectTransform LOGOTrans,QuickPlayTrans,GymTrans,CareerTrans,ProfileTrans,ShopTrans,GymMenuTrans,ProfileMenuTrans,ShopMenuTrans,SettingMenuTrans,QuickPlayMenuTrans,CarrerMenuTrans,MainMenuTrans,DailyRewardMenuTrans,TimeRewardMenuTrans,AchievementMenuTrans;


    /// <summary>
    /// Seconds left before another button click is accepted; Update counts it down.
    /// </summary>
    public float clicktimercd;



    void Awake()
    {
        _instance = this;
        showingmenu = MainSceneMenu.MainMenu;
        // Refreshes the clock text at once and then every second.
        InvokeRepeating("UpdateTime", 0, 1f);
    }

	// Use this for initialization
	void Start ()
    {
        Show();
	}

    /// <summary>
    /// 更新时间
    /// </summary>
    void UpdateTime()
    {
        // Pads minutes and seconds to two digits behind a fixed "00:" hours part, so 5 minutes 7
        // seconds shows as 00:05:07.
        timetext.text = "00:" + (GameTimer.min < 10 ? "0" + GameTimer.min.ToString() : GameTimer.min.ToString()) + ":" + (GameTimer.second < 10 ? "0" + GameTimer.second.ToString() : GameTimer.second.ToString());
    }
    /// <summary>
    /// 显示
    /// </summary>
    public  void Show()
    {
        // A newgame value of 0 opens the role creation menu instead of the main menu.
        if (GameDataReader.newgame == 0)
        {
            mainmenu.gameObject.SetActive(false);
            createmenu.gameObject.SetActive(true);
        }
        else
        {
            mainmenu.gameObject.SetActive(true);
            mainmenu.Show();
            // UpdateInfo runs after Show, so a quick match result or a career redirect is handled
            // each time the menu opens.
            mainmenu.UpdateInfo();
            createmenu.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // The cooldown may drop below zero, which every click check treats as ready.
        if (clicktimercd>0)
        {
            clicktimercd -= Time.deltaTime;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (showingmenu == MainSceneMenu.MainMenu)
            {
                // On the main menu, Escape opens the exit prompt; the HideCurrentyMenu call that
                // follows does nothing for MainMenu.
                exitmenu.Show();
            }

            HideCurrentyMenu();
        }
    }




    //**********按钮点击************

    /// <summary>
    /// 快速比赛按钮点击
    /// </summary>
    public  void OnQuickPlayBtnClick()
    {
        // Accepting a click restarts the 0.5 second lock, even if the handler then returns because
        // the menu is already open.
        if (clicktimercd<=0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        if (showingmenu == MainSceneMenu.ChoseSceneMenu)
        {
            return;
        }
        HideCurrentyMenu();
        HideBtn();
        chosescenemenu.Show();
        showingmenu = MainSceneMenu.ChoseSceneMenu;
    }


    /// <summary>
    /// 隐藏选择场景界面
    /// </summary>
    public  void HideChoosceneMenu()
    {
        if (showingmenu == MainSceneMenu.ChoseSceneMenu)
        {
            ShowBtn();
            chosescenemenu.Hide();
            showingmenu = MainSceneMenu.MainMenu;
        }
    }


    /// <summary>
    /// 健身房按钮点击
    /// </summary>
    public  void OnGymBtnClick()
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        //如果已经在健身房则直接返回
        if (showingmenu == MainSceneMenu.GymMenu)
        {
            return;
        }
        HideCurrentyMenu();
        // HideBtn zeroes every selection cursor, so the gym cursor (index 0) is set after it.
        // Career, profile and shop use indices 1, 2 and 3.
        HideBtn();

        //设置选中标记
        BtnSelectCuror[0].localScale = Vector3.one;
        gymmenu.Show();
        showingmenu = MainSceneMenu.GymMenu;
    }

    /// <summary>
    /// 隐藏健身房
    /// </summary>
    public  void HideGtmBtn()
    {
        if (showingmenu == MainSceneMenu.GymMenu)
        {
            gymmenu.Hide();
            ShowBtn();
            showingmenu = MainSceneMenu.MainMenu;

        }
    }

    /// <summary>
    /// 职业生涯按钮点击
    /// </summary>
    public  void OnCareerBtnClick()
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        if (showingmenu == MainSceneMenu.CareerMenu)
        {
            return;
        }

        //设置选中标记
        foreach (var item in BtnSelectCuror)
        {
            item.localScale = Vector3.zero;
        }
        // Career skips HideCurrentyMenu and HideBtn. It clears the cursors itself and slides the
        // whole main panel 1353 units right over 0.3 seconds.
        BtnSelectCuror[1].localScale = Vector3.one;
        CarrerMenuTrans.localScale = Vector3.one;
        careerToMainTween = MainMenuTrans.DOAnchorPos(new Vector2(1353f, 0f), 0.3f).OnComplete(() => {
            // Only after the slide is the panel collapsed, the main menu reset by Hide and the
            // career menu shown.
            MainMenuTrans.localScale = Vector2.zero;
            mainmenu.Hide();
            careermenu.Show();
        });
        // Set at once, before the slide finishes, so a second click is already ignored.
        showingmenu = MainSceneMenu.CareerMenu;
    }
    public Tweener careerToMainTween;

    /// <summary>
    /// 隐藏职业生涯
    /// </summary>
    public  void HideCareerMenu()
    {
        if (showingmenu == MainSceneMenu.CareerMenu)
        {
            careermenu.Hide();
            // Restores the panel scale before sliding it back to the origin. mainmenu.Show runs
            // once the panel arrives and takes the non-first branch, which snaps the logo.
            MainMenuTrans.localScale = Vector2.one;
            careerToMainTween = MainMenuTrans.DOAnchorPos(Vector2.zero, 0.3f).OnComplete(delegate {
                mainmenu.Show();
            });
            showingmenu = MainSceneMenu.MainMenu;
        }
    }



    /// <summary>
    /// 设置按钮点击
    /// </summary>
    public void OnSettingBtnClick()
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        // Unlike the other handlers, the sound plays only after the same-menu check.
        if (showingmenu == MainSceneMenu.SettingMenu)
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        HideCurrentyMenu();
        HideBtn();

        showingmenu = MainSceneMenu.SettingMenu;
        settingmenu.Show();
    }

    /// <summary>
    /// 隐藏设置
    /// </summary>
    public void HideSetting()
    {
        if (showingmenu == MainSceneMenu.SettingMenu)
        {
            // Only restores the buttons; on the Escape path, HideCurrentyMenu calls
            // settingmenu.OnBackBtnClick before this.
            ShowBtn();
            showingmenu = MainSceneMenu.MainMenu;
        }
    }

    /// <summary>
    /// 个人资料按钮点击
    /// </summary>
    public  void OnProfileBtnClick()
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
        if (showingmenu == MainSceneMenu.ProfileMenu)
        {
            return;
        }
        HideCurrentyMenu();
        HideBtn();

        //设置选中标记
        BtnSelectCuror[2].localScale = Vector3.one;
        profilemenu.Show();
        showingmenu = MainSceneMenu.ProfileMenu;
        UpdateProfile();
    }

    /// <summary>
    /// 隐藏个人资料界面
    /// </summary>
    public  void HideProfile()
    {
        if (showingmenu == MainSceneMenu.ProfileMenu)
        {
            ShowBtn();
            profilemenu.Hide();
            showingmenu = MainSceneMenu.MainMenu;
        }
    }

    /// <summary>
    /// 每日礼包按钮点击   
    /// </summary>
    public  void OnDailyRewardBtnClick()
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

        if (showingmenu == MainSceneMenu.DailyRewardMenu)
        {
            return;
        }
        HideCurrentyMenu();
        HideBtn();
        showingmenu = MainSceneMenu.DailyRewardMenu;
        dailymenu.Show();
    }


    /// <summary>
    /// 隐藏每日礼包
    /// </summary>
    public  void HideDailyReward()
    {
        if (showingmenu == MainSceneMenu.DailyRewardMenu)
        {
            ShowBtn();
            dailymenu.Hide();
            showingmenu = MainSceneMenu.MainMenu;
        }
    }

    /// <summary>
    /// 商店按钮点击
    /// </summary>
    public  void OnShopBtnClick(int i=0)
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

        if (showingmenu == MainSceneMenu.ShopMenu)
        {
            return;
        }
        HideCurrentyMenu();
        HideBtn();

        //设置选中标记
        BtnSelectCuror[3].localScale = Vector3.one;
        // Show(0) always runs first. A non-negative i then calls Show(i), so a negative i keeps
        // the view from Show(0).
        shopmenu.Show(0);
        showingmenu = MainSceneMenu.ShopMenu;
        if (i>=0)
        {
            shopmenu.Show(i);
        }
    }

    ///<summary>
    /// 隐藏商店
    /// </summary>
    public void HideShop()
    {
        if (showingmenu == MainSceneMenu.ShopMenu)
        {
            ShowBtn();
            shopmenu.Hide();
            showingmenu = MainSceneMenu.MainMenu;
        } 
    }

    ///<summary>
    /// 准备界面按钮点击
    /// </summary>
    public  void OnReadyMenuBtnClick()
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }

        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

        if (showingmenu == MainSceneMenu.FightReadyMenu)
        {
            return;
        }
        // The ready menu leaves the main buttons in place and drives its transition through the
        // Animator trigger.
        HideCurrentyMenu();


        showingmenu = MainSceneMenu.FightReadyMenu;
        anim.SetTrigger("OnReadyMenuClick");
       
        fightreadtmenu.Show(FightReadyMenuFrom.Gym);
    }

    //关闭准备界面
    public void HideReadyMenu()
    {
        if (showingmenu == MainSceneMenu.FightReadyMenu)
        {
            showingmenu = MainSceneMenu.MainMenu;
            // The same trigger name is fired both when opening and when closing.
            anim.SetTrigger("OnReadyMenuClick");


        }
    }



    /// <summary>
    /// 成就界面
    /// </summary>
    public  void ShowAchievementMenu()
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

        if (showingmenu == MainSceneMenu.AchievementMenu)
        {
            return;
        }
        HideCurrentyMenu();
        showingmenu = MainSceneMenu.AchievementMenu;
        HideBtn();
        achievementmenu.Show();
        achievementmenu.UpdateInfo();
    }

    //隐藏成就界面
    public void HideAchievementMenu()
    {
        if (showingmenu == MainSceneMenu.AchievementMenu)
        {
            showingmenu = MainSceneMenu.MainMenu;
            ShowBtn();
            achievementmenu.Hide();
        }
    }

    /// <summary>
    /// 广告界面
    /// </summary>
    public void ShowTimeRewardMenu()
    {
        if (clicktimercd <= 0f)
        {
            clicktimercd = 0.5f;
        }
        else
        {
            return;
        }
        SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);

        if (showingmenu == MainSceneMenu.TimeRewardMenu)
        {
            return;
        }
        HideCurrentyMenu();
        showingmenu = MainSceneMenu.TimeRewardMenu;
        HideBtn();
        timerewardmenu.Show();
    }

    //隐藏广告界面
    public void HideTimeRewardMenu()
    {
        // Closing is refused while TimeReward.scrolling is set, so Escape does nothing and
        // showingmenu stays on TimeRewardMenu until it clears.
        if (TimeReward.scrolling)
        {
            return;
        }
        if (showingmenu == MainSceneMenu.TimeRewardMenu)
        {
            showingmenu = MainSceneMenu.MainMenu;
            ShowBtn();
            timerewardmenu.Hide();
        }
    }
    //**********按钮点击************


    /// <summary>
    /// 更新个人资料
    /// </summary>
    public  void UpdateProfile()
    {
        // Text slots follow the ProfileMenu labels: 0 wins, 1 knockout wins, 2 knockdowns, 3
        // punches, 4 hits, 5 losses, 6 knockout losses, 7 counters, 8 dodges from drawncount, 9
        // earned gold from cashearned, and 10 the player name.
        RoleInfoClass roleinfo = PlayerInfo.playerinfo;
        ProfileMenuTexts[0].text = roleinfo.wincount.ToString();
        ProfileMenuTexts[1].text = roleinfo.knockdownwincount.ToString();
        ProfileMenuTexts[2].text = roleinfo.knockdowncount.ToString();
        ProfileMenuTexts[3].text = roleinfo.hitcount.ToString();
        ProfileMenuTexts[4].text = roleinfo.hittargetcount.ToString();
        ProfileMenuTexts[5].text = roleinfo.lostcount.ToString();
        ProfileMenuTexts[6].text = roleinfo.beknockdownlosecount.ToString();
        ProfileMenuTexts[7].text = roleinfo.counterattackcounts.ToString();
        ProfileMenuTexts[8].text = roleinfo.drawncount.ToString();
        ProfileMenuTexts[9].text = roleinfo.cashearned.ToString();
        ProfileMenuTexts[10].text = roleinfo.name.ToString();
        // The country sprite is looked up by the player's country key.
        profile_country_image.sprite = GameDataReader.country_spirte_dict[roleinfo.country];
    }
    /// <summary>
    /// 隐藏按钮
    /// </summary>
    public  void HideBtn()
    {
        // Kills the logo slide that MainMenu.Show stored, so it does not run alongside the logo
        // tweens below.
        mainmenu.tweener.Kill();
        // Buttons leave to x 865 with durations rising from 0.3 to 0.5 seconds, while the logo
        // shrinks to 30% in the corner.
        QuickPlayTrans.DOAnchorPos(new Vector2(865f, 104.75f), 0.3f);
        GymTrans.DOAnchorPos(new Vector2(865f, -10.42f), 0.35f);
        CareerTrans.DOAnchorPos(new Vector2(865f, -84.19f), 0.4f);
        ProfileTrans.DOAnchorPos(new Vector2(865f, -156.6f), 0.45f);
        ShopTrans.DOAnchorPos(new Vector2(865f, -230.9f), 0.5f);
        LOGOTrans.DOAnchorPos(new Vector2(140f, 65f), 0.4f);
        LOGOTrans.DOScale(new Vector3(0.3f,0.3f,0.3f), 0.4f);

        foreach (var item in BtnSelectCuror)
        {
            item.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    public  void ShowBtn()
    {
        // Button targets match those in MainMenu.Show; the logo returns to full size at (354,
        // 150).
        QuickPlayTrans.DOAnchorPos(new Vector2(244.93f, 104.75f), 0.3f);
        GymTrans.DOAnchorPos(new Vector2(242, -10.42f), 0.35f);
        CareerTrans.DOAnchorPos(new Vector2(242f, -84.19f), 0.4f);
        ProfileTrans.DOAnchorPos(new Vector2(242f, -156.6f), 0.45f);
        ShopTrans.DOAnchorPos(new Vector2(242f, -230.9f), 0.5f);
        LOGOTrans.DOAnchorPos(new Vector2(354f, 150), 0.4f);
        LOGOTrans.DOScale(Vector3.one, 0.4f);
    }

    /// <summary>
    /// 隐藏当前界面
    /// </summary>
    public  void HideCurrentyMenu()
    {
        // Each case closes only its own menu, and the Hide method it calls puts showingmenu back
        // to MainMenu.
        switch (showingmenu)
        {
            case MainSceneMenu.MainMenu:
                break;
            case MainSceneMenu.CareerMenu:
                // Career and achievements close only if their menus report showing.
                if (careermenu.showing == true)
                {
                    HideCareerMenu();
                }
                break;
            case MainSceneMenu.ChoseSceneMenu:
                HideChoosceneMenu();
                // Leaving scene selection also backs out of an open fight-ready menu.
                if (fightreadtmenu.showing == true)
                {
                    fightreadtmenu.OnBackBtnClick();
                    HideReadyMenu();
                }
                break;
            case MainSceneMenu.DailyRewardMenu:
                HideDailyReward();
                break;
            case MainSceneMenu.FightReadyMenu:
                // The fight-ready menu is left open here; nothing in this switch closes it.
                break;
            case MainSceneMenu.GymMenu:
                HideGtmBtn();
                break;
            case MainSceneMenu.ProfileMenu:
                HideProfile();
                break;
            case MainSceneMenu.SettingMenu:
                // Settings gets its own back action before the buttons are restored.
                settingmenu.OnBackBtnClick();
                HideSetting();
                break;
            case MainSceneMenu.ShopMenu:
                HideShop();
                break;
            case MainSceneMenu.AchievementMenu:
                if (achievementmenu.showing==true)
                {
                    HideAchievementMenu();
                }
                break;
            case MainSceneMenu.TimeRewardMenu:
                HideTimeRewardMenu();
                break;
            default:
                break;
        }
    }
}
