// Stand-in for the stage battle (not part of this code): won at once when the owned monsters' total stats beat the stage's.
public static class StageBattle
{
    public static bool Play(int dungeon, int area)
    {
        BMInventory inven = MonoSingleton<BMInventory>.instance;
        int power = 0;
        for (int i = 0; i < inven.GetTotalMonsterData().Count; i++)
        {
            BlockMonster m = inven.GetBlockMonster(i);
            power += m.tot_atk + m.tot_matk + m.tot_def + m.tot_mdef + m.tot_dex + m.tot_max_hp;
        }
        return power > 100 * dungeon + 50 * area;
    }

    public static int Gold(int dungeon, int area)
    {
        return 1000 * dungeon + 100 * area;
    }
}
