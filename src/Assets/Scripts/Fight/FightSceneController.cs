/*
 * Runs the fight as a whole. It owns the static gamestop switch, which hides or shows the player's
 * controls, and it keeps totals and per-round statistics for both fighters. It also runs each
 * side's combo timer and drives the round-end, knockdown and KO flow. Every statistic setter does
 * nothing while gamestop is true. Otherwise it updates both the total and rounds[round]. A player
 * hit ends the enemy's combo and an enemy hit ends the player's. Scenes flow from RoundFinish to
 * the round UI or statistics, and from PlayerBeKnockedDown to CoundDown, then RoleReStand or KO.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//战斗场景的主控制器
public class FightSceneController : MonoBehaviour {
	public PlayerState playerstate;
	public EnemyState enemystate;
	public PlayerAnim playeranim;
	public EnemyAnim enemyanim;

	public static FightSceneController _instance = null;

	public static bool _gamestop = false;
	public static bool gamestop{
		get{
			return _gamestop;
		}
		// Every assignment shows or hides the controls, even if the value is unchanged.
		set{
			_gamestop = value;
			if(_gamestop)
			{
				FightSceneUIController._instance.HidePlayerController();
			}else
			{
				FightSceneUIController._instance.ShowPlayerController();
			}
		}
	}
	//玩家的搏击回合的总数

	public static int maxround;
	/// <summary>
	/// maxround comes from GameSetting in Awake; KO lowers it to the number of rounds played.
	/// </summary>
	public static int roundtime;
	public int round = 0;//当前搏击回合

	/// <summary>
	/// Ten entries are made in Awake and indexed by round.
	/// </summary>
	public RoundClass[] rounds;

//玩家的连击数
	public int hitcount = 0;		//当前连击数
	public float hittimer = 3;		//大于0时就会持续倒计时(用时3s),每次重置的时候都会重置为3s
	public GameObject hitgo;		//连击的显示控件
	public HitNumber playerhitnumber;		//玩家的连击数的管理脚本


	public int enemy_hitcount = 0;
	public float enemy_hittimer = 3;
	public GameObject enemy_hitgo;
	public HitNumber enemyhitnumber;	//敌人的连击数的管理脚本

//玩家本局的伤害统计
	private int _playerhitcount = 0;			//玩家的总的出拳数
	private int _playerhittargetcount = 0;		//玩家的总共出拳击中数
	public int playerhitcount{					//玩家的总的出拳数的属性,set时同时更新此回合的出拳数数据;
		get{
			return _playerhitcount;
		}
		// The round entry grows by one on every set whatever value is written, so it matches the
		// total only when the total is changed with ++.
		set{
			if(gamestop)
				return;

			rounds[round]._playerhitcount ++;
			_playerhitcount = value;
		}
	}
	public int playerhittargetcount{			//玩家的总共出拳击中数的属性,set时同时更新此回合的出拳击中数数据;
		get{
			return _playerhittargetcount;
		}
		set{
			if(gamestop)
				return;

			rounds[round]._playerhittargetcount++;
			_playerhittargetcount = value;
		}
	}

	public int playerhitrate{					//玩家的总共出拳命中率(只读属性)
		get{
			// Example: 7 hits from 10 punches gives 70; with no punches the divisor becomes 1 and
			// the rate is 0.
			int hitrate = (int)((float)_playerhittargetcount / (float)(_playerhitcount == 0 ? 1 : _playerhitcount) * 100);
			return hitrate;
		}
	}
	
	private int _playercounterattackcounts = 0;	//玩家的总的成功反击数

	public int playercounterattackcounts{		//玩家的总的成功反击数(读写属性 set时）同时更新此回合的成功反击数
		get{
			return _playercounterattackcounts;
		}
		set{
			if(gamestop)
				return;
			
			rounds[round]._playercounterattackcounts++;
			_playercounterattackcounts = value;
		}
	}

	private int _playeravoidcount = 0;			//玩家的总的完美防守数

	public int playeravoidcount{				//玩家的总的完美防守数(读写属性 set时）同时更新此回合的完美防守数
		get{
			return _playeravoidcount;
		}
		set{
			if(gamestop)
				return;

			rounds[round]._playeravoidcount++;
			_playeravoidcount = value;
		}
	}

	private int _playerdamage = 0;				//玩家的总的伤害数

	public int playerdamage{					//玩家的总的伤害数(读写属性 set时）同时更新此回合的伤害数
		get{
			return _playerdamage;
		}
		set{
			if(gamestop)
				return;

			// Adds only the change: raising the total from 40 to 55 adds 15 to this round.
			rounds[round]._playerdamage += (value- _playerdamage);
			_playerdamage = value;
		}
	}

	private int _playerhighestcombo = 0;		//玩家的总的最高连击数
	public int playerhighestcombo{				//玩家的总的连击数(读写属性 set时）同时更新此回合的连击数，且取较大值
		get{
			return _playerhighestcombo;
		}
		set{
			if(gamestop)
				return;

			// Keeps the larger value both for this round and overall.
			if( value> rounds[round]._playerhighestcombo)
				rounds[round]._playerhighestcombo = value;
			if(value > _playerhighestcombo)
			{
				_playerhighestcombo = value;
			}	
		}
	}

	public HitLevel playerfinallevel;//玩家的最终打击评级

//敌人本局的伤害统计
	private int _enemyhitcount = 0;
	private int _enemyhittargetcount = 0;
	public int enemyhitcount{					//敌人的总的出拳数的属性,set时同时更新此回合的出拳数数据;
		get{
			return _enemyhitcount;
		}
		set{
			if(gamestop)
				return;

			rounds[round]._enemyhitcount ++;
			_enemyhitcount = value;
		}
	}
	public int enemyhittargetcount{				//敌人的总共出拳击中数的属性,set时同时更新此回合的出拳击中数数据;
		get{
			return _enemyhittargetcount;
		}
		set{
			if(gamestop)
				return;

			rounds[round]._enemyhittargetcount ++;
			_enemyhittargetcount = value;
		}
	}
	public int enemyhitrate{					//敌人的总共出拳命中率(只读属性)
		get{
			int hitrate = (int)((float)_enemyhittargetcount / (float)(_enemyhitcount == 0 ? 1 : _enemyhitcount) * 100);
			return hitrate;
		}
	}

	private int _enemycounterattackcounts = 0;	//敌人的总的成功反击数

	public int enemycounterattackcounts{		//敌人的总的成功反击数(读写属性 set时）同时更新此回合的成功反击数
		get{
			return _enemycounterattackcounts;
		}
		set{
			if(gamestop)
				return;

			rounds[round]._enemycounterattackcounts ++;
			_enemycounterattackcounts = value;
		}
	}

	private int _enemyavoidcount = 0;			//敌人的总的完美防守数

	public int enemyavoidcount{					//敌人的总的完美防守数(读写属性 set时）同时更新此回合的完美防守数
		get{
			return _enemyavoidcount;
		}
		set{
			if(gamestop)
				return;

			rounds[round]._enemyavoidcount ++;
			_enemyavoidcount = value;
		}
	}

	private int _enemydamage = 0;				//敌人的总的伤害数

	public int enemydamage{						//敌人的总的伤害数(读写属性 set时）同时更新此回合的伤害数
		get{
			return _enemydamage;
		}
		set{
			if(gamestop)
				return;

			rounds[round]._enemydamage += (value -_enemydamage);
			_enemydamage = value;
		}
	}

	private int _enemyhighestcombo = 0;			//敌人的总的最高连击数
	public int enemyhighestcombo{				//敌人的总的连击数(读写属性 set时）同时更新此回合的连击数，且取较大值
		get{
			return _enemyhighestcombo;
		}
		set{
			if(gamestop)
				return;

			if( value> rounds[round]._enemyhighestcombo)
				rounds[round]._enemyhighestcombo = value;
			if(value > _enemyhighestcombo)
			{
				_enemyhighestcombo = value;
			}	
		}
	}
	public HitLevel enemyfinallevel;//敌人的最终打击评级


	public bool playerbeknocked = false;//玩家是否被击倒
	public bool ko = false;

	public List<GameObject> golist;//战斗场景中需要进行销毁隐藏的游戏物体

	public static bool tutorialing = false;	//玩家是否在进行新手教学

	//首先进行初始化处理
	private void Awake(){
		_instance = this;
		tutorialing = false;
		TuTorialsController.index = 0;

		// A fresh result object per fight collects knockdowns and KO outcomes.
		GameResult.result = new GameResult ();
		maxround = GameSetting.roundnumber;//玩家设置的战斗回合决定

		round = 0;
		rounds = new RoundClass[10];
		for(int i = 0;i < rounds.Length ; i++)
		{
			rounds[i] = new RoundClass();
		}
	}

	void Start () {
		Advertisement.Instance.HideAdmobBar ();
		
		SwitchBgm();
		// The fight starts stopped with controls hidden; outside the tutorial ReadyFight is shown
		// after a 1 second delay.
		gamestop = true;

		if (GameModel.gamemodel != GameModelEnum.Tutorials)
		{
			this.Delay (1f, delegate {
				FightSceneScriptManager._instance.readyfight.Show ();	
			});
		}else
			tutorialing = true;

		
		playeranim = FightSceneScriptManager._instance.playeranim;
		enemyanim = FightSceneScriptManager._instance.enemyanim;
	}

	//连击数计时的处理
	void Update () {
		// The timer runs down from 3; when it drops below 0 the combo is recorded as a possible
		// highest combo, cleared and its counter shrunk. It then stays negative until the next
		// hit.
		if(hittimer >= 0)
		{
			hittimer -= Time.deltaTime;
			if(hittimer < 0)
			{
				playerhighestcombo = hitcount;
				hitcount = 0;
				hitgo.transform.DOScale(new Vector3(0,0,0),0.3f);
			}
		}

		if(enemy_hittimer >= 0)
		{
			enemy_hittimer -= Time.deltaTime;
			if(enemy_hittimer < 0)
			{
				enemyhighestcombo = enemy_hitcount;
				enemy_hitcount = 0;
				enemy_hitgo.transform.DOScale(new Vector3(0,0,0),0.3f);
			}
		}
	}
	#region 双方各项数据的统计处理
	//玩家的连击数加1
	public void AddHitCount(){
		playerhittargetcount++;
		// A hit extends the combo if the timer is still running or the combo is empty. Example:
		// hits at 0 s and 2 s make a combo of 2 and reset the timer to 3 s; with no hit for 3 s,
		// Update closes it.
		if(hittimer >= 0 || hitcount == 0 )
		{
			hittimer = 3f;
			hitcount ++;
			hitgo.transform.DOScale(new Vector3(1,1,1),0.3f);
			playerhitnumber.UpdateInfo(hitcount);
		}
		else
			hitcount = 0;

		// The player landing a hit breaks the enemy's combo.
		ExitEnemyHitCount();
	}

	//玩家的连击数退出
	public void ExitHitCount(){
		playerhighestcombo = hitcount;
		hitgo.transform.DOScale(new Vector3(0,0,0),0.3f);
		hitcount = 0;
		// Setting 0 rather than a negative value lets Update's branch run once more next frame,
		// now with a count of 0.
		hittimer = 0f;

	}

	//敌人的连击数加1
	public void AddEnemyHitCount(){
		enemyhittargetcount++;
		if(enemy_hittimer >= 0 || enemy_hitcount == 0 )
		{
			enemy_hittimer = 3f;
			enemy_hitcount ++;
			enemy_hitgo.transform.DOScale(new Vector3(1,1,1),0.3f);
			enemyhitnumber.UpdateInfo(enemy_hitcount);
		}
		else
			enemy_hitcount = 0;
		// An enemy hit likewise breaks the player's combo.
		ExitHitCount();
	}  

	//敌人的连击数退出
	public void ExitEnemyHitCount(){
		enemyhighestcombo = enemy_hitcount;
		enemy_hitgo.transform.DOScale(new Vector3(0,0,0),0.3f);
		enemy_hitcount = 0;
		enemy_hittimer = 0f;

	}
	#endregion
	//一回合结束时的处理
	public void RoundFinish(){
		ExitHitCount ();
		ExitEnemyHitCount ();
		gamestop = true;

		// Both fighters drop their guard when the round ends.
		playeranim.PlayAnim(AnimParameter.Defence , false);
		enemyanim.PlayAnim(AnimParameter.Defence , false);

		// A 1 second scale tween on this object serves as the delay before the next screen.
		transform.DOScale(new Vector3(1,1,1),1f).OnComplete(delegate {
			// round is zero-based: with maxround 3, statistics appear after round index 2, and the
			// tutorial returns to MainScene instead.
			if(round +1 == maxround)
			{
				if(tutorialing)
				{
					tutorialing = false;
					SceneManager.LoadScene("MainScene");
				}
				else
					FightSceneUIController._instance.gamestatistics.Show(rounds , round);
			}
			else
				FightSceneUIController._instance.ShowRoundFinash(round);
		});

	}
//玩家或敌人倒地后的处理
	public void PlayerBeKnockedDown(bool player){
		playerbeknocked = player;

		// Counts the knockdown on the player's or the enemy's side and points the camera at
		// whoever fell.
		if(playerbeknocked){
			GameResult.result.knockeddown ++; 
			CameraController._instance.lookatplayer = true;
		}else
		{
			GameResult.result.knockdown ++;
			CameraController._instance.lookatplayer = false;
		}

		ExitHitCount();
		ExitEnemyHitCount();
		gamestop = true;

		CameraController._instance.canmove = true;
		this.Delay(1 , delegate {
			CoundDown._instance.Show(player);
		});
	}

	//某一方进入Ko状态时的处理
	public void KO(){
		BgmAudioController._instance.bgmaudiosource.clip = null;

		if(playerbeknocked){
			GameResult.result.lostbyko = 1;
		}else
		{
			GameResult.result.ko = 1;
			// Achievement 1004 progresses for a KO in the first round and 1007 when
			// playerstate.IfMaxHp holds.
			if(round == 0)
				PlayerInfo.playerinfo.GetAchivementProgress(1004,1);
			if(playerstate.IfMaxHp())
				PlayerInfo.playerinfo.GetAchivementProgress(1007, 1);
		}

		ko = true;
		maxround = round +1;
		if(tutorialing)
		{
			tutorialing=false;
		PlayerPrefs.SetInt("showturials" , 1);
			SceneManager.LoadScene("MainScene");
		}
		else
			FightSceneUIController._instance.gamestatistics.Show(rounds , round);
    }

	//准备进行下一回合时的数据重置
	public void RoleReStand(bool playvedio = false){
		if(playerbeknocked)
		{
			playeranim.StopAllAnim();
			playeranim.anim.SetBool("Dead" , false);
			playeranim.anim.SetTrigger("ToIdle");
			// The fallen fighter gets back four times its role Health before standing up.
			playerstate.GetHealth(playerstate.role.Health * 4);
			playerstate.StopDizzy();

		}else
		{
			enemyanim.StopAllAnim();
			enemyanim.anim.SetBool("Dead" , false);
			enemyanim.anim.SetTrigger("ToIdle");
			enemystate.GetHealth(EnemyState.role.Health*4);
			enemystate.StopDizzy();
		}

		enemyanim.PlayAnim(AnimParameter.Defence , false);
		playeranim.PlayAnim(AnimParameter.Defence , false);

	}
		
	//切换菜单界面的bgm:战斗中bgm
	public void SwitchBgm(){
		BgmAudioController._instance.Play(1);
	}

	//进行下一回合
	public void ToNextRound(){
		FightSceneScriptManager._instance.enemyanim.PlayAnim(AnimParameter.Defence , false);
		playeranim.PlayAnim(AnimParameter.Defence , false);

		// round is advanced before both HP values are reset and ReadyFight starts the next round.
		round ++;
		playerstate.NextGroundHp();
		enemystate.NextGroundHp();

		FightSceneScriptManager._instance.readyfight.Show();//切换到下一回合的动画
		RoundTime._instance.InitRoundInfo();
		FightSceneUIController._instance.ResetSkill();
	}

}
