/*
 * Checks start-up of the example host: the start scene hands over to the main scene, a fresh
 * folder gets a new inventory and the title panel, the lobby opens only once preloading reaches
 * 100%, and a load-check flag saved in one run decides whether the next run rewrites
 * custom_data.txt.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartSceneLoadsTheMainScene()
    {
        string output = Game.Run("show GameStart; show GameInit");
        Assert.Contains("error: no object GameStart", output.After("show GameStart"));
        Assert.Contains("\nGameInit", output.After("show GameInit"));
    }

    [Fact]
    public void AwakeLoadsANewGameAndShowsTheTitle()
    {
        string folder = Game.NewFolder();
        string output = Game.Run("show UIRoot; show UIRoot2", "", folder);
        // The trailing \n keeps After from matching the later "show UIRoot2", which would
        // otherwise be the last match.
        Assert.Contains("\n  Panel_Title\n", output.After("show UIRoot\n"));
        Assert.Contains("Panel_Lobby [off]", output.After("show UIRoot\n"));
        Assert.Contains("Panel_OkCancel [off]", output.After("show UIRoot2"));
        Assert.Contains("\"id\":1,", File.ReadAllText(Path.Combine(folder, "inventory.txt")));
    }

    [Fact]
    public void PreloadClimbsToTheEndAndOnlyThenTouchOpensTheLobby()
    {
        string output = Game.Run("show UIRoot/Panel_Title/Progress; click UIRoot/Panel_Title; show UIRoot/Panel_Lobby; wait 2; "
            + "show UIRoot/Panel_Title; show Preload; click UIRoot/Panel_Title; show UIRoot; show Preload/PreloadCamera; show Map1");
        Assert.Contains("Loading 0%", output.After("show UIRoot/Panel_Title/Progress"));
        Assert.Contains("Panel_Lobby [off]", output.After("show UIRoot/Panel_Lobby"));
        // This gives the second, full title dump after wait 2, since After takes the last match
        // and Progress was shown earlier.
        Assert.Contains("Loading 100%", output.After("show UIRoot/Panel_Title"));
        Assert.Contains("Touch \"Touch to start\"\n", output.After("show UIRoot/Panel_Title"));
        Assert.Contains("Panel_Title [off]", output.After("show UIRoot\n"));
        Assert.Contains("\n  Panel_Lobby\n", output.After("show UIRoot\n"));
        Assert.Contains("[off]", output.After("show Preload/PreloadCamera"));
        Assert.Contains("no object Map1", output.After("show Map1"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void LoadCheckFlagRewritesTheCustomData(int flag, bool rewritten)
    {
        string folder = Game.NewFolder();
        Game.Run("wait 2; call ApplicationManager ApplicationManager.Save_LoadCheck " + flag, "", folder);
        string custom = Path.Combine(folder, "Persistent", "custom_data.txt");
        // Between the runs, the custom data is replaced with a lone mon_9 entry; only flag 1 is
        // expected to make the second run overwrite it with mon_0 data.
        File.WriteAllText(custom, "{\"mon_9\":\"FFFFFF\"}");
        string output = Game.Run("wait 2; call ApplicationManager ApplicationManager.Load_LoadCheck", "", folder);
        Assert.Contains("\n0\n", output);
        Assert.Equal(rewritten, !File.ReadAllText(custom).Contains("mon_9"));
        Assert.Equal(rewritten, File.ReadAllText(custom).Contains("mon_0"));
    }
}
