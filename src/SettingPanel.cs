/*
 * Runs the settings panel: the four on/off settings, Play Game Services sign-in and a cloud save
 * slot. Each toggle writes its setting through ApplicationManager, reapplies the volumes and
 * refreshes the labels of the panel registered as Panel_Setting. The cloud save joins the
 * inventory, status and custom data files into one newline-separated string. Loading splits that
 * string back, rewrites or deletes each file and loads the Start scene again.
 */
using System.IO;
using UnityEngine;
using Prime31;

public class SettingPanel : MonoBehaviour
{
    public int slot_limit = 3145728;
    static string[] tags = { "bgm", "sfx", "vibration", "block_effect" };

    static void Enable(string tag, bool on)
    {
        ApplicationManager.SetSetting(tag, on);
        MySoundManager.SetDefaultVolume();
        // Static callers have no panel instance, so the one registered in Panels is refreshed.
        MonoSingleton<Panels>.instance.GetPanel("Panel_Setting").GetComponent<SettingPanel>().Refresh();
    }

    public static void EnableBGM(bool on)
    {
        Enable("bgm", on);
    }

    public static void EnableSFX(bool on)
    {
        Enable("sfx", on);
    }

    public static void EnableVibration(bool on)
    {
        Enable("vibration", on);
    }

    public static void EnableBlockEffect(bool on)
    {
        Enable("block_effect", on);
    }

    void Refresh()
    {
        foreach (string tag in tags)
        {
            // Each setting tag is also the name of the child label that shows it.
            transform.Find(tag).GetComponent<UILabel>().text = ApplicationManager.GetSetting(tag) ? "ON" : "OFF";
        }
        transform.Find("Connect").GetComponent<UILabel>().text = PlayGameServices.isSignedIn() ? "Signed in" : "Sign in";
    }

    public void ShowSettingPanel()
    {
        MonoSingleton<Panels>.instance.ShowPanel("Panel_Setting");
        Refresh();
    }

    public void Exit()
    {
        MonoSingleton<Panels>.instance.HidePanel("Panel_Setting");
    }

    public void ConnectClick()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.signOut();
        }
        else
        {
            PlayGameServices.authenticate();
        }
        Refresh();
    }

    // The save: monsters and items, gold, custom data; a line each.
    static string[] SavePaths()
    {
        return new string[] { FileManager.pathForDocumentsFile("inventory.txt"), FileManager.pathForDocumentsFile("status.txt"),
            Path.Combine(Application.persistentDataPath, ApplicationManager.custom_data_file_name) };
    }

    string SaveData()
    {
        string[] lines = SavePaths();
        for (int i = 0; i < lines.Length; i++)
        {
            // A missing file becomes an empty line, which keeps the three lines in file order.
            // Load_First splits on newline, so each trimmed file must hold no inner newline to map
            // back to its file.
            lines[i] = File.Exists(lines[i]) ? File.ReadAllText(lines[i]).Trim() : "";
        }
        return string.Join("\n", lines);
    }

    public bool SaveDataExceedsLimit(out int size)
    {
        // Size is the string's character count.
        size = SaveData().Length;
        return size > slot_limit;
    }

    public void Save_First()
    {
        PlayGameServices.saveToSlot(SaveData());
        ShowSave();
    }

    public void Load_First()
    {
        string data = PlayGameServices.loadFromSlot();
        // Null means the slot is empty, and the status box is shown instead.
        if (data == null)
        {
            ShowSave();
            return;
        }
        // Lines map by index to SavePaths; fewer than three lines throws partway, after the
        // earlier files are written.
        string[] lines = data.Split('\n');
        string[] paths = SavePaths();
        for (int i = 0; i < paths.Length; i++)
        {
            // An empty line deletes that file; File.Delete does nothing when the file is already
            // absent.
            if (lines[i] == "")
            {
                File.Delete(paths[i]);
            }
            else
            {
                File.WriteAllText(paths[i], lines[i]);
            }
        }
        MonoSingleton<ApplicationManager>.instance.Save_LoadCheck(1);
        BGRootGameObject.record_object_for_preload = true;
        Application.LoadLevel("Start");
    }

    public void ShowSave()
    {
        if (!PlayGameServices.isSignedIn())
        {
            MonoSingleton<Panels>.instance.OkMsg(BMLocalize.GetText("LoginGoogle"));
            return;
        }
        string data = PlayGameServices.loadFromSlot();
        // Shows the slot's date and its length, or that there is no save.
        MonoSingleton<Panels>.instance.OkMsg(data == null ? "No cloud save"
            : "Cloud save " + PlayGameServices.slotDate().ToString("yyyy-MM-dd HH:mm") + ", " + data.Length + " bytes");
    }

    public void RemoveSave()
    {
        if (PlayGameServices.isSignedIn())
        {
            // When signed out nothing is deleted, and ShowSave then asks for a sign-in.
            PlayGameServices.deleteSlot();
        }
        ShowSave();
    }
}
