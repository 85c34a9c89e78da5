/*
 * Handles the guard (animindex 0) and dodge (animindex 1) buttons. Pressing guard sets the
 * player's Defence bool and Defence battle state. Pressing dodge from Idle triggers a left or
 * right sway that depends on the enemy's punching hand. Releasing either button returns the state
 * to Attack. Tutorial steps limit both buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;
//玩家在战斗时操作的按钮的控制
//按钮分两种，一种为防御，一种为躲闪
public class HitButton : MonoBehaviour , IPointerDownHandler, IPointerUpHandler {

	public int animindex;//(0,1)
	//0表示防御,1表示躲闪

	private Animator playeranim;
	private Animator enemyanim;
	private PlayerMove playermove;


	void Start () {
		playeranim = FightSceneScriptManager._instance.playeranim.anim;
		enemyanim = FightSceneScriptManager._instance.enemyanim.anim;
		playermove = FightSceneScriptManager._instance.playermove;

		if(animindex == 1 || animindex == 0)
			UIAdapt();
	}

	//躲闪和防御的按钮按下时的处理函数
	//躲闪的按钮按下时根据敌人是否在左侧出拳选择向左躲闪还是向右躲闪的动画
	public void OnPointerDown(PointerEventData eventData){
		if(FightSceneController.gamestop)
			return;
		switch(animindex)
		{
		case 0:
			// Guard is locked during tutorial steps 12 to 18.
			if(GameModel.gamemodel == GameModelEnum.Tutorials && TuTorialsController.index >= 12 && TuTorialsController.index <= 18)
			{
				playeranim.SetBool("Defence" ,false);
				return;
			}
			playeranim.SetBool("Defence" , true);
			playermove.battlestate = RoleBattleState.Defence;
			break;

		case 1:
			if(GameModel.gamemodel == GameModelEnum.Tutorials)
			{
				// Dodge is locked up to step 13; at step 13 it restores the time
				// EnemyAnim.FireStart froze and advances the tutorial.
				if(TuTorialsController.index <= 12)
					return;
				if(TuTorialsController.index == 13){
					Time.timeScale = 1;
					TuTorialsController.AddIndex();
				}
			}

			// A dodge starts only from Idle; LSway is used when the enemy is throwing a left
			// punch, RSway otherwise.
			if(playeranim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
			{
				playermove.battlestate = RoleBattleState.Sway;
				if(enemylefthit())
				{
					playeranim.SetTrigger("LSway");
				}
				else
				{
					playeranim.SetTrigger("RSway");
				}
			}
			break;
		}
	}


	//判断敌人的左侧是否存在攻击
	public bool enemylefthit(){
		if(enemyanim.GetCurrentAnimatorStateInfo(0).IsName("L_Jab") || enemyanim.GetCurrentAnimatorStateInfo(0).IsName("L_Uppercut") || enemyanim.GetCurrentAnimatorStateInfo(0).IsName("L_Hook"))
			return true;
		return false;
	}

	//躲闪和防御按钮松开时的处理函数
	public void OnPointerUp(PointerEventData eventData){
		if( FightSceneController.gamestop)
			return;
		// Release returns either button to Attack, and only the guard button also clears Defence.
		playermove.battlestate = RoleBattleState.Attack;
		if(animindex == 0)
			playeranim.SetBool("Defence" , false);
	}

	//对按钮的位置进行微调
	public void UIAdapt(){
		if(SellerioKit.Ratio >= 2f)
		{
			RectTransform rt = GetComponent<RectTransform>();
			rt.anchoredPosition = new Vector2(rt.anchoredPosition.x,140);
		}
	}

}
