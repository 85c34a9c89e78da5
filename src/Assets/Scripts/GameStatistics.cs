/*
 * Runs the end-of-fight statistics screen as a sequence of stages tracked by progress. Show scales
 * the panel in and fades the backdrop, then ShowNextRound slides each player round row in one
 * after another through tween completion callbacks, ending on row 9 as a summary row. When cannext
 * is set, a key press in Update moves to ShowEnemyData, which sweeps the rows out and replays them
 * with enemy figures through ShowNextEnemyRound. The next key press calls HideAll, which totals
 * points from FightSceneController, picks a winner, writes GameResult and shows the win or lose
 * image, and a last key press loads MainScene. A key press while a row chain is still running sets
 * playspeed to 0.1 so the remaining slides finish faster.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStatistics : MonoBehaviour {

    public Transform child;
    public RectTransform childrect;
    public RectTransform anyKeyButtonRect;
    public Image backimage;
    public Text titletext;

    public Image ContinueImg;
    public Sprite continue_cn;

    public RectTransform finishimage;
    public Image finishImage;
    public Sprite WinSprite;
    public Sprite LoseSprite;
    public Sprite WinSprite_CN;
    public Sprite LoseSprite_CN;
    /// <summary>
    /// Row transforms indexed by round, using indexes 0 to 9, with index 9 kept for the summary row
    /// that follows the last round.
    /// </summary>
    public RectTransform[] roundtrans;

    /// <summary>
    /// Parallel to roundtrans: the element at each index fills the row that moves at the same
    /// index.
    /// </summary>
    public RoundUI_GameStatistic[] rounds_childs;
    public RoundClass[] roundclasss;
    /// <summary>
    /// Index of the last round row to fill, set by Show; rows 0 to maxround get round data. It is
    /// static, so every instance shares it.
    /// </summary>
    public static int maxround;

    /// <summary>
    /// Set only when an animation chain has finished, letting the next key press advance the stage.
    /// </summary>
    public bool cannext;

    public ShowStatisticProgress progress;

    /// <summary>
    /// Duration in seconds of each row slide in the show chains: 1 normally, or 0.1 after a key
    /// press that skips ahead.
    /// </summary>
    private float playspeed = 1f;

    public Image child_img;
    public Sprite child_cn;

    void Awake()
    {
        UIAdapt();

        if (!SellerioKit.IFEnglish)
        {
            child_img.sprite = child_cn;
            ContinueImg.sprite = continue_cn;
            ContinueImg.rectTransform.sizeDelta = new Vector2(234, 58);
        }
    }

	/// <summary>
	/// With round = 3, rows 0 to 3 are filled from rounds and row 9 follows as the summary. The
	/// panel grows from half size to full size, or to 0.9 when Ratio is at least 2. The Continue
	/// prompt and the row chain start only after the two-second backdrop fade.
	/// </summary>
	public void Show(RoundClass[] rounds,int round){

        Advertisement.Instance.ShowInterstitial();
        titletext.text = PlayerInfo.playerinfo.name;
		progress = ShowStatisticProgress.ShowPlayer;
		roundclasss = rounds;
        maxround = round;

        this.transform.localScale = new Vector3(1, 1, 1);

		child.localScale = Vector3.one*0.5f;
        if (SellerioKit.Ratio >= 2f)
        {
            child.DOScale(Vector3.one * 0.9f, 0.6f);
        }
        else
        {
           
            child.DOScale(Vector3.one, 0.6f);
        }
        backimage.DOColor(new Color(0,0,0,1), 2).OnComplete(() =>
        {
            ContinueImg.gameObject.SetActive(true);
            // Resets the speed so a skip during an earlier showing does not carry over.
            playspeed = 1f;
            ShowNextRound(0);
        });
    }

    /// <summary>
    /// Each row slides to x 490, and its completion starts the next index, so rows appear strictly
    /// one after another. Once index passes maxround, row 9 is filled by the parameterless
    /// UpdateInfo, and its arrival sets cannext. With maxround = 2 the order is rows 0, 1, 2 and
    /// then 9.
    /// </summary>
    public void ShowNextRound(int index)
    {
        if (index > maxround)
        {
            rounds_childs[9].UpdateInfo();

            roundtrans[9].DOAnchorPos(new Vector2(490, roundtrans[9].anchoredPosition.y), playspeed).OnComplete(() =>
            {

                cannext = true;
            });
        }
        else
        {
            rounds_childs[index].UpdateInfo(roundclasss[index]);

            // playspeed is read when this tween is created, so a key-press speed-up affects only
            // rows that have not started yet.
            roundtrans[index].DOAnchorPos(new Vector2(490, roundtrans[index].anchoredPosition.y), playspeed).OnComplete(() =>
            {
                ShowNextRound(index + 1);
            });
        }
    }


    /// <summary>
    /// Mirrors ShowNextRound but fills rows with enemy data. It is entered from ShowEnemyData once
    /// every row has been moved back to the left.
    /// </summary>
    public void ShowNextEnemyRound(int index)
    {
        if (index > maxround)
        {
            rounds_childs[9].UpdateEnemyInfo();

            roundtrans[9].DOAnchorPos(new Vector2(490, roundtrans[9].anchoredPosition.y), playspeed).OnComplete(() =>
            {

                cannext = true;
            });
        }
        else
        {
            rounds_childs[index].UpdateEnemyInfo(roundclasss[index]);

            roundtrans[index].DOAnchorPos(new Vector2(490, roundtrans[index].anchoredPosition.y), playspeed).OnComplete(() =>
            {
                ShowNextEnemyRound(index + 1);
            });
        }
    }

    /// <summary>
    /// Sweeps the shown rows out to x 1600, with shorter durations for higher indexes, from 0.5 s
    /// down to 0.15 s. Only row 0's tween has a completion callback, and its 0.5 s is the longest,
    /// so the enemy chain starts only after the other sweeps have ended.
    /// </summary>
    public void ShowEnemyData()
    {
        titletext.text = EnemyState.role.name;
        playspeed = 0.5f;
        progress = ShowStatisticProgress.ShowEnemy;

        int index = 0;

        if (index <= maxround)
        {
            roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.5f).OnComplete(() =>
            {
                // Resets all ten rows, including ones never shown, so each one enters from the
                // left again.
                for (int i = 0; i <= 9; i++)
                {
                    roundtrans[i].anchoredPosition = new Vector2(-536, roundtrans[i].anchoredPosition.y);
                }
                playspeed = 1f;
                ShowNextEnemyRound(0);
            });
        }



        index++;


        if (index <= maxround)
        {
            roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.45f);
        }


        index++;


        if (index <= maxround)
        {
            roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.4f);
        }


        index++;


        if (index <= maxround)
        {
            roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.35f);
        }

        index++;


        if (index <= maxround)
        {
            roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.3f);
        }


        index++;


        if (index <= maxround)
        {
            roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.25f);
        }


        index++;


        if (index <= maxround)
        {
            roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.22f);
        }


        index++;


        if (index <= maxround)
		{
			roundtrans[index].DOAnchorPos(new Vector2(1600,roundtrans[index].anchoredPosition.y),0.2f);
		}

		
		index++;
        if (index <= maxround)
        {
            roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.15f);
        }


        index++;
        // No maxround check is needed here: index has reached 9, the summary row, which is shown
        // whatever maxround is.
        roundtrans[index].DOAnchorPos(new Vector2(1600, roundtrans[index].anchoredPosition.y), 0.1f);
    }

    /// <summary>
    /// A key press advances the stage only when cannext is set; otherwise it speeds up the running
    /// chain. The ShowLast branch is empty, so key presses during the result reveal do nothing
    /// until the image finishes and progress becomes ShowWin.
    /// </summary>
    void Update()
    {
        if (Input.anyKeyDown)
        {
            if (cannext)
            {
                if(progress == ShowStatisticProgress.ShowPlayer)
                {
                    cannext = false;
                    ShowEnemyData();
                    
                }
                else if(progress == ShowStatisticProgress.ShowEnemy)
                {
                    HideAll();
                }
                else if(progress == ShowStatisticProgress.ShowLast)
                {

                }
                else if (progress == ShowStatisticProgress.ShowWin)
                {
                    SceneManager.LoadScene("MainScene");
                }
            }
            else
            {
                playspeed = 0.1f;
            }  
        }
    }

    /// <summary>
    /// Each side scores its highest combo plus, for each of FightSceneController.maxround rounds,
    /// its damage and hit rate. A knockout overrides points, with playerbeknocked choosing the
    /// loser. Without one, a tie goes to the player: 120 against 120 calls PlayerWin.
    /// </summary>
    public void HideAll()
    {
        progress = ShowStatisticProgress.ShowLast;

        int playerallpoints = FightSceneController._instance.playerhighestcombo;
        for (int i = 0; i < FightSceneController.maxround; i++)
        {
            playerallpoints += FightSceneController._instance.rounds[i]._playerdamage;

            playerallpoints += FightSceneController._instance.rounds[i].playerhitrate;
        }

        int enemyallpoints = FightSceneController._instance.enemyhighestcombo;
        for (int i = 0; i < FightSceneController.maxround; i++)
        {
            enemyallpoints += FightSceneController._instance.rounds[i]._enemydamage;

            enemyallpoints += FightSceneController._instance.rounds[i].enemyhitrate;
        }


        if (FightSceneController._instance.ko)
        {
            if (FightSceneController._instance.playerbeknocked)
            {
                EnemyWin();
            }
            else
            {
                PlayerWin();
            }
        }
        else
        {
            if (playerallpoints >= enemyallpoints)
            {
                PlayerWin();
            }
            else
            {
                EnemyWin();
            }
        }

        // Runs after PlayerWin or EnemyWin, so a given-up match loses the gold they just assigned.
        if (GameResult.result.giveup)
        {
            GameResult.result.rewardgold = 0;
        }

        // The result image is chained to row 0's 0.5 s sweep, the longest, so the other rows are
        // already gone when the panel is hidden and the result sound plays.
        roundtrans[0].DOAnchorPos(new Vector2(1600, roundtrans[0].anchoredPosition.y), 0.5f).OnComplete(() =>
        {
            child.localScale = Vector3.zero;

            

            if (GameResult.result.win)
            {
                SoundEffectAudioController._instance.Play(7);
            }
            else
            {
                SoundEffectAudioController._instance.Play(6);
            }

            finishimage.DOScale(new Vector3(1, 1, 1), 0.5f).OnComplete(() =>
            {
                // MainScene can load on a key press only after the result image has finished
                // scaling in.
                progress = ShowStatisticProgress.ShowWin;
                cannext = true;
            });
        });

        // Rows 1 to maxround and summary row 9 leave with durations shrinking by 0.05 per index;
        // row 9 takes 0.5 - 9 * 0.05 = 0.05 s.
        for (int i = 1; i < 10; i++)
        {
            if (i <= maxround || i == 9)
            {
                roundtrans[i].DOAnchorPos(new Vector2(1600, roundtrans[i].anchoredPosition.y), 0.5f - i * 0.05f);
            }
        }     
    }

    /// <summary>
    /// Records the player's statistics in GameResult and rolls gold by player level. Integer
    /// Random.Range excludes its upper bound, so level 1 gives 30 to 50. Any level outside 1 to 3
    /// leaves rewardgold unchanged.
    /// </summary>
    public void PlayerWin()
    {
        if (SellerioKit.IFEnglish)
        {
            finishImage.sprite = WinSprite;
        }
        else
        {
            finishImage.sprite = WinSprite_CN;
        }

        GameResult.got = false;


            GameResult.result.level = FightSceneController._instance.playerfinallevel;
            GameResult.result.enemy = EnemyState.role;
            GameResult.result.win = true;
            GameResult.result.won = 1;
            GameResult.result.damage = FightSceneController._instance.playerdamage;
            GameResult.result.hittarget = FightSceneController._instance.playerhittargetcount;
            GameResult.result.punches = FightSceneController._instance.playerhitcount;
            GameResult.result.counterattack = FightSceneController._instance.playercounterattackcounts;
            GameResult.result.avoid = FightSceneController._instance.playeravoidcount;

            switch (PlayerInfo.playerinfo.level)
            {
                case 1:
                    GameResult.result.rewardgold = Random.Range(30, 51);
                    break;
                case 2:
                    GameResult.result.rewardgold = Random.Range(51, 81);
                    break;
                case 3:
                    GameResult.result.rewardgold = Random.Range(81, 101);
                    break;
            }

    }

    /// <summary>
    /// Stores the same player statistics as PlayerWin, with win false and lost set to 1. Loss gold
    /// is smaller: level 3 gives 19 to 34.
    /// </summary>
    public void EnemyWin()
    {
        if (SellerioKit.IFEnglish)
        {
            finishImage.sprite = LoseSprite;
        }
        else
        {
            finishImage.sprite = LoseSprite_CN;
        }

        GameResult.got = false;

            GameResult.result.level = FightSceneController._instance.playerfinallevel;
            GameResult.result.enemy = EnemyState.role;
            GameResult.result.win = false;
            GameResult.result.lost = 1;
            GameResult.result.damage = FightSceneController._instance.playerdamage;
            GameResult.result.hittarget = FightSceneController._instance.playerhittargetcount;
            GameResult.result.punches = FightSceneController._instance.playerhitcount;
            GameResult.result.counterattack = FightSceneController._instance.playercounterattackcounts;
            GameResult.result.avoid = FightSceneController._instance.playeravoidcount;

            switch (PlayerInfo.playerinfo.level)
            {
                case 1:
                    GameResult.result.rewardgold = Random.Range(0, 11);
                    break;
                case 2:
                    GameResult.result.rewardgold = Random.Range(10, 21);
                    break;
                case 3:
                    GameResult.result.rewardgold = Random.Range(19, 35);
                    break;
            }
    }

    /// <summary>
    /// Called from Awake. On screens with Ratio at least 1.99 it raises the panel and shrinks and
    /// lowers the any-key button.
    /// </summary>
    public void UIAdapt()
    {


        if (SellerioKit.Ratio >= 1.99f)
        {
            childrect.anchoredPosition = new Vector2(0, 40);
            anyKeyButtonRect.anchoredPosition = new Vector2(0, -269);
            anyKeyButtonRect.localScale = Vector3.one * 0.9f;
        }
    }
}
