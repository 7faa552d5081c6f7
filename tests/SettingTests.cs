/*
 * Drives the settings panel, which every run opens first: sound and vibration toggles, cloud save
 * and load (which need a sign-in by clicking Connect), save size messages, and the help, share,
 * review and exit buttons. Several tests reuse one folder across runs, or read files that the runs
 * wrote there.
 */
using System.IO;
using Xunit;

public class SettingTests
{
    const string In = "click @/Connect; ", Msg = "; show UIRoot2/Panel_OkMsg", Ok = "; call Panels Panels.OnOk";

    static string Run(string c, string f = null) => Game.Run(("call @ SettingPanel.ShowSettingPanel; " + c).Replace("@", "UIRoot/Panel_Setting"), "", f);

    [Fact]
    public void Toggles()
    {
        string f = Game.NewFolder();
        string vibrations = Run("click @/bgm/OFF; click @/sfx/OFF; click @/vibration/ON; click @/vibration/OFF; call Util Util.Vibrate 60; click @/block_effect/OFF", f);
        // Split gives one more piece than there are matches, so 2 means exactly one "vibrate 60"
        // line.
        Assert.Equal(2, vibrations.Split("vibrate 60").Length);
        string o = Run("show @; call @/sfx/ON UIPlaySound.Play; call MySoundManager AudioSource.get_volume; click @/sfx/ON", f);
        // Five pieces means four toggles still show OFF in this second run, which shares the
        // folder, so all four choices from the first run were kept.
        Assert.Equal(5, o.Split("\"OFF\"\n    ON").Length);
        Assert.Matches("Play\n.*\n0\n.*\nsound click\n$", o);
    }

    [Fact]
    public void NotSignedInThenConnectAndDisconnect()
    {
        string o = Run("click @/Save" + Msg + Ok + "; click @/Load" + Msg + Ok + "; " + In + "show @/Connect; " + In + "show @/Connect");
        // Two "Please sign in" messages: one from Save and one from Load, both before Connect.
        Assert.Equal(3, o.Split("Please sign in").Length);
        Assert.Matches("Signed in\"\n.*\n.*\nConnect \"Sign in\"", o);
    }

    [Theory]
    [InlineData(0, "4Byte")]
    [InlineData(2000, "1KB")]
    [InlineData(1100000, "1MB")]
    public void SizeOverLimit(int pad, string size)
    {
        // With slot_limit set to 1, even the unpadded file is expected to give the over-limit
        // message, reported as 4Byte.
        string f = Game.NewFolder();
        File.WriteAllText(f + "/inventory.txt", "{" + new string(' ', pad) + "}");
        Assert.Contains("size: " + size + ")", Run(In + "set @ SettingPanel.slot_limit 1; click @/Save" + Msg, f));
    }

    [Fact]
    public void SaveOnOkNotOnCancel()
    {
        string f = Game.NewFolder();
        Assert.Contains("No cloud save", Run(In + "click @/Save; call Panels Panels.OnCancel; click @/ShowSave" + Msg + "; call Status Status.AddGold 7; call BlockMonster_0 BlockMonster.WriteCustomData; click @/Save" + Ok, f));
        // The cloud slot should hold the inventory JSON, then the gold 7 on its own line, then the
        // custom data JSON; only the Save confirmed with OK wrote it, since the cancelled one left
        // "No cloud save".
        Assert.Matches("^{\"monsters\":\\[{\"id\":1,.*\n7\n{\"mon_0\":\"", File.ReadAllText(f + "/Persistent/cloud_slot"));
    }

    [Fact]
    public void LoadReplacesAndRestarts()
    {
        string f = Game.NewFolder();
        // Gold 9 is saved, then 5 more is added; loading is expected to bring GetGold back to 9
        // and restart to the title, with Map1 gone.
        Assert.Matches("\n9\n.*\nTouch \"Touch to start\"\n.*\n.*no object Map1\n$", Run("wait 3; " + In + "call Status Status.AddGold 9; click @/Save" + Ok + "; call Status Status.AddGold 5; click @/Load" + Ok + "; wait 5; call Status Status.GetGold; show UIRoot/Panel_Title/Touch; show Map1", f));
        Assert.Contains("mon_0", File.ReadAllText(f + "/Persistent/custom_data.txt"));
    }

    [Fact]
    public void ShowAndRemoveSave()
    {
        // The pattern expects a ten-character date, an hour:minute time and a byte count for the
        // saved slot.
        Assert.Matches(@"(?s)ShowSave\n.*Please sign in.*ShowSave\n.*Cloud save [\d-]{10} [\d:]{5}, \d+ bytes.*RemoveSave\n.*No cloud save",
            Run(In + "click @/Save" + Ok + "; " + In + "click @/RemoveSave; click @/ShowSave" + Msg + Ok + "; " + In + "click @/ShowSave" + Msg + Ok + "; click @/RemoveSave" + Msg));
    }

    [Fact]
    public void HelpShareReviewExit()
    {
        Assert.Matches(@"(?s)Text ""Draw.*share .*play! \(Share with\).*OpenURL market:.*Panel_Setting \[off]", Run("click @/Help; show UIRoot/Panel_Help; click @/Share; click @/Review; click @/Exit; show @"));
    }
}
