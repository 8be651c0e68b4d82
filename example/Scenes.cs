// The game's three scenes, built in code where Unity would load them from scene files. Objects
// carry the names the scripts look up, UI elements sit under the panel they belong to, and art,
// sound and animation are blank placeholders named after their fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly List<GameObject> Panels = new List<GameObject>();

    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("Scene", Battle);
        Engine.RegisterScene("UpgradeMenu", UpgradeMenu);
    }

    static void MainMenu()
    {
        GameObject cam = MainCamera();
        GameObject canvas = Obj("MenuCanvas");
        var menu = canvas.AddComponent<MainMenuScript>();
        UI(menu, canvas, "MainCanvas", "Message", "HelpCanvas1", "HelpCanvas2", "HelpCanvas3", "HelpCanvas4", "HelpCanvas5", "HelpCanvas6");
        UI(menu, menu.MainCanvas, "Title", "NewGameTx", "LoadGameTx", "HelpTx");
        UI(menu, menu.Message, "MessageTx", "NoTx", "YesTx", "OkTx");
        // Each help page has its Main Menu text; Back is on pages 2 to 6 and Next on pages 1 to 5.
        Func<int, GameObject> page = i => (GameObject)typeof(MainMenuScript).GetField("HelpCanvas" + i).GetValue(menu);
        menu.MainMenuTx = Enumerable.Range(1, 6).Select(i => (Text)Element(typeof(Text), "MainMenuTx" + i, page(i))).ToArray();
        menu.BackTx = Enumerable.Range(2, 5).Select(i => (Text)Element(typeof(Text), "BackTx" + i, page(i))).ToArray();
        menu.NextTx = Enumerable.Range(1, 5).Select(i => (Text)Element(typeof(Text), "NextTx" + i, page(i))).ToArray();
        Spawner(cam, canvas);
    }

    static void Battle()
    {
        GameObject cam = MainCamera();
        var manager = cam.GetComponent<GameManagerScript>();
        GameObject canvas = Obj("Canvas");
        var game = canvas.AddComponent<GameSceneScript>();
        canvas.AddComponent<AudioSource>();
        var abilities = canvas.AddComponent<AbilitiesScript>();
        game.MainCam = cam;
        game.Canvas = canvas;
        Placeholders(game);
        Placeholders(manager);
        UI(game, canvas, "HealthBar", "XpT", "LevelT", "WaveT", "CancelB", "ProngedB", "SharpenedB", "PoisonB", "HeavyB", "ReloadB", "OilB", "TripleB", "VolleyB",
            "ProngedTx", "SharpenedTx", "PoisonTx", "HeavyTx", "ReloadTx", "OilTx", "TripleTx", "VolleyTx");
        // The countdown labels start hidden the way the script hides them, at near zero scale.
        foreach (FieldInfo f in typeof(GameSceneScript).GetFields().Where(f => f.Name.EndsWith("Tx")))
            ((Text)f.GetValue(game)).transform.localScale = new Vector3(0.01f, 0.01f, 1);
        UI(manager, canvas, "PauseMenu", "WaveOverC", "AdCanvas");
        UI(manager, manager.PauseMenu, "PausetX", "GameVolumeS", "QuitTx");
        UI(manager, manager.WaveOverC, "WinLoseT", "WaveT", "CastleT", "VarietyT", "InterestT", "BonusT", "ContinueB", "ContTx");
        UI(manager, manager.AdCanvas, "OkB", "OkTx");

        Obj("GateHouse").AddComponent<SpriteRenderer>();
        Obj("WoodenWall").AddComponent<SpriteRenderer>();
        Obj("StoneWall").AddComponent<SpriteRenderer>();
        Box(Obj("Castle", null, 8, -2.5f, "Castle"), 4, 13);

        GameObject oil = Obj("Oil", null, 4, -2.5f);
        var oilScript = oil.AddComponent<OilScript>();
        oilScript.MainCam = cam;
        oilScript.OilBurn = Obj("OilBurn", oil, 4, -2.5f, "Oil");
        oilScript.OilBurn.AddComponent<AudioSource>();
        oilScript.OilBurn.AddComponent<SpriteRenderer>();
        Box(oilScript.OilBurn, 4, 13);
        Placeholders(oilScript);

        GameObject arrow = Obj("Arrow");
        var arrowScript = arrow.AddComponent<ArrowScript>();
        arrowScript.MainCam = cam;
        arrowScript.Canvas = canvas;
        arrow.AddComponent<SpriteRenderer>();
        Box(arrow, 1.5f, 0.5f);
        Engine.Prefab(arrow);

        var ballista = Obj("Ballista", null, 8, 3).AddComponent<BallistaScript>();
        ballista.ArrowPrefab = abilities.ArrowPrefab = arrow;
        ballista.MainCam = cam;
        ballista.Canvas = canvas;
        abilities.OilPot = oil;
        Spawner(cam, canvas);
    }

    static void UpgradeMenu()
    {
        MainCamera();
        GameObject canvas = Obj("UpgradeCanvas");
        var menu = canvas.AddComponent<UpgradeMenuScript>();
        canvas.AddComponent<AudioSource>();
        canvas.AddComponent<AdScript>();
        Placeholders(menu);
        UI(menu, canvas, "XpTx", "UpgradesCanvas", "LevelUpCanvas", "InfoCanvas", "AdCanvas");
        UI(menu, menu.UpgradesCanvas, "LevelTx", "XpSlider", "LevelXpTx", "StoneArrowB", "BoneArrowB", "IronArrowB", "ObsidianArrowB", "StoneWallB", "KeepB",
            "GateHouseB", "TowersB", "ProngedB", "SharpenedB", "PoisonB", "HeavyB", "ReloadB", "OilB", "TripleB", "VolleyB", "ContB");
        UI(menu, menu.LevelUpCanvas, "LevelTx2", "DamageT", "HealthT", "ReloadSpeedT", "AbilityT", "StyleT", "InterestT", "DoneB");
        UI(menu, menu.InfoCanvas, "NameTx", "DescTx", "CostTx", "Buy");
        UI(menu, menu.AdCanvas, "AdTx", "OkTx");
    }

    static GameObject MainCamera()
    {
        Panels.Clear();
        GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<GameManagerScript>();
        return cam;
    }

    /// <summary>The spawner at x -14 with the three enemy prefabs and the prefabs they make.</summary>
    static void Spawner(GameObject cam, GameObject canvas)
    {
        GameObject hitXp = Engine.Prefab(Obj("HitXp"));
        hitXp.AddComponent<Text>();
        GameObject killXp = Engine.Prefab(Obj("KillXp"));
        killXp.AddComponent<Text>();
        var effects = new[] { "BloodFX", "BleedingFX", "PoisonFX" }.ToDictionary(n => n, n => Engine.Prefab(Obj(n)).AddComponent<ParticleSystem>());

        var spawner = Obj("EnemySpawner", null, -14, 0).AddComponent<EnemySpawnerScript>();
        spawner.MainCam = cam;
        spawner.Canvas = canvas;
        spawner.EnemyPrefab1 = Enemy<Enemy1Script>("Enemy1", hitXp, killXp, effects);
        spawner.EnemyPrefab2 = Enemy<Enemy2Script>("Enemy2", hitXp, killXp, effects);
        spawner.EnemyPrefab3 = Enemy<Enemy3Script>("Enemy3", hitXp, killXp, effects);
    }

    /// <summary>A root holding the body tagged Enemy (script, Animator, AudioSource, 1 x 2 box) and its limbs.</summary>
    static GameObject Enemy<T>(string name, GameObject hitXp, GameObject killXp, Dictionary<string, ParticleSystem> effects) where T : MonoBehaviour, new()
    {
        GameObject root = Obj(name);
        GameObject body = Obj("Body", root, 0, 0, "Enemy");
        var script = body.AddComponent<T>();
        Box(body, 1, 2);
        body.AddComponent<AudioSource>();
        Set(script, "anim", body.AddComponent<Animator>());
        Set(script, "HitXpPrefab", hitXp);
        Set(script, "KillXpPrefab", killXp);
        foreach (var effect in effects) Set(script, effect.Key, effect.Value);
        Placeholders(script);
        GameObject limb = Obj("Leg", Obj("Torso", body, 0, 0, "EnemyLimb"), 0, 0, "EnemyLimb");
        limb.AddComponent<SpriteRenderer>();
        limb.transform.parent.gameObject.AddComponent<SpriteRenderer>();
        return Engine.Prefab(root);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        g.transform.SetParent(parent?.transform);
        return g;
    }

    static void Box(GameObject g, float width, float height) => g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);

    static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    /// <summary>Makes a UI element under the parent for each named public field, by its type, and fills the field.</summary>
    static void UI(MonoBehaviour script, GameObject parent, params string[] fields)
    {
        foreach (string field in fields)
            Set(script, field, Element(script.GetType().GetField(field).FieldType, field, parent));
    }

    static object Element(Type type, string name, GameObject parent)
    {
        GameObject g = Obj(name, parent);
        if (type == typeof(GameObject)) { Panels.Add(g); return g; }
        if (type == typeof(Text)) { var text = g.AddComponent<Text>(); text.text = name; return text; }
        if (type == typeof(Slider)) return g.AddComponent<Slider>();
        if (type == typeof(Image)) return g.AddComponent<Image>();
        g.AddComponent<Image>();
        Element(typeof(Text), name + "Label", g);
        return g.AddComponent<Button>();
    }

    static void Placeholders(object script)
    {
        foreach (FieldInfo f in script.GetType().GetFields())
            if (f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(AnimationClip))
            {
                var placeholder = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
                placeholder.name = f.Name;
                f.SetValue(script, placeholder);
            }
    }
}
