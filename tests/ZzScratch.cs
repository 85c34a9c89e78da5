using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;
public class ZzScratch
{
    static FightSceneScriptManager M => FightSceneScriptManager._instance;
    [Fact] public void Stun()
    {
        foreach (int enemy in new[] { 1006, 1013 })
        foreach (int k in new[] { 0, 7, 123, 999, 5, 11 })
        {
            Game.Boot();
            Random.InitState(enemy + k);
            MainSceneController.LoadFightScene(GameModelEnum.Normal);
            Game.Frames(1);
            EnemyState.role = GameDataReader.roledict[enemy];
            Game.Frames(1);
            Game.Until(() => !FightSceneController.gamestop, 8);
            int i = 0;
            for (; i < 25 && !M.playerstate.stuning; i++)
            {
                Game.Seconds(0.5f);
                Game.Until(() => Enum.GetNames(typeof(HitType)).Any(x => M.enemyanim.anim.GetCurrentAnimatorStateInfo(0).IsName(x)), 10);
                var t = Enum.GetValues<HitType>().First(x => M.enemyanim.anim.GetCurrentAnimatorStateInfo(0).IsName(x.ToString()));
                var ev = M.enemyanim; bool right = t >= HitType.R_Hook;
                ev.FireStart(right ? 0 : 1); ev.HitEvent((int)t); ev.CanTriggerStart((int)t);
                typeof(HitTrigger).GetMethod("OnTriggerEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke((right ? ev.rightfire : ev.leftfire).GetComponent<HitTrigger>(), new object[] { M.playeranim.GetComponent<Collider>() });
                if (new[] { "Knocked_Left", "Knocked_Rgitht", "Knocked_Back" }.Any(s => M.playeranim.anim.GetCurrentAnimatorStateInfo(0).IsName(s))) M.playeranimevent.BeHitEvent();
            }
            Console.WriteLine(enemy + " " + k + ": hits " + i + " stun " + M.playerstate.stuning + " dmg " + FightSceneController._instance.enemydamage + " dead " + M.playeranim.anim.GetBool("Dead"));
        }
    }
}
