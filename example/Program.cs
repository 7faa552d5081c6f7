// The host: does Unity's part (player loop, scene loading, NGUI input) driven by commands on stdin.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One simulated frame lasts 1/30 s. The wait command turns seconds into a count of these
    /// frames.
    /// </summary>
    const float frame = 1f / 30f;

    public static void Main(string[] args)
    {
        // Makes number parsing and printing, here and in Layout.Convert, use '.' whatever the
        // machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        foreach (string a in args)
        {
            // For example "screen=1280x720". Every other argument becomes a layout override.
            if (a.StartsWith("screen="))
            {
                string[] wh = a.Substring(7).Split('x');
                Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), false);
            }
            else
            {
                Layout.overrides.Add(a);
            }
        }
        // Scene loads requested through Application go to the layout files. The additive flag is
        // ignored.
        Application.sceneLoader = (name, additive) => Layout.LoadScene(name);
        Resources.prefabLoader = Layout.LoadPrefab;
        // The Start scene is loaded and two frames are run before any command is read.
        Layout.LoadScene("Start");
        PlayerLoop.RunFrame(frame);
        PlayerLoop.RunFrame(frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }
            // Echoes each non-blank command so the output shows what produced it.
            Console.WriteLine("> " + line);
            try
            {
                Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Reflection wraps a called method's exception, so the inner message is printed
                // when there is one.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string[] c)
    {
        switch (c[0])
        {
            case "wait":
                // "wait 0.5" runs 15 frames. Any wait runs at least one frame, so "wait 0" runs
                // one.
                for (int i = Math.Max(1, (int)Math.Round(float.Parse(c[1]) / frame)); i > 0; i--)
                {
                    PlayerLoop.RunFrame(frame);
                }
                break;
            case "click":
            case "press":
            case "release":
                GameObject go = Get(c[1]);
                // An inactive object gets a notice printed instead of the message.
                if (!go.activeInHierarchy)
                {
                    Console.WriteLine("inactive " + c[1]);
                }
                else if (c[0] == "click")
                {
                    go.SendMessage("OnClick");
                }
                else
                {
                    // OnPress receives true for press and false for release.
                    go.SendMessage("OnPress", c[0] == "press");
                }
                break;
            case "call":
                // The object may be missing, in which case Call looks for a static method on the
                // named type.
                Call(Find(c[1]), c[2], c.Skip(3).ToArray());
                break;
            case "set":
                int d = c[2].IndexOf('.');
                // Works like a layout assignment, except that underscores stay as they are and
                // value paths are found only among the scene roots.
                Layout.Assign(Layout.Component(Get(c[1]), Layout.FindType(c[2].Substring(0, d))), c[2].Substring(d + 1), c[3], Find);
                break;
            case "show":
                Show(Get(c[1]).transform, "");
                break;
            default:
                // A command starting with '#' is a comment and is ignored.
                if (c[0][0] != '#')
                {
                    throw new Exception("unknown command " + c[0]);
                }
                break;
        }
    }

    // A scene root by name, then Transform.Find for the rest; inactive objects are found too.
    public static GameObject Find(string path)
    {
        int i = path.IndexOf('/');
        string root = i < 0 ? path : path.Substring(0, i);
        // Several roots can share a name. They are tried in turn, and the first one that contains
        // the rest of the path wins; if none does, the result is null.
        foreach (GameObject go in GameObject.SceneRoots().Where(r => r.name == root))
        {
            Transform t = i < 0 ? go.transform : go.transform.Find(path.Substring(i + 1));
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    static GameObject Get(string path)
    {
        return Find(path) ?? throw new Exception("no object " + path);
    }

    static void Call(GameObject go, string target, string[] args)
    {
        int d = target.IndexOf('.');
        Type t = Layout.FindType(target.Substring(0, d));
        // A missing object leaves comp null, so only a static method can be invoked.
        Component comp = go ? Layout.Component(go, t) : null;
        string name = target.Substring(d + 1);
        // Methods are searched on the component's actual type. The first one GetMethods returns
        // with the right name, at least as many parameters as arguments, and defaults for the
        // extra parameters is used.
        MethodInfo m = (comp?.GetType() ?? t).GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
            .FirstOrDefault(x => x.Name == name && x.GetParameters().Length >= args.Length
                && x.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue))
            ?? throw new Exception("no method " + target + " taking " + args.Length + " arguments");
        // Given arguments are converted like layout values but keep their underscores. Parameters
        // left out take their default values.
        object r = m.Invoke(comp, m.GetParameters().Select((p, i) =>
            i < args.Length ? Layout.Convert(args[i], p.ParameterType, Find) : p.DefaultValue).ToArray());
        // A void method returns null, so nothing is printed for it.
        if (r != null)
        {
            Console.WriteLine(r);
        }
    }

    /// <summary>
    /// Only RGB, so alpha is dropped. For example (255,0,128) gives "#FF0080".
    /// </summary>
    static string Hex(Color32 c)
    {
        return "#" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
    }

    /// <summary>
    /// Prints one line per object, indented two spaces per depth, then recurses into the children.
    /// </summary>
    static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        StringBuilder s = new StringBuilder(indent + t.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            s.Append(" \"" + label.text?.Replace("\n", "\\n") + "\"");
            string h = Hex(label.color);
            // White label colour is left out of the line.
            s.Append(h == "#FFFFFF" ? "" : " " + h);
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            // Fill is printed only below 1, and size only when it differs from 100x100.
            s.Append(" sprite=" + sprite.spriteName + (sprite.fillAmount < 1f ? " fill=" + sprite.fillAmount.ToString("F2") : "")
                + (sprite.width != 100 || sprite.height != 100 ? " " + sprite.width + "x" + sprite.height : ""));
        }
        void Add(string tag, Vector3 p)
        {
            // Zero vectors are left out, including the texture offset when there is no UITexture.
            if (p != Vector3.zero)
            {
                s.Append(" " + tag + "(" + p.x.ToString("F2") + "," + p.y.ToString("F2") + "," + p.z.ToString("F2") + ")");
            }
        }
        Add("", t.localPosition);
        Add("rot", t.localEulerAngles);
        Add("uv", go.GetComponent<UITexture>()?.material.mainTextureOffset ?? Vector2.zero);
        MeshFilter mf = go.GetComponent<MeshFilter>();
        if (mf != null)
        {
            // A mesh without colours counts as zero colours.
            Color32[] cs = mf.mesh.colors32 ?? new Color32[0];
            s.Append(" colors=" + cs.Length + " distinct=" + cs.Select(Hex).Distinct().Count() + (cs.Length > 0 ? " first=" + Hex(cs[0]) : ""));
        }
        // " [off]" marks objects that are inactive themselves, not merely inactive through a
        // parent.
        Console.WriteLine(s.Append(go.activeSelf ? "" : " [off]"));
        foreach (Transform child in t)
        {
            Show(child, indent + "  ");
        }
    }
}
