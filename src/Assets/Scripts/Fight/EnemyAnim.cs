/*
 * Drives the enemy's Animator and reacts to the player's punches and to the enemy's own animation
 * events. A player hit enters through BeHit, called from HitTrigger. BeHit either counts it as a
 * dodge while swaying, or freezes time and hands off to ChooseBeHitAnim, which picks a block or a
 * knock reaction and applies damage. Animation events set the flags that the hit logic and
 * HitTrigger read: canbehit, sway and the static cantrigger. Update brings Time.timeScale back up
 * after each hit stop and pins the enemy's rotation and local x.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyAnim : MonoBehaviour {
	private PlayerAnim playeranim;
	public Animator anim;
	private EnemyAI enemyai;
	private EnemyState enemystate;
	private RoleInfoClass playerinfo;

	/// <summary>
	/// Counts blocks in a row during Defence; once it reaches 3, the next hit gets through, does
	/// damage and resets it to 0.
	/// </summary>
	private int defencdtimes = 0;
	/// <summary>
	/// Added to Time.timeScale every frame after a hit stop, so time climbs from 0 back to 1 in
	/// about ten frames.
	/// </summary>
	private float pausetimer = 0.1f;
	private bool pausest= false;
	/// <summary>
	/// Cleared by HitEvent while the enemy is punching and set again by BeHitEvent, CantHitEnd and
	/// ChooseBeHitAnim; while alive, a knock reaction plays only if this is true, the enemy is Idle
	/// or it is dizzy.
	/// </summary>
	private bool canbehit = true;

	/// <summary>
	/// True from SwayBegin to SwayEnd; a hit landing in that window counts as an enemy avoid and
	/// deals no damage.
	/// </summary>
	public bool sway = false;

	public HitType hittype;
	/// <summary>
	/// Static, so the enemy-side HitTrigger can read it; it is true only from CanTriggerStart until
	/// CanTriggerEnd, a landed punch, a return to Idle, or the enemy being hit.
	/// </summary>
	public static bool cantrigger = false;
	public Vector3 localeul = new Vector3(0, -180, 0);//角色旋转角度

	public GameObject bloodeffect;//得到伤害时血迹的位置
	public FireController rightfire ,leftfire;//火焰特效


	void Start () {
		anim = GetComponent<Animator>();
		playerinfo = PlayerInfo.playerinfo;
		playeranim = FightSceneScriptManager._instance.playeranim;
		enemyai = FightSceneScriptManager._instance.enemyai;
		enemystate = FightSceneScriptManager._instance.enemystate;
	}

	//角色被击中时要进行的处理
	public void BeHit(HitType type , bool candamage){
		if(FightSceneController.gamestop)
			return;

		// Dodge branch: the player's combo ends and the AI answers at once with Attack(true); a
		// dizzy enemy cannot dodge.
		if(sway && !GetAnimPlayState(AnimParameter.KnockedToDizzy))
		{
			FightSceneController._instance.enemyavoidcount ++;
			FightSceneController._instance.ExitHitCount();
			enemyai.Attack(true);
			return;
		}
		//播放击中角色的音效
		SoundEffectAudioController._instance.Play(Random.Range(0,2) == 0 ? 0 :3);
		
		cantrigger = false;
		pausest = true;
		// Hit stop: time freezes here and Update raises it back by pausetimer each frame, since
		// Update still runs when timeScale is 0.
		Time.timeScale = 0;
		ChooseBeHitAnim(type,candamage);
	}

	//敌人被击中时应播放的动画整理
	//敌人防御状态下
	//前三次执行防御动画，后续执行被击中动画
	//其他状态下执行对应击中动画
	public void ChooseBeHitAnim(HitType type,bool candamage){
		// True only while the AI is in Defence and not in the dizzy state.
		bool _state = enemyai.battlestate == RoleBattleState.Defence && !GetAnimPlayState(AnimParameter.KnockedToDizzy);
		// Example: the first three hits during Defence are blocked; the fourth goes to the else
		// branch, deals damage and sets defencdtimes back to 0.
		if(_state && defencdtimes < 3)
		{
			defencdtimes ++;
			// Left-hand punches give a left block; every other type gives a right block.
			if (type == HitType.L_Uppercut||type == HitType.L_Jab || type == HitType.L_Hook)
				PlayAnim(AnimParameter.Knocked_Def_L);
			else
				PlayAnim(AnimParameter.Knocked_Def_R);
			
			string clipname = playeranim.anim.GetCurrentAnimatorClipInfo (0) [0].clip.name;
			if (clipname.Equals ("L_Hook") || clipname.Equals ("R_Hook") || clipname.Equals ("R_Straight") || clipname.Equals ("L_Jab") || clipname.Equals ("R_Uppercut") || clipname.Equals ("L_Uppercut"))
				CameraController._instance.hitmovecamera (true);
			// A blocked hit ends the player's combo.
			FightSceneController._instance.ExitHitCount();
		}
		else
		{
			PlayBeHitAnim(type);

			// Integer division on Strength: with Strength 30, a jab deals 6, an uppercut 10 and
			// any other type 15.
			if(candamage)
			switch(type)
			{
			case HitType.L_Jab:
			case HitType.R_Jab:
				enemystate.GetDamage(playerinfo.Strength / 5,type);
				break;
			case HitType.L_Uppercut:
			case HitType.R_Uppercut:
				enemystate.GetDamage(playerinfo.Strength / 3,type);
				break;
			default:
				enemystate.GetDamage(playerinfo.Strength / 2,type);
				break;
			}

			if(_state)
			{
				defencdtimes = 0;
			}
		}
		canbehit = true;
	}

	public void PlayBeHitAnim(HitType type){
		string clipname = playeranim.anim.GetCurrentAnimatorClipInfo (0) [0].clip.name;
		if (clipname.Equals ("L_Hook") || clipname.Equals ("R_Hook") || clipname.Equals ("R_Straight") || clipname.Equals ("L_Jab") || clipname.Equals ("R_Uppercut") || clipname.Equals ("L_Uppercut")) {
			CameraController._instance.hitmovecamera (true);

			// Knocked_Left is kept for any type the switch does not list.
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
			if (!enemystate.live) {
				PlayAnim (animparameter);
			}else if (GetAnimPlayState(AnimParameter.Idle) || canbehit || GetAnimPlayState(AnimParameter.KnockedToDizzy))
			{
				PlayAnim (animparameter);
			}
		}
	}

	//判断当前动画的名字是否为传入的名字
	public bool GetAnimPlayState(AnimParameter animclipname){
		// The Animator's state names must match the enum member names exactly.
		return anim.GetCurrentAnimatorStateInfo(0).IsName(animclipname.ToString());
	}

	/// <summary>
	/// animstate is used only for the bool parameters Defence and KnockedToDizzy; the other
	/// parameters are triggers.
	/// </summary>
	public void PlayAnim(AnimParameter animparameter , bool animstate = true){
		if (!enemystate.live) {
			return;
		}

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
		// Attack and other triggers are dropped while stunned, but the knock reactions above still
		// fire.
		default :
			if(enemystate.stuning)
				return;
			anim.SetTrigger(animparameter.ToString());
			break;
		}

	}

	public void ChangeMoveState(float parameter)
	{
		anim.SetFloat("MoveState" , parameter);
	}

	//判断角色是否处于攻击中
	public bool IsinAttack(){
		string clipname = anim.GetCurrentAnimatorClipInfo (0) [0].clip.name;
		return clipname.Equals ("L_Hook") || clipname.Equals ("L_Jab") ||clipname.Equals ("L_Uppercut") ||clipname.Equals ("R_Hook") ||clipname.Equals ("R_Straight") ||clipname.Equals ("R_Uppercut");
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
		
		if(!FightSceneController.gamestop)
		{
			// Rotation and any sideways drift are reset every frame, keeping the enemy facing the
			// player on its lane.
			transform.localEulerAngles = localeul;
			if(transform.localPosition.x != 0)
			{
				transform.localPosition = new Vector3(0,transform.localPosition.y,transform.localPosition.z);
			}
		}

		if(pausest)
		{
			Time.timeScale += pausetimer;
			if(Time.timeScale >= 1)
			{
				Time.timeScale = 1;
				pausest = false;
			}
		}

		// Idle also closes the punch window.
		if (GetAnimPlayState(AnimParameter.Idle))
			cantrigger = false;
	}

	//角色得到伤害的动画事件
	public void BeHitEvent(){
		
		// Tutorial steps 4, 6 and 8 advance only when the player's last punch type matches the
		// lesson; step 14 advances on any hit.
		if(GameModel.gamemodel == GameModelEnum.Tutorials)
		{
			switch(TuTorialsController.index)
			{
			case 4:
				if(PlayerHitTrigger.playerhittype == HitType.R_Jab || PlayerHitTrigger.playerhittype == HitType.L_Jab)
					TuTorialsController.AddIndex();
				break;
			case 6:
				if(PlayerHitTrigger.playerhittype == HitType.R_Uppercut || PlayerHitTrigger.playerhittype == HitType.L_Uppercut)
					TuTorialsController.AddIndex();
				break;
			case 8:
				if(PlayerHitTrigger.playerhittype == HitType.L_Hook || PlayerHitTrigger.playerhittype == HitType.R_Hook)
					TuTorialsController.AddIndex();
				break;
			case 14:
				TuTorialsController.AddIndex();
				break;
			}
		}


		// In rage the fire effects stay on through being hit.
		if(!enemystate.ragestate)
		{
			leftfire.EndFire();
			rightfire.EndFire();
		}

		// Turning it off and on restarts the blood effect.
		bloodeffect.SetActive(false);
		bloodeffect.SetActive(true);
		
		StopAllAnim();
		enemystate.IFStunning();
		canbehit = true;
	}

	//攻击的动画事件
	public void HitEvent(int hittype){
		canbehit = false;
		StopAllAnim();
		switch((HitType)hittype)
		{
		case HitType.L_Hook:
			enemystate.SubStamina(10);
			break;
		case HitType.L_Jab:
			enemystate.SubStamina(6);
			break;
		case HitType.L_Uppercut:
			enemystate.SubStamina(8);
			break;
		case HitType.R_Hook:
			enemystate.SubStamina(10);
			break;
		case HitType.R_Jab:
			enemystate.SubStamina(6);
			break;
		case HitType.R_Uppercut:
			enemystate.SubStamina(8);
			break;
		}
	}

	//敌人躲闪
	public void SwayBegin(){
		StopAllAnim();
		sway = true;
		
	}

	//敌人躲闪结束
	public void SwayEnd(){
		sway = false;
	}

	//一轮攻击动作完毕之后允许被击中
	public void CantHitEnd(){
		canbehit = true;
	}

	//敌人出拳开始可以击中玩家的动画事件
	public void CanTriggerStart(int hitindex){
		// Opens the punch window, counts a thrown enemy punch, and stores the punch type
		// HitTrigger will pass to the player.
		cantrigger = true;
		FightSceneController._instance.enemyhitcount ++;
		hittype = (HitType)hitindex;
	}

	public void CanTriggerEnd(){
		cantrigger = false;
	}

	//防御状态下得到伤害的动画事件
	public void DefenceBeHitEvent(){
		StopAllAnim();
	}

	//火焰的动画事件
	public void FireStart(int i)
	{
		// Tutorial step 12 freezes time; HitButton's dodge at step 13 sets it back to 1.
		if(TuTorialsController.index == 12)
		{
			TuTorialsController.AddIndex();
			Time.timeScale = 0;
		}
		
		// Random.Range(1, 101) gives 1 to 100, so values above 90 make baoji true about 10% of the
		// time; rage forces it true.
		enemystate.baoji = Random.Range (1, 101)>90;
		
		if (enemystate.ragestate)
			enemystate.baoji = true;
		
		if(enemystate.baoji)
		{
			// 0 lights the right fist and 1 the left; other values light nothing.
			switch (i) 
			{
			case 0:
				rightfire.StartFire ();
				break;
			case 1:
				leftfire.StartFire ();
				break;
			}
		}
	}

	/// <summary>
	/// i is ignored and both fires end.
	/// </summary>
	public void FireEnd(int i)
	{
		leftfire.EndFire ();
		rightfire.EndFire ();
	}

	public void KnockedDownEvent(){
		// false marks the enemy as the one knocked down.
		FightSceneController._instance.PlayerBeKnockedDown(false);
		// Slow motion at 0.3 speed, passed to Delay with 0.2 to restore normal speed.
		Time.timeScale = 0.3f;
		this.Delay(0.2f,()=>{
			Time.timeScale = 1f;
		});
	}

	public void ReStandEvent(){
		// Clearing gamestop also shows the player's controls through its setter.
		FightSceneController.gamestop = false;
		CameraController._instance.CameraMoveToFalse();
	}


}
