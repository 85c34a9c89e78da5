/*
 * Turns a fist's trigger contact into a hit on the other fighter. A contact counts only when the
 * game is running, the fighters are within distance 5, the other collider has the right tag and
 * the attacker's punch window is open. The attacker's stamina decides whether the hit does damage.
 * The window is closed right after so one punch lands once.
 */
using UnityEngine;
//触发器,玩家的拳头和敌人的碰撞器进行碰撞时就会触发相应的事件

//当拳头和对方的碰撞器发生碰撞时，首先需要判断当前的出拳是否有效，即cantrigger变量的值是否为真，以及当前的位置关系产生的距离distance是否不大于5（主要是为了在角色还未靠近时防止出现拳头碰撞到对方的情况）
public class HitTrigger : MonoBehaviour {

	public TriggerType triggertype;//触发类型为：玩家或者敌人
	public enum TriggerType{
		Player,
		Enemy
	}

	private EnemyAnim enemyanim;
	private PlayerAnimEvent playeranimevent;
	private PlayerAnim playeranim;
	private PlayerState playerstate;
	private EnemyState enemystate;
	void Start(){
		enemyanim = FightSceneScriptManager._instance.enemyanim;
		playeranimevent = FightSceneScriptManager._instance.playeranimevent;
		playeranim = FightSceneScriptManager._instance.playeranim;
		playerstate = FightSceneScriptManager._instance.playerstate;
		enemystate = FightSceneScriptManager._instance.enemystate;

	}
	private void OnTriggerEnter(Collider other) {
		// Checked first for both sides, so fists touching before the fighters close in are
		// ignored.
		if(FightSceneController.gamestop || PlayerMove.distance > 5)
			return;

		switch(triggertype)
		{
		case TriggerType.Enemy:

				bool canfusheng ;
				if(other.tag =="Player" && EnemyAnim.cantrigger)
				{
					// The attacker's stamina of at least 2 becomes candamage; below that the hit
					// still animates but deals no damage.
					canfusheng =enemystate.stamina >= 2;
					playeranim.BeHit(enemyanim.hittype,canfusheng);
					// Closing the window here stops one punch from registering more than once.
					EnemyAnim.cantrigger = false;
				}
			
			break;

		case TriggerType.Player:
			if(other.tag == "Enemy" && playeranimevent.cantrigger && PlayerMove.distance < 7.5f)
			{
				canfusheng =playerstate.stamina >= 2;
				enemyanim.BeHit(playeranimevent.hittype,canfusheng);
				playeranimevent.cantrigger = false;
			}
			break;
		}
	}

}
