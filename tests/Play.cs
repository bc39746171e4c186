// Each test starts the example's scenes afresh on the engine stand-in, with PlayerPrefs in a file of
// its own, and gives input as the example's commands do.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    // Buttons of the level's HUD and menus, as commands.
    protected const string Fire = "touch 1150 80", Pause = "click 50 100", Restart = "click 1000 250", Menu = "click 1000 400", Next = "click 1000 540";

    protected Play()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Engine.quit = false;
        Application.platform = RuntimePlatform.Android;
        AudioListener.pause = false;
        Mainmeu.isQuit = false;
        SimpleGUI.level1clear = SimpleGUI.level2clear = SimpleGUI.level3clear = SimpleGUI.level4clear = false;
        Debug.reports.Clear();
        Scenes.Register();
    }

    public void Dispose() { File.Delete(PlayerPrefs.path); }

    protected static void Run(params string[] commands) { foreach (string c in commands) Program.Do(c); }

    protected static void Load(int scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    // Level01 on a run after the first, so without the intro.
    protected static void Level()
    {
        PlayerPrefs.SetString("FirstTime", "False");
        Load(2);
    }

    protected static int Reports(string call) { return Debug.reports.Count(r => r.StartsWith(call)); }
    protected static bool Drawn(string end) { return GUI.drawn.Any(d => d.EndsWith(end)); }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static bool Playing(string name, string clip) { return Find(name).GetComponent<Animation>().IsPlaying(clip); }

    protected static void ClearLevel()
    {
        for (int i = 0; i < 20 && !SimpleGUI.isLevelClear; i++) Run(Fire, "wait 1");
        Assert.True(SimpleGUI.isLevelClear);
    }
}
