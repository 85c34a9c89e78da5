/*
 * Builds one fight scene in code: a camera that follows both fighters' heads, the two fighters
 * facing each other on the z axis, the scripts that drive each fighter's Animator, the fight logic
 * objects and the fight UI under one Canvas. Fighter returns the parts that other objects need
 * (Animator, head, hair and both fists), so the builder can wire the camera, the hair looks and
 * the fist fire effects. When clipevents is set, it also adds a ClipEvents to each fighter that
 * points at the other fighter's body. Combo and Cursor make small repeated UI pieces, and only
 * scene number 1 goes on to build the tutorial.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Set by the host program: the fighters fire their own clip events and fist contacts (the tests fire them).
    public static bool clipevents;

    // FightScene-00N: camera, light, the two fighters (each root with its Animator and the scripts that take it, a body
    // collider tagged for the other's fists, and a HitTrigger on each fist), the fight scripts, the fight UI, and in 001
    // the tutorial.
    static void FightScene(int number)
    {
        var cam = Make<CameraController>("Main Camera");
        cam.gameObject.AddComponent<Camera>();
        Make<Light>("Directional Light");
        // The high-quality dressing is created inactive and handed to QualityController as
        // OnHighActive.
        Make<QualityController>("QualityController").OnHighActive = Go("HighQualityDressing", null, false);
        // The player stands at z -2.25 and the enemy at +2.25, 4.5 units apart; the trigger type
        // marks whose fists each HitTrigger belongs to.
        var p = Fighter("Player", -2.25f, HitTrigger.TriggerType.Player);
        var e = Fighter("Enemy", 2.25f, HitTrigger.TriggerType.Enemy);
        (cam.leftHead, cam.rightHead) = (p.head, e.head);
        // The fighter scripts go on the Animator's own object because clip events reach only
        // scripts on that object; ClipEvents.Send filters on the same object.
        var playeranim = p.anim.gameObject.AddComponent<PlayerAnim>();
        playeranim.anim = p.anim;
        var events = p.anim.gameObject.AddComponent<PlayerAnimEvent>();
        (events.leftfire, events.rightfire) = (p.left, p.right);
        p.anim.gameObject.AddComponent<PlayerMove>();
        var enemyanim = e.anim.gameObject.AddComponent<EnemyAnim>();
        enemyanim.anim = e.anim;
        (enemyanim.leftfire, enemyanim.rightfire) = (e.left, e.right);
        e.anim.gameObject.AddComponent<EnemyAI>();
        // Each pair is (own, other), so the player's ClipEvents gets the enemy's body collider as
        // its foe and the enemy's gets the player's; without clipevents, no ClipEvents is added
        // and the events must be fired by hand.
        if (clipevents) foreach (var (a, b) in new[] { (p.anim, e.anim), (e.anim, p.anim) }) a.gameObject.AddComponent<ClipEvents>().foe = b.GetComponent<Collider>();
        var looks = Make<UpdateRoleTexture>("UpdateRoleTexture");
        (looks.playerhairgos, looks.enemyhairgos) = (p.hair, e.hair);
        for (int i = 0; i < 2; i++) Make<Animator>("Spectator" + i).gameObject.AddComponent<SpectatorController>().animatorindex = i;

        var game = Make<FightSceneController>("FightSceneController");
        game.gameObject.AddComponent<FightSceneScriptManager>();
        game.gameObject.AddComponent<FightSceneRole>();

        var canvas = Go("Canvas").transform;
        var ui = Make<FightSceneUIController>("FightSceneUI", canvas);
        // The same controls transform is stored on the UI controller and used as the parent of
        // every control button below.
        var controls = ui.playercontroller = Go("PlayerController", canvas).transform;
        Make<PlayerHitTrigger>("HitPanel", controls);
        var block = Make<HitButton>("DefenceBtn", controls);
        Make<DefenceCount>("DefenceCount", block.transform);
        var sway = Make<HitButton>("SwayBtn", controls);
        // Only the sway button sets animindex (to 1); the defence button keeps the field's
        // default.
        sway.animindex = 1;
        var skill2 = Go("Skill2Btn", controls).transform;
        ui.skill1maskimage = Make<Image>("Mask", Go("Skill1Btn", controls).transform);
        ui.skill2maskimage = Make<Image>("Mask", skill2);
        Make<PlayerAttackBestTime>("BestTime", controls);
        var player = Make<PlayerState>("PlayerState", canvas);
        player.RageBar = Make<Image>(player, "RageBar");
        // PlayerState and the UI controller share one Text for the health pack count, and the
        // battery count below is shared the same way.
        player.HealthPackCount = ui.HealthPackCountText = Make<Text>("Count", Go("HealthPackBtn", controls).transform);
        var battery = Go("BatteryBtn", controls).transform;
        player.BatteryCount = ui.BatteryCountText = Make<Text>("Count", battery);
        Make<EnemyState>("EnemyState", canvas);
        game.playerhitnumber = Combo("PlayerCombo", canvas);
        game.enemyhitnumber = Combo("EnemyCombo", canvas);
        (game.hitgo, game.enemy_hitgo) = (game.playerhitnumber.gameObject, game.enemyhitnumber.gameObject);
        var box = Make<SkillStateBox>("SkillStateBox", canvas);
        (box.skill1, box.skill2) = (Go("Skill1", box.transform, false), Go("Skill2", box.transform, false));
        Make<MessageController>("MessageController", canvas);
        Make<RoundTime>("RoundTime", canvas);
        // ReadyFight gets three blank number sprites and the countdown gets ten.
        Make<ReadyFight>("ReadyFight", canvas).number_sprite = Blanks<Sprite>(3).ToArray();
        var count = Make<CoundDown>("CoundDown", canvas);
        count.sprites = Blanks<Sprite>(10).ToArray();
        var video = Make<PlayVedioForRePlay>("PlayVedioForRePlay", canvas);
        var pause = Make<PauseMenu>("PauseMenu", canvas);
        pause.pausemenu = (RectTransform)Go("Menu", pause.transform).transform;
        var finish = Make<RoundFinishUI>("RoundFinishUI", canvas, false);
        (finish.playertexts, finish.enemytexts) = (Many<Text>(6, "Player", finish.transform), Many<Text>(6, "Enemy", finish.transform));
        (finish.playerleveltexts, finish.enemyleveltexts) = (Many<Text>(5, "PlayerLevel", finish.transform), Many<Text>(5, "EnemyLevel", finish.transform));
        (finish.PlayerDesText, finish.EnemyDesText) = (Many<Text>(5, "PlayerDes", finish.transform), Many<Text>(5, "EnemyDes", finish.transform));
        var stats = Make<GameStatistics>("GameStatistics", canvas);
        // This makes ten round rows: rows 0 to 8 get five Text children and row 9 gets four.
        stats.rounds_childs = Enumerable.Range(0, 10).Select(i =>
        {
            var row = Make<RoundUI_GameStatistic>("Round" + i, stats.transform);
            Many<Text>(i < 9 ? 5 : 4, "Text", row.transform);
            return row;
        }).ToArray();
        // roundtrans lines up index for index with rounds_childs.
        stats.roundtrans = stats.rounds_childs.Select(r => (RectTransform)r.transform).ToArray();
        // Panels that their Show scales in start hidden.
        foreach (var t in new[] { count.transform, video.transform, pause.transform, pause.pausemenu, stats.transform }) t.localScale = Vector3.zero;
        Make<GlitterController>("GlitterController", canvas).glitterlist = Many<Image>(6, "Glitter", canvas).ToList();

        // Every scene number except 1 stops here, so only FightScene-001 has the tutorial.
        if (number != 1) return;
        var tutorial = Make<TutorialUIController>("TutorialUI", canvas);
        (tutorial.DefenceTrans, tutorial.SwayTrans) = ((RectTransform)block.transform, (RectTransform)sway.transform);
        (tutorial.SkillTrans, tutorial.StaminaBtn, tutorial.RageBar) = ((RectTransform)skill2, (RectTransform)battery, player.RageBar.rectTransform);
        // The tutorial cursors start inactive, and each tween cursor carries a DOTweenAnimation
        // whose id names its tween.
        tutorial.Curor = (RectTransform)Go("Curor", tutorial.transform, false).transform;
        tutorial.CurorUp = Cursor("CurorUp", "CurorToUp", tutorial.transform);
        tutorial.CurorRight = Cursor("CurorRight", "CurorToRight", tutorial.transform);
        tutorial.texts = Many<Text>(6, "Text", tutorial.transform);
        Make<TuTorialsController>("TuTorialsController");
    }

    // A fighter's Animator holds what its controller asset would: R_Jab plays the R_Straight clip, the skill combos
    // play punch clips, and the stun state KnockedToDizzy passes into the Dizzy loop.
    static (Animator anim, Transform head, GameObject[] hair, FireController left, FireController right) Fighter(string tag, float z, HitTrigger.TriggerType fists)
    {
        var anim = Make<Animator>(tag);
        anim.tag = tag;
        anim.transform.position = new Vector3(0, 0, z);
        // This root body collider is the one ClipEvents picks up with GetComponent<Collider> as
        // the other fighter's foe.
        anim.gameObject.AddComponent<Collider>();
        anim.clips["R_Jab"] = "R_Straight";
        foreach (string skill in new[] { "Skill1", "Skill2", "Skill3", "Skill4" }) anim.clips[skill] = "L_Jab";
        anim.next["KnockedToDizzy"] = "Dizzy";
        var head = Go("Head", anim.transform).transform;
        // The fists are made in the order left, right, so fire[0] is the left fist and fire[1] the
        // right one in the returned tuple; each fist gets a collider, a HitTrigger of the given
        // type and an inactive Fire child.
        var fire = new[] { "LeftFist", "RightFist" }.Select(name =>
        {
            var fist = Make<FireController>(name, anim.transform);
            fist.gameObject.AddComponent<Collider>();
            fist.gameObject.AddComponent<HitTrigger>().triggertype = fists;
            fist.fire = Go("Fire", fist.transform, false);
            return fist;
        }).ToArray();
        // Both hair objects are parented to the head, so they follow it.
        return (anim, head, new[] { Go("Hair1", head), Go("Hair2", head) }, fire[0], fire[1]);
    }

    /// <summary>
    /// Makes a combo counter with ten blank digit sprites, hidden at scale 0 until it is shown.
    /// </summary>
    static HitNumber Combo(string name, Transform parent)
    {
        var number = Make<HitNumber>(name, parent);
        number.NumberSprites = Blanks<Sprite>(10).ToArray();
        number.transform.localScale = Vector3.zero;
        return number;
    }

    /// <summary>
    /// Makes an inactive cursor object whose DOTweenAnimation id is the tween name, and returns the
    /// cursor's transform as a RectTransform.
    /// </summary>
    static RectTransform Cursor(string name, string tween, Transform parent)
    {
        var cursor = Go(name, parent, false);
        cursor.AddComponent<DOTweenAnimation>().id = tween;
        return (RectTransform)cursor.transform;
    }
}
