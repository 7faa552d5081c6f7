// Builds scenes and prefabs from the layout files in Scenes/ (what Unity's scene and prefab assets hold).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// (no overview: the first line of code has no number.)
/// </summary>
public static class Layout
{
    /// <summary>
    /// Host arguments of the form Type.member=value. Build applies each one, after the layout
    /// files' own assignments, to every object in that build that has the named component.
    /// </summary>
    public static List<string> overrides = new List<string>();
    /// <summary>
    /// The Scenes folder next to the executable. LoadScene searches it directly and LoadPrefab
    /// searches its Prefabs subfolder.
    /// </summary>
    static string dir = Path.Combine(AppContext.BaseDirectory, "Scenes");
    static Dictionary<string, Type> types;

    public static Type FindType(string name)
    {
        // Built once, on first use, from every type in the assembly that holds Component. Types
        // are keyed by their short name without namespace, and when two types share a name the
        // first one wins. An unknown name gives null.
        types ??= typeof(Component).Assembly.GetTypes().GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
        return types.TryGetValue(name, out Type t) ? t : null;
    }

    public static void LoadScene(string name)
    {
        // Matches the name followed by '.' or '_'. For "Start", both Start.txt and Start_ui.txt
        // match but Startup.txt does not. Ordinal order puts Start.txt first because '.' sorts
        // before '_'.
        foreach (GameObject root in Build(Directory.GetFiles(dir, name + "*.txt")
            .Where(f => Path.GetFileName(f)[name.Length] is '.' or '_')
            .OrderBy(f => f, StringComparer.Ordinal)))
        {
            // Build returns the roots inactive, so they are switched on only after every
            // assignment has been applied.
            root.SetActive(true);
        }
    }

    public static GameObject LoadPrefab(string path)
    {
        string file = Path.Combine(dir, "Prefabs", path + ".txt");
        // A missing file gives null. Otherwise the result is the first root the file creates,
        // still inactive.
        return File.Exists(file) ? Build(new[] { file })[0] : null;
    }

    // Creates every object under an inactive root, adds components, then applies the assignments.
    static List<GameObject> Build(IEnumerable<string> files)
    {
        // Maps each full slash path to its object. The map is shared by all files of one build, so
        // several files can add components to the same object.
        var objs = new Dictionary<string, GameObject>();
        var roots = new List<GameObject>();
        var sets = new List<(GameObject, string, string)>();
        // Returns the existing object for a repeated path. Otherwise it creates any missing
        // ancestors first, so "A/B/C" creates A, then A/B, then A/B/C.
        GameObject Make(string path)
        {
            if (objs.TryGetValue(path, out GameObject go))
            {
                return go;
            }
            int i = path.LastIndexOf('/');
            go = new GameObject(path.Substring(i + 1));
            if (i < 0)
            {
                // Only roots are deactivated; their children are inactive through them.
                go.SetActive(false);
                roots.Add(go);
            }
            else
            {
                go.transform.SetParent(Make(path.Substring(0, i)).transform);
            }
            return objs[path] = go;
        }
        foreach (string file in files)
        {
            string[] lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
            {
                string where = Path.GetFileName(file) + ":" + (n + 1);
                // Splits the line on whitespace. A line that is blank or starts with '#' is
                // skipped, and a token starting with '#' ends the line's tokens.
                string[] tok = lines[n].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (tok.Length == 0 || tok[0][0] == '#')
                {
                    continue;
                }
                GameObject go = Make(tok[0]);
                foreach (string t in tok.Skip(1).TakeWhile(t => t[0] != '#'))
                {
                    // Assignments are held back until every file has created its objects. That way
                    // a value can name an object defined further down or in another file.
                    if (t == "off" || t.Contains('='))
                    {
                        sets.Add((go, t, where));
                    }
                    else if (FindType(t) is Type ct)
                    {
                        go.AddComponent(ct);
                    }
                    else
                    {
                        // An unknown type is reported and the rest of the line is still read.
                        Console.WriteLine("error: " + where + ": unknown type " + t);
                    }
                }
            }
        }
        // In file order, the host's arguments last so they win; a path value is looked up in this build first.
        foreach (var (go, set, where) in sets.Concat(objs.Values.SelectMany(go => overrides
            .Where(o => FindType(o.Split('.')[0]) is Type ot && go.GetComponent(ot) != null).Select(o => (go, o, "argument")))))
        {
            // A failing assignment is reported with its file:line, or with "argument" for an
            // override, and the remaining assignments still run.
            try
            {
                if (set == "off")
                {
                    // Deactivates this object itself, so LoadScene activating its root does not
                    // switch it back on.
                    go.SetActive(false);
                    continue;
                }
                // For "UILabel.text=Hello_world", j is 7 and i is 12. That gives type UILabel,
                // member text and value "Hello world". A token without '.' throws here and is
                // reported.
                int i = set.IndexOf('='), j = set.IndexOf('.');
                // Value paths resolve as follows: "." is the object itself, "./x" is a descendant,
                // and any other path is looked up first in this build and then among the scene
                // roots.
                Assign(Component(go, FindType(set.Substring(0, j))), set.Substring(j + 1, i - j - 1), set.Substring(i + 1), p =>
                    p == "." ? go : p.StartsWith("./") ? go.transform.Find(p.Substring(2))?.gameObject
                    : objs.TryGetValue(p, out GameObject o) ? o : Program.Find(p), true);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + where + ": " + set + ": " + e.Message);
            }
        }
        return roots;
    }

    public static Component Component(GameObject go, Type t)
    {
        // Never returns null. A null type or a missing component throws with a message naming the
        // object.
        return (t == null ? null : go.GetComponent(t)) ?? throw new Exception("no " + (t?.Name ?? "such component") + " on " + go.name);
    }

    /// <summary>
    /// The member is looked up by exact name, public or not, instance or static. A field is
    /// preferred over a property, and the value is converted to the member's type before it is set.
    /// </summary>
    public static void Assign(object target, string member, string value, Func<string, GameObject> find, bool spaces = false)
    {
        const BindingFlags bf = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        FieldInfo f = target.GetType().GetField(member, bf);
        PropertyInfo p = target.GetType().GetProperty(member, bf);
        object v = Convert(value, f?.FieldType ?? p?.PropertyType ?? throw new Exception("no member " + member), find, spaces);
        if (f != null)
        {
            f.SetValue(target, v);
        }
        else
        {
            p.SetValue(target, v);
        }
    }

    // In a layout file `_` stands for a space in a string.
    public static object Convert(string s, Type t, Func<string, GameObject> find, bool spaces = false)
    {
        if (t == typeof(string))
        {
            // Underscores are replaced only when spaces is set, which holds for layout files but
            // not for the host's set command.
            return spaces ? s.Replace('_', ' ') : s;
        }
        if (t.IsEnum)
        {
            return Enum.Parse(t, s);
        }
        if (t == typeof(Vector3) || t == typeof(Vector2))
        {
            // Values are comma-separated floats, parsed with '.' as the decimal point because Main
            // sets the invariant culture. "1,2" read as a Vector3 gives (1,2,0).
            float[] v = s.Split(',').Select(float.Parse).ToArray();
            return t == typeof(Vector2) ? new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            // The value is an object path. A GameObject member gets the object itself; any other
            // type gets that component on the object, or throws if it is absent.
            GameObject go = find(s) ?? throw new Exception("no object " + s);
            return t == typeof(GameObject) ? go : Component(go, t);
        }
        // Covers the remaining types, for example "3" to int or "true" to bool.
        return System.Convert.ChangeType(s, t);
    }
}
