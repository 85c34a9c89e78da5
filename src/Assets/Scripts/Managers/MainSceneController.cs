/*
 * Drives the main scene. On wake it widens or narrows the camera by screen shape, subscribes once
 * to rewarded-video callbacks and switches to low-quality lights; on start it plays music and
 * shows an interstitial once per run. LoadFightScene records the chosen game mode and loads its
 * scene. PlayVedio stores what a rewarded video should grant in static fields, which
 * GetVideoReward reads when the ad reports completion.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// GameModel挂在的位置
/// </summary>

public class MainSceneController:MonoBehaviour
{
    public static VideoRewardType videorewardtype;
    public static int gold;

    //低画质的光源
    
    public GameObject HighLight;
    public GameObject LowLight;
    public GameObject ShopLight;
    public GameObject arearlight;
    public Transform Player;
    public ChangeQuality changequality;

    public static bool changedQuality;
    public static bool showcharboot;//显示charboostad

    public static void LoadFightScene(GameModelEnum gamemodel)
    {
        GameModel.gamemodel = gamemodel;

        switch (gamemodel)
        {
            case GameModelEnum.Career:
                {

                    SceneManager.LoadScene("EntranceScene");
                }
                break;
            case GameModelEnum.Normal:
                {

                    // Scene name is the selected index plus one: index 0 loads "FightScene-001",
                    // index 2 loads "FightScene-003".
                    SceneManager.LoadScene("FightScene-00"+(ChoseSceneMenu.selectindex+1));

                }
                break;
            case GameModelEnum.Tutorials:
                {
                    SceneManager.LoadScene("FightScene-001");
                }
                break;
            default:
                break;
        }
       
    }

    private void Awake()
    {
        // A ratio below 1.6 means a screen closer to 4:3 (1024×768 gives 1.33); such screens get a
        // field of view of 55.
        if (SellerioKit.Ratio < 1.6f)
        {
            Camera.main.fieldOfView = 55;
        }




        changedQuality = PlayerPrefs.GetInt("changedQuality") != 0;

        // firstbind is static, so the handler is added once per run even though this Awake runs on
        // every scene load; a second subscription would grant each reward twice.
        if (firstbind)
        {
            Advertisement.Instance.rewardedDelegate += GetVideoReward;
            firstbind = false;
        }

        //低画质切换灯光
        if (QualitySelect.selectQuality == SelectQuality.Low)
        {
            HighLight.SetActive(false);
            LowLight.SetActive(true);
            ShopLight.SetActive(false);
            arearlight.SetActive(false);
        }
    }

    private void Start()
    {
        SwitchBgm();

        ShowAds();
    }

    public void ShowAds()
    {
        // showcharboot is static, so the interstitial shows only on the first Start of each run.
        if (!showcharboot)
        {
            showcharboot = true;
            Advertisement.Instance.HideAdmobBar();
            Advertisement.Instance.ShowChartboostInterstitial();
        }
        
        
    }

    public static bool firstbind = true;

    public static void PlayVedio(VideoRewardType type,int goldv)
    {
        // Stored before the video plays, because GetVideoReward reads these statics to choose the
        // reward.
        videorewardtype = type;
        gold = goldv;
        Advertisement.Instance.ShowRewardedVideo();
        
    }

    private static Advertisement.RewardedDelegate dv;
    public static void GetVideoReward(string message)
    {
        // message is not used; the reward depends only on the type stored by the last PlayVedio
        // call.
        switch (videorewardtype)
        {
            case VideoRewardType.Gold:
                {
                    PlayerInfo.playerinfo.GetGold(gold);
                    GetRewardMenu._instance.Hide();
                }
                break;
            case VideoRewardType.RePlay:
                {
                    FightSceneScriptManager._instance.playVedioForRePlay.Hide();
                    FightSceneScriptManager._instance.counddown.ReStand(true);
                }
                break;

            default:
                break;
        }
        // Role data is saved for every type, including the default case.
        GameDataReader.SaveRoleInfo();
    }


    //切换音效
    public void SwitchBgm()
    {
        BgmAudioController._instance.Play(0);
    }

    private void Update()
    {
    }
}
