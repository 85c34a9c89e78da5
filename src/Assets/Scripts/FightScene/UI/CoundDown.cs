/*
 * Runs the knockdown count from 9 to 0 shown after a fighter falls, and decides whether that
 * fighter gets up or is knocked out. Show picks the stand-up number, animates the first digit,
 * then starts the SubTime coroutine, which ticks once a second. When the count meets the stand-up
 * number, ReStand asks FightSceneController to raise the fighter; at zero, BeKO plays the K.O.
 * animation and then calls FightSceneController.KO. StopSubTime hides the panel and ends the
 * coroutine in both cases.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class CoundDown : MonoBehaviour
{
    public static CoundDown _instance;
    public int time = 9;
    public Image backimage;
    public Image countnumberimg;
    public Image countnumberimg2;
    public Sprite[] sprites;
    public Transform KOTrans;
    public int restandtime;
    public int playerrestandcount;
    public int enemyrestandcount;
    public bool playerbeknockeddown;

    public PlayVedioForRePlay playVedioForRePlay;
    public bool firstplayvedio=true;
    public Image K_img;
    public Image O_img;
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        playVedioForRePlay = FightSceneScriptManager._instance.playVedioForRePlay;
    }
  public  void Show(bool player)
    {
        playerbeknockeddown = player;
        // The chance of no stand-up is 3 in val: 3/5 normally, 3/7 when the downed player has
        // skill 1009 equipped.
        int val=5;
        if (playerbeknockeddown)
        {
            if (FightSceneUIController._instance.skill1.id == 1009 || FightSceneUIController._instance.skill2.id == 1009)
            {
                val = 7;
            }
        }
        // 20 can never be matched by a count that starts at 9, so it means the fighter stays down;
        // otherwise the fighter rises when the count reaches 1..4.
        if (Random.Range(0, val) < 3)
        {
            restandtime = 20;
        }
        else
        {
            restandtime = Random.Range(1, 5);
        }
        // From the third knockdown of the same side on, a 2-in-3 roll overrides the result with no
        // stand-up.
        if (playerbeknockeddown)
        {
            playerrestandcount++;
            if (playerrestandcount >= 3)
            {
                if (Random.Range(0, 3) != 1)
                {
                    restandtime = 20;
                }
                else if (restandtime != 20)
                {
                    this.Delay(8, () =>
                    {
                        PlayerInfo.playerinfo.GetAchivementProgress(1010, 1);
                    });
                }
            }
        }
        else
        {
            enemyrestandcount++;
            if (enemyrestandcount >= 3)
            {
                if (Random.Range(0, 3) != 1)
                {
                    restandtime = 20;
                }
            }
        }
        time = 9;
       
        // sprites is indexed by the count, so it needs entries for 0..9.
        countnumberimg.sprite = sprites[time];
        countnumberimg2.sprite = sprites[time];
        transform.localScale=Vector3.one;
        backimage.DOColor(new Color(0, 0, 0, 0.3f), 1f);
        countnumberimg.transform.localScale=Vector3.one*0.5f;
        // The digit pops from 0.5 to 1.2 and settles at 1; the count starts only after this 0.25 s
        // pop.
        countnumberimg.transform.DOScale(Vector3.one * 1.2f, 0.15f).OnComplete(() =>
        {
            countnumberimg.transform.DOScale(Vector3.one, 0.1f).OnComplete(() =>
            {
                StartCoroutine("SubTime");
            });

        });
        countnumberimg2.transform.localScale = Vector3.one * 0.5f;
        countnumberimg2.color = Color.white;
        // The second digit is a fading copy that grows to 1.6 and turns transparent over 0.5 s.
        countnumberimg2.transform.DOScale(Vector3.one * 1.2f, 0.15f).OnComplete(() =>
        {
            countnumberimg2.transform.DOScale(Vector3.one * 1.6f, 0.5f);
            countnumberimg2.DOColor(Color.white * 0, 0.5f);
        });
    }
   public IEnumerator SubTime()
    {
        SoundEffectAudioController._instance.Play(4);
        while (true)
        {
            yield return new WaitForSeconds(1);
            time--;
            countnumberimg.sprite = sprites[time];
            countnumberimg2.sprite = sprites[time];
            // Checked before zero; the stand-up number is never 0, so the two cases cannot clash.
            if (time==restandtime)
            {
                SoundEffectAudioController._instance.audiosource.Stop();
                ReStand(false);
                break;
            }
            if (time==0)
            {
                if (playerbeknockeddown)
                {
                    // The player's first count to zero in this component's life offers the
                    // PlayVedioForRePlay panel instead of a K.O.; later ones, and every enemy
                    // count, end in BeKO.
                    if (firstplayvedio)
                    {
                        firstplayvedio = false;
                        AskPlayVedio();
                    }
                    else
                    {
                        BeKO();
                    }
                }
                else
                {
                    BeKO();
                }
                
                break;
            }
            else
            {
                // Every other tick repeats the pop on the main digit and the fading copy.
                countnumberimg.transform.DOScale(Vector3.one * 1.2f, 0.15f).OnComplete(()=> 
                {
                    countnumberimg.transform.DOScale(Vector3.one, 0.1f);
                });

                countnumberimg2.color = Color.white;
                countnumberimg2.transform.localScale=Vector3.one*0.5f;
                countnumberimg2.transform.DOScale(Vector3.one*1.2f,0.15f).OnComplete(() => 
                {
                    countnumberimg2.transform.DOScale(Vector3.one * 1.6f, 0.5f);
                    countnumberimg2.DOColor(Color.white*0, 0.5f);
                });
            }
        }
    }
    /// <summary>
    /// 主动恢复
    /// </summary>
  public void ReStand(bool playvedio=false)
    {
        // Raises the fighter first, then hides the panel and stops the count.
        FightSceneController._instance.RoleReStand(playvedio);
        StopSubTime();
    }

    public void AskPlayVedio()
    {
        countnumberimg.transform.localScale = Vector3.zero;
        playVedioForRePlay.Show();
    }
    /// <summary>
    /// 被击倒
    /// </summary>
    public void BeKO()
    {
       

        countnumberimg.transform.localScale = Vector3.zero;
      
        KOTrans.localScale = Vector3.one;
        SoundEffectAudioController._instance.Play(9);
        K_img.color = Color.white * 0;
        O_img.color = Color.white * 0;
        K_img.transform.localScale = Vector3.one*3;
        O_img.transform.localScale = Vector3.one * 3;
        K_img.DOColor(Color.white, 0.3f);
        K_img.transform.DOScale(Vector3.one*0.9f, 0.45f).OnComplete(() =>
        {
            K_img.transform.DOScale(Vector3.one, 0.2f);
            O_img.DOColor(Color.white, 0.3f);
            O_img.transform.DOScale(Vector3.one * 0.9f, 0.45f).OnComplete(() =>
            {
                O_img.transform.DOScale(Vector3.one, 0.2f);
                // Scaling an already unit-scale transform over 2 s works as a wait, so the K.O.
                // holds for about 2.9 s in all before the fight is told.
                transform.DOScale(Vector3.one, 2).OnComplete(() =>
                 {
                     KOTrans.localScale = Vector3.zero;
                     FightSceneController._instance.KO();
                     StopSubTime();
                 });
            });
        });

       
    }
    public void StopSubTime()
    {
        transform.localScale = Vector3.zero;
        backimage.color = new Color(0, 0, 0, 0);
        countnumberimg.transform.localScale = Vector3.zero;
        // Stopping by name works because Show starts the coroutine by the same name.
        StopCoroutine("SubTime");
    }
}
