/*
 * Holds the player's save data: monsters, owned items and counters. It is stored as JSON through
 * FileManager, and every change writes the whole file at once. Next to it runs a list of hidden
 * BlockMonster objects whose indexes match the monster list; they are built on demand and replaced
 * when a monster is rebuilt. Load must run after DataTable.Load, because a new game and every
 * block monster read the table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BMInventory : MonoBehaviour
{
    [System.Serializable]
    public class SaveData
    {
        public List<InvenMonster> monsters = new List<InvenMonster>();
        /// <summary>
        /// One entry per owned copy, so the same id can appear several times.
        /// </summary>
        public List<int> items = new List<int>();
        /// <summary>
        /// Four counters indexed by UseItemType value.
        /// </summary>
        public List<int> use_items = new List<int> { 0, 0, 0, 0 };
        /// <summary>
        /// One counter per BlockType: Normal, Metal, Jewel.
        /// </summary>
        public List<int> blocks = new List<int> { 0, 0, 0 };
    }

    const string file_name = "inventory.txt";
    SaveData save;
    /// <summary>
    /// The same index as save.monsters. Slots can be null until they are built.
    /// </summary>
    List<BlockMonster> block_monsters = new List<BlockMonster>();

    // A new game (no save file) starts with monster 1.
    public void Load()
    {
        // Objects from an earlier load are destroyed before the file is read again.
        foreach (BlockMonster bm in block_monsters)
        {
            if (bm != null)
                Destroy(bm.gameObject);
        }
        block_monsters.Clear();
        string json = FileManager.ReadStringFromFile(file_name);
        // No file gives fresh data, and then AddMonster(1) also saves it.
        save = json == null ? new SaveData() : JsonUtility.FromJson<SaveData>(json);
        if (json == null)
            AddMonster(1);
    }

    public void SaveMonsterData()
    {
        FileManager.WriteStringToFile(JsonUtility.ToJson(save), file_name);
    }

    public List<InvenMonster> GetTotalMonsterData()
    {
        return save.monsters;
    }

    public InvenMonster GetMonsterData(int i)
    {
        return save.monsters[i];
    }

    // Builds the hidden block monster of inventory slot index, replacing any old one.
    public BlockMonster CreateInvenBlockMonster(InvenMonster mon_data, int index)
    {
        // Pads the list with nulls so the index exists.
        while (block_monsters.Count <= index)
            block_monsters.Add(null);
        if (block_monsters[index] != null)
            Destroy(block_monsters[index].gameObject);
        GameObject obj = new GameObject("BlockMonster_" + index);
        obj.AddComponent<MeshFilter>();
        BlockMonster bm = obj.AddComponent<BlockMonster>();
        bm.Init(mon_data, index);
        // Created hidden; callers show it and position it.
        obj.SetActive(false);
        block_monsters[index] = bm;
        return bm;
    }

    public List<BlockMonster> GetBlockMonsterList()
    {
        return block_monsters;
    }

    public BlockMonster GetBlockMonster(int i)
    {
        // Builds the block monster on first request.
        if (i >= block_monsters.Count || block_monsters[i] == null)
            return CreateInvenBlockMonster(save.monsters[i], i);
        return block_monsters[i];
    }

    public void HideAllMonster()
    {
        foreach (BlockMonster bm in block_monsters)
        {
            if (bm != null)
                bm.gameObject.SetActive(false);
        }
    }

    // Rebuilds the block monster (new colour types), keeping where and whether it is shown.
    public void ReCreateMonster(int i)
    {
        // Parent, position and visibility are read before CreateInvenBlockMonster destroys the old
        // object.
        Transform old = GetBlockMonster(i).transform;
        Transform parent = old.parent;
        Vector3 pos = old.localPosition;
        bool shown = old.gameObject.activeSelf;
        BlockMonster bm = CreateInvenBlockMonster(save.monsters[i], i);
        bm.transform.parent = parent;
        bm.transform.localPosition = pos;
        bm.gameObject.SetActive(shown);
    }

    public int GetNextIndex(int i)
    {
        return Step(i, 1);
    }

    public int GetPrevIndex(int i)
    {
        return Step(i, -1);
    }

    int Step(int i, int step)
    {
        // Wraps around the list. With 3 monsters, Step(2,1) is 0 and Step(0,-1) is 2. At least one
        // monster is needed, since with none the modulo divides by zero.
        return (i + step + save.monsters.Count) % save.monsters.Count;
    }

    int SameSpecies(int i, int step)
    {
        DataTable table = MonoSingleton<DataTable>.instance;
        BlockMonster.Species species = table.GetMonsterSpecies(save.monsters[i].id);
        int j = Step(i, step);
        // The loop always ends, at the latest back at i itself. So when no other monster shares
        // the species, i is returned.
        while (table.GetMonsterSpecies(save.monsters[j].id) != species)
            j = Step(j, step);
        return j;
    }

    public int GetNextSameSpeciesIndex(int i)
    {
        return SameSpecies(i, 1);
    }

    public int GetPrevSameSpeciesIndex(int i)
    {
        return SameSpecies(i, -1);
    }

    public List<int> GetItemIdList()
    {
        // Each owned id appears once, in ascending order.
        return save.items.Distinct().OrderBy(id => id).ToList();
    }

    public List<int> GetItemListFor(BlockMonster.Species species)
    {
        return GetItemIdList().FindAll(id => MonoSingleton<DataTable>.instance.GetItemSpecies(id) == species);
    }

    public bool ExistItemFor(BlockMonster.Species species)
    {
        return GetItemListFor(species).Count > 0;
    }

    public int GetItemCount(int id)
    {
        return save.items.Count(x => x == id);
    }

    // The item leaves the owned items; one already in the slot goes back to them.
    public void EquipItem(int mon_index, int slot_index, int item_id)
    {
        // Remove takes out one copy only.
        save.items.Remove(item_id);
        int old_id = save.monsters[mon_index].SetEquipItem(slot_index, item_id);
        // A positive returned id is an item that was in the slot, and it goes back to the owned
        // items.
        if (old_id > 0)
            save.items.Add(old_id);
        // Totals include equipment, so they are recomputed after the change.
        GetBlockMonster(mon_index).RefreshStat();
        SaveMonsterData();
    }

    public void AddItem(int id)
    {
        save.items.Add(id);
        SaveMonsterData();
    }

    public void AddMonster(int id)
    {
        DataTable table = MonoSingleton<DataTable>.instance;
        InvenMonster mon = new InvenMonster();
        mon.id = id;
        // New monsters start from the monster table's base stats.
        mon.atk = table.GetMonsterStat(id, "atk");
        mon.matk = table.GetMonsterStat(id, "matk");
        mon.def = table.GetMonsterStat(id, "def");
        mon.mdef = table.GetMonsterStat(id, "mdef");
        mon.dex = table.GetMonsterStat(id, "dex");
        mon.hp = table.GetMonsterStat(id, "hp");
        save.monsters.Add(mon);
        CreateInvenBlockMonster(mon, save.monsters.Count - 1);
        SaveMonsterData();
    }

    public void AddUseItem(UseItemType type, int n)
    {
        // Indexed directly by the enum value, with no bounds check.
        save.use_items[(int)type] += n;
        SaveMonsterData();
    }

    public int GetUseItemCount(UseItemType type)
    {
        return save.use_items[(int)type];
    }

    public void AddBlock(BlockType type, int n)
    {
        save.blocks[(int)type] += n;
        SaveMonsterData();
    }

    public int GetBlockCount(BlockType type)
    {
        return save.blocks[(int)type];
    }
}
