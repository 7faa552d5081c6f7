/*
 * Handles clicks on settings screen buttons. Each instance's inspector-chosen button_type picks
 * one action in OnClick: either a setting toggle through SettingPanel's static methods, or a call
 * on the Setting or Help panel fetched from Panels by name. Save and Load first require a Google
 * Play Games sign-in. Save also refuses when the save data is over SettingPanel's limit, and
 * reports its size. Review and Share are public static and can be called without an instance.
 */
using UnityEngine;
using Prime31;

public class SettingButton : MonoBehaviour
{
    /// <summary>
    /// Unity serializes enum fields by their numeric value. Inserting or reordering members here
    /// would change which action an already configured button performs.
    /// </summary>
    public enum ButtonType
    {
        Exit,
        BGM_ON,
        BGM_OFF,
        SFX_ON,
        SFX_OFF,
        Vibration_ON,
        Vibration_OFF,
        Help,
        Save,
        Load,
        ShowSave,
        Connect,
        RemoveSave,
        BlockEffect_ON,
        BlockEffect_OFF,
        Share,
        Review
    }
    public ButtonType button_type;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    /// <summary>
    /// Only the case matching button_type runs. The Save and Load sign-in failures use return,
    /// which leaves the method instead of falling to the break.
    /// </summary>
    void OnClick()
    {
        switch (button_type)
        {
            case ButtonType.Exit :
                MonoSingleton<Panels>.instance.GetPanel("Panel_Setting").GetComponent<SettingPanel>().Exit();
                break;
            case ButtonType.BGM_ON :
                SettingPanel.EnableBGM(true);
                break;
            case ButtonType.BGM_OFF :
                SettingPanel.EnableBGM(false);
                break;
            case ButtonType.SFX_ON :
                SettingPanel.EnableSFX(true);
                GetComponent<UIPlaySound>().Play(); // ON인 경우만 ON 소리를 들려줌
                break;
            case ButtonType.SFX_OFF :
                SettingPanel.EnableSFX(false);
                break;
            case ButtonType.Vibration_ON:
                SettingPanel.EnableVibration(true);
                // A short vibration plays only when vibration is being enabled.
                Util.Vibrate(60);
                break;
            case ButtonType.Vibration_OFF:
                SettingPanel.EnableVibration(false);
                break;
            case ButtonType.BlockEffect_ON :
                SettingPanel.EnableBlockEffect(true);
                break;
            case ButtonType.BlockEffect_OFF :
                SettingPanel.EnableBlockEffect(false);
                break;
            case ButtonType.Connect :
                MonoSingleton<Panels>.instance.GetPanel("Panel_Setting").GetComponent<SettingPanel>().ConnectClick();
                break;
            case ButtonType.Save :
                if (!PlayGameServices.isSignedIn())
                {
                    MonoSingleton<Panels>.instance.OkMsg(BMLocalize.GetText("LoginGoogle"));
                    return;
                }
                int out_size;
                // Returns whether the save data is over the limit, and gives its size in bytes
                // through out_size.
                bool exceeds_limit = MonoSingleton<Panels>.instance.GetPanel("Panel_Setting").GetComponent<SettingPanel>().SaveDataExceedsLimit(out out_size);
                if (exceeds_limit)
                {
                    string out_size_str = string.Empty;
                    // Integer division truncates the size. For example, 1536 bytes shows as 1KB,
                    // and 3,500,000 bytes shows as 3MB.
                    if (out_size < 1024)
                    {
                        out_size_str = out_size + "Byte";
                    }
                    else if (out_size < 1048576)
                    {
                        out_size /= 1024;
                        out_size_str = out_size + "KB";
                    }
                    else
                    {
                        out_size /= (1024 * 1024);
                        out_size_str = out_size + "MB";
                    }
                    // The size text is placed between the localized message and a closing
                    // parenthesis.
                    MonoSingleton<Panels>.instance.OkMsg(BMLocalize.GetText("SaveExceedsDetail") + out_size_str + ")");
                    return;
                }
                // Save_First runs only if the player confirms, and cancelling does nothing. Load
                // below follows the same pattern.
                MonoSingleton<Panels>.instance.OkCancelMsg(BMLocalize.GetText("SaveMsg"),
                    () =>
                    {
                        MonoSingleton<Panels>.instance.GetPanel("Panel_Setting").GetComponent<SettingPanel>().Save_First();
                    },
                    null);
                break;
            case ButtonType.Load :
                if (!PlayGameServices.isSignedIn())
                {
                    MonoSingleton<Panels>.instance.OkMsg(BMLocalize.GetText("LoginGoogle"));
                    return;
                }
                MonoSingleton<Panels>.instance.OkCancelMsg(BMLocalize.GetText("LoadMsg"),
                    () =>
                    {
                        MonoSingleton<Panels>.instance.GetPanel("Panel_Setting").GetComponent<SettingPanel>().Load_First();
                    },
                    null
                    );
                break;
            case ButtonType.ShowSave :
                MonoSingleton<Panels>.instance.GetPanel("Panel_Setting").GetComponent<SettingPanel>().ShowSave();
                break;
            case ButtonType.RemoveSave:
                MonoSingleton<Panels>.instance.GetPanel("Panel_Setting").GetComponent<SettingPanel>().RemoveSave();
                break;
            case ButtonType.Help :
                MonoSingleton<Panels>.instance.GetPanel("Panel_Help").GetComponent<HelpPanel>().ShowHelp();
                break;
            case ButtonType.Share :
                ShareBlockMonster();
                break;
            case ButtonType.Review :
                GoReviewPage();
                break;
        }
    }
    /// <summary>
    /// Opens the app's store page through the Android market URL scheme.
    /// </summary>
    public static void GoReviewPage()
    {
        Application.OpenURL("market://details?id=com.brivovo.bm");
    }
    /// <summary>
    /// Opens the native Android share chooser through Prime31's Etcetera plugin. It passes the
    /// localized share text, a subject and the localized chooser title.
    /// </summary>
    public static void ShareBlockMonster()
    {
        EtceteraAndroid.shareWithNativeShareIntent(BMLocalize.GetText("ShareText"), "Block Monster", BMLocalize.GetText("ShareChooserText"));
    }
}
