// The host's part of the engine stand-in: builds a scene of blank placeholders for a script from typed
// commands, feeds the input and steps the frames. Program.cs reads the commands; the tests call Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

public class Host
{
    const float Frame = 1f / 30f;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly Assembly Game = typeof(CustomDrag).Assembly;
    static readonly Type[] Visuals =
    {
        typeof(RectTransform), typeof(Image), typeof(SpriteRenderer), typeof(Text), typeof(CanvasGroup), typeof(Animator),
        typeof(AudioSource), typeof(ParticleSystem), typeof(LineRenderer), typeof(Button)
    };

    public Host() => Engine.Reset();

    /// <summary>Runs commands, one a line, and returns what they and the scene printed.</summary>
    public string Run(string commands)
    {
        var old = Console.Out;
        var buffer = new StringWriter();
        Console.SetOut(buffer);
        try { Execute(new StringReader(commands), buffer); }
        finally { Console.SetOut(old); }
        return buffer.ToString();
    }

    public void Execute(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try { Command(Split(line)); }
            catch (Exception e) { output.WriteLine("error: " + line + ": " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
            Engine.FlushDestroys();
            output.Flush();
        }
    }

    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line)
        {
            if (c == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(c) && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(c); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    void Command(List<string> w)
    {
        string verb = w[0];
        var rest = w.Skip(1).ToList();
        switch (verb)
        {
            case "load": Load(rest[0], rest.Skip(1)); break;
            case "add": Add(rest[0], rest.Skip(1).ToList()); break;
            case "give": Give(Obj(rest[0]), rest.Skip(1).ToList()); break;
            case "name": Obj(rest[0]).name = rest[1]; break;
            case "at": Obj(rest[0]).transform.position = new Vector3(Num(rest[1]), Num(rest[2]), Obj(rest[0]).transform.position.z); break;
            case "set": Set(rest[0], string.Join(" ", rest.Skip(1))); break;
            case "call": Call(rest[0], rest.Skip(1).ToList()); break;
            case "mouse": Mouse(rest[0], Num(rest[1]), Num(rest[2])); break;
            case "key": Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest[0], true)); Step(); break;
            case "hold": Input.keysHeld.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest[0], true)); break;
            case "release": Input.keysHeld.Remove((KeyCode)Enum.Parse(typeof(KeyCode), rest[0], true)); break;
            case "contact": Contact(Obj(rest[0]), Obj(rest[1])); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(rest[0])); break;
            // Time moves in fixed frames of 1/30 s, unlike Unity's varying frame time: "wait 0.1"
            // comes to 3 steps, and any wait, even 0, steps at least once.
            case "wait": for (int i = Math.Max(1, (int)Math.Round(Num(rest[0]) / Frame)); i > 0; i--) Step(); break;
            case "scene": SceneManager.SetActive(rest[0]); break;
            case "scenes": SceneManager.buildList.Clear(); SceneManager.buildList.AddRange(rest); break;
            case "show": Console.WriteLine(Show(rest[0])); break;
            default: throw new Exception("unknown command");
        }
    }

    static void Step() => Engine.Step(Frame);

    // ---- building the scene ----

    void Load(string script, IEnumerable<string> sizes)
    {
        Engine.ClearScene();
        if (SceneManager.GetActiveScene().name == "") SceneManager.SetActive(script);
        Engine.holdAwake = true;
        try
        {
            var cam = Find("Main Camera") ?? new GameObject("Main Camera");
            cam.tag = "MainCamera";
            if (cam.GetComponent<Camera>() == null) cam.AddComponent<Camera>();
            if (Find("Canvas") == null) new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            var type = ScriptType(script);
            var go = new GameObject(script);
            Fill(go.AddComponent(type), Sizes(sizes));
        }
        finally { Engine.ReleaseHeld(); }
    }

    static Dictionary<string, int> Sizes(IEnumerable<string> words) =>
        words.Where(s => s.Contains('=')).Select(s => s.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

    void Add(string path, List<string> components)
    {
        int cut = path.LastIndexOf('/');
        var go = new GameObject(cut < 0 ? path : path.Substring(cut + 1));
        if (cut >= 0) go.transform.SetParent(Obj(path.Substring(0, cut)).transform, false);
        Give(go, components);
    }

    /// <summary>Adds components; FIELD=N words size the array fields of the scripts added.</summary>
    void Give(GameObject go, List<string> components)
    {
        Engine.holdAwake = true;
        try
        {
            foreach (var c in components.Where(w => !w.Contains('=')))
            {
                var comp = go.AddComponent(ScriptType(c));
                if (comp is MonoBehaviour) Fill(comp, Sizes(components));
            }
        }
        finally { Engine.ReleaseHeld(); }
    }

    static Type ScriptType(string name)
    {
        var all = Game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t)).ToList();
        return all.FirstOrDefault(t => t.Name == name) ?? all.FirstOrDefault(t => t.FullName == name)
            ?? all.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new Exception("no component " + name);
    }

    static IEnumerable<FieldInfo> Fields(Type t) =>
        t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), true))
            .Where(f => f.DeclaringType.Assembly == Game);

    /// <summary>Gives each empty engine-object field of a script a blank placeholder, and each UnityEvent a
    /// listener that prints when it fires (the scene's inspector wiring).</summary>
    void Fill(Component script, Dictionary<string, int> counts)
    {
        var canvas = (Find("Canvas") ?? new GameObject("Canvas", typeof(RectTransform), typeof(Canvas))).transform;
        foreach (var f in Fields(script.GetType()))
        {
            var ft = f.FieldType;
            object value = f.GetValue(script);
            if (typeof(UnityEventBase).IsAssignableFrom(ft))
            {
                f.SetValue(script, Wired(value, ft, script.gameObject.name + "." + f.Name));
            }
            else if (ft.IsArray && typeof(UnityEventBase).IsAssignableFrom(ft.GetElementType()))
            {
                var evs = value is Array a && !counts.ContainsKey(f.Name) ? a : Array.CreateInstance(ft.GetElementType(), counts.GetValueOrDefault(f.Name));
                for (int i = 0; i < evs.Length; i++)
                {
                    evs.SetValue(Wired(evs.GetValue(i), ft.GetElementType(), script.gameObject.name + "." + f.Name + "[" + i + "]"), i);
                }
                f.SetValue(script, evs);
            }
            else if (ft.IsArray && ft.GetArrayRank() == 1)
            {
                var arr = value as Array;
                if (counts.TryGetValue(f.Name, out int n) || arr == null)
                {
                    counts.TryGetValue(f.Name, out n);
                    f.SetValue(script, MakeArray(ft.GetElementType(), f.Name, n, canvas));
                }
            }
            else if (value == null || (value is UnityEngine.Object o && !o))
            {
                // In a built Unity scene an unassigned reference stays null; here the field gets
                // whatever Make builds, and only a type Make returns null for is left as it was.
                var made = Make(ft, f.Name, canvas, script);
                if (made != null) f.SetValue(script, made);
            }
        }
    }

    /// <summary>The event (made when missing) with a listener that prints LABEL fired.</summary>
    static UnityEventBase Wired(object value, Type type, string label)
    {
        var ev = (UnityEventBase)(value ?? Activator.CreateInstance(type));
        ev.AddPersistent(new UnityAction(() => Console.WriteLine(label + " fired")));
        return ev;
    }

    Array MakeArray(Type element, string name, int n, Transform canvas)
    {
        var arr = Array.CreateInstance(element, n);
        if (!typeof(UnityEngine.Object).IsAssignableFrom(element)) return arr;
        Transform holder = null;
        if (n > 0 && (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element)) && !IsScript(element))
        {
            holder = Placeholder(name, canvas).transform;
        }
        for (int i = 0; i < n; i++)
            arr.SetValue(Make(element, i.ToString(), holder ?? canvas, null), i);
        return arr;
    }

    static bool IsScript(Type t) => typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly == Game;

    object Make(Type t, string name, Transform parent, Component owner)
    {
        if (t == typeof(GameObject)) return Placeholder(name, parent);
        if (IsScript(t))
        {
            // Unity fills a reference only where the scene wires it. Here a field of a game script
            // type takes any instance of that type already in the scene. A field whose type is the
            // owner's own type is left empty when there is no such instance.
            var existing = UnityEngine.Object.FindObjectOfType(t) as Component;
            if (existing != null || (owner != null && owner.GetType() == t)) return existing;
            var go = new GameObject(t.Name);
            var s = go.AddComponent(t);
            Fill(s, new Dictionary<string, int>());
            return s;
        }
        if (typeof(Component).IsAssignableFrom(t))
        {
            var go = Placeholder(name, parent);
            return go.GetComponent(t) ?? go.AddComponent(t);
        }
        if (t == typeof(Sprite)) return Sprite.Blank(name);
        if (typeof(UnityEngine.Object).IsAssignableFrom(t) && !t.IsAbstract)
        {
            var o = (UnityEngine.Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }
        return null;
    }

    static GameObject Placeholder(string name, Transform parent)
    {
        var go = new GameObject(name);
        foreach (var v in Visuals) go.AddComponent(v);
        go.transform.SetParent(parent, false);
        return go;
    }

    // ---- commands on the scene ----

    internal static GameObject Find(string path)
    {
        var parts = path.Split('/');
        foreach (var root in Engine.AllObjects().Where(g => g.name == parts[0]).ToList())
        {
            var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
            if (t != null) return t.gameObject;
        }
        return null;
    }

    static GameObject Obj(string path) => Find(path) ?? throw new Exception("no object " + path);

    static (GameObject go, string member) Member(string spec)
    {
        int dot = spec.LastIndexOf('.');
        if (dot < 0) throw new Exception("expected OBJECT.MEMBER");
        return (Obj(spec.Substring(0, dot)), spec.Substring(dot + 1));
    }

    void Set(string spec, string text)
    {
        var (go, member) = Member(spec);
        if (member == "active") { go.SetActive(bool.Parse(text)); return; }
        foreach (var c in go.GetComponents<Component>().OrderBy(c => c is MonoBehaviour ? 0 : 1).Append<object>(go))
        {
            var f = c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) { f.SetValue(c, Parse(text, f.FieldType)); return; }
            var p = c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanWrite) { p.SetValue(c, Parse(text, p.PropertyType)); return; }
        }
        throw new Exception("no field " + member);
    }

    static object Parse(string text, Type t)
    {
        if (t == typeof(string)) return text;
        if (t == typeof(bool)) return bool.Parse(text);
        if (t.IsEnum) return Enum.Parse(t, text, true);
        if (t == typeof(Vector3) || t == typeof(Vector2))
        {
            var n = text.Split(',').Select(Num).Concat(new[] { 0f, 0f, 0f }).ToArray();
            return t == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : (object)new Vector2(n[0], n[1]);
        }
        if (t == typeof(Color))
        {
            var n = text.Split(',').Select(Num).Concat(new[] { 1f }).ToArray();
            return new Color(n[0], n[1], n[2], n[3]);
        }
        if (t.IsPrimitive) return Convert.ChangeType(Num(text), t, Inv);
        if (t.IsArray)
        {
            var parts = text.Length == 0 ? new string[0] : text.Split(t.GetElementType() == typeof(Color) ? ' ' : ',');
            var arr = Array.CreateInstance(t.GetElementType(), parts.Length);
            for (int i = 0; i < parts.Length; i++) arr.SetValue(Parse(parts[i].Trim(), t.GetElementType()), i);
            return arr;
        }
        if (t == typeof(Sprite)) return Sprite.Blank(text);
        if (t == typeof(PointerEventData)) return new PointerEventData { position = Input.mousePosition };
        if (t == typeof(GameObject) || t == typeof(object)) return text == "null" ? null : Find(text) ?? (t == typeof(object) ? (object)text : throw new Exception("no object " + text));
        if (typeof(Component).IsAssignableFrom(t)) return text == "null" ? null : Obj(text).GetComponent(t) ?? throw new Exception(text + " has no " + t.Name);
        throw new Exception("cannot read " + t.Name);
    }

    static float Num(string s) => float.Parse(s, Inv);

    void Call(string spec, List<string> args)
    {
        var (go, method) = Member(spec);
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.Name == method)
                .FirstOrDefault(x => x.GetParameters().Count(p => !p.HasDefaultValue) <= args.Count && x.GetParameters().Length >= args.Count
                    || x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(PointerEventData) && args.Count == 0
                    || x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType == typeof(BaseEventData) && args.Count == 0);
            if (m == null) continue;
            var ps = m.GetParameters();
            var values = ps.Select((p, i) => i < args.Count ? Parse(args[i], p.ParameterType)
                : p.HasDefaultValue ? p.DefaultValue : new PointerEventData { position = Input.mousePosition }).ToArray();
            try { m.Invoke(c, values); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return;
        }
        throw new Exception("no method " + method + " for " + args.Count + " argument(s) on " + go.name);
    }

    static void Mouse(string what, float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        if (what == "down") { Input.button = true; Input.buttonDown = true; }
        else if (what == "up") { Input.button = false; Input.buttonUp = true; }
        else if (what != "move") throw new Exception("mouse down, move or up");
        Step();
    }

    static void Contact(GameObject a, GameObject b)
    {
        Report(a, b);
        Report(b, a);
    }

    static void Report(GameObject self, GameObject other)
    {
        // Unity sends OnTriggerEnter2D only when one of the two colliders is a trigger, and
        // OnCollisionEnter2D otherwise. Here every script on the object gets both messages, and an
        // other object without a Collider2D is first given a BoxCollider2D.
        var col = other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>();
        var mine = self.GetComponent<Collider2D>();
        foreach (var s in self.GetComponents<MonoBehaviour>())
        {
            Engine.Call(s, "OnTriggerEnter2D", col, true);
            Engine.Call(s, "OnCollisionEnter2D", new Collision2D { collider = col, otherCollider = mine }, true);
        }
    }

    // ---- what the scene holds ----

    string Show(string spec)
    {
        var go = Find(spec);
        if (go != null) { var sb = new StringBuilder(); Describe(go, "", sb); return sb.ToString().TrimEnd(); }
        var (owner, member) = Member(spec);
        foreach (var c in owner.GetComponents<Component>().OrderBy(c => c is MonoBehaviour ? 0 : 1))
        {
            var f = c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            var p = f == null ? c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static) : null;
            if (f == null && p == null) continue;
            var v = f != null ? f.GetValue(c) : p.GetValue(c);
            if (v is IEnumerable e && !(v is string) && !(v is Transform))
            {
                int i = 0;
                return string.Join("\n", e.Cast<object>().Select(x => spec + "[" + i++ + "] = " + Value(x))) is var s && s.Length > 0 ? s : spec + " = (empty)";
            }
            return spec + " = " + Value(v);
        }
        throw new Exception("no object or field " + spec);
    }

    static string Value(object v) => v switch
    {
        null => "null",
        UnityEngine.Object o when !o => "null",
        GameObject g => g.name,
        Component c => c.gameObject.name + " (" + c.GetType().Name + ")",
        float f => f.ToString("0.###", Inv),
        IFormattable f => f.ToString(null, Inv),
        _ => v.ToString()
    };

    static void Describe(GameObject go, string indent, StringBuilder sb)
    {
        var t = go.transform;
        var parts = new List<string> { go.activeSelf ? "active" : "inactive" };
        parts.Add("pos " + Value(t.position));
        if (t.localScale != Vector3.one) parts.Add("scale " + Value(t.localScale));
        var z = t.eulerAngles.z;
        if (z != 0) parts.Add("rot " + Value(z));
        var cg = go.GetComponent<CanvasGroup>();
        if (cg != null && cg.alpha != 1) parts.Add("alpha " + Value(cg.alpha));
        var img = go.GetComponent<Image>();
        if (img != null)
        {
            if (img.sprite != null) parts.Add("sprite " + img.sprite.name);
            if (img.fillAmount != 1) parts.Add("fill " + Value(img.fillAmount));
            if (img.color != Color.white) parts.Add("color " + img.color);
            if (!img.enabled) parts.Add("image off");
            var cr = go.GetComponent<CanvasRenderer>();
            if (cr != null && cr.GetAlpha() != 1) parts.Add("fade " + Value(cr.GetAlpha()));
        }
        var sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sprite != null && sr.sprite != img?.sprite) parts.Add("sprite " + sr.sprite.name);
        if (sr != null && sr.color != Color.white) parts.Add("color " + sr.color);
        var text = go.GetComponent<Text>();
        if (text != null && text.text != "") parts.Add("text \"" + text.text + "\"");
        var anim = go.GetComponent<Animator>();
        if (anim != null && anim.state != null) parts.Add("anim " + anim.state);
        if (anim != null && !anim.enabled) parts.Add("animator off");
        foreach (var a in go.GetComponents<AudioSource>().Where(a => a.isPlaying)) parts.Add("sound " + (a.clip != null ? a.clip.name : "playing"));
        var ps = go.GetComponent<ParticleSystem>();
        if (ps != null && ps.isPlaying) parts.Add("particles");
        var line = go.GetComponent<LineRenderer>();
        if (line != null && line.positionCount > 0) parts.Add("line " + line.positionCount);
        var btn = go.GetComponent<Button>();
        if (btn != null && !btn.interactable) parts.Add("not interactable");
        var scripts = go.GetComponents<MonoBehaviour>().Where(m => m.GetType().Assembly == Game).Select(m => m.GetType().Name).ToList();
        if (scripts.Count > 0) parts.Add("[" + string.Join(", ", scripts) + "]");
        sb.Append(indent).Append(go.name).Append(": ").AppendLine(string.Join(", ", parts));
        foreach (Transform child in t) Describe(child.gameObject, indent + "  ", sb);
    }
}
