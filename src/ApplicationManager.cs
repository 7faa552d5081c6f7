/*
 * Keeps on/off settings and a load-check number in ES2 storage, one key per tag under setting.txt,
 * and loads the data table, status and inventory singletons.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour
{
    public static string custom_data_file_name = "custom_data.txt";
    const string setting_file = "setting.txt?tag=";

    public void Initialize()
    {
        // DataTable comes first because BMInventory.Load reads it when it creates the starting
        // monster and its block monster.
        MonoSingleton<DataTable>.instance.Load();
        MonoSingleton<Status>.instance.Load();
        MonoSingleton<BMInventory>.instance.Load();
    }

    // bgm, sfx, vibration, block_effect: on until turned off.
    public static bool GetSetting(string tag)
    {
        // A setting never saved counts as on; only a saved false turns it off.
        return !ES2.Exists(setting_file + tag) || ES2.Load<bool>(setting_file + tag);
    }

    public static void SetSetting(string tag, bool on)
    {
        ES2.Save(on, setting_file + tag);
    }

    public int Load_LoadCheck()
    {
        return ES2.Exists(setting_file + "load_check") ? ES2.Load<int>(setting_file + "load_check") : 0;
    }

    public void Save_LoadCheck(int check)
    {
        ES2.Save(check, setting_file + "load_check");
    }
}
