/*
 * Runs the item book screen through the example host. Each test gives the player item 3, opens the
 * book from the item panel, then runs its own commands and checks the printed text. The local Run
 * helper turns '@' into the book panel's path before sending, and turns that path back into '@' in
 * the output, so commands, assertions and After lookups can all use the short form.
 */
using Xunit;

public class BookTests
{
    static string Run(string c) => Game.Run("call BMInventory BMInventory.AddItem 3; call UIRoot/Panel_Item ItemPanel.OpenBook; " + c.Replace("@", "UIRoot/Panel_Book/")).Replace("UIRoot/Panel_Book/", "@");

    [Fact]
    public void TabsFilterList()
    {
        string o = Run("show @Grid/3; click @Tabs/Grade1; click @Tabs/TypeAnimal; show @Tabs; show @Grid");
        Assert.Contains("Number \"1\"\n  item_name \"Leather Armor\" #78E65A", o);
        Assert.Matches("(?s)GradeAll\n +Select \\[off.*Grade1\n +Select\n.*Animal\n +Select\n", o);
        // After uses the last echo of "show @Grid", which is the grid once both tabs are applied
        // (the earlier "show @Grid/3" came first); slots 5 and 7 are expected off and 6 on.
        Assert.Matches("(?s)  5 \\[off.*  6\n.*  7 \\[off", o.After("show @Grid"));
    }

    [Fact]
    public void TabsLeaveNoItem()
    {
        // With Grade5 and TypeMachine both chosen, no numbered slot line may remain in the grid
        // dump.
        Assert.DoesNotMatch("\n  \\d+\n", Run("click @Tabs/Grade5; click @Tabs/TypeMachine; show @Grid").After("show"));
    }

    [Fact]
    public void ItemDesc()
    {
        string o = Run("click @Grid/4; click @Grid/9; show @Grid/4/Select; show @Desc; click @Desc/Close; click @Desc/Close");
        Assert.Contains("[off]", o.After("show @Grid"));
        Assert.Contains("ATK 15\\nMATK 15", o);
        Assert.Contains("3-2\n      Label \"Chap. 3 - 2\"\n    3-3", o);
        Assert.Contains("inactive", o.After("click @Desc"));
    }

    [Fact]
    public void GoDungeon()
    {
        string o = Run("click @Grid/4; click @Desc/Drops/3-1; show UIRoot/Panel_GameResult; click @Exit");
        Assert.Contains("Gold \"3,100\"", o);
        Assert.Contains("inactive", o.After("click @Exit"));
    }

    [Fact]
    public void Exit()
    {
        string o = Run("click @Exit; click @Exit; show UIRoot/Panel_Item");
        Assert.Contains("inactive", o.After("click @"));
        Assert.Contains("Panel_Item\n  T \"\" [off]\n  3 \"Leather", o);
    }
}
