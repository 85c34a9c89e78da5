using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, on a save folder of the test's own; runs frames.
public static class Game
{
    /// <summary>
    /// Scenes are registered once per test process.
    /// </summary>
    static bool registered;

    public static string NewSave()
    {
        // The GUID in the name gives each save its own empty folder.
        string dir = Path.Combine(Path.GetTempPath(), "bb-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    // Boots LoadScene on the save folder; with showturials set the loading bar leads to MainScene.
    public static void Boot(string save = null, bool showturials = true)
    {
        if (!registered) { Scenes.Register(); registered = true; }
        // A fresh folder unless one is passed in, so a reboot on the same folder reads back what
        // the last run saved.
        Application.persistentDataPath = save ?? NewSave();
        GameDataReader.firstload = true;
        // Cleared here, so NoErrors reports only what happened since this boot.
        Engine.errors.Clear();
        Engine.LoadNow("LoadScene");
        if (showturials) PlayerPrefs.SetInt("showturials", 1);
        Until(() => Engine.activeScene != "LoadScene", 10);
    }

    // Boots a new save and creates a character, as a first start does; returns the save folder.
    public static string Created(string name = "Rocky", int country = 3)
    {
        string save = NewSave();
        Boot(save);
        Frames(2);
        var create = MainMenuUIController._instance.createmenu;
        create.InputName.text = name;
        create.OnCountryBtnClick(country);
        create.OnConfirmBtnClick();
        Seconds(2.5f);
        return save;
    }

    public static void Until(Func<bool> done, float seconds)
    {
        // 60 steps per second of game time. done is checked once more after the loop, so a timeout
        // fails naming the scene.
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Step();
        Assert.True(done(), "timed out in " + Engine.activeScene);
    }

    public static void Frames(int n) => Engine.Run(n);
    public static void Seconds(float s) => Engine.RunSeconds(s);

    public static void NoErrors() => Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors));
}
