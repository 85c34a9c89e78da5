using System;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

// A fight as the host program runs it, the fighters firing their own clip events and fist contacts.
public class HostRunTests : IDisposable
{
    public void Dispose()
    {
        // Turned back off, so the other tests fire clip events by hand.
        Scenes.clipevents = false;
        Time.timeScale = 1;
        Game.NoErrors();
    }

    // Nothing fired by hand: the enemy's punch clips land on the idle player until the count ends it (the revive
    // offer declined), then a tap passes the statistics.
    [Fact]
    public void TheEnemysOwnPunchesKnockOutTheIdlePlayerAndATapReturnsWithTheLoss()
    {
        Scenes.clipevents = true;
        Game.Created();
        Random.InitState(4);
        MainSceneController.LoadFightScene(GameModelEnum.Normal);
        Game.Frames(1);
        EnemyState.role = GameDataReader.roledict[1003];
        var fc = FightSceneController._instance;
        var video = FightSceneScriptManager._instance.playVedioForRePlay;
        // The revive offer is closed each time it shows. The KO gets up to 180 seconds of punches.
        Game.Until(() => { if (video.transform.localScale == Vector3.one) video.OnCloseBtnClick(); return fc.ko; }, 180);
        Assert.True(fc.enemyhittargetcount > 5 && fc.enemydamage >= PlayerInfo.playerinfo.Health * 20);
        var stats = FightSceneUIController._instance.gamestatistics;
        Game.Until(() => stats.cannext, 10);
        // A press every 30 frames until the statistics let through to MainScene.
        Game.Until(() => { Input.buttonsDown.Add(0); Game.Frames(30); return Engine.activeScene == "MainScene"; }, 60);
        Assert.Equal((false, 1, 1), (GameResult.result.win, GameResult.result.lostbyko, PlayerInfo.playerinfo.lostcount));
    }
}
