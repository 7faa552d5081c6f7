/*
 * Load reads three CSV resources, Data/Monster, Data/Item and Data/Skill, and must run before any
 * getter. Each getter reads one named column from a row chosen by id, and parses ints, enum names
 * or ';'-separated lists. An unknown id throws from the dictionary, and an unknown column gives
 * index -1, which throws too.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataTable : MonoBehaviour
{
    // One CSV table: the header names the columns, each row is keyed by its id (first column).
    class Table
    {
        public string[] header;
        public Dictionary<int, string[]> rows = new Dictionary<int, string[]>();

        public Table(string path)
        {
            foreach (string line in Resources.Load<TextAsset>(path).text.Split('\n'))
            {
                // Cells are split on every comma, with no quoting. A row whose cell count differs
                // from the header's is skipped, such as a blank line. A repeated id replaces the
                // earlier row.
                string[] cells = line.TrimEnd('\r').Split(',');
                if (header == null)
                    header = cells;
                else if (cells.Length == header.Length)
                    rows[int.Parse(cells[0])] = cells;
            }
        }

        public string Get(int id, string column)
        {
            // The header is searched for the column name on every call.
            return rows[id][System.Array.IndexOf(header, column)];
        }

        public int Int(int id, string column)
        {
            return int.Parse(Get(id, column));
        }
    }

    Table monster;
    Table item;
    Table skill;

    public void Load()
    {
        monster = new Table("Data/Monster");
        item = new Table("Data/Item");
        skill = new Table("Data/Skill");
    }

    public string GetMonsterName(int id)
    {
        return monster.Get(id, "name");
    }

    public int GetMonsterGrade(int id)
    {
        return monster.Int(id, "grade");
    }

    public BlockMonster.Species GetMonsterSpecies(int id)
    {
        // The cell must hold an exact Species name such as Human.
        return System.Enum.Parse<BlockMonster.Species>(monster.Get(id, "species"));
    }

    public DamageType GetMonsterAttackType(int id)
    {
        return System.Enum.Parse<DamageType>(monster.Get(id, "attack_type"));
    }

    public DamageType GetMonsterRageAttackType(int id)
    {
        return System.Enum.Parse<DamageType>(monster.Get(id, "rage_attack_type"));
    }

    // stat: atk, matk, def, mdef, dex, hp or skill_power.
    public int GetMonsterStat(int id, string stat)
    {
        return monster.Int(id, stat);
    }

    public List<int> GetMonsterSkills(int id)
    {
        // "3;7" gives [3, 7]; an empty cell fails to parse.
        return new List<string>(monster.Get(id, "skills").Split(';')).ConvertAll(int.Parse);
    }

    // Block colours as "RRGGBB;RRGGBB;...".
    public string GetMonsterColors(int id)
    {
        return monster.Get(id, "colors");
    }

    public List<int> GetMonsterIdList()
    {
        // Ids come in dictionary order, not sorted.
        return new List<int>(monster.rows.Keys);
    }

    public string GetItemName(int id)
    {
        return item.Get(id, "name");
    }

    public int GetItemGrade(int id)
    {
        return item.Int(id, "grade");
    }

    public string GetItemSpriteName(int id)
    {
        return item.Get(id, "sprite");
    }

    public BlockMonster.Species GetItemSpecies(int id)
    {
        return System.Enum.Parse<BlockMonster.Species>(item.Get(id, "species"));
    }

    // Adds the item's stats to the given totals.
    public void GetItemStat(int id, ref int atk, ref int matk, ref int def, ref int mdef, ref int dex, ref int hp, ref int skill_power)
    {
        // Adds to the values passed in rather than setting them. BookPanel passes zeros, which
        // yields the item's own stats.
        atk += item.Int(id, "atk");
        matk += item.Int(id, "matk");
        def += item.Int(id, "def");
        mdef += item.Int(id, "mdef");
        dex += item.Int(id, "dex");
        hp += item.Int(id, "hp");
        skill_power += item.Int(id, "skill_power");
    }

    // The dungeon-areas the item drops in: x = dungeon, y = area ("3-2" gives (3, 2)).
    public List<Vector2> GetItemDrops(int id)
    {
        // "3-2;5-1" gives (3,2) and (5,1).
        return new List<string>(item.Get(id, "drops").Split(';')).ConvertAll(d => new Vector2(int.Parse(d.Split('-')[0]), int.Parse(d.Split('-')[1])));
    }

    public List<int> GetItemIdList()
    {
        // Every item in the table in dictionary order, unlike BMInventory's sorted list of owned
        // ids.
        return new List<int>(item.rows.Keys);
    }

    public string GetSkillName(int id)
    {
        return skill.Get(id, "name");
    }

    public string GetSkillDesc(int id)
    {
        return skill.Get(id, "desc");
    }

    public int GetSkillPower(int id)
    {
        return skill.Int(id, "power");
    }

    public string GetSkillSpriteName(int id)
    {
        return skill.Get(id, "sprite");
    }
}
