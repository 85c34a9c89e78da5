/*
 * Shows the end-of-round statistics screen. Show shows an interstitial ad and fills both fighters'
 * stats from the round record. It then fades the backdrop in two stages before sliding in the
 * panels and enabling the key prompt. While the prompt is up, its alpha pulses between 0.2 and 1
 * through two tweens that start each other. A key press runs the reverse fade chain, which ends by
 * starting the next round and hiding this object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RoundFinishUI : MonoBehaviour
{
    public Text[] playertexts;
    public Text[] playerleveltexts;
    public Text[] enemytexts;
    public Text[] enemyleveltexts;
    public Image PressAnyKey;
    public bool playanim;
    public Tween tweener;
    public Image backimage;

    public RectTransform playerdata;
    public RectTransform enemydata;

    public Text[] PlayerDesText;
    public Text[] EnemyDesText;

    public Image Continue_img;
    public Sprite continue_cn;

    private void Awake()
    {
        // When English is off, both panels get localized labels and the continue image gets its
        // alternate sprite.
        if (!SellerioKit.IFEnglish)
        {
            PlayerDesText[0].text = EnemyDesText[0].text = "命中率";
            PlayerDesText[1].text = EnemyDesText[1].text = "最高连击";
            PlayerDesText[2].text = EnemyDesText[2].text = "反击次数";
            PlayerDesText[3].text = EnemyDesText[3].text = "闪避次数";
            PlayerDesText[4].text = EnemyDesText[4].text = "造成伤害";
            Continue_img.sprite = continue_cn;
        }
    }

    public void OnEnable()
    {
        // The old tween is killed first so that re-enabling never runs two pulse loops at once.
        tweener.Kill();
        AlphaToOne();
    }

    public void OnDisable()
    {
        tweener.Kill();
    }

    public void AlphaToOne()
    {
        // Only alpha changes, reaching 1 in one second. On completion it starts the fade to 0.2,
        // and `tweener` always holds the running half so Kill stops the loop.
        tweener = PressAnyKey.DOColor(new Color(PressAnyKey.color.r, PressAnyKey.color.g, PressAnyKey.color.b, 1), 1f).OnComplete(() =>
          {
              AlphaToZero();
          }
        );
    }

    public void AlphaToZero()
    {
        tweener = PressAnyKey.DOColor(new Color(PressAnyKey.color.r, PressAnyKey.color.g, PressAnyKey.color.b, 0.2f), 1f).OnComplete(() =>
       {
           AlphaToOne();
       }
        );
    }

    public void Show(int roundindex)
    {
        Advertisement.Instance.ShowInterstitial();
        RoundClass roundclass = FightSceneController._instance.rounds[roundindex];

        // The stats are filled at once, but the panels appear only after the 2 s and 3 s fades.
        // `playanim` turns on at that point, so key presses before it do nothing.
        backimage.DOColor(new Color(0, 0, 0, 0), 2f).OnComplete(() =>
        {
            backimage.DOColor(new Color(0, 0, 0, 0.74f), 3f).OnComplete(() =>
            {
                PressAnyKey.gameObject.SetActive(true);
                playanim = true;
                playerdata.DOAnchorPos(new Vector2(-389f, -19.6f), 0.5f);
                enemydata.DOAnchorPos(new Vector2(389f, -19.6f), 0.5f);
            });
        });


        enemytexts[0].text = EnemyState.role.name;
        // Hit rate is hits landed over punches thrown, with a divisor of 1 when nothing was
        // thrown, then truncated. For example, 7 of 9 shows "77 %", and 0 of 0 shows "0 %".
        enemytexts[1].text = ((int)(((float)roundclass._enemyhittargetcount / (float)(roundclass._enemyhitcount == 0 ? 1 : roundclass._enemyhitcount)) * 100)) + " %";
        enemytexts[2].text = roundclass._enemyhighestcombo.ToString();
        enemytexts[3].text = roundclass._enemycounterattackcounts.ToString();
        enemytexts[4].text = roundclass._enemyavoidcount.ToString();
        enemytexts[5].text = roundclass._enemydamage.ToString();
        // Level texts are filled only at indices 0, 1 and 4.
        enemyleveltexts[0].text = roundclass.EnemyhitrateLevel.ToString();
        enemyleveltexts[1].text = roundclass.EnemycomboLevel.ToString();
        enemyleveltexts[4].text = roundclass.EnemyDamageLevel.ToString();

        playertexts[0].text = PlayerInfo.playerinfo.name;
        playertexts[1].text = ((int)(((float)roundclass._playerhittargetcount / (float)(roundclass._playerhitcount == 0 ? 1 : roundclass._playerhitcount)) * 100)) + " %";
        playertexts[2].text = roundclass._playerhighestcombo.ToString();
        playertexts[3].text = roundclass._playercounterattackcounts.ToString();
        playertexts[4].text = roundclass._playeravoidcount.ToString();
        playertexts[5].text = roundclass._playerdamage.ToString();
        playerleveltexts[0].text = roundclass.PlayerhitrateLevel.ToString();
        playerleveltexts[1].text = roundclass.PlayercomboLevel.ToString();
        playerleveltexts[4].text = roundclass.PlayerDamageLevel.ToString();
    }

    void Update()
    {
        // A key counts only while the game is stopped and the panels have finished appearing.
        if (Input.anyKeyDown && FightSceneController.gamestop && playanim)
        {
            OnPressAnyKey();
        }
    }

    public void OnPressAnyKey()
    {
        // Clearing `playanim` first stops further presses from restarting the chain while it
        // plays.
        playanim = false;
        PressAnyKey.gameObject.SetActive(false);

        // The backdrop fades to black over 2 s, the panels slide out, and it fades to half over 2
        // s while the camera moves. It then clears over 1 s before the next round begins and this
        // screen disables itself.
        backimage.DOColor(new Color(0, 0, 0, 1f), 2f).OnComplete(() =>
        {
            playerdata.DOAnchorPos(new Vector2(-939f, -19.6f), 0.5f);
            enemydata.DOAnchorPos(new Vector2(939f, -19.6f), 0.5f);
            backimage.DOColor(new Color(0, 0, 0, 0.5f), 2f).OnComplete(() =>
            {
                CameraController._instance.CameraMoveToFalse();
                backimage.DOColor(new Color(0, 0, 0, 0), 1f).OnComplete(() =>
                {
                    FightSceneController._instance.ToNextRound();
                    gameObject.SetActive(false);
                });
            });
        });
    }
}
