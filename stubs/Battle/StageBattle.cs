// Stand-in for the stage battle (not part of this code): decided at once by UnityEngine.Random; the owned monsters' total
// stats against the stage's set the odds: at most half of it always loses, twice it always wins.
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
        int stage = 100 * dungeon + 50 * area;
        return UnityEngine.Random.Range(stage / 2, stage * 2) < power;
    }

    public static int Gold(int dungeon, int area)
    {
        return 1000 * dungeon + 100 * area;
    }
}
