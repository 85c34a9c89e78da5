// The start: does the Unity player's part. Sets the save folder, language and screen, registers the scene builders,
// loads LoadScene and runs 60 frames a second until Application.Quit() or the end of standard input.
// A line on standard input is a key press for one frame: "esc" is Escape, any other line any key and a screen tap.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("BOXINGBATTLE_DATA");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[i + 1];
            if (args[i] == "--lang" && args[i + 1] == "cn") Application.systemLanguage = SystemLanguage.ChineseSimplified;
        }
        Application.persistentDataPath = data ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BoxingBattle");
        Directory.CreateDirectory(Application.persistentDataPath);
        Console.WriteLine("Save folder: " + Application.persistentDataPath);

        var lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();

        Scenes.Register();
        Scenes.clipevents = true;
        Engine.LoadNow("LoadScene");
        string shown = null;
        var clock = Stopwatch.StartNew();
        for (long frame = 0; !Application.quitRequested; frame++)
        {
            if (shown != Engine.activeScene) Console.WriteLine("Scene: " + (shown = Engine.activeScene));
            if (lines.TryTake(out string line) && line.Trim() == "esc") Input.keysDown.Add(KeyCode.Escape);
            else if (line != null) { Input.keysDown.Add(KeyCode.Return); Input.buttonsDown.Add(0); Input.buttonsUp.Add(0); }
            else if (lines.IsCompleted) break;
            Engine.Step();
            long wait = (frame + 1) * 1000 / 60 - clock.ElapsedMilliseconds;
            if (wait > 0) Thread.Sleep((int)wait);
        }
        PlayerPrefs.Save();
        return 0;
    }
}
