/*
 * Builds a monster's in-scene form from its inventory entry. Init reads grade, species, attack
 * types and skills from DataTable. It takes the block colours from a custom saved string if one
 * exists, otherwise from the table, counts them per colour type, writes them into the mesh and
 * sets hp to full. Totals are the base stats plus equipment, recomputed by RefreshStat.
 * WriteCustomData saves the colours under the inventory index in the same format Init reads back.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockMonster : MonoBehaviour
{
    public enum Species
    {
        Human,
        Animal,
        Machine
    }

    public InvenMonster mon_data;
    public int inven_index;
    public int grade;
    public Species species;
    public DamageType attack_type;
    public DamageType rage_attack_type;
    public int tot_atk, tot_matk, tot_def, tot_mdef, tot_dex, tot_max_hp;
    int hp;
    public ColorType color_type;
    /// <summary>
    /// One count per ColorType, reset to zero in Init before the blocks are counted.
    /// </summary>
    public Dictionary<ColorType, int> color_type_sum = new Dictionary<ColorType, int>();
    public Color32[] block_colors;
    bool show_color_type;
    public List<int> skill_list;
    public List<int> skill_in_game = new List<int>();

    public int level { get { return GameProperty.GetLevel(mon_data.exp); } }
    public int org_atk { get { return mon_data.atk; } }
    public int org_matk { get { return mon_data.matk; } }
    public int org_def { get { return mon_data.def; } }
    public int org_mdef { get { return mon_data.mdef; } }
    public int org_dex { get { return mon_data.dex; } }
    public int org_max_hp { get { return mon_data.hp; } }

    string CustomDataPath()
    {
        // Keyed by inventory index, for example index 2 gives "custom_data.txt?tag=mon_2".
        return ApplicationManager.custom_data_file_name + "?tag=mon_" + inven_index;
    }

    // Needs a MeshFilter on the same object: its mesh shows one colour per block.
    public void Init(InvenMonster data, int index)
    {
        mon_data = data;
        inven_index = index;
        DataTable table = MonoSingleton<DataTable>.instance;
        grade = table.GetMonsterGrade(data.id);
        species = table.GetMonsterSpecies(data.id);
        attack_type = table.GetMonsterAttackType(data.id);
        rage_attack_type = table.GetMonsterRageAttackType(data.id);
        skill_list = table.GetMonsterSkills(data.id);
        string colors = ES2.Exists(CustomDataPath()) ? ES2.Load<string>(CustomDataPath()) : table.GetMonsterColors(data.id);
        block_colors = System.Array.ConvertAll(colors.Split(';'), hex =>
        {
            // "FF8000" gives 0xFF8000, which becomes r 255, g 128, b 0. The byte casts keep the
            // low eight bits, and alpha is always 255.
            int v = System.Convert.ToInt32(hex, 16);
            return new Color32((byte)(v >> 16), (byte)(v >> 8), (byte)v, 255);
        });
        foreach (ColorType type in System.Enum.GetValues<ColorType>())
        {
            color_type_sum[type] = 0;
        }
        foreach (Color32 c in block_colors)
        {
            color_type_sum[Util.GetColorType(c)]++;
        }
        color_type = Util.GetMonsterColorType(color_type_sum);
        show_color_type = false;
        GetComponent<MeshFilter>().mesh.colors32 = block_colors;
        RefreshStat();
        // Set after RefreshStat so hp starts at the total, including equipment.
        hp = tot_max_hp;
    }

    public void RefreshStat()
    {
        tot_atk = org_atk;
        tot_matk = org_matk;
        tot_def = org_def;
        tot_mdef = org_mdef;
        tot_dex = org_dex;
        tot_max_hp = org_max_hp;
        int skill_power = 0;
        // Skill power from items is collected but not kept here.
        mon_data.GetTotalItemStat(ref tot_atk, ref tot_matk, ref tot_def, ref tot_mdef, ref tot_dex, ref tot_max_hp, ref skill_power);
    }

    public string GetName()
    {
        return MonoSingleton<DataTable>.instance.GetMonsterName(mon_data.id);
    }

    public int GetHP()
    {
        return hp;
    }

    public void SetHP(int value)
    {
        hp = value;
    }

    // Switches the mesh between the block colours and each block's colour-type colour.
    public void ToggleColorType()
    {
        show_color_type = !show_color_type;
        // block_colors is never changed, so toggling again restores the original colours.
        GetComponent<MeshFilter>().mesh.colors32 = show_color_type
            ? System.Array.ConvertAll(block_colors, c => Util.ColorForColorType(Util.GetColorType(c)))
            : block_colors;
    }

    // Skills in table order while their summed power fits the monster's skill power.
    public void EstablishSkillsInGame()
    {
        skill_in_game.Clear();
        bool no_limit = MonoSingleton<World>.instance.game_init.disable_skill_power_limit;
        // With a limit of 10 and skill powers 4, 5, 3, the running sum goes 4, then 9, then 12. So
        // the first two skills are kept and the loop stops at the third. A later cheaper skill is
        // not tried after the stop.
        int limit = mon_data.GetTotalSkillPower();
        int power = 0;
        foreach (int skill_id in skill_list)
        {
            power += MonoSingleton<DataTable>.instance.GetSkillPower(skill_id);
            if (power > limit && !no_limit)
                break;
            skill_in_game.Add(skill_id);
        }
    }

    public void WriteCustomData()
    {
        // Written as RRGGBB separated by ';', dropping alpha.
        ES2.Save(string.Join(";", System.Array.ConvertAll(block_colors, c => c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2"))), CustomDataPath());
    }

    public void ShowMonster(bool in_battle)
    {
        gameObject.SetActive(true);
    }

    public void SetUITransform(int slot)
    {
        transform.parent = MonoSingleton<World>.instance.game_init.inven_camera.transform;
        // Slots are 200 units apart along x, at z 10 under the inventory camera.
        transform.localPosition = new Vector3(slot * 200, 0, 10);
        transform.localScale = Vector3.one;
    }
}
