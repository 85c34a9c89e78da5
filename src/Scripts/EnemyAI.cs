/*
 * Runs the opponent's fight behaviour on a countdown: when changestatetime expires, EnemyAutoState
 * chooses movement, a skill, defence or an attack, and most actions set the next countdown.
 * EnemyPos then eases a movement value based on the distance to the player and the move mode,
 * while WhenPlayerHit and GetHitCount react to calls from outside. Update does nothing in tutorial
 * mode, and a stopped game zeroes movement.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
	private void Awake()
	{
		this.changestatetime = 3f;
		this.movedirection = MoveDirection.Auto;
	}

	private void Start()
	{
		this.enemyanim = FightSceneScriptManager._instance.enemyanim;
		this.enemystate = FightSceneScriptManager._instance.enemystate;
		this.playeranim = FightSceneScriptManager._instance.playeranim;
		this.anim = GetComponent<Animator>();
		// The opponent's level sets the pause after an attack: 2 s at level 1, 1 s at level 2 and
		// none at level 3, while other levels keep the 2 s default.
		switch (EnemyState.role.level)
		{
		case 1:
			this.attackresttime = 2f;
			return;
		case 2:
			this.attackresttime = 1f;
			return;
		case 3:
			this.attackresttime = 0f;
			return;
		default:
			return;
		}
	}

	private void Update()
	{
		if (GameModel.gamemodel == GameModelEnum.Tutorials)
		{
			return;
		}
		if (FightSceneController.gamestop)
		{
			this.enemyanim.ChangeMoveState(0f);
			return;
		}
		if (this.skillcd > 0f)
		{
			this.skillcd -= Time.deltaTime;
		}
		// The decision runs before EnemyPos, so it uses the distance measured on the previous
		// frame.
		this.EnemyAutoState();
		this.EnemyPos();
	}

	public void EnemyAutoState()
	{
		this.changestatetime -= Time.deltaTime;
		if (this.changestatetime < 0f)
		{
			// Priority order: a distance beyond 5 units, then stamina under 4, then a stunned
			// player, and only then a random roll.
			if (this.distance > 5f)
			{
				this.IdleMove();
				return;
			}
			if (this.enemystate.stamina < 4f)
			{
				this.DefenceForStamina();
				return;
			}
			if (FightSceneScriptManager._instance.playerstate.stuning)
			{
				this.UseSkill();
				return;
			}
			// Random.Range with ints excludes 15, so roll is 0–14: 0–1 defends, 2–3 moves and 4–14
			// attacks. In rage, when close and idle, a roll of 0–5 with the skill ready uses the
			// skill; otherwise roll becomes 7, which forces an attack.
			int roll = Random.Range(0, 15);
			if (this.enemystate.ragestate && this.distance < 5f && this.enemyanim.GetAnimPlayState(AnimParameter.Idle))
			{
				if (roll <= 5 && this.skillcd <= 0f)
				{
					this.UseSkill();
					return;
				}
				roll = 7;
			}
			switch (roll)
			{
			case 0:
			case 1:
				this.Defence();
				return;
			case 2:
			case 3:
				this.IdleMove();
				return;
			default:
				this.Attack(false);
				return;
			}
		}
	}

	public void EnemyPos()
	{
		this.distance = Vector3.Distance(transform.position, this.playeranim.transform.position);
		// In modes 0, 2 and 3 the value eases toward 0 within 4.5 units and toward 1 beyond that;
		// in modes 1 and 5 it eases toward 0 while local z exceeds 3, and toward -1 otherwise.
		switch (FightSceneRole.movemode)
		{
		case RoleMoveMode.Mode0:
		case RoleMoveMode.Mode2:
		case RoleMoveMode.Mode3:
			if (this.distance <= 4.5f)
			{
				this.ChangeChazhi(0);
				return;
			}
			this.ChangeChazhi(1);
			return;
		case RoleMoveMode.Mode1:
		case RoleMoveMode.Mode5:
			if (transform.localPosition.z > 3f)
			{
				this.ChangeChazhi(0);
				return;
			}
			this.ChangeChazhi(-1);
			return;
		case RoleMoveMode.Mode4:
			this.ChangeChazhi(0);
			return;
		default:
			return;
		}
	}

	public void ChangeChazhi(int x)
	{
		if (FightSceneController.gamestop)
		{
			x = 0;
		}
		// chazhi moves at one unit per second, so swinging from -1 to 1 takes two seconds; case 0
		// decays it toward zero and snaps it within 0.02, and the result is clamped to -1..1.
		switch (x)
		{
		case -1:
			this.chazhi -= Time.deltaTime;
			break;
		case 0:
			if (this.chazhi > 0f)
			{
				this.chazhi -= Time.deltaTime;
			}
			else if (this.chazhi < 0f)
			{
				this.chazhi += Time.deltaTime;
			}
			if (Mathf.Abs(this.chazhi) <= 0.02f)
			{
				this.chazhi = 0f;
			}
			break;
		case 1:
			this.chazhi += Time.deltaTime;
			break;
		}
		this.chazhi = Mathf.Clamp(this.chazhi, -1f, 1f);
		this.enemyanim.ChangeMoveState(this.chazhi);
	}

	public void IdleMove()
	{
		this.enemyanim.PlayAnim(AnimParameter.Defence, false);
		this.battlestate = RoleBattleState.Idle;
		if (this.enemystate.stamina < 10f)
		{
			this.movedirection = MoveDirection.Back;
		}
		else
		{
			this.movedirection = MoveDirection.Forward;
		}
		// The one-second scale tween toward Vector3.one acts as a timer whose completion returns
		// movedirection to Auto.
		transform.DOScale(Vector3.one, 1f).OnComplete(delegate
		{
			this.movedirection = MoveDirection.Auto;
		});
		this.changestatetime = 0.5f;
	}

	public void SwayLeft()
	{
		this.enemyanim.PlayAnim(AnimParameter.Defence, false);
		this.battlestate = RoleBattleState.Sway;
		if (this.enemyanim.GetAnimPlayState(AnimParameter.Idle))
		{
			this.enemyanim.PlayAnim(AnimParameter.LSway, true);
		}
		this.changestatetime = 0.5f;
	}

	public void SwayRight()
	{
		this.enemyanim.PlayAnim(AnimParameter.Defence, false);
		this.battlestate = RoleBattleState.Sway;
		if (this.enemyanim.GetAnimPlayState(AnimParameter.Idle))
		{
			this.enemyanim.PlayAnim(AnimParameter.RSway, true);
		}
		this.changestatetime = 0.5f;
	}

	public void UseSkill()
	{
		if (GameModel.gamemodel == GameModelEnum.Tutorials)
		{
			return;
		}
		this.skillcd = 5f;
		this.enemyanim.PlayAnim(AnimParameter.Skill1, true);
		this.changestatetime = 3f;
	}

	public void Attack(bool fj = false)
	{
		if (fj)
		{
			FightSceneController._instance.enemycounterattackcounts++;
		}
		this.enemyanim.PlayAnim(AnimParameter.Defence, false);
		this.enemyanim.sway = false;
		this.battlestate = RoleBattleState.Attack;
		if (this.CanAttack())
		{
			// Integers 1 to 6 are cast to AnimParameter to choose the attack animation.
			this.enemyanim.PlayAnim((AnimParameter)Random.Range(1, 7), true);
		}
		this.changestatetime = this.attackresttime;
	}

	public bool CanAttack()
	{
		// Requires stamina above 6; a level-1 opponent also waits until the player is idle,
		// defending, swaying or dizzy, while higher levels skip that check.
		return this.enemystate.stamina > 6f && (EnemyState.role.level != 1 || this.playeranim.GetAnimPlayState(AnimParameter.Idle) || this.playeranim.GetAnimPlayState(AnimParameter.Defence) || this.playeranim.GetAnimPlayState(AnimParameter.LSway) || this.playeranim.GetAnimPlayState(AnimParameter.RSway) || this.playeranim.GetAnimPlayState(AnimParameter.Dizzy));
	}

	public void Defence()
	{
		// Opponents at level 3 or above never take the defensive stance here.
		if (EnemyState.role.level >= 3)
		{
			return;
		}
		this.enemyanim.sway = false;
		this.battlestate = RoleBattleState.Defence;
		this.enemyanim.PlayAnim(AnimParameter.Defence, true);
		this.changestatetime = 1f;
	}

	public void DefenceForStamina()
	{
	}

	public void GetHitCount()
	{
		if (GameModel.gamemodel == GameModelEnum.Tutorials)
		{
			return;
		}
		this.behitcount++;
		// Every fifth hit taken can trigger the skill, but only when the cooldown is done and the
		// enemy is idle; otherwise the count keeps rising and is checked again on the next hit.
		if (this.behitcount >= 5 && this.skillcd <= 0f && this.enemyanim.GetAnimPlayState(AnimParameter.Idle))
		{
			this.UseSkill();
			this.behitcount = 0;
		}
	}

	public void WhenPlayerHit(HitType hittype)
	{
		if (GameModel.gamemodel == GameModelEnum.Tutorials)
		{
			return;
		}
		if (!this.enemystate.live || PlayerHitTrigger.besttime || FightSceneController.gamestop)
		{
			return;
		}
		if (this.distance >= 5f)
		{
			return;
		}
		// One roll in ten gives no reaction; of the rest, half defend, and the other half sway
		// left for left-hand punches and right for all others.
		int roll = Random.Range(0, 10);
		if (roll == 9)
		{
			return;
		}
		roll = Random.Range(0, 2);
		if (roll == 1)
		{
			this.Defence();
			return;
		}
		switch (hittype)
		{
		case HitType.L_Jab:
		case HitType.L_Hook:
		case HitType.L_Uppercut:
			this.SwayLeft();
			return;
		default:
			this.SwayRight();
			return;
		}
	}

	
	private EnemyAnim enemyanim;

	
	private Animator anim;

	
	private EnemyState enemystate;

	
	private PlayerAnim playeranim;

	
	private float skillcd;

	
	private int behitcount;

	
	private float distance;

	
	private float chazhi;

	
	private MoveDirection movedirection;

	
	public RoleBattleState battlestate;

	
	private float changestatetime = 2f;

	
	private float attackresttime = 2f;
}
