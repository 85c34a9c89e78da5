/*
 * Runs a scripted fight tutorial as a numbered step machine held in the static index. Update
 * advances on any key for steps that only wait for the player, and drives timed random enemy moves
 * during steps 10 to 13. AddIndex increments the step and performs that step's actions, usually
 * showing an entry of stringlist and toggling the pause flag or tutorial UI hints. Some steps
 * chain to the next through Delay callbacks, and step 20 switches the game mode to Normal, ending
 * all tutorial handling in Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TuTorialsController : MonoBehaviour
{
    /// <summary>
    /// Current step, starting at 0; being static, its value outlives this component, and AddIndex
    /// treats each new value as entering that step.
    /// </summary>
    public static int index = 0;
    public TutorialUIController tutorialui;
    /// <summary>
    /// Assigned in Start rather than Awake, so calling AddIndex before this component's Start runs
    /// dereferences a null instance.
    /// </summary>
    public static TuTorialsController _instance;

    EnemyAI enemyai;
    EnemyAnim enemyanim;
    PlayerAnim playeranim;

    /// <summary>
    /// Messages in step order; AddIndex reads fixed positions 0 to 19, so both language branches of
    /// InitStringList must keep exactly this count and order.
    /// </summary>
    public static List<string> stringlist;

    void Start ()
    {
        _instance = this;
        // The fight scene manager's instance must already be set, since enemy and player
        // components are cached from it once here, before the text list is built.
        enemyai = FightSceneScriptManager._instance.enemyai;
        enemyanim = FightSceneScriptManager._instance.enemyanim;
        playeranim = FightSceneScriptManager._instance.playeranim;
        InitStringList();
        // Step 0 is announced only here and only in tutorial mode; later messages come from
        // AddIndex.
        if(GameModel.gamemodel == GameModelEnum.Tutorials)
        {
            MessageController._instance.ShowBottomMessage(stringlist[0]);
        }
    }

    void Update () 
    {
        if(GameModel.gamemodel == GameModelEnum.Tutorials)
        {
            // Listed steps advance on any key press; steps not listed here advance only through
            // Delay callbacks in AddIndex or other calls to the public AddIndex.
            switch(index)
            {
                case 0:
                case 1:
                case 2:
                case 5:
                case 7:
                case 9:
                    {
                        if(Input.anyKeyDown)
	                    AddIndex();
                    }
                    break;
                // In these steps the enemy acts on its own timer instead of waiting for input.
                case 10:
                case 11:
                case 12:
                case 13:
                    {
                        EnemyAutoState();
                    }
                    break;
            }
        }


    }

    public static void AddIndex()
    {
        index++;
        // Each case runs once as the step is entered; from step 4 on, messages use
        // stringlist[index - 1], while steps 1 and 2 use entries 1 and 2 and step 3 shows none.
        switch(index)
        {
            case 1:
                {
                    _instance.tutorialui.ShowIntroduce();
                    MessageController._instance.ShowBottomMessage(stringlist[1]);
                }
                break;
            case 2:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[2]);
                    _instance.Delay(0.1f,() => {FightSceneController.gamestop = false;});
                }
                break;
            case 3:
                {
                    _instance.tutorialui.Hide();
                }
                break;
            case 4:
                {
                    // Steps 4, 6 and 8 show a move instruction and, in a Delay callback, clear the
                    // pause flag and start that move's hint tween; they are not in Update's key
                    // list, so only a call to AddIndex leaves them.
                    MessageController._instance.ShowBottomMessage(stringlist[3]);
                    _instance.Delay(0.1f,() => {FightSceneController.gamestop = false;
                    _instance.tutorialui.JabTween();});
                }
                break;
            case 5:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[4]);
                    // Steps 5, 7 and 9 set the pause flag again and stop the hint tween that steps
                    // 4, 6 and 8 started; Update then waits for any key.
                    FightSceneController.gamestop = true;
                    _instance.tutorialui.StopJabTween();
                }
                break;
            case 6:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[5]);
                    _instance.Delay(0.1f,() => {FightSceneController.gamestop = false;
                    _instance.tutorialui.UpTween();});
                }
                break;
            case 7:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[6]);
                    FightSceneController.gamestop = true;
                    _instance.tutorialui.StopUpTween();
                }
                break;
            case 8:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[7]);
                    _instance.Delay(0.1f,() => {FightSceneController.gamestop = false;
                    _instance.tutorialui.HookTween();});
                }
                break;
            case 9:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[8]);
                    FightSceneController.gamestop = true;
                    _instance.tutorialui.StopHookTween();
                }
                break;
            case 10:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[9]);
                    _instance.Delay(0.1f,() => {FightSceneController.gamestop = false;
                    _instance.tutorialui.Show(0);});
                }
                break;
            case 11:
                {
                    _instance.tutorialui.Hide(0);
                    MessageController._instance.ShowBottomMessage(stringlist[10]);
                    // Steps 11, 17 and 19 schedule their own AddIndex through Delay, so they move
                    // on without any input.
                    _instance.Delay(3,() => {AddIndex();});
                }
                break;
            case 12:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[11]);
                    // Restarts the enemy timer so its next automatic move in step 12 comes after
                    // 2.5 seconds instead of whatever remained.
                    _instance.changestatetime = 2.5f;
                    _instance.playeranim.PlayAnim(AnimParameter.Defence, false);
                }
                break;
            case 13:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[12]);
                    _instance.tutorialui.Show(1);
                }
                break;
            case 14:
                {
                    _instance.tutorialui.Hide(1);
                    MessageController._instance.ShowBottomMessage(stringlist[13]);
                }
                break;
            case 15:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[14]);
                    FightSceneController.gamestop = true;
                    // Sets the pause flag and chains to step 16 through Delay, whose callback
                    // clears the flag again.
                    _instance.Delay(2,() => {AddIndex();});
                }
                break;
            case 16:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[15]);
                    _instance.Delay(0.1f,() => {FightSceneController.gamestop = false;
                    _instance.tutorialui.Show(2);});
                }
                break;
            case 17:
                {
                    _instance.tutorialui.Hide(2);
                    MessageController._instance.ShowBottomMessage(stringlist[16]);
                    _instance.Delay(3,() => {AddIndex();});
                }
                break;
            case 18:
                {
                    // Scaled time stops here, so Time.deltaTime reads 0 from now on; stamina is
                    // cut by 30 before the stamina hint is shown.
                    Time.timeScale = 0;
                    FightSceneScriptManager._instance.playerstate.SubStamina(30);
                    _instance.tutorialui.Show(3);
                    MessageController._instance.ShowBottomMessage(stringlist[17]);
                }
                break;
            case 19:
                {
                    _instance.tutorialui.Hide(3);
                    // Nested Delay callbacks hide hint 3, then show the stamina cursor, the pause
                    // flag and hint 4, then undo all three and enter step 20 without input.
                    _instance.Delay(1,() => {
                        _instance.tutorialui.ShowStaminaCuror();
                        FightSceneController.gamestop = true;
                        _instance.tutorialui.Show(4);
                        MessageController._instance.ShowBottomMessage(stringlist[18]);
                        _instance.Delay(4,() => {
                            _instance.tutorialui.HideStaminaCuror();
                            FightSceneController.gamestop = false;
                            _instance.tutorialui.Hide(4);
                            AddIndex();
                        });
                    });
                }
                break;
            case 20:
                {
                    MessageController._instance.ShowBottomMessage(stringlist[19]);
                    // Switching to Normal stops all tutorial handling in Update, so step 20 is the
                    // last step this class drives; a later callback clears the message.
                    GameModel.gamemodel = GameModelEnum.Normal;
                    FightSceneScriptManager._instance.counddown.enemyrestandcount = 3;
                    _instance.Delay(3,() => {MessageController._instance.ShowBottomMessage("");});
                }
                break;
        }
    }

    /// <summary>
    /// Seconds left before EnemyAutoState plays the next enemy move; starts at 2 for step 10 and is
    /// reset to 4 after each move.
    /// </summary>
    public float changestatetime = 2;

    public void EnemyAutoState()
    {
        // Counts down only while Update calls this, in steps 10 to 13; for example, from 2 at 60
        // frames per second it drops below 0 after about 120 frames, then resets to 4.
        changestatetime -= Time.deltaTime;
        if(changestatetime < 0)
        {
            changestatetime = 4;
            // The int Random.Range excludes 7, so enum values 1 to 6 are drawn; L_Jab and R_Hook
            // are swapped for L_Uppercut, so the enemy never plays those two here.
            AnimParameter animparameter = (AnimParameter)UnityEngine.Random.Range(1,7);
            if(animparameter == AnimParameter.L_Jab || animparameter == AnimParameter.R_Hook)
            {
            animparameter = AnimParameter.L_Uppercut;
            }
            enemyanim.PlayAnim(animparameter, true);
        }
    }

    public void InitStringList()
    {
        // Rebuilt on each Start, replacing the previous list; SellerioKit.IFEnglish picks which
        // language fills it.
        stringlist = new List<string>();

        if(SellerioKit.IFEnglish)
        {
        stringlist.Add("Welcome to the tutorial！");
        stringlist.Add("");
        stringlist.Add("");
        stringlist.Add("Click the screen to punch your opponent with a jab.");
        stringlist.Add("Nice！");
        stringlist.Add("Swipe up to make an uppercut.");
        stringlist.Add("Great！");
        stringlist.Add("Slide the screen to make a left or right hook.");
        stringlist.Add("A nice punch！");
        stringlist.Add("Press the block button to defend against oppnent‘s attack.");
        stringlist.Add("The block will be invalid when the number above the button is 0.");
        stringlist.Add("Dodging is more effective than block.");
        stringlist.Add("Press the dodge button to avoid the attack.");
        stringlist.Add("Counterattack!");
        stringlist.Add("Pretty good!");
        stringlist.Add("Click here to use your combo skills to punch the opponent.");
        stringlist.Add("You hit 3 combos,  more  combos,  more damage!");
        stringlist.Add("When you are lacking in stamina you will not be able to attack, click here to restore stamina.");
        stringlist.Add("Here is your rage. When it get filled, you will enter Rage Mode. Your attack will make double damage every time.");
        stringlist.Add("Now try your best to knock down your opponent");
        }
        else
        {
        stringlist.Add("欢迎来到教学关卡!");
        stringlist.Add("");
        stringlist.Add("");
        stringlist.Add("点击屏幕打出刺拳");
        stringlist.Add("不错!");
        stringlist.Add("向上滑动使出上勾拳");
        stringlist.Add("很好！");
        stringlist.Add("滑动屏幕使出使出左勾拳或者右钩拳");
        stringlist.Add("漂亮的一拳!");
        stringlist.Add("按住防御按钮防御敌人的攻击");
        stringlist.Add("当按钮上面的数字为0时防御将无效");
        stringlist.Add("比起防御更有效的方法是闪避");
        stringlist.Add("按下闪避按钮，躲避攻击");
        stringlist.Add("反击！");
        stringlist.Add("漂亮!");
        stringlist.Add("点击这里使用连续技攻击对手");
        stringlist.Add("你打出了3连击，连击越多伤害越高！");
        stringlist.Add("当你的耐力值过低时你将无法进行攻击，点击这里补充耐力");
        stringlist.Add("这里是你的愤怒值，当愤怒值满了时候进入愤怒模式\n这时你的每次攻击都是双倍伤害");
        stringlist.Add("现在尽全力去打倒你的对手吧！");
        }
    }
}
