// The host's part that the Unity player plays: it builds each scene's objects by name and wires
// their fields, runs the frames of the Engine loop, feeds the keys and prints what happened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Fungus;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class Host
{
    /// <summary>Every line printed so far (tests read it); Print writes the new ones out.</summary>
    public readonly List<string> Log = new List<string>();
    /// <summary>
    /// printed is the index of the first Log line that Print has not yet written. errors is
    /// Engine.ErrorCount as of the end of the last Wait, so each Wait reports only the errors its
    /// own frames added.
    /// </summary>
    int printed, errors;
    /// <summary>
    /// Holds the last text seen for each TextMeshProUGUI or TextMesh component, keyed by the
    /// component itself, so Wait logs a line only when that component's text changes.
    /// </summary>
    readonly Dictionary<object, string> texts = new Dictionary<object, string>();

    /// <summary>
    /// Once the game asks to quit, Wait stops running frames and Program stops reading commands.
    /// </summary>
    public bool Ended => Application.quitRequested;

    /// <summary>Starts the game: the Logo scene with the kept singletons, then one frame.</summary>
    public static Host Boot(int? seed = null)
    {
        Engine.Reset();
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        // current has to be set before LoadNow, because the static handlers (Build, Loaded,
        // MessageReceived, Played) all reach the Host through it. That way the Logo scene's build
        // and its log lines land in this Host.
        current = new Host();
        SceneManager.LoadNow("Logo");
        // With a wait of exactly Engine.FrameTime, Wait rounds to one frame.
        current.Wait(Engine.FrameTime);
        return current;
    }

    /// <summary>
    /// The static handlers reach instance members only through this field, so a later Boot sends
    /// all of them to the new Host.
    /// </summary>
    static Host current;

    static Host()
    {
        // SceneManager asks Exists which names are scenes and calls Build to fill one; both are
        // the scene list and builders in Scenes.cs.
        SceneManager.Exists = Exists;
        SceneManager.Build = n => current.Build(n);
        SceneManager.Loaded += n => current.Say("scene: " + n);
        Flowchart.MessageReceived += (f, m) =>
        {
            var msg = f.GetStringVariable("message");
            // GetStringVariable gives "" for an unset variable, so the part in brackets only
            // appears once message holds something. For example, message "battle" with "Hi\nthere"
            // logs "fungus: battle  (message: Hi / there)".
            current.Say("fungus: " + m + (msg != "" ? "  (message: " + Flat(msg) + ")" : ""));
        };
        AudioSource.Played += (s, c, oneShot) => current.Say((oneShot ? "sound: " : "music: ") + (c == null ? "-" : c.name));
    }

    void Say(string line) => Log.Add(line);

    /// <summary>
    /// Keeps a multi-line text on one log line: "A\r\nB" becomes "A / B".
    /// </summary>
    static string Flat(string s) => s.Replace("\r", "").Replace("\n", " / ");

    /// <summary>Writes the lines not yet printed to standard output.</summary>
    public void Print()
    {
        for (; printed < Log.Count; printed++) Console.WriteLine(Log[printed]);
    }

    /// <summary>Runs one command (see README) and logs what changed.</summary>
    public void Run(string line)
    {
        // Empty entries are dropped, so extra spaces do not shift argument positions. Blank lines
        // and lines starting with # return before anything is logged.
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Say("> " + line.Trim());
        // Invariant culture reads "0.5" the same under any locale. A missing word throws
        // IndexOutOfRangeException and a malformed number throws FormatException.
        float F(int k) => float.Parse(w[k], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "submit": case "cancel": case "fire1": case "fire2": case "fire3":
                // Capitalises the first letter of the command to get the button name, so "fire1"
                // becomes "Fire1".
                Input.PressButton(char.ToUpper(w[0][0]) + w[0].Substring(1));
                Wait(0.5f);
                break;
            case "up": Input.PressKey(KeyCode.UpArrow); Wait(0.5f); break;
            case "down": Input.PressKey(KeyCode.DownArrow); Wait(0.5f); break;
            case "left": Input.PressKey(KeyCode.LeftArrow); Wait(0.5f); break;
            case "right": Input.PressKey(KeyCode.RightArrow); Wait(0.5f); break;
            case "walk":
                // walk h v s holds both axes for s seconds, for example "walk 1 0 2" holds
                // Horizontal at 1 for two seconds. It then zeroes the axes and runs two more
                // frames with them at rest.
                Input.SetAxis("Horizontal", F(1));
                Input.SetAxis("Vertical", F(2));
                Wait(F(3));
                Input.SetAxis("Horizontal", 0);
                Input.SetAxis("Vertical", 0);
                Wait(Engine.FrameTime * 2);
                break;
            case "touch": Contact(w[1], true); Wait(0.5f); break;
            case "leave": Contact(w[1], false); Wait(0.5f); break;
            case "wait": Wait(F(1)); break;
            case "state": State(); break;
            default: Say("unknown command: " + w[0]); break;
        }
    }

    /// <summary>Runs the frames of this many seconds, logging the texts that change, then the errors.</summary>
    public void Wait(float seconds)
    {
        // Rounds to the nearest frame count but never below one, so "wait 0" still runs a frame.
        // If FrameTime were 1/60 s, a 0.5 s press would run 30 frames.
        int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
        for (int f = 0; f < frames && !Ended; f++)
        {
            Engine.Frame();
            // Texts are read after every frame, so a text that lasts only a few frames is still
            // logged, as long as it is present at the end of a frame.
            foreach (var go in Engine.Objects.ToList())
            {
                foreach (var t in go.GetComponents<TextMeshProUGUI>()) Text(t, go.name, t.text);
                foreach (var t in go.GetComponents<TextMesh>()) Text(t, go.name, t.text);
            }
        }
        // The key is typed object, so the cast is needed to use Unity's == overload. That overload
        // reports destroyed components as null, and they are dropped here.
        foreach (var k in texts.Keys.Where(k => ((UnityEngine.Object)k) == null).ToList()) texts.Remove(k);
        // The log shows only the count of new errors; the error messages themselves go to standard
        // error.
        if (Engine.ErrorCount != errors) Say($"errors: {Engine.ErrorCount - errors} (see standard error)");
        errors = Engine.ErrorCount;
        if (Ended) Say("quit");
    }

    void Text(object component, string name, string text)
    {
        // For a known component, the text is skipped when unchanged. For a new one it is skipped
        // when empty, but still recorded. For example: "" is stored silently, then "Hello" logs
        // "text score: Hello", and a second "Hello" logs nothing.
        if (texts.TryGetValue(component, out var old) ? old == text : string.IsNullOrEmpty(text)) { texts[component] = text; return; }
        texts[component] = text;
        Say("text " + name + ": " + Flat(text ?? ""));
    }

    /// <summary>The physics messages Unity sends when the hero meets (or leaves) a scene object.</summary>
    void Contact(string name, bool meet)
    {
        // Only an active object carrying PCtrl counts as the hero here, unlike State, which takes
        // any PCtrl object.
        var hero = Engine.Objects.FirstOrDefault(g => g.GetComponents<PCtrl>().Length > 0 && g.activeInHierarchy);
        var other = GameObject.Find(name);
        if (hero == null || other == null) { Say("nothing to touch: " + name); return; }
        // Both sides get the trigger message with the other's Collider. Collision messages are
        // added only when either side is tagged "wall", and a meeting sends OnCollisionStay.
        foreach (var (a, b) in new[] { (hero, other), (other, hero) })
        {
            a.SendMessage(meet ? "OnTriggerEnter" : "OnTriggerExit", b.GetComponent<Collider>());
            if (b.CompareTag("wall") || a.CompareTag("wall"))
                a.SendMessage(meet ? "OnCollisionStay" : "OnCollisionExit", new Collision(b));
        }
    }

    void State()
    {
        var g = GManager.instance;
        Say($"state: scene {SceneManager.GetActiveScene().name}, gameState \"{g.gameState}\", story {g.story}, Language {g.Language}, Lan \"{g.Lan}\", " +
            $"save {g.save}, player {g.player}, partner {g.partner}, placeNo {g.placeNo}, stage {g.stage}, money {g.money}, hasi {g.hasi}, " +
            $"mapName \"{g.mapName}\", map [{string.Join(",", g.map)}], Tint {g.Tint}, keyOk {g.keyOk}, selectKekka {g.selectKekka}");
        Say("state: Item [" + string.Join(",", g.Item) + "]");
        var hero = Engine.Objects.FirstOrDefault(o => o.GetComponents<PCtrl>().Length > 0);
        if (hero != null) Say($"state: hero at {hero.transform.position}, clip {hero.GetComponent<Animator>().state}");
        // Rows whose first column is 0 are skipped. For example, row 1 holding 3,5,0 logs "state:
        // party 1: 3,5,0".
        for (int r = 0; r < g.party.GetLength(0); r++)
            if (g.party[r, 0] != 0)
                Say($"state: party {r}: " + string.Join(",", Enumerable.Range(0, g.party.GetLength(1)).Select(c => g.party[r, c])));
    }
}
