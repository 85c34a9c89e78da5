/*
 * Counts the round clock down in whole seconds and shows it as minutes and seconds next to a
 * localized round label. When the clock reaches zero it calls FightSceneController.RoundFinish.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RoundTime : MonoBehaviour {

    public Text Roundtime;
    public Text RoundNumber;
    public int roundtime;
    public int roundnumber;

    public static RoundTime _instance;

    void Awake()
    {
        _instance = this;
        roundtime = GameSetting.roundtime*60;
        roundnumber = GameSetting.roundnumber;
        UpdateInfo();
        //如果是生存模式
        if (GameModel.gamemodel==GameModelEnum.Career||GameModel.gamemodel==GameModelEnum.Survival)
        {
            // Career and Survival modes start ticking here; other modes need a call to
            // StartSubTime.
            InvokeRepeating("SubTime", 0, 1);
        }
        if (!SellerioKit.IFEnglish)
        {
            RoundNumber.text = "回合 " + (1);
        }
        
    }
	public void StartSubTime () {
        InvokeRepeating("SubTime", 0, 1);
	}
    
    public void SubTime()
    {
        if (FightSceneController.gamestop)
            return;
        roundtime--;
        // The clamp to 0..180 means a setting above 3 minutes drops to 180 seconds on the first
        // tick; for example, 240 seconds becomes 180.
        roundtime = Mathf.Clamp(roundtime, 0, 180);
        UpdateInfo();
        if (roundtime == 0 && !FightSceneController.gamestop)
        {
            FightSceneController._instance.RoundFinish();
        }
    }

    public void UpdateInfo()
    {
        // For example, 125 seconds gives mm 2 and ss 5, shown as 2:05.
        int mm = roundtime / 60;
        int ss = roundtime - mm * 60;
        if (ss<10)
        {
            Roundtime.text = mm+":0" + ss;
        }else
        {
            Roundtime.text = mm + ":" + ss;
        }
    }

    public void InitRoundInfo()
    {
        roundtime = GameSetting.roundtime * 60;
        UpdateInfo();
        if (SellerioKit.IFEnglish)
        {
            // The round counter is zero-based, so 1 is added for display.
            RoundNumber.text = "Round " + (FightSceneController._instance.round + 1);
        }else
        {
            RoundNumber.text = "回合 " + (FightSceneController._instance.round + 1);
        }
        
    }
}
