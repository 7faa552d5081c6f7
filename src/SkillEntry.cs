using UnityEngine;

public class SkillEntry : MonoBehaviour
{
    public int skill_id;

    // Rows are named after the skill; those the skill power leaves out of the game are greyed.
    public static void RefreshSkillGrid(Transform grid, BlockMonster bm, bool show_power, int total_skill_power)
    {
        DataTable table = MonoSingleton<DataTable>.instance;
        Util.ClearGrid(grid);
        foreach (int id in bm.skill_list)
        {
            Transform row = Util.AddRow(grid, id);
            row.GetComponent<SkillEntry>().skill_id = id;
            row.Find("Icon").GetComponent<UISprite>().spriteName = table.GetSkillSpriteName(id);
            UILabel label = row.GetComponent<UILabel>();
            label.text = table.GetSkillName(id) + (show_power ? " (" + table.GetSkillPower(id) + ")" : "");
            label.color = bm.skill_in_game.Contains(id) ? Color.white : Color.grey;
        }
    }
}
