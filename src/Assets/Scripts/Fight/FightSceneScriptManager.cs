/*
 * Acts as the fight scene's single shared register of script references, published through
 * _instance in Awake. Other scripts read it in their Start, which Unity runs after every Awake.
 */
using UnityEngine;
//战斗系统的脚本管理中心
public class FightSceneScriptManager : MonoBehaviour {
	public static FightSceneScriptManager _instance;
	public PlayerAnim playeranim;
	public PlayerMove playermove;
	public PlayerAnimEvent playeranimevent;
	public PlayerHitTrigger playerhittrigger;
	public PlayerState playerstate;
	public EnemyAI enemyai;
	public EnemyAnim enemyanim;
	public EnemyState enemystate;
	public FightSceneUIController uicontrooer;
	public FightSceneController gamecontroller;
	public UpdateRoleTexture updateroletexture;
	public CameraController cameracontroller;
	public PlayerAttackBestTime playerattackbesttime;
	public DefenceCount defencecount;
	public ReadyFight readyfight;
	public MessageController messagecontroller;

	public PlayVedioForRePlay playVedioForRePlay;
	public CoundDown counddown;
	public SkillStateBox skillStateBox;

	void Awake () {
		_instance = this;
	}
}
