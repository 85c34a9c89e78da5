/*
 * Keeps two countdowns that survive scene loads: a minutes-and-seconds reward timer that raises
 * cangetreward at 0:00, and a training timer that raises cangettraining when it runs out. SubTime
 * ticks both once per second. All state lives in static fields mirrored to PlayerPrefs and
 * restored in Awake. StartTraining begins a 1800-tick session, and GetTraining spends a finished
 * session on one base stat of the player.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {

    public static int second;
    public static int min = 0;
    public static bool cangetreward;
    public static bool training;
    public static TrainingType type;//训练的类型
    public static int trainingtimer;
    public static bool cangettraining;//是否能获取训练成果
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);


        min = PlayerPrefs.GetInt("min");
        second = PlayerPrefs.GetInt("second");
        cangetreward = false;
        // Ticks begin at once and then every second; cangetreward starts false, so a saved 0:00
        // turns it true on the first tick.
        InvokeRepeating("SubTime", 0, 1f);

        cangettraining = PlayerPrefs.GetInt("cangettraining") != 0;
        trainingtimer = PlayerPrefs.GetInt("trainingtimer");
        training = PlayerPrefs.GetInt("training") != 0;
        type = (TrainingType)PlayerPrefs.GetInt("TrainingType");

    }

    public static void StartTraining(TrainingType trainingType)
    {
        type = trainingType;
        training = true;
        cangettraining = false;
        // 1800 one-second ticks, about 30 minutes.
        trainingtimer = 1800;
        SaveTraining();
    }
    public static void GetTraining()
    {
        training = false;
        cangettraining = false;
        switch (type)
        {
            case TrainingType.Strength:
                // A stat rises by one per session and stops at 100.
                if (PlayerInfo.playerinfo.basestrength<100)
                {
                    PlayerInfo.playerinfo.basestrength++;
                }
                break;
            case TrainingType.Stamina:
                if (PlayerInfo.playerinfo.basestamina < 100)
                {
                    PlayerInfo.playerinfo.basestamina++;
                }
                break;
            case TrainingType.Health:
                if (PlayerInfo.playerinfo.basehealth < 100)
                {
                    PlayerInfo.playerinfo.basehealth++;
                }
                break;
            default:
                break;
        }
        SaveTraining();
        GameDataReader.SaveRoleInfo();
    }
    public static void SaveTraining()
    {
        if (cangettraining)
        {
            PlayerPrefs.SetInt("cangettraining", 1);
        }
        else
        {
            PlayerPrefs.SetInt("cangettraining", 0);
        }
        if (training)
        {
            PlayerPrefs.SetInt("training", 1);
        }
        else
        {
            PlayerPrefs.SetInt("training", 0);
        }
        PlayerPrefs.SetInt("TrainingType", (int)type);
        PlayerPrefs.SetInt("trainingtimer", trainingtimer);
    }


    public void SubTime()
    {
        second--;

        // The clamp keeps second from going negative once the timer reaches 0:00.
        second = Mathf.Clamp(second, 0, 60);

        // Trace: 2:01 becomes 1:59 in a single tick, because reaching 0 seconds borrows a minute
        // at once; 0:01 becomes 0:00 and sets cangetreward, which is then set again on every tick.
        if (second == 0)
        {
            if (min==0)
            {
                cangetreward = true;
            }
            else
            {
                min--;

                min = Mathf.Clamp(min, 0, 60);

                second = 59;
            }

            // Time is saved only here, about once a minute, so a restart resumes from the last
            // minute boundary.
            PlayerPrefs.SetInt("min", min);
            PlayerPrefs.SetInt("second", second);
        }


        if (training)
        {
            trainingtimer--;
            if (trainingtimer<=0)
            {
                cangettraining = true;
                training = false;
            }
            // Saves every tenth tick; the tick that reaches 0 is also a multiple of 10, so the
            // finished state is saved too.
            if (trainingtimer%10==0)
            {
                SaveTraining();
            }
        }
    }

    public static void ReSetTime()
    {
        // Restarts the reward countdown at 10:30 and saves it immediately.
        min = 10;
        second = 30;

        PlayerPrefs.SetInt("min", min);
        PlayerPrefs.SetInt("second", second);
        cangetreward = false;
    }


    /// <summary>
    /// Reached from the component's context menu in the editor; sets the countdown to five seconds.
    /// </summary>
    [ContextMenu("TimerToZero")]
    public void TimerToZero()
    {
        min = 0;
        second = 5;
    }
}
