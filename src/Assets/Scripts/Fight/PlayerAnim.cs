/*
 * Drives the player's Animator during a fight and resolves the hits the player takes. Start
 * fetches the other fight scripts from FightSceneScriptManager and the enemy's role from
 * EnemyState, so those must be ready before it runs. BeHit is the entry for a hit: a sway turns it
 * into a dodge, and otherwise it plays a sound, stops time and hands off to ChooseBeHitAnim. That
 * method either spends a defence charge on a block animation or plays a knocked animation and
 * applies damage from the enemy's Strength. PlayAnim chooses between bool and trigger parameters
 * and ignores every call once the player is no longer live.
 */
using UnityEngine;

public class PlayerAnim : MonoBehaviour {
	public Animator anim;
	private EnemyAnim enemyanim;
	private PlayerState playerstate;
	private PlayerAnimEvent playeranimevent;
	private PlayerMove playermove;
	private DefenceCount defencecount;
	private RoleInfoClass enemyinfo;

	void Awake () {
		anim = GetComponent<Animator>();
	}

	void Start () {
		enemyinfo = EnemyState.role;
		enemyanim = FightSceneScriptManager._instance.enemyanim;
		playerstate = FightSceneScriptManager._instance.playerstate;
		playeranimevent = FightSceneScriptManager._instance.playeranimevent;
		playermove = FightSceneScriptManager._instance.playermove;
		defencecount = FightSceneScriptManager._instance.defencecount;
	}

	//玩家被击中时要进行的处理: 躲闪成功时进入慢动作可反击
	public void BeHit(HitType type , bool candamage){
		// While the fight is stopped, a hit has no effect at all.
		if(FightSceneController.gamestop)
			return;

		// A sway counts as a dodge unless the player is in KnockedToDizzy; it is counted and still
		// sets pausest and stops time as a landed hit does, but plays no animation and deals no
		// damage.
		if(playeranimevent.sway && !GetAnimPlayState(AnimParameter.KnockedToDizzy))
		{
			FightSceneController._instance.playeravoidcount ++;
			FightSceneController._instance.ExitEnemyHitCount();
			FightSceneScriptManager._instance.playerattackbesttime.Sway();
			playeranimevent.pausest = true;
			Time.timeScale = 0;
			return;
		}
		// The int Range excludes its maximum, so this picks sound 0 or 3, each about half the
		// time.
		SoundEffectAudioController._instance.Play(Random.Range(0,2) == 0 ? 0 :3);

		playeranimevent.cantrigger = false;
		playeranimevent.pausest = true;
		Time.timeScale = 0;
		ChooseBeHitAnim(type,candamage);
	}

	//防御状态下有防御次数时执行防御动画，否则执行被击中动画
	public void ChooseBeHitAnim(HitType type,bool candamage){
		// A block needs the Defence battle state, no KnockedToDizzy and a remaining charge; left
		// punches give Knocked_Def_L and every other type gives Knocked_Def_R.
		bool _state = playermove.battlestate == RoleBattleState.Defence && !GetAnimPlayState(AnimParameter.KnockedToDizzy);
		if(_state && defencecount.defencecount > 0)
		{
			defencecount.SubDefenceCount();
			if (type == HitType.L_Uppercut||type == HitType.L_Jab || type == HitType.L_Hook)
				PlayAnim(AnimParameter.Knocked_Def_L);
			else
				PlayAnim(AnimParameter.Knocked_Def_R);

			// The camera moves only when the enemy's current clip is one of these six punch clip
			// names.
			string clipname = enemyanim.anim.GetCurrentAnimatorClipInfo (0) [0].clip.name;
			if (clipname.Equals ("L_Hook") || clipname.Equals ("R_Hook") || clipname.Equals ("R_Straight") || clipname.Equals ("L_Jab") || clipname.Equals ("R_Uppercut") || clipname.Equals ("L_Uppercut"))
				CameraController._instance.hitmovecamera (false);
			FightSceneController._instance.ExitEnemyHitCount();
		}
		else
		{
			PlayBeHitAnim(type);

			// Integer division of the enemy's Strength: with Strength 50 a jab deals 10, an
			// uppercut 16 and a hook, the default case, 25. With candamage false the animation
			// plays but no damage is dealt.
			if(candamage)
			switch(type)
			{
			case HitType.L_Jab:
			case HitType.R_Jab:
				playerstate.GetDamage(enemyinfo.Strength / 5,type);
				break;
			case HitType.L_Uppercut:
			case HitType.R_Uppercut:
				playerstate.GetDamage(enemyinfo.Strength / 3,type);
				break;
			default:
				playerstate.GetDamage(enemyinfo.Strength / 2,type);
				break;
			}
		}
		// Set after both a block and a landed hit.
		playeranimevent.canbehit = true;
	}

	public void PlayBeHitAnim(HitType type){
		// Nothing is played unless the enemy's current clip is a punch clip.
		string clipname = enemyanim.anim.GetCurrentAnimatorClipInfo (0) [0].clip.name;
		if (clipname.Equals ("L_Hook") || clipname.Equals ("R_Hook") || clipname.Equals ("R_Straight") || clipname.Equals ("L_Jab") || clipname.Equals ("R_Uppercut") || clipname.Equals ("L_Uppercut")) {
			CameraController._instance.hitmovecamera (false);

			// Any HitType not listed below keeps Knocked_Left.
			AnimParameter animparameter = AnimParameter.Knocked_Left;
			switch (type) {
			case HitType.L_Jab:
			case HitType.L_Hook:
				animparameter = AnimParameter.Knocked_Left;
				break;

			case HitType.L_Uppercut:
			case HitType.R_Uppercut:
				animparameter = AnimParameter.Knocked_Back;
				break;

			case HitType.R_Jab:
			case HitType.R_Hook:
				animparameter = AnimParameter.Knocked_Rgitht;
				break;
			}
			if (!playerstate.live) {
				PlayAnim (animparameter);
			}else if (GetAnimPlayState(AnimParameter.Idle) || playeranimevent.canbehit || GetAnimPlayState(AnimParameter.KnockedToDizzy))
			{
				PlayAnim (animparameter);
			}
		}
	}

	//判断当前动画的名字是否为传入的名字
	public bool GetAnimPlayState(AnimParameter animclipname){
		// Compares the enum's ToString with the current state, so enum names must match the
		// Animator's state names exactly.
		return anim.GetCurrentAnimatorStateInfo(0).IsName(animclipname.ToString());
	}

	public void PlayAnim(AnimParameter animparameter , bool animstate = true){
		if (!playerstate.live) {
			return;
		}

		// The bool cases follow animstate, so passing false releases them; the knocked and
		// knock-down triggers fire even while stunned, and every other trigger is dropped while
		// playerstate.stuning is set.
		switch(animparameter)
		{
		case AnimParameter.Defence:
		case AnimParameter.KnockedToDizzy:
			anim.SetBool(animparameter.ToString() , animstate);
			break;
		case AnimParameter.Knocked_Back:
		case AnimParameter.Knocked_Left:
		case AnimParameter.Knocked_Rgitht:
		case AnimParameter.KD_Back:
		case AnimParameter.KD_Left:
		case AnimParameter.KD_Right:
		case AnimParameter.Knocked_Left_Self:
		case AnimParameter.Knocked_Rgitht_Self:
		case AnimParameter.Knocked_Back_Self:
			anim.SetTrigger(animparameter.ToString());
			break;
		default :
			if(playerstate.stuning)
				return;
			anim.SetTrigger(animparameter.ToString());
			break;
		}

	}

	public void ChangeMoveState(float parameter)
	{
		anim.SetFloat("MoveState" , parameter);
	}

	//技能: 连续技播放技能动画(其中出拳耐力减半), 增益技能在持续时间内增加力量
	public void UseSkill(SkillClass skill){
		// Action spends consumestamina, halves later punch costs through substaminahalf and fires
		// the skill's trigger; Buff passes a negative amount to SubStamina and adds strength that
		// Delay removes after duration, each buff taking back its own amount so overlaps balance;
		// Other only starts the skill box.
		FightSceneScriptManager._instance.skillStateBox.StartSkill(skill.id);
		switch(skill.skilltype)
		{
		case SkillType.Action:
			playerstate.SubStamina(skill.consumestamina);
			playerstate.substaminahalf = true;
			anim.SetTrigger(skill.animparameter);
			break;
		case SkillType.Buff:
			playerstate.SubStamina(-skill.addstamina);
			playerstate.role.otherstrength += skill.addstrength;
			this.Delay(skill.duration, () => {
				playerstate.role.otherstrength -= skill.addstrength;
			});
			break;
		}
	}

	//动画控制器中所有的参数归位
	public void StopAllAnim(){
		anim.SetBool("L_Jab", false);
		anim.SetBool("L_Hook" , false);
		anim.SetBool("L_Uppercut" , false);
		anim.SetBool("R_Jab" , false);
		anim.SetBool("R_Hook" , false);
		anim.SetBool("R_Uppercut" , false);
		anim.SetBool("Knocked_Back" , false);
		anim.SetBool("Knocked_Left" , false);
		anim.SetBool("Knocked_Rgitht" , false);
		anim.SetBool("Knocked_Def_L" , false);
		anim.SetBool("Knocked_Def_R" , false);
		anim.SetBool("LSway" , false);
		anim.SetBool("RSway" , false);
		anim.SetBool ("Skill1", false);
		anim.SetBool ("Skill2", false);
		anim.SetBool ("Skill3", false);
		anim.SetBool ("Skill4", false);
		anim.SetBool ("Knocked_Left_Self", false);
		anim.SetBool ("Knocked_Rgitht_Self", false);
		anim.SetBool ("Knocked_Back_Self", false);
	}

	void Update () {
		// Clears cantrigger on every frame spent in Idle, so a punch cannot register after its
		// animation has returned to Idle.
		if (GetAnimPlayState(AnimParameter.Idle))
			playeranimevent.cantrigger = false;
	}
}
