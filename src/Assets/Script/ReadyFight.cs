/*
 * Plays the pre-fight countdown. Show starts a once-per-second SubTime tick that steps the number
 * image down and pops the panel, then chains DOTween colour and scale steps on the fight image
 * before clearing FightSceneController.gamestop so play can begin.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ReadyFight : MonoBehaviour {
    public int timer = 4;

    public bool timerstart;

    public Sprite[] number_sprite;
    public Image numberimg;
    public Image fightimg;
    public Sprite fight_cn;

    public bool showfight;

    void Awake()
    {
    }

	
	public void Show()
    {
        numberimg.color = Color.white;
        timer = 4;
        // A delay of 0 runs the first tick at once. The timer goes from 4 to 3 and shows
        // number_sprite[2], then [1] and [0], so three sprites are needed, and the fight banner
        // follows about 3 seconds later.
        InvokeRepeating("SubTime", 0, 1);
        SoundEffectAudioController._instance.Play(5);
    }

    public void SubTime()
    {
        timer--;
        if (timer<1)
        {
            //开始游戏
            CancelInvoke();
            numberimg.color = new Color(1, 1, 1, 0);
            fightimg.DOColor(Color.white, 0.6f).OnComplete(() => {
                // The second fade to the same white works as a 0.7-second hold before the banner
                // grows and fades out.
                fightimg.DOColor(Color.white, 0.7f).OnComplete(() =>
                {
                    transform.DOScale(Vector3.one * 1.1f, 0.3f);
                    fightimg.DOColor(new Color(1, 1, 1, 0), 0.5f).OnComplete(() =>
                    {
                        transform.localScale = Vector3.zero;
                        FightSceneController.gamestop = false;
                        if (GameModel.gamemodel == GameModelEnum.Tutorials)
                        {
                            TuTorialsController.AddIndex();
                        }
                    }
                    );
                }
                );
            }
            );
        }
        else
        {
            transform.DOScale(Vector3.one * 1.1f, 0.2f).OnComplete(() => 
            {
                transform.DOScale(Vector3.one, 0.1f);
            });
            numberimg.sprite = number_sprite[timer-1];
        }
    }
}
