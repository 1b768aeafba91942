// The start: loads a scene and reads commands, one a line, from standard input, doing the part
// that a Unity player and the scene files do. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    readonly Scenes scenes = new Scenes();
    readonly PointerEventData pointer = new PointerEventData();
    /// <summary>The object a hold's drag is open on, till it is released.</summary>
    GameObject held;

    /// <summary>A new run: nothing loaded yet, saved data read from dataFolder.</summary>
    public Player(string dataFolder)
    {
        Engine.Reset();
        // Unity's persistentDataPath always exists.
        Directory.CreateDirectory(dataFolder);
        Application.persistentDataPath = dataFolder;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("scene: " + scene.name);
            scenes.Build(scene.name);
        };
    }

    public static void Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.WriteLine("usage: dotnet run --project player -- SCENE [DATA_FOLDER]");
            return;
        }
        var folder = args.Length > 1 ? args[1] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WeddingDayPlayer");
        var player = new Player(folder);
        player.Load(args[0]);
        string line;
        while ((line = Console.ReadLine()) != null) player.Execute(line);
        // Unity writes PlayerPrefs when the application quits.
        PlayerPrefs.Save();
    }

    /// <summary>Loads the scene and runs its first frame, so its objects have started.</summary>
    public void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(2 * Engine.frameSeconds);
    }

    /// <summary>Runs one command; a failing one prints its error and the run goes on.</summary>
    public void Execute(string line)
    {
        var words = Split(line);
        if (words.Count == 0 || words[0].StartsWith("#")) return;
        try
        {
            Run(words[0], words.Skip(1).ToArray());
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    void Run(string command, string[] a)
    {
        switch (command)
        {
            case "call": Call(Resolve(a[0]), a[1], a.Skip(2).ToArray()); break;
            case "click": Resolve(a[0]).GetComponent<Button>().onClick.Invoke(); break;
            case "key": Input.keyDown = a[0]; break;
            case "drag": Hold(Resolve(a[0]), a.Skip(1).Select(Number).ToArray()); Release(); break;
            case "hold": Hold(Resolve(a[0]), a.Skip(1).Select(Number).ToArray()); return;
            case "press": Input.mouseHeld = true; Input.mousePosition = new Vector3(Number(a[0]), Number(a[1]), 0); break;
            case "move":
                Input.mousePosition = new Vector3(Number(a[0]), Number(a[1]), 0);
                if (held != null) foreach (var h in held.GetComponents<IDragHandler>()) h.OnDrag(pointer);
                break;
            case "release": Release(); break;
            case "touch":
            case "untouch":
                var other = Resolve(a[1]).GetComponent<Collider2D>();
                foreach (var b in Resolve(a[0]).GetComponents<MonoBehaviour>())
                    Engine.Send(b, command == "touch" ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
                break;
            case "pause":
                foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour))) Engine.Send(b, "OnApplicationPause", true);
                break;
            case "wait": Engine.Run(Number(a[0])); return;
            case "show": Console.Write(Show(a[0])); return;
            case "prefs":
                foreach (var entry in PlayerPrefs.Entries()) Console.WriteLine(entry);
                return;
            default: throw new ArgumentException("unknown command " + command);
        }
        Engine.Run(Engine.frameSeconds);
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Words split at spaces; double quotes keep a word with spaces together.</summary>
    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (var c in line)
        {
            if (c == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (any) words.Add(word.ToString());
                word.Clear();
                any = false;
            }
            else { word.Append(c); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    /// <summary>
    /// An active object found by its first name, then child names (inactive ones too); a segment
    /// "#N" is child N.
    /// </summary>
    public static GameObject Resolve(string path)
    {
        var parts = path.Split('/');
        var found = GameObject.Find(parts[0])?.transform;
        foreach (var part in parts.Skip(1))
            if (found != null) found = part.StartsWith("#") ? found.GetChild(int.Parse(part.Substring(1))) : found.Find(part);
        if (found == null) throw new ArgumentException("no object at " + path);
        return found.gameObject;
    }

    /// <summary>A public method of a component on the object, as a button wired in the inspector calls it.</summary>
    static void Call(GameObject target, string method, string[] args)
    {
        foreach (var component in target.GetComponents<Component>())
        {
            var m = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            var values = m.GetParameters().Select((p, i) => Argument(p.ParameterType, args[i])).ToArray();
            m.Invoke(component, values);
            return;
        }
        throw new ArgumentException($"no public {method} with {args.Length} arguments on {target.name}");
    }

    static object Argument(Type type, string text)
    {
        if (type == typeof(GameObject)) return Resolve(text);
        if (type == typeof(Transform)) return Resolve(text).transform;
        if (type == typeof(Sprite)) return Resolve(text).GetComponent<Image>().sprite;
        if (type == typeof(Texture2D)) return (Texture2D)Resolve(text).GetComponent<RawImage>().texture;
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Begins a drag on the target's handlers and moves the held pointer through the points, a frame each.</summary>
    void Hold(GameObject target, float[] points)
    {
        held = target;
        Input.mousePosition = new Vector3(points[0], points[1], 0);
        Input.mouseHeld = true;
        foreach (var h in target.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(pointer);
        Engine.Run(Engine.frameSeconds);
        for (int i = 0; i + 1 < points.Length; i += 2)
        {
            Input.mousePosition = new Vector3(points[i], points[i + 1], 0);
            foreach (var h in target.GetComponents<IDragHandler>()) h.OnDrag(pointer);
            Engine.Run(Engine.frameSeconds);
        }
    }

    /// <summary>Lets the pointer go, ending the open drag if there is one.</summary>
    void Release()
    {
        Input.mouseHeld = false;
        if (held != null) foreach (var h in held.GetComponents<IEndDragHandler>()) h.OnEndDrag(pointer);
        held = null;
    }

    /// <summary>The object's state and each component's, as text.</summary>
    public static string Show(string path)
    {
        var go = Resolve(path);
        var t = (RectTransform)go.transform;
        var text = new StringBuilder($"{path}: active={go.activeSelf} position={t.position} size={t.sizeDelta} rotation={t.localEulerAngles.z:0.##}\n");
        foreach (var c in go.GetComponents<Component>())
        {
            string state = c switch
            {
                Transform _ => null,
                Image i => $"sprite={i.sprite?.name} color={i.color} fillAmount={i.fillAmount:0.##} raycastTarget={i.raycastTarget}",
                RawImage r => $"texture={r.texture?.name} {r.texture?.width}x{r.texture?.height} painted={Painted(r.texture as Texture2D)}",
                Text x => $"text=\"{x.text}\"",
                Animator an => $"state={an.state} triggers={string.Join(",", an.triggers)}",
                ParticleSystem p => $"playing={p.isPlaying}",
                AudioSource s => $"playing={s.isPlaying} mute={s.mute} clip={s.clip?.name}",
                Canvas cv => $"overrideSorting={cv.overrideSorting} sortingOrder={cv.sortingOrder}",
                AdvancedMobilePaint.AdvancedMobilePaint p => $"drawEnabled={p.drawEnabled} drawMode={p.drawMode} useAlternativeRay={p.useAlternativeRay}",
                Behaviour b => $"enabled={b.enabled}",
                _ => ""
            };
            if (state != null) text.Append($"  {c.GetType().Name} {state}\n");
        }
        return text.ToString();
    }

    /// <summary>How many pixels are not fully transparent.</summary>
    public static int Painted(Texture2D texture) => texture == null ? 0 : texture.GetPixels().Count(p => p.a > 0);
}
