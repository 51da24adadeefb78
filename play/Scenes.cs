// The scenes by name, as the Unity project would hold them: each builder makes the scene's objects,
// puts the game's scripts on them, wires their fields and gives the flowchart its Fungus blocks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fungus;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class Host
{
    const string Lan = "(L[1-4])?";
    static readonly Regex RoomName = new Regex("^Room" + Lan + "$");
    static readonly Regex MapName = new Regex("^(Forest|Cave|Snow|Umi|CLoad)-[123]" + Lan + "$");
    static readonly Regex BattleName = new Regex("^(Forest|Cave|Snow|Umi|CLoad|Boss)" + Lan + "$");

    static bool Exists(string name) =>
        name == "Logo" || name == "1_Title" || name == "Title" || name == "Loading" ||
        RoomName.IsMatch(name) || MapName.IsMatch(name) || BattleName.IsMatch(name);

    Flowchart chart;
    int shownMessages;
    Camera mainCamera;

    void Build(string name)
    {
        Engine.BeginScene();
        chart = Object("Flowchart").AddComponent<Flowchart>();
        shownMessages = 0;
        mainCamera = Object("Main Camera").AddComponent<Camera>();
        mainCamera.tag = "MainCamera";
        if (name == "Logo") Logo();
        else if (name == "1_Title" || name == "Title") Title();
        else if (name == "Loading") Loading();
        else if (RoomName.IsMatch(name)) Room();
        else if (MapName.IsMatch(name)) Field();
        else Battle();
        Engine.EndScene();
    }

    /// <summary>A scene object; a placeholder answers transform.Find with a blank child.</summary>
    static GameObject Object(string name) => new GameObject(name) { placeholder = true };

    static T Script<T>(string objectName) where T : Component => Object(objectName).AddComponent<T>();

    /// <summary>Fields left unwired get a placeholder named after the field: an inactive child
    /// object, a component on a child of its own, an asset; the flowchart and camera of the scene.</summary>
    T Wire<T>(T script) where T : Component
    {
        for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(script) != null) continue;
                var t = f.FieldType;
                if (t.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(t)) continue;
                object value;
                if (t == typeof(Flowchart)) value = chart;
                else if (t == typeof(Camera)) value = mainCamera;
                else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    var child = Object(f.Name);
                    child.transform.SetParent(script.transform, false);
                    if (t == typeof(GameObject)) { child.SetActive(false); value = child; }
                    else value = child.AddComponent(t);
                }
                else
                {
                    var asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
                    asset.name = f.Name;
                    value = asset;
                }
                f.SetValue(script, value);
            }
        return script;
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    // ---- Fungus blocks: a dialogue closed by one Submit, then the calls, each on a later frame.

    /// <summary>A dialogue: shows the `message` variable as it opens when the code has written it
    /// since the last dialogue (otherwise the scene's own text, not held here), then waits for one Submit.</summary>
    IEnumerator Dialogue()
    {
        Say("say:" + (chart.MessageWrites != shownMessages ? " " + Flat(chart.GetStringVariable("message")) : ""));
        shownMessages = chart.MessageWrites;
        return Flowchart.WaitForSubmit();
    }

    static IEnumerator Call(GameObject target, string method)
    {
        target.SendMessage(method);
        yield return null;
    }

    static IEnumerator Seconds(float s)
    {
        yield return new WaitForSeconds(s);
    }

    static IEnumerator Steps(IEnumerable<Func<IEnumerator>> steps)
    {
        foreach (var s in steps) yield return s();
    }

    /// <summary>Gives each message a block of steps.</summary>
    void Block(IEnumerable<string> messages, params Func<IEnumerator>[] steps)
    {
        foreach (var m in messages) chart.blocks[m] = f => Steps(steps);
    }

    void Block(string message, params Func<IEnumerator>[] steps) => Block(new[] { message }, steps);

    /// <summary>The usual block: its dialogue, then these methods on the controller.</summary>
    void Talk(IEnumerable<string> messages, GameObject ctrl, params string[] methods) =>
        Block(messages, new Func<IEnumerator>[] { Dialogue }.Concat(methods.Select(m => (Func<IEnumerator>)(() => Call(ctrl, m)))).ToArray());

    void Talk(string message, GameObject ctrl, params string[] methods) => Talk(new[] { message }, ctrl, methods);

    static IEnumerable<string> Numbered(string prefix, int from, int to) =>
        Enumerable.Range(from, to - from + 1).Select(i => prefix + i);

    // ---- the scenes

    void Logo()
    {
        Wire(Script<GManager>("GManager"));
        Wire(Script<SoundManager>("SoundManager")).gameObject.AddComponent<AudioSource>();
        Wire(Script<SeManager>("SeManager")).gameObject.AddComponent<AudioSource>();
        Wire(Script<EffectManager>("EffectManager")).gameObject.AddComponent<AudioSource>();
        Wire(Script<ResourceManager>("ResourceManager"));
        Wire(Script<LogoCtrl>("LogoCtrl"));
        Block("logo", () => Seconds(2f), () => Load(GManager.instance.nextScene));
    }

    GameObject SaveData()
    {
        Script<SaveCtrl>("saveData");
        return Object("CanvasM");
    }

    void Title()
    {
        SaveData();
        var title = Wire(Script<Title>("cursor"));
        Talk("credit", title.gameObject, "talkEnd");
    }

    void Loading()
    {
        var loading = Script<Loading>("Loading");
        Set(loading, "savedata", Script<SaveCtrl>("saveData").gameObject);
        Wire(loading);
    }

    void Room()
    {
        SaveData();
        var room = Wire(Script<roomCtrl>("cursor")).gameObject;
        Talk(new[] { "start", "save" }.Concat(Numbered("home", 1, 7)), room, "talkEnd");
        // Cancel on a list sends these with gameState unchanged, so no dialogue waits for a Submit.
        Block(new[] { "albumEnd", "talkEnd" }, () => Call(room, "talkEnd"));
        Talk(new[] { "go", "go-2" }, room, "chaSele");
        Block("go-3", Dialogue, () => Seconds(1f), () => Call(room, "chaSele"));
        Talk("go-4", room, "syuppatu");
        Talk(Numbered("go", 1, 8), room, "bonus");
        Talk(new[] { "albumT1", "albumT2", "album", "tomoTalk" }, room, "zukan");
        Talk(new[] { "tamaTalk", "talk1-1", "talk2-1", "talk3-1" }, room, "seleTalk");
        Talk(Numbered("album", 1, 23), room);
    }

    /// <summary>BattleCtrl on the canvas cursor, with its damage texts; the field maps run their menus with it.</summary>
    GameObject BattleCursor(GameObject canvas)
    {
        var battle = Script<BattleCtrl>("cursor");
        Set(battle, "canvas", canvas);
        // The damage texts are prefabs: assets outside the scene, whose copies run their scripts.
        var damage = Resources.Load<GameObject>("DamageObj");
        damage.AddComponent<TextMesh>();
        damage.AddComponent<DamageTxtCtrl>();
        Set(battle, "DamageObj", damage);
        var damage2 = Resources.Load<GameObject>("DamageObj2");
        var number = Resources.Load<GameObject>("TextCom");
        number.transform.SetParent(damage2.transform, false);
        Set(damage2.AddComponent<DamageTxtC2>(), "TextCom", number.AddComponent<TMPro.TextMeshProUGUI>());
        Set(battle, "DamageObj2", damage2);
        return Wire(battle).gameObject;
    }

    void Field()
    {
        var canvas = SaveData();
        // BattleCtrl starts before PCtrl: its Start raises gameKidou to 3, which PCtrl.Start reads.
        var ctrl = BattleCursor(canvas);
        var hero = Object("hero");
        hero.AddComponent<Rigidbody>();
        hero.AddComponent<AudioSource>();
        var pc = hero.AddComponent<PCtrl>();
        var spot = Object("spot");
        spot.tag = "wall";
        var doors = new[] { 1, 2, 10 }.Select(n => Wire(Script<DoorCtrl>(n == 10 ? "gate" : "door" + n))).ToArray();
        Set(doors[0], "iconNo", 1);
        Set(doors[1], "iconNo", 2);
        Set(doors[2], "iconNo", 10);
        Script<FlatCtrl>("fall");
        Script<SpriteSortByY>("tree");
        GameObject Hidden(string name) { var o = Object(name); o.SetActive(false); return o; }
        Set(pc, "icons", new[] { spot, doors[0].gameObject, doors[1].gameObject });
        Set(pc, "hasis", new[] { Hidden("bridge1"), Hidden("bridge2") });
        Set(pc, "hasiNo", new[] { Object("gap") });
        Wire(pc);

        Block("box", Dialogue, () => Call(hero, "pAnim"), () => Call(ctrl, "talkmenuEnd"));
        Block("item", () => Call(ctrl, "Itemhyo"), Dialogue, () => Call(hero, "pAnim"), () => Call(ctrl, "talkmenuEnd"));
        var talks = Enumerable.Range(1, 4).SelectMany(p => Numbered("kaiwa" + p + "-", 1, 12).Prepend("kaiwa" + p));
        Talk(talks.Concat(new[] { "item2-2", "setumei", "save" }), ctrl, "talkmenuEnd");
        Talk("item2", ctrl, "rerik");
    }

    void Battle()
    {
        var canvas = SaveData();
        Wire(Script<BGctrl>("BG"));
        var ctrl = BattleCursor(canvas);
        Func<IEnumerator> Do(string method) => () => Call(ctrl, method);
        IEnumerator Place() { if (GManager.instance.Tint is >= 1 and <= 4) yield return Call(ctrl, "place" + GManager.instance.Tint); }
        // Each method that writes a dialogue's message runs before that dialogue opens.
        IEnumerator End()
        {
            yield return Call(ctrl, "meroGal");
            if (chart.GetIntegerVariable("Fint") == 1) yield return Dialogue();
            if (chart.GetIntegerVariable("temochi") > 0) { yield return Call(ctrl, "rensen"); yield break; }
            if (SceneManager.GetActiveScene().name.StartsWith("Boss")) { yield return Call(ctrl, "meroGal2"); yield return Dialogue(); }
            yield return Call(ctrl, "cameraD");
        }
        IEnumerator Spin() { yield return Call(ctrl, "casino2"); yield return Seconds(4f); yield return Call(ctrl, "hantei"); }

        Talk("battle", ctrl, "cameraU");
        Block("boss", Do("cutin"), Dialogue, Do("cutin2"), Do("cameraU"));
        Block("boss2", Place, Do("cutin"), Dialogue, Do("cutin2"), Do("cameraU"));
        Block("battleEndL", Dialogue, Do("LevelUp"), Dialogue, End);
        Block("battleEnd", Dialogue, End);
        Block("battleLose", Dialogue, Do("cameraD2"), () => Load("Loading"));
        Talk(new[] { "hosEV1", "hosEV2", "shopEV1", "shopEV2" }, ctrl, "shop", "talkEnd");
        // hos and shop come with the menu's gameState already set and the keys free, so no
        // dialogue waits for a Submit that the menu would take too.
        Block(new[] { "hos", "shop" }, Do("shop"), Do("talkEnd"));
        Talk(Numbered("rest", 1, 3).Concat(new[] { "message", "shop2", "hos2", "casinoEnd" }), ctrl, "talkEnd");
        Talk(new[] { "wakare", "wakare2" }, ctrl, "galwakare");
        Talk("irekae", ctrl, "talkEnd2");
        Block("casino", Dialogue, Do("casino"), Spin);
        Block("casino3", Dialogue, Spin);
    }

    static IEnumerator Load(string scene)
    {
        SceneManager.LoadScene(scene);
        yield return null;
    }
}
