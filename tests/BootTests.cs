/*
 * Boots from the start and checks that the data tables fill their dictionaries, the default player
 * exists and MainScene opens without logged errors.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void LoadSceneReadsTheDataAndOpensTheMainScene()
    {
        Game.Boot();
        Assert.Equal("MainScene", Engine.activeScene);
        Assert.Equal(13, GameDataReader.roledict.Count);
        Assert.Equal("Player", PlayerInfo.playerinfo.name);
        Assert.Equal(10, GameDataReader.skilldict.Count);
        Assert.Equal(26, GameDataReader.itemdict.Count);
        Game.NoErrors();
    }
}
