/*
 * Runs the career-mode menu: it plays an intro animation or lays the UI out directly, settles the
 * last career fight, advances a day-by-day calendar with tweens, and switches between the news,
 * match, stats and rank panels. Show lays out the UI and, when the continue button's grow tween
 * completes, calls GetResult and then GetContinueModel. OnContinue then either starts ToNextDay or
 * opens the fight-ready menu. ToNextDay and DayToNextTween call each other through tween
 * callbacks, one day at a time, until career.days reaches career.finishday or an ad offer
 * interrupts. Methods share the CareerClass held in career and PlayerInfo.playerinfo, and SaveInfo
 * persists both.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fields are set in the inspector. career is assigned only near the end of Show, so any method
/// that reads it needs Show to have run first.
/// </summary>
public class CareerMenu: MonoBehaviour
{
	//生涯菜单UI
	public RectTransform  careermenutrans  ;

	//生涯logo
	public RectTransform  levelicontrans  ;
	/// <summary>
	/// UIAdapt scales this to 0.9 when SellerioKit.Ratio is 2 or more, and Show moves it to one of
	/// two anchored positions under the same test.
	/// </summary>
	public RectTransform  contenttrans  ;
	//Logo
	public RectTransform  CareerLogoRect  ;

	//数据和角色卡
	public RectTransform  DataRect  ;
	public RectTransform  PlayerInfoRect  ;


	//是生涯模式这几个字
	public Image CareerImage  ;
	public Text CareerText  ;

	//开始转起来
	public bool startlevelrotate  ;

	//（弃用）生涯金币
	public RectTransform  goldtrans  ;
	/// <summary>
	/// Static, so every instance shares it for the whole run. Only the first Show plays the long
	/// intro sequence.
	/// </summary>
	public static  bool firstshow = true  ;

	//生涯数据类
	public CareerClass career  ;


	public Transform careermask  ;
	/// <summary>
	/// Awake sets this to NewsMenu, so a HideMenu(NewsMenu) call made before any other switch
	/// returns without moving anything.
	/// </summary>
	public CareerMenuEnum nowmenu  ;








	/// <summary>
	/// GetContinueModel sets this by comparing career.days with career.finishday, and OnContinue
	/// branches on it.
	/// </summary>
	public ContinueModel continuemodel  ;
	public RectTransform MainMenu  ;
	public RectTransform NewsMenu  ;
	public RectTransform MatchStatsMenu  ;
	public RectTransform DataStatsMenu  ;
	public RectTransform RankMenu  ;
	public GameObject newsui_prefab  ;
	public GameObject matchui_prefab  ;
	public Transform news_content  ;
	public Transform match_content  ;

	public RectTransform year  ;
	public RectTransform month  ;
	public RectTransform day  ;
	public Image continuebtnimage  ;
	/// <summary>
	/// When the language is not English, UIAdapt overwrites these two with the _cn sprites, so
	/// GetContinueModel needs no language check of its own.
	/// </summary>
	public Sprite CountinueSprite  ;
	public Sprite FightSprite  ;
	public Sprite CountinueSprite_cn  ;
	public Sprite FightSprite_cn  ;

	public Text year1  ;
	public Text month1  ;
	public Text day1  ;

	public Text year2  ;
	public Text month2  ;
	public Text day2  ;
	public Text playername  ;
	public Text balance  ;
	public Image playerlevel  ;

	/// <summary>
	/// UpdateInfo indexes this with (int)career.level, so it needs an entry for every value
	/// career.level can hold.
	/// </summary>
	public Sprite[] levelsprites  ;
	/// <summary>
	/// HideMenu shows index 0 on the button of the panel it hides and index 1 on the button of the
	/// panel it shows. UIAdapt replaces both entries for non-English text.
	/// </summary>
	public Sprite[] NewsSprites  ;
	public Sprite[] MatchSprites  ;
	public Sprite[] DataSprites  ;
	public Sprite[] RankSprites  ;
	public Image newsbtnimage  ;
	public Image matchbtnimage  ;
	public Image databtnimage  ;
	public Image RankBtnImage  ;
	public List<Sprite> btn_select_cn  ;
	public List<Sprite> btn_unselect_cn  ;

	public Image countryimage  ;
	public Text profilename  ;
	public Text progress  ;
	public Image progressslider  ;
	public Text level  ;
	public Text Won  ;
	public Text Lose  ;
	public Text KO  ;
	public Text Lostbyko  ;
	public Text knockdown  ;
	public Text knockeddown  ;
	public Text damage  ;
	public Text counterattack  ;
	public Text hittarget  ;
	public Text drawn  ;

	public Image AskAdsGo  ;
	public RectTransform AskAds  ;
	public Text askadstext  ;

	public Text adsrewardtext  ;



	/// <summary>
	/// RandomCreateNews sets both values and OnConfirmAdsBtnClick applies them.
	/// </summary>
	public int rewardgold ;
	public int subprogress ;

	public Image confirm_img  ;
	public Image refuse_img  ;
	public Sprite confirm_cn  ;
	public Sprite refuse_cn  ;
	public ShowCareerRewardMenu rewardmenu  ;
	public FightReadyMenu fightreadymenu  ;
	public RankMenu rankmenu  ;
	public List<Text> profiletext  ;

	/// <summary>
	/// Becomes true when the continue button's grow tween in Show completes, and false as soon as
	/// Hide starts.
	/// </summary>
	public bool showing  ;
	
	private void Awake()
	{
		// UIAdapt runs here, before any Show, so the localized sprites are already in the arrays
		// when HideMenu and GetContinueModel read them.
		nowmenu = CareerMenuEnum.NewsMenu;
		UIAdapt();
	}

	private void OnEnable()
	{

		// Keeps the balance text in step with gold changes that are raised outside this menu.
		RoleInfoClass.UpdateGold += UpdateGold;
	}

	private void OnDestroy()
	{
		RoleInfoClass.UpdateGold -= UpdateGold;
	}

	void Update()
	{
		//更新生涯logo
		if (startlevelrotate)
		{
			// -Vector3.forward turns the icon clockwise on screen. Multiplying by deltaTime makes
			// the speed 500 degrees per second at any frame rate.
			levelicontrans.Rotate(-Vector3.forward * 500* Time.deltaTime);
		}
		//不是转的时候是正中间 角度为0
		else
		{
			// eulerAngles.z is reported between 0 and 360, so this test only matches angles from 0
			// up to 10. The angle falls each frame until it lands in that band and is then snapped
			// to 0. For example, at 60 fps a frame turns about 6.7 degrees, so 15 becomes about
			// 8.3 and is then snapped.
			if (levelicontrans.eulerAngles.z>-10&&levelicontrans.eulerAngles.z<10)
			{
				levelicontrans.eulerAngles = Vector3.zero;
			}
			else
			{
				levelicontrans.Rotate(-Vector3.forward * 400*Time.deltaTime);
			}
		}
	}

	//显示生涯菜单
	public void Show()
	{
		//是否为第一次显示生涯菜单
		if (firstshow)
		{
			// The flag is cleared at once, so a Show call made while the intro is still running
			// takes the short branch.
			firstshow = false;
			startlevelrotate = true;
			////菜单里面生涯logo到中间
			careermenutrans.DOAnchorPos(Vector3.zero, 0.5f).OnComplete(() =>
			{
				//生涯logo放大
				levelicontrans.DOScale(Vector3.one * 6, 2);
				//到生涯logo进退游戏界面生涯模式结束的位置
				levelicontrans.DOAnchorPos(new Vector2(-476, -395), 1.5f).OnComplete(() =>
				{
					// Spinning stops here, and Update winds the icon back to 0 while the next
					// tweens run.
					startlevelrotate = false;
					//生涯logo缩小到第一个进入生涯模式的界面的位置
					levelicontrans.DOAnchorPos(new Vector2(-476, -395), 1f).OnComplete(() =>
					{
						//logo移动到跟生涯logo差不多的Y位置
						CareerLogoRect.position = new Vector3(CareerLogoRect.position.x,levelicontrans.position.y,CareerLogoRect.position.z);
						//Logo显示
						CareerLogoRect.DOScale(Vector3.one, 1.5f);
						//生涯logo从起始位置移动到相对logo延时显示logo小的的位置
						levelicontrans.DOAnchorPos(new Vector2(-40, -395), 1.5f).OnComplete(() =>
						{
							//生涯logo从相对logo延时显示logo的位置移动到生涯logoscale变大 到最终生涯模式布局的位置
							levelicontrans.DOAnchorPos(new Vector2(-40, -395), 1f).OnComplete(() =>
							{
								// Spinning resumes while the icon shrinks and moves to its layout
								// position, and stops again when that move completes.
								startlevelrotate = true;
								//生涯模式四个字消失
								CareerImage.DOColor(new Color(1,1,1,0), 1f);
								CareerText.DOColor(new Color(1,1,1,0), 1f);
								//生涯logo变小到正常大小
								levelicontrans.DOScale(Vector3.one, 1f);
								// The panel grows to 1.1 over 0.3 s and settles back to 1 over 0.1
								// s, giving a pop-in. Hide plays the reverse down to zero.
								DataRect.DOScale(Vector3.one * 1.1f, 0.3f).OnComplete(() =>
								{
									DataRect.DOScale(Vector3.one, 0.1f);
								});
								PlayerInfoRect.DOScale(Vector3.one * 1.1f, 0.3f).OnComplete(() =>
								{
									PlayerInfoRect.DOScale(Vector3.one, 0.1f);
								});
								//到正常main生涯模式布局
								levelicontrans.DOAnchorPos(new Vector2(-261.6f, 2), 1f).OnComplete(() =>
								{
									startlevelrotate = false;
									//如果比例不同的话，ui有适配
									if (SellerioKit.Ratio>=2)
									{
										contenttrans.DOAnchorPos(new Vector2(-334, -26), 0.5f);
									}
									else
									{
										contenttrans.DOAnchorPos(new Vector2(-370.94f, 17.2f), 0.5f);
									}

									continuebtnimage.transform.DOScale(Vector3.one * 1.2f, 0.3f).OnComplete(() =>
									{
										// GetResult runs only after the layout has finished. It
										// reads career, which Show assigned synchronously before
										// any of these callbacks could fire.
										showing = true;
										GetResult();
										ShowNewsMenu(true);
										// This must come after GetResult, because GetResult resets
										// career.days to 0 and draws a new finishday, which turns
										// the button back to Continue.
										GetContinueModel();
										continuebtnimage.transform.DOScale(Vector3.one, 0.1f);
									});
								});
							});
						});
					});
				});
			});
		}
		else
		{
			//否则直接出来布局
			ShowNewsMenu(true);
			// The icon jumps straight to its final layout position. In this branch, the
			// ShowNewsMenu(true) call above reads career.newslist only after its coroutine's 0.3 s
			// wait, by which time career has been assigned.
			levelicontrans.anchoredPosition = new Vector2(-261.6f, 2);
				careermenutrans.DOAnchorPos(Vector3.zero, 0.5f);
				if (SellerioKit.Ratio>=2)
				{
					contenttrans.DOAnchorPos(new Vector2(-334, -26), 0.5f);
				}
				else
				{
					contenttrans.DOAnchorPos(new Vector2(-370.94f, 17.2f), 0.5f);
				}
				DataRect.DOScale(Vector3.one * 1.1f, 0.3f).OnComplete(() =>
				{
					DataRect.DOScale(Vector3.one, 0.1f);
				});
				PlayerInfoRect.DOScale(Vector3.one * 1.1f, 0.3f).OnComplete(() =>
				{
					PlayerInfoRect.DOScale(Vector3.one, 0.1f);
				});
				continuebtnimage.transform.DOScale(Vector3.one * 1.2f, 0.3f).OnComplete(() =>
				{
					showing = true;
					GetResult();
					GetContinueModel();
					continuebtnimage.transform.DOScale(Vector3.one, 0.1f);
				});
		}
		
		//所有生涯数据获得
		if (PlayerPrefs.GetInt("begincarrer") != 1)
		{
			// The flag ensures that career info is loaded from XML and saved only when a career is
			// first started.
			PlayerPrefs.SetInt("begincarrer", 1);
			GameDataReader.LoadCarrerInfoXml();
			GameDataReader.SaveCarrerInfo();
		}
		// Captured after the possible first-time setup. The tween callbacks started above run
		// later and use this reference.
		career = CareerClass.Instance;
		//所有生涯菜单显示
		UpdateInfo();
	}

	//生涯模式菜单消失
	public void Hide()
	{
		// Cleared first so that anything checking it during the exit animation treats the menu as
		// closed.
		showing = false;
		//logo缩小消失
		continuebtnimage.transform.DOScale(Vector3.zero, 0.1f);
		DataRect.DOScale(Vector3.one * 1.1f, 0.1f).OnComplete(() =>
		{
			DataRect.DOScale(Vector3.zero, 0.3f);
		});
		PlayerInfoRect.DOScale(Vector3.one * 1.1f, 0.1f).OnComplete(() =>
		{
			PlayerInfoRect.DOScale(Vector3.zero, 0.3f);
		});
		//生涯菜单移出去
		careermenutrans.DOAnchorPos(new Vector2(-1334, 0), 0.3f).OnComplete(() =>
		{
			//生涯logo归位
			CareerLogoRect.localScale = Vector3.zero;
			//生涯四个字亮回来
			CareerImage.color = new Color(1,1,1,1);
			CareerText.color = new Color(1,1,1,1);
			// The icon goes back to its off-screen start. The non-first branch of Show moves it
			// straight to its layout position.
			levelicontrans.anchoredPosition = new Vector2(-1281, -673);
			// Vector2.zero converts to a Vector3 with z of 0, so the whole menu collapses to zero
			// scale once the slide-out finishes.
			transform.localScale = Vector2.zero;
		});
	}

	//获取结果，即根据上场的比赛的结果进行一些操作，比如金币增加，故事变化，比赛场数增加等
	public void GetResult()
	{
		//如果游戏模式是生涯并且比赛结果没拿
		if (GameModel.gamemodel==GameModelEnum.Career)
		{
			// A fight result is applied only once. Setting got below makes a later GetResult call
			// only refresh the display.
			if (!GameResult.got)
			{
				//游戏模式变为一般模式
				GameModel.gamemodel = GameModelEnum.Normal;
				//下一个对手id=0
				career.nextenemyid = 0;
				GameResult.got = true;
				//赢得对应胜负的金币
				PlayerInfo.playerinfo.GetGold(GameResult.result.rewardgold);
				//获胜次数
				PlayerInfo.playerinfo.wincount+=GameResult.result.won;
				//失败次数加上失败次数
				PlayerInfo.playerinfo.lostcount+=GameResult.result.lost;
				//击倒获胜次数
				PlayerInfo.playerinfo.knockdownwincount+=GameResult.result.ko;
				//被击倒失败次数
				PlayerInfo.playerinfo.beknockdownlosecount+=GameResult.result.lostbyko;
				//击倒次数
				PlayerInfo.playerinfo.knockdowncount+=GameResult.result.knockdown;
				//反击次数
				PlayerInfo.playerinfo.counterattackcounts+=GameResult.result.counterattack;
				//命中次数
				PlayerInfo.playerinfo.hitcount+=GameResult.result.punches;
				//避免次数
				PlayerInfo.playerinfo.drawncount+=GameResult.result.avoid;
				//出击后命中次数
				PlayerInfo.playerinfo.hittargetcount+=GameResult.result.hittarget;
				//获胜次数
				career.WON+=GameResult.result.won;
				//失败次数
				career.Lost+=GameResult.result.lost;
				//击倒对方次数
				career.KO+=GameResult.result.ko;
				//击倒自己次数
				career.LostByKO+=GameResult.result.lostbyko;
				//被击倒次数
				career.knockeddown+=GameResult.result.knockeddown;
				//击倒对方次数
				career.KnockDown+=GameResult.result.knockdown;
				//命中后击倒对方次数
				career.HitTarget+=GameResult.result.hittarget;
				//反击次数
				career.Counterattack+=GameResult.result.counterattack;
				//伤害 
				career.Damage+=GameResult.result.damage;
				//避免次数
				career.drawn+=GameResult.result.avoid;
				//生涯获取新闻用的比赛比赛结果
				MatchClass match = new MatchClass();
				match.date = career.date;
				match.enemyname  =  GameResult.result.enemy.name;
				match.level  =  GameResult.result.level.ToString();
				match.win  =  GameResult.result.win;

				// matchlist grows in fight order, and ShowMatchStatsMenu lists it newest first.
				career.matchlist.Add(match);
				career.days = 0;
				//训练天数直接12到20天随机
				career.finishday = Random.Range(12, 21);
				career.newslist.Add(career.GetFightNews(GameResult.result.enemy,match.win));
				//比赛前的生涯等级
				CareerLevel earlylevel = career.level;
				//比赛结果菜单为生涯类型
				rewardmenu.earlylevel = CareerClass.Instance.level;
				CareerLevel finallevel;
				int pro =career.progress;
				//胜利
				if (match.win)
				{
					//进度增加值
					int addpro = 8 - (int)GameResult.result.level;
					finallevel = career.AddProgress(addpro);
					//生涯分数增加
					PlayerInfo.playerinfo.careerscore += addpro;
					//连胜数增加
					PlayerInfo.playerinfo.liansheng++;
					//成就完成连胜数达到5次
					if (PlayerInfo.playerinfo.liansheng>=5)
					{
						PlayerInfo.playerinfo.GetAchivementProgress(1014,1);
					}
					//成就生涯连胜数增加
					PlayerInfo.playerinfo.GetAchivementProgress(1002,1);
				}
				else
				{
					//连胜数为0
					PlayerInfo.playerinfo.liansheng = 0;
					//进度减少值
					int reducepro = 0 - (int)GameResult.result.level;
					PlayerInfo.playerinfo.careerscore +=reducepro;
					if (PlayerInfo.playerinfo.careerscore<=0)
					{
						PlayerInfo.playerinfo.careerscore = 0;
					}
					finallevel = career.AddProgress(reducepro);

				}

				rewardmenu.Show(pro,earlylevel);
				//保存生涯数据和 玩家信息
				SaveInfo();
			}

		}
		// Runs whether or not a result was applied, so the menu always shows current data.
		UpdateInfo();
	}

	//Logo 按下
	public void OnContinue()
	{
		//显示遮罩
		ShowMask();
		switch  (continuemodel)
		{
			case ContinueModel.Continue:
				//进入下一天
				ToNextDay();
				break;
			case ContinueModel.Fight:
				//准备比赛
				fightreadymenu.Show(FightReadyMenuFrom.Career);
				break;
		}
	}

	//生涯下一天进入
	public void ToNextDay()
	{
		// This is where the day loop stops: the mask goes away, the button switches to Fight and
		// the data is saved.
		if (career.days>=career.finishday)
		{
			HideMask();
			GetContinueModel();
			SaveInfo();
			return;
		}
		//天数到该月的最后一天，到下一天会变为第一天，月份进位
		if (career.day==MonthDays())
		{
			career.day = 1;
			day2.text = "1";
			//月份为12，到下一天出现年份的进退，月份归位1 年份加1
			if (career.month==12)
			{
				career.month = 1;
				month2.text = "1";
				career.year++;
				//年份进退
				YearToNextTween();
			}
			else
			{
				career.month++;
			}
			//月份进退
			MonthToNextTween();
		}
		else
		{
			career.day++;
		}
		//天数进退
		DayToNextTween();
		//日期调整
		career.UpdateDate();
	}
	//获取下一个logo的模式
	public void GetContinueModel()
	{
		//天数超过完成天数
		if (career.days>=career.finishday)
		{
			//更新为战斗模式
			continuemodel = ContinueModel.Fight;
			continuebtnimage.sprite = FightSprite;
			//战斗对手为0
			if (career.nextenemyid==0)
			{
				//创建下一个对手新闻
				career.CreateNextEnemyNews();
				ShowNewsMenu();
				SaveInfo();
			}
		}
		else
		{
			//下一天
			continuemodel = ContinueModel.Continue;
			continuebtnimage.sprite = CountinueSprite;
		}
	}

	//随机生成广告邀请
	public void RandomCreateNews()
	{
		//金币从50到300随机
		rewardgold = Random.Range(50, 300);
		//进度减少值在1、2之间
		subprogress = Random.Range(1, 3);
		//显示广告
		ShowAskAds();
	}
	//显示广告
	public void ShowAskAds()
	{
		AskAdsGo.gameObject.SetActive(true);
		AskAdsGo.DOColor(new Color(0, 0, 0, 0.7f), 0.5f);
		AskAds.DOScale(Vector3.one, 0.3f);
		adsrewardtext.text = rewardgold.ToString();
	}

	//确认广告按钮点击
	public void OnConfirmAdsBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		// Accepting costs progress and grants gold. It also counts 10 days toward finishday and
		// moves the calendar 10 days, but it does not resume the day loop, which was left stopped
		// with the mask hidden.
		career.AddProgress(-subprogress);
		PlayerInfo.playerinfo.GetGold(rewardgold);
		career.days += 10;
		ToSomeDay(10);
		career.newslist.Add(career.GetAdsNews());
		ShowNewsMenu();
		AskAdsGo.DOColor(new Color(0, 0, 0, 0f), 0.3f);
		AskAds.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
		{
			AskAdsGo.gameObject.SetActive(false);
		});
		SaveInfo();
		PlayerInfo.playerinfo.GetAchivementProgress(1008,1);
	}
	public void ToSomeDay(int day)
	{
		// The current month's length is read before the days are added, and a single carry is
		// applied. For example, day 25 of month 1 plus 10 gives 35, which is more than 31, so the
		// date becomes day 4 of month 2.
		int days = MonthDays();
		career.day += day;
		if (career.day>days)
		{
			career.day -= days;
			career.month++;
			if (career.month>12)
			{
				career.month = 1;
				career.year++;
			}
		}
		career.UpdateDate();
		UpdateInfo();
	}
	//拒绝广告
	public void OnRefuseAdsBtnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
		// Refusing shows the mask again and resumes the day loop once the popup has closed.
		ShowMask();
		AskAdsGo.DOColor(new Color(0, 0, 0, 0f), 0.3f);
		AskAds.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
		{
			AskAdsGo.gameObject.SetActive(false);
			ToNextDay();
		});
		PlayerInfo.playerinfo.GetAchivementProgress(1009,1);
	}
	//生涯天数  天数进退
	public void DayToNextTween()
	{
		// The digit strip slides up by 90.7 and then snaps back with the new texts in place.
		// career.days counts these animated steps.
		day.DOAnchorPos(new Vector2(278.7f, 90.7f), 0.3f).OnComplete(() =>
		{
			//下一个天数为当天的天数
			day1.text = career.day.ToString();
			day.anchoredPosition = new Vector2(278.7f, 0);
			//下一个天数为下一天的天数
			day2.text = (career.day + 1).ToString();
			career.days++;
			// On every 20th day there is a 1-in-2 chance of an ad offer, provided the level is at
			// least Star or progress is at least 20. The offer returns early, ending the loop.
			if (career.days%20==0&&Random.Range(1,3)==1)
			{
				if (career.level>=CareerLevel.Star||career.progress>=20)
				{
					HideMask();
					RandomCreateNews();
					return;
				}
			}
			// Otherwise each day has a 1-in-5 chance of adding a random news item.
			if (Random.Range(1, 6) == 1)
			{
				career.newslist.Add(career.Createnews());
				ShowNewsMenu();
			}

			ToNextDay();
		});
	}

	public void MonthToNextTween()
	{
		month.DOAnchorPos(new Vector2(204.1f, 90.7f), 0.5f).OnComplete(() =>
		{
			// The same slide-and-snap as the day strip, updating the month digits when the tween
			// completes.
			month1.text = career.month.ToString();
			month.anchoredPosition = new Vector2(204.1f, 0);
			month2.text = (career.month + 1).ToString();
		});
	}

	public void YearToNextTween()
	{
		year.DOAnchorPos(new Vector2(58.75f, 90.7f), 0.5f).OnComplete(() =>
		{
			// The same slide-and-snap, updating the year digits when the tween completes.
			year1.text = career.year.ToString();
			year.anchoredPosition = new Vector2(58.75f, 0);
			year2.text = (career.year + 1).ToString();
		});
	}
	//判断当月份是多少天  31，28，29，30
	public int MonthDays()
	{
		int month = career.month;
		int year = career.year;
		//31天
		if (month == 1 || month == 3 || month == 5 || month == 7 || month == 8 || month == 10 || month == 12)
		{
			return 31;
		}
		//2月的话
		else if (month == 2)
		{
			// A year is a leap year when it divides by 4 but not by 100, or when it divides by
			// 400. For example, year 100 gives 28 days and year 400 gives 29.
			if ((year % 4 == 0 && year % 100 != 0)||year%400==0)
			{
				return 29;
			}
			else
			{
				return 28;
			}
		}
		else
		{
			return 30;
		}
	}
	//保存生涯和角色数据
	public void SaveInfo()
	{
		// Career data and role data are saved together, so the two always stay in step on disk.
		GameDataReader.SaveCarrerInfo();
		GameDataReader.SaveRoleInfo();
	}

	public void ShowMask()
	{
		// The mask is shown and hidden by scale rather than by SetActive.
		careermask.localScale = Vector3.one;
	}
	public void HideMask()
	{
		careermask.localScale = Vector3.zero;
	}

	public void OnClick()
	{
		SoundEffectAudioController._instance.Play((int)SoundEffectEnum.UIAudios.Close);
	}

	//生涯菜单更新
	public void UpdateInfo()
	{
		//更新日期
		string[] dates = career.date.Split('-');
		year1.text = career.year.ToString();
		month1.text = career.month.ToString();
		day1.text = career.day.ToString();

		// The second text of each pair holds the value that scrolls in on the next tween.
		year2.text = (career.year + 1).ToString();
		month2.text = (career.month + 1).ToString();
		day2.text = (career.day + 1).ToString();

		playername.text = PlayerInfo.playerinfo.name;
		//更新金币
		UpdateGold();
		//profile菜单更新
		//显示国旗
		countryimage.sprite = GameDataReader.country_spirte_dict[PlayerInfo.playerinfo.country];
		profilename.text = PlayerInfo.playerinfo.name;
		progress.text = career.progress + "%";
		// Progress is a percentage. For example, 45 gives a fill of 0.45.
		progressslider.fillAmount  =  (career.progress/100f);
		level.text = career.Level;
		Won.text = career.WON.ToString();
		Lose.text = career.Lost.ToString();
		KO.text = career.KO.ToString();
		Lostbyko.text = career.LostByKO.ToString();
		knockdown.text = career.KnockDown.ToString();
		knockeddown.text = career.knockeddown.ToString();
		damage.text = career.Damage.ToString();
		counterattack.text = career.Counterattack.ToString();
		hittarget.text = career.HitTarget.ToString();
		drawn.text = career.drawn.ToString();
		playerlevel.sprite = levelsprites[(int)career.level];
	}


	//更新金币数量显示
	public void UpdateGold()
	{
		balance.text = PlayerInfo.playerinfo.gold.ToString();
	}
	//开始一开始显示生涯模式菜单点击新闻按钮
	public void OnNewsBtnClick()
	{
		ShowNewsMenu();
	}
	//第一次显示新闻菜单
	public void ShowNewsMenu(bool first = false)
	{
		//清空新闻列表
		ToolKits.ClearChild(news_content);
		if (first)
		{
			StartCoroutine("IEShowNewsMenu");
		}
		else
		{
			//切换到新闻菜单
			HideMenu(CareerMenuEnum.NewsMenu);
			//倒序生成新闻
			for(int i  = career.newslist.Count-1; i>=0; i--)
			{
				GameObject go  =  Instantiate(newsui_prefab,news_content);
				go.GetComponent<NewsUI>().UpdateInfo(career.newslist[i]);
			}
			news_content.GetComponent<RectTransform>().anchoredPosition  =  Vector2.zero;
		}

	}
	//显示新闻菜单
	public IEnumerator IEShowNewsMenu()
	{
		//切换到新闻菜单
		HideMenu(CareerMenuEnum.NewsMenu);
		int lastindex  =  0;
		// The wait matches the 0.3 s panel slide started by HideMenu.
		yield return new WaitForSeconds(0.3f);
		//倒序生成新闻
		for(int i  = career.newslist.Count-1; i>=lastindex; i--)
		{
			GameObject go  =  Instantiate(newsui_prefab,news_content);
			go.GetComponent<NewsUI>().UpdateInfo(career.newslist[i]);
		}

		OnNewsBtnClick();

	}
	//profile统计比赛按钮
	public void ShowMatchStatsMenu()
	{
		HideMenu(CareerMenuEnum.MatchMenu);
		//把所有的子父体都干掉
		ToolKits.ClearChild(match_content);
		//倒序生成比赛记录
		for(int i  = career.matchlist.Count-1; i>=0; i--)
		{
			GameObject go  =  Instantiate(matchui_prefab,match_content);
			go.GetComponent<MatchStatsUI>().UpdateInfo(career.matchlist[i]);
			match_content.GetComponent<RectTransform>().anchoredPosition  =  new Vector2(-1.811958e-05f, 0);
		}
	}
	//profile统计数据按钮
	public void ShowDataStatsMenu()
	{
		HideMenu(CareerMenuEnum.DataStatsMenu);
	}

	//profile排行列表按钮
	public void ShowRankingList()
	{
		// The rank menu is shown before its panel slides in.
		rankmenu.Show();
		HideMenu(CareerMenuEnum.RankMenu);
	}


	//显示指定菜单同时隐藏别的菜单   入口为下面三个菜单点击
	public void HideMenu(CareerMenuEnum showmenu)
	{
		//如果要显示的菜单已经显示直接结束
		if (showmenu==nowmenu)
		{
			return;
		}
		switch (nowmenu)
		{
			//隐藏当前显示生涯菜单摄动
			//从第一个位置向右移动到1100看不到 同时切换右边图片
			case CareerMenuEnum.NewsMenu:
				// The outgoing panel slides right to x 1100. The incoming panel starts at x -400
				// and slides to 334.55. Both slides take 0.3 s.
				NewsMenu.DOAnchorPos(new Vector2(1100,0),0.3f);
				newsbtnimage.sprite = NewsSprites[0];
				break;
			case CareerMenuEnum.MatchMenu:
				matchbtnimage.sprite = MatchSprites[0];
				MatchStatsMenu.DOAnchorPos(new Vector2(1100,0),0.3f);

				break;
			case CareerMenuEnum.DataStatsMenu:
				databtnimage.sprite = DataSprites[0];
				DataStatsMenu.DOAnchorPos(new Vector2(1100,0),0.3f);
				break;
			case CareerMenuEnum.RankMenu:
				RankBtnImage.sprite = RankSprites[0];
				RankMenu.DOAnchorPos(new Vector2(1100,0),0.3f);
				break;
		}
		//要显示的菜单摄动 向右移动到中间显示
		switch (showmenu)
		{
			case CareerMenuEnum.NewsMenu:
				NewsMenu.anchoredPosition = new Vector2(-400,0);
				NewsMenu.DOAnchorPos(new Vector2(334.55f,0),0.3f);
				newsbtnimage.sprite = NewsSprites[1];
				break;
			case CareerMenuEnum.MatchMenu:
				MatchStatsMenu.anchoredPosition = new Vector2(-400,0);
				MatchStatsMenu.DOAnchorPos(new Vector2(334.55f,0),0.3f);
				matchbtnimage.sprite = MatchSprites[1];
				break;
			case CareerMenuEnum.DataStatsMenu:
				DataStatsMenu.anchoredPosition = new Vector2(-400,0);
				DataStatsMenu.DOAnchorPos(new Vector2(334.55f,0),0.3f);
				databtnimage.sprite = DataSprites[1];
				break;
			case CareerMenuEnum.RankMenu:
				RankMenu.anchoredPosition = new Vector2(-400,0);
				RankMenu.DOAnchorPos(new Vector2(334.55f,0),0.3f);
				RankBtnImage.sprite = RankSprites[1];
				break;
		}
		// This is updated only after both switches, so the first switch still sees the previous
		// panel.
		nowmenu = showmenu;

	}
	//生涯菜单适配
	public void UIAdapt()
	{
		if (SellerioKit.Ratio>=2)
		{
			contenttrans.localScale = Vector3.one * 0.9f;
		}

		// For non-English text, the sprite tables are rebuilt so that index 0 is unselected and
		// index 1 is selected. profiletext needs at least 11 entries.
		if (!SellerioKit.IFEnglish)
		{
			CareerText.text =  "生涯模式";
			CareerText.fontSize = 134;

			newsbtnimage.sprite = btn_select_cn[0];
			matchbtnimage.sprite = btn_unselect_cn[1];
			databtnimage.sprite = btn_unselect_cn[2];
			RankBtnImage.sprite = btn_unselect_cn[3];

			NewsSprites[0] = btn_unselect_cn[0];
			MatchSprites[0] = btn_unselect_cn[1];
			DataSprites[0] = btn_unselect_cn[2];
			RankSprites[0] = btn_unselect_cn[3];
			NewsSprites[1] = btn_select_cn[0];
			MatchSprites[1] = btn_select_cn[1];
			DataSprites[1] = btn_select_cn[2];
			RankSprites[1] = btn_select_cn[3];
			continuebtnimage.sprite = CountinueSprite_cn;
			CountinueSprite = CountinueSprite_cn;
			FightSprite = FightSprite_cn;

			profiletext[0].text = "击倒获胜次数";
			profiletext[1].text = "命中次数";
			profiletext[2].text = "造成伤害";
			profiletext[3].text = "胜利次数";
			profiletext[4].text = "被击倒次数";
			profiletext[5].text = "反击次数";
			profiletext[6].text = "失败次数";
			profiletext[7].text = "被击倒失败次数";
			profiletext[8].text = "击倒次数";
			profiletext[9].text = "闪避次数";
			profiletext[10].text = "进度";

			confirm_img.sprite = confirm_cn;
			refuse_img.sprite = refuse_cn;
		}
		else
		{
			askadstext.text = "Because of your outstanding performance in the boxing world, there is a company that invites you to endorse their products." +
			                  "\nAttention: this may affect your career progress!";
		}
	}
}
