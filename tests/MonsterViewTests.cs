/*
 * Tests the monster view panel over a prepared save. Play writes inventory.txt with four monsters
 * and owned items 2 and 5, and status.txt with the gold, then runs the script in that folder. The
 * constants are script pieces: S shows the panel, M begins a MonsterViewPanel call, O opens the
 * panel for a monster index, and P begins a call on another UIRoot panel.
 */
using System.IO;
using Xunit;

public class MonsterViewTests
{
    const string V = "UIRoot/Panel_MonsterView", S = "; show " + V, M = "; call " + V + " MonsterViewPanel.", O = M + "ShowMonsterViewPanel ", P = "; call UIRoot/Panel_";
    /// <summary>
    /// Holds the folder of the latest Play, which a test reads right after its own Play; this works
    /// because xUnit runs the tests of one class one after another.
    /// </summary>
    static string dir;

    static string Play(string cmds, int gold = 5000, string args = "")
    {
        dir = Game.NewFolder();
        File.WriteAllText(dir + "/inventory.txt", """{"monsters":[{"id":1,"exp":250,"reinforce_number":2,"hp":200,"equip_item_id_1":1,"equip_item_id_3":3},{"id":2,"equip_item_id_1":6,"equip_item_id_2":7,"equip_item_id_3":8,"equip_item_id_4":9},{"id":3,"atk":8},{"id":4,"reinforce_number":5}],"items":[2,5]}""");
        File.WriteAllText(dir + "/status.txt", gold + "");
        return Game.Run(cmds, args, dir);
    }

    static void Has(string o, params string[] parts)
    {
        foreach (string p in parts)
            Assert.Contains(p, o);
    }

    [Fact]
    public void OpenAndInfo()
    {
        Has(Play(P + "Monster MonsterPanel.ShowMonsterInven Normal" + P + "Monster MonsterPanel.ChooseMonster 0" + S + M + "Info " + V + "/I" + S + O + 2 + S + "/S/atk"),
            "Knight Lv.2 +2\" sprite=color_red", "+10\" #AAFF96", "Power : 5", "(4)\" #808080", "Lv.2 150/200", "item_armor",
            "I \"View\"", "S [off]", "I \"Info\"", "-4\" #FC5B40");
    }

    [Fact]
    public void Browse()
    {
        Has(Play(O + 0 + M + "LeftMon; show Cameras/Inven" + P + "Item ItemPanel.ChooseItem 2" + P + "Monster MonsterPanel.ChooseMonster 2" + M + "RightMon" + S + M + "Exit; show UIRoot"),
            "_3 (0", "#C0392B [off]", "Knight Lv.2 +2", "Menu [off]", "Lv.2\"\n    2 \"Water");
    }

    /// <summary>
    /// Each row gives the slot to click, the monster index, the expected saved items and the
    /// expected output: slot 2 of monster 0 ends with [2], slot 1 of monster 0, which holds item 1,
    /// with [2,1], and slot 1 of monster 3 keeps [2,5].
    /// </summary>
    [Theory]
    [InlineData(2, 0, "[2]", "5 \"Dragon Helm x1", "330/200")]
    [InlineData(1, 0, "[2,1]", "already equipped", "Panel_Item\n")]
    [InlineData(1, 3, "[2,5]", "no item", "Panel_Item [off]")]
    public void Equip(int slot, int mon, string items, params string[] shown)
    {
        Has(Play(O + mon + "; click " + V + "/E/" + slot + "; show UIRoot2; call Panels Panels.OnOk; show UIRoot" + P + "Item ItemPanel.ChooseItem 5" + S), shown);
        Has(File.ReadAllText(dir + "/inventory.txt"), "\"items\":" + items);
    }

    [Fact]
    public void EquipFromItemInventoryOffersThatItem()
    {
        string o = Play(P + "Item ItemPanel.ShowItemPanel None 0" + P + "Item ItemPanel.ChooseItem 5" + P + "Monster MonsterPanel.ChooseMonster 0; click " + V + "/E/2; show UIRoot/Panel_Item"
            + P + "Item ItemPanel.ChooseItem 5; click " + V + "/E/4; show UIRoot/Panel_Item");
        Assert.Contains("Panel_Item\n  T \"\" [off]\n  5 \"Dragon Helm x1\"\n>", o);
        Assert.EndsWith("[off]\n  2 \"Oak Staff x1\"\n", o);
    }

    [Fact]
    public void PressAndCustomize()
    {
        // Replace swaps every "x" in t, which appear only as the two step verbs, so t must not
        // gain any other x; the steps run once as press and once as release.
        string t = "; x " + V + "/E/1; x " + V + "/K/1/Icon; show UIRoot2";
        Has(Play(O + 0 + t.Replace("x", "press") + t.Replace("x", "release") + M + "Customizing; show UIRoot"),
            "Tooltip\n    Name \"Iron", "Tooltip\n    Name \"Slash", "ItemTooltip [off]", "SkillTooltip [off]", "Customizing \"Red Knight\"\n");
    }

    /// <summary>
    /// Monster 1 with 5000 gold is expected to show 4000 afterwards, a cost of 1000 for +1, while
    /// 500 gold gives "Not enough".
    /// </summary>
    [Theory]
    [InlineData(3, 5000, "can't be")]
    [InlineData(0, 5000, "Equip all")]
    [InlineData(1, 500, "Not enough")]
    [InlineData(1, 5000, "Reinforced!", "Wolf Lv.1 +1", "4000", "value \"35\"", "Set [off]", "achievement first_monster_reinforce")]
    public void Reinforce(int mon, int gold, params string[] shown)
    {
        // Signing in to PlayGameServices first is what lets the achievement line appear in the
        // last row.
        Has(Play("call PlayGameServices PlayGameServices.authenticate" + O + mon + M + "Reinforce; call Panels Panels.OnOk; wait 1.2; show UIRoot2; call Status Status.GetGold" + S, gold), shown);
    }

    [Fact]
    public void ViewerEditorColorDebug()
    {
        // Host arguments take the form Class.field=value: the first run sets viewer and color
        // debug modes together, the second only editor mode.
        Has(Play("wait 1; show UIRoot" + M + "ShowColorType; show Cameras/Inven; set " + V + " MonsterViewPanel.rgb_percent 90" + M + "ReCreate" + S, args: "GameInit.viewer_mode=true GameInit.color_type_debug=true"),
            "View \"Human Type\"\n", "Loading 0%", "R : 71 , G : 0 , B : 0", "distinct=4", "color_grey");
        Has(Play("wait 1; show UIRoot", args: "GameInit.editor_mode=true"), "Customizing \"Red Knight\"\n", "Loading 0%");
    }
}
