using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the example does, on a fresh save: the Loading scene with its kept objects,
/// then the scene a test needs. The game keeps its state in statics, so each start clears them.
/// </summary>
static class Game
{
    public static readonly List<string> Printed = new List<string>();

    static Game() { Scenes.Register(); }

    public static void Start(string scene = null, bool tutorialsDone = true)
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
        Restart();
        if (tutorialsDone) SaveLocalGame.Tutorials = Enumerable.Repeat(1, 15).ToArray();
        if (scene != null) Load(scene);
    }

    /// <summary>A new launch of the program on the same save file.</summary>
    public static void Restart()
    {
        Engine.Reset();
        Printed.Clear();
        Engine.Output = Printed.Add;
        SaveLocalGame._goldGame = SaveLocalGame._gemGame = 0;
        SaveLocalGame.arrTowerLevel = new int[11];
        SaveLocalGame.arrStarEasy = new int[60];
        SaveLocalGame.arrMissionComplete = new int[20];
        SaveLocalGame.arrEndlessMission = new List<int>();
        SaveLocalGame.Tutorials = new int[15];
        SaveLocalGame.isPur = SaveLocalGame.isPurCom = SaveLocalGame.issda = false;
        SelectMapController.isHard = SelectMapController.isEndless = SelectMapController.isBoss = false;
        SelectMapController.arrSelectHeroes = new int[14];
        SelectMapController.arrStarHard = new int[61];
        SelectMapController.levelUnlock = SelectMapController.levelUnlockHard = 0;
        SelectMapController.lastSelect = 0;
        SelectMapController.levelSelected = 0;
        SettingGame.typeOpenShop = 0;
        TowerManager._target = null;
        Engine.LoadScene("Loading");
    }

    public static void Load(string scene)
    {
        // A battle loaded without the map plays level 1, as if the map had chosen it.
        if (scene == "GamePlay" && SelectMapController.levelSelected == 0) SelectMapController.levelSelected = 1;
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(string line) { Program.Command(line); }
    public static void Tap(string name) { Program.Command("tap " + name); }
    public static void Wait(float seconds) { Engine.Run(seconds); }

    public static GameObject Find(string name) { return Engine.Live().First(g => g.name == name); }
    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<tk2dTextMesh>(name).text; }
    public static string Sprite(string name) { return Get<tk2dSprite>(name).spriteName; }
    public static bool Active(string name) { return Find(name).activeInHierarchy; }
    public static bool Exists(string name) { return Engine.Live().Any(g => g.name == name); }
}
