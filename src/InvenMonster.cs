/// <summary>
/// Saved record of one owned monster: exp, reinforce count, base stats and four equip slots holding
/// item ids. Item bonuses are summed through DataTable over the slots whose id is above zero.
/// </summary>
[System.Serializable]
public class InvenMonster
{
    public int id;
    public int exp;
    public int reinforce_number;
    public int atk;
    public int matk;
    public int def;
    public int mdef;
    public int dex;
    public int hp;
    public int equip_item_id_1;
    public int equip_item_id_2;
    public int equip_item_id_3;
    public int equip_item_id_4;

    public int[] GetEquipItemIds()
    {
        // Slots 1-4 map to indices 0-3, the numbering SetEquipItem and
        // MonsterViewButton.equip_index use.
        return new int[] { equip_item_id_1, equip_item_id_2, equip_item_id_3, equip_item_id_4 };
    }

    // Puts item_id in slot 0-3 and gives back the id that was there.
    public int SetEquipItem(int slot, int item_id)
    {
        // A slot outside 0-3 throws here, before anything changes.
        int old_id = GetEquipItemIds()[slot];
        if (slot == 0) equip_item_id_1 = item_id;
        else if (slot == 1) equip_item_id_2 = item_id;
        else if (slot == 2) equip_item_id_3 = item_id;
        else equip_item_id_4 = item_id;
        return old_id;
    }

    public void GetTotalItemStat(ref int atk, ref int matk, ref int def, ref int mdef, ref int dex, ref int hp, ref int skill_power)
    {
        foreach (int item_id in GetEquipItemIds())
        {
            // An id of 0 or below marks an empty slot and is skipped.
            if (item_id > 0)
            {
                MonoSingleton<DataTable>.instance.GetItemStat(item_id, ref atk, ref matk, ref def, ref mdef, ref dex, ref hp, ref skill_power);
            }
        }
    }

    int[] ItemStats()
    {
        // Starts from zeros in the order atk, matk, def, mdef, dex, hp, skill power. Each getter
        // below rebuilds the whole array over all four slots.
        int[] s = new int[7];
        GetTotalItemStat(ref s[0], ref s[1], ref s[2], ref s[3], ref s[4], ref s[5], ref s[6]);
        return s;
    }

    public int GetAdditional_ATK() { return ItemStats()[0]; }
    public int GetAdditional_MATK() { return ItemStats()[1]; }
    public int GetAdditional_DEF() { return ItemStats()[2]; }
    public int GetAdditional_MDEF() { return ItemStats()[3]; }
    public int GetAdditional_DEX() { return ItemStats()[4]; }
    public int GetAdditional_HP() { return ItemStats()[5]; }

    public int GetTotalSkillPower()
    {
        // Base skill power from the data table plus the equipped items' skill power.
        return MonoSingleton<DataTable>.instance.GetMonsterStat(id, "skill_power") + ItemStats()[6];
    }
}
