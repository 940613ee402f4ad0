using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of the tests: a fresh host (the example's own Host.Setup and Host.Start), an empty prefs
/// file, and the game's static values back as they were when the first test began.
/// </summary>
public abstract class HostTest : IDisposable
{
    static readonly List<(FieldInfo field, object value)> statics = typeof(GameManager).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid() + ".prefs");

    protected HostTest() : this(true) { }

    protected HostTest(bool start)
    {
        foreach (var (field, value) in statics) field.SetValue(null, value is Array a ? a.Clone() : value is System.Collections.Hashtable h ? h.Clone() : value);
        EngineHost.Output = null;
        EngineHost.PlayerPrefsPath = prefs;
        GameServices.AdNetwork.Result = GameServices.AdResult.Finished;
        GameServices.BillingService.TestPaid = false;
        Host.Setup();
        if (start) Host.Start();
    }

    /// <summary>Carries out host input lines, as the start command does.</summary>
    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Execute(line);
    }

    protected static GameObject Obj(string reference) => EngineHost.Resolve(reference);

    protected static bool Saw(string text) => EngineHost.Lines.Any(l => l.Contains(text));

    protected static GameManager.GameState State => SingeltonBase<GameManager>.Instance.GetCurrentGameState();

    /// <summary>From the main menu into a career level (skin 0), with the level target panel closed.</summary>
    protected static void StartCareerLevel(int level)
    {
        UserPrefs.currentLevel = level;
        UserPrefs.Save(); // the skin menu's Start loads the saved prefs
        Run("frames 1", "click btn_PlayMM BtnOnClick", "frames 1", "click btn_Play onBtnClick btn_Play", "frames 1",
            "click btn_CareerMode onCareerModeBtnClick", "frames 2", "frames 400", "click LevelTargetHud(Clone) onBtnClick", "frames 2");
    }

    public void Dispose()
    {
        EngineHost.Reset();
        File.Delete(prefs);
    }
}
