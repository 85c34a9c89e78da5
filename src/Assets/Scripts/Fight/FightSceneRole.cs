/*
 * Chooses a single static movement mode for both fighters each frame from stun, guard and stamina.
 * The checks run in a fixed priority order: stuns, then guards, then low stamina. When none apply,
 * a timer switches at random between Mode1 and Mode2.
 */
using UnityEngine;

//玩家与敌人的移动模式枚举
public enum RoleMoveMode
{
	Mode0,//普通模式
	Mode1,//敌人体力过低适宜进攻
	Mode2,//玩家体力过低适宜进攻
	Mode3,//玩家防御
	Mode4,//敌人防御
	Mode5//双方体力均过低的情况下
}

//玩家和敌人的移动控制
public class FightSceneRole : MonoBehaviour {
	public PlayerMove playermove;
	public EnemyAI enemyai;
	public PlayerState playerstate;
	public EnemyState enemystate;
	public PlayerAnim playeranim;
	public EnemyAnim enemyanim;

	public static RoleMoveMode movemode;

	private float changemodetimer = 3;//双方所处的模式不冲突，在一定的时间内定期随机设置移动模式

	void Start () {
		movemode = RoleMoveMode.Mode0;

		playermove = FightSceneScriptManager._instance.playermove;
		enemyai = FightSceneScriptManager._instance.enemyai;
		playerstate = FightSceneScriptManager._instance.playerstate;
		enemystate = FightSceneScriptManager._instance.enemystate;
		playeranim =FightSceneScriptManager._instance.playeranim;
		enemyanim = FightSceneScriptManager._instance.enemyanim;
	}

	//移动模式的处理
	//玩家眩晕或防御时为模式3，敌人眩晕或防御时为模式4
	//双方体力均低于10时为模式5
	//玩家单独体力过低时为模式2
	//敌人单独体力过低时为模式1
	//其他情况下每隔5秒随机设置为模式1或模式2

	void Update () {
		// Order matters: a player stun wins over an enemy stun, and either wins over guarding or
		// low stamina.
		if(playerstate.stuning)
		{
			movemode = RoleMoveMode.Mode3;
		}
		else if(enemystate.stuning)
		{
			movemode = RoleMoveMode.Mode4;
		}
		else if(playeranim.GetAnimPlayState(AnimParameter.Defence))
		{
			movemode = RoleMoveMode.Mode3;
		}
		else if(enemyanim.GetAnimPlayState(AnimParameter.Defence))
		{
			movemode = RoleMoveMode.Mode4;
		}
		else if(playerstate.stamina < 10 && enemystate.stamina < 10)
		{
			movemode = RoleMoveMode.Mode5;
		}
		else if(playerstate.stamina < 10)
		{
			movemode = RoleMoveMode.Mode2;
		}
		else if(enemystate.stamina < 10)
		{
			movemode = RoleMoveMode.Mode1;
		}
		else
		{
			// The timer ticks only in this branch; it starts at 3 s, so the first random switch
			// comes after 3 s and later ones every 5 s.
			changemodetimer -= Time.deltaTime;
			if(changemodetimer < 0)
			{
				changemodetimer = 5;
				// The integer Random.Range excludes 3, so this gives Mode1 or Mode2.
				movemode = (RoleMoveMode)Random.Range(1 , 3);
			}
		}
	}
}
