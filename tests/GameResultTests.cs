/*
 * Checks the game result panel after dungeon and challenge runs: reward cards, picks, the gold
 * label, extra rewards, exit and retry, a lost stage and challenge gold. Every run first seeds
 * Random with 27, and the Run helper expands the shorthand used in the scripts.
 */
using Xunit;

public class GameResultTests
{
    /// <summary>
    /// "W;" is replaced before "D ", so the "D 1 1" it inserts also becomes a StartDungeon call;
    /// moving that Replace later would leave a bare D command.
    /// </summary>
    static string Run(string c, string folder = null) => Game.Run(("call Random Random.InitState 27; " + c).Replace("W;", "D 1 1; wait 3;").Replace("D ", "call World World.StartDungeon ")
        .Replace("C;", "call World World.StartChallenge;").Replace("@", "UIRoot/Panel_GameResult/").Replace("$", "call Status Status.GetGold"), "", folder);

    [Fact]
    public void Cards()
    {
        string o = Run("D 1 1; wait 0.5; show @Reward_1; wait 2.5; show @Reward_3/cover");
        Assert.Matches("\n  item\n.*\n.*main_monster\n.*grade3", o);
        Assert.EndsWith("cover sprite=cover\n", o);
    }

    [Fact]
    public void EarlyPick()
    {
        Assert.Matches("desc \"\" \\[off\\]\n.*\n0\n$", Run("D 1 1; wait 1; click @Reward_2; wait 3; show @Reward_2/desc; $"));
    }

    [Fact]
    public void Pick()
    {
        string f = Game.NewFolder(), o = Run("W; click @Reward_1; wait 1; show @Reward_1/desc; show @Reward_2/cover; show @Reward_2/desc", f);
        Assert.Matches("Bear\" #50A0FF\n.*\n.*\\[off\\]\n.*\n.*\"\" \\[off\\]", o);
        // Pick passes its own folder so it can read the save afterwards and expect the picked
        // card's id 4 in inventory.txt.
        Assert.Contains("\"id\":4", System.IO.File.ReadAllText(f + "/inventory.txt"));
    }

    [Fact]
    public void GoldLabel()
    {
        // The Gold label is expected to read 1,100, the picked card 1,650, and GetGold 1650 at the
        // end.
        Assert.Matches("\"1,100\"\n.*\ndesc \"1,650\"\n.*\n1650\n$", Run("W; click @Reward_2; wait 1; show @Gold; show @Reward_2/desc; $"));
    }

    [Fact]
    public void OneMoreAndAds()
    {
        Assert.Matches("Up\"\n(.|\n)*ad watched(.|\n)*Metal Block.*\n.*\n650\n$", Run("W; click @Reward_2; click @OneMoreReward; "
            + "call Panels Panels.OnOk; wait 3; click @Reward_3; wait 1; show @Reward_3/desc; click @Ads; wait 3; click @Reward_1; wait 1; show @Reward_1/desc; $"));
    }

    [Fact]
    public void ExitAndRetry()
    {
        Assert.Matches("item \\[off\\](.|\n)*inactive(.|\n)*Lobby\n", Run("W; click @Retry; show @Reward_1/item; click @Exit; click @Exit; show UIRoot/Panel_Lobby"));
    }

    [Fact]
    public void LostStage()
    {
        Assert.Matches("Failed\"\n  Gold .*\\[off\\]\n  Reward_1 .*\\[off\\](.|\n)*  Exit\n  Retry\n  OneMoreReward \\[off\\]\n  Ads \\[off\\]\n", Run("D 6 1; show UIRoot/Panel_GameResult"));
    }

    [Fact]
    public void Challenge()
    {
        string revive = "; click @Chal_Revive; call Panels Panels.OnOk; show @Result";
        // The first challenge continues once, then stops with 2300 gold; the second continues
        // three times, revives twice and stops, bringing the total to 5300.
        Assert.Matches("GetGold\n2300(.|\n)*Failed\"\n(.|\n)*Clear!\"\n(.|\n)*GetGold\n5300\n$", Run("C; click @Chal_Continue; click @Chal_Stop; $; "
            + "C; click @Chal_Continue; click @Chal_Continue; click @Chal_Continue" + revive + revive + "; click @Chal_Stop; $"));
    }
}
