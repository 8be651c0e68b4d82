using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity scripts do, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts at the main menu, as the program does, with its own empty save folder.
/// </summary>
public abstract class GameTest
{
    protected const float Frame = 0.02f;
    static int spawned;

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "castle-defence-tests", Guid.NewGuid().ToString());
        UnityEngine.Random.InitState(7);
        // Statics outlive a test: each test starts from a new program's.
        foreach (Type type in typeof(GameManagerScript).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Scenes.Register();
        Engine.Load("MainMenu");
        Engine.Step(Frame);
    }

    protected static T Script<T>() where T : MonoBehaviour =>
        Engine.Scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).First(s => s != null);

    protected static GameManagerScript Manager => Script<GameManagerScript>();
    protected static GameSceneScript Battle => Script<GameSceneScript>();
    protected static UpgradeMenuScript Upgrades => Script<UpgradeMenuScript>();

    protected static void Wait(float seconds) => Engine.Run(seconds, Frame);

    /// <summary>Steps past a LoadLevel and through the new level's first frame.</summary>
    protected static void Loaded()
    {
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    /// <summary>New Game from the menu, with the named upgrades bought before the battle starts.</summary>
    protected static void NewGame(params string[] upgrades)
    {
        Script<MainMenuScript>().PlayGame(2);
        foreach (string upgrade in upgrades) typeof(UpgradeMenuScript).GetField(upgrade).SetValue(null, true);
        Loaded();
    }

    /// <summary>
    /// A wave 1 enemy made as the spawner makes it, standing still with its body centred at (x, y).
    /// The spawner itself is stopped so that it adds none of its own.
    /// </summary>
    protected static Enemy1Script Spawn(float x, float y)
    {
        var spawner = Script<EnemySpawnerScript>();
        spawner.enabled = false;
        GameObject root = UnityEngine.Object.Instantiate(spawner.EnemyPrefab1);
        root.name = "Enemy" + ++spawned;
        var enemy = root.transform.GetChild(0).GetComponent<Enemy1Script>();
        enemy.MainCam = spawner.MainCam;
        enemy.Canvas = spawner.Canvas;
        Engine.Step(Frame);
        enemy.Speed = 0;
        root.transform.position = new Vector3(x, y, 0);
        return enemy;
    }

    /// <summary>Waits out the reload, presses at the point and lets the arrow fly.</summary>
    protected static void Shoot(float x, float y)
    {
        Wait(2);
        Engine.Click(x, y);
        Wait(1);
    }

    protected static int Arrows() => Engine.Scene.Count(g => g.name == "Arrow");
}
