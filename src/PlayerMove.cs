/*
 * Keeps the player fighter at a fixed rotation with local x pinned to 0 while the game runs.
 * Outside the tutorial it also steers a blend value, `chazhi`, toward -1, 0 or 1 each frame and
 * hands it to PlayerAnim.ChangeMoveState. The target depends on the current movement mode, plus
 * the distance to the enemy or the player's depth. `distance` is static and refreshed every frame
 * for other scripts.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public RoleBattleState battlestate;

    Transform enemytrans;
    PlayerAnim playeranim;
    PlayerState playerstate;
    EnemyState enemystate;


    public static float distance;

    /// <summary>
    /// Movement blend value, always clamped to -1..1 before it reaches the animator.
    /// </summary>
    float chazhi = 0;


    void Start()
    {
        playeranim = FightSceneScriptManager._instance.playeranim;
        playerstate = FightSceneScriptManager._instance.playerstate;
        enemystate = FightSceneScriptManager._instance.enemystate;
        enemytrans = FightSceneScriptManager._instance.enemyai.transform;
    }

    void Update()
    {
        // Position locking runs in the tutorial too; only the blend update is skipped there.
        LookAtEnemy();
        if (GameModel.gamemodel == GameModelEnum.Tutorials)
        {
            return;
        }
        ChangeIdleState();
    }

    public void LookAtEnemy()
    {
        if (FightSceneController.gamestop)
            return;
        // The code resets the local rotation to zero rather than turning toward the enemy.
        transform.localEulerAngles = Vector3.zero;

        if (transform.localPosition.x != 0)
        {
            transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        }
    }

    public void ChangeIdleState()
    {
        distance = Vector3.Distance(transform.position, enemytrans.position);
        // In modes 0, 1 and 4 the blend drifts toward 1 beyond 4.5 units and settles within it. In
        // modes 2 and 5 it drifts toward -1 until z passes -8.8. In mode 3 it always settles.
        // Other modes leave the animator untouched.
        switch (FightSceneRole.movemode)
        {
            case RoleMoveMode.Mode0:
            case RoleMoveMode.Mode1:
            case RoleMoveMode.Mode4:
                if (distance <= 4.5f)
                {
                    ChangeChazhi(0);
                }
                else
                {
                    ChangeChazhi(1);
                }
                break;
            case RoleMoveMode.Mode2:
            case RoleMoveMode.Mode5:
                if (transform.localPosition.z < -8.8f)
                {
                    ChangeChazhi(0);
                }
                else
                {
                    ChangeChazhi(-1);
                }
                break;
            case RoleMoveMode.Mode3:
                ChangeChazhi(0);
                break;
        }
    }

    public void ChangeChazhi(int x)
    {
        // While the game is stopped, the value always settles toward 0.
        if (FightSceneController.gamestop)
            x = 0;
        switch (x)
        {
            case 1:
                chazhi += Time.deltaTime;
                break;
            case -1:
                chazhi -= Time.deltaTime;
                break;
            case 0:
                // The value moves back by one frame's time. At about 60 fps, 0.5 reaches 0 in
                // roughly 30 frames. The 0.02 snap catches the last step so it lands on exactly 0
                // instead of overshooting back and forth.
                if (chazhi > 0)
                {
                    chazhi -= Time.deltaTime;
                }
                else if (chazhi < 0)
                {
                    chazhi += Time.deltaTime;
                }

                if (Mathf.Abs(chazhi) <= 0.02f)
                {
                    chazhi = 0;
                }
                break;
        }
        chazhi = Mathf.Clamp(chazhi, -1, 1);
        playeranim.ChangeMoveState(chazhi);
    }
}
