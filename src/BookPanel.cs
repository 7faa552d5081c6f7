/*
 * Awake builds one tab row per ButtonType from GradeAll through TypeMachine. ShowBookPanel fills
 * Grid with one row per item and its owned count, closes Desc and applies the filter. Tab clicks
 * store the chosen tab and filter again, which toggles item rows and highlights tabs. ClickItem
 * fills Desc with the item's name in its grade colour, its stats and one row per drop place; a
 * drop row can start that dungeon.
 */
using System.Collections.Generic;
using UnityEngine;
using ButtonType = BookButton.ButtonType;

// The item book: all items, filtered by a grade and a type (species) tab. Tabs, Grid and Desc/Drops are Util grids.
public class BookPanel : MonoBehaviour
{
    /// <summary>
    /// One grade tab and one type tab are chosen at any time.
    /// </summary>
    ButtonType grade_tab = ButtonType.GradeAll, type_tab = ButtonType.TypeAll;
    DataTable table => MonoSingleton<DataTable>.instance;

    void Awake()
    {
        for (ButtonType t = ButtonType.GradeAll; t <= ButtonType.TypeMachine; t++)
        {
            Util.AddRow(transform.Find("Tabs"), t).GetComponent<BookButton>().button_type = t;
        }
    }

    /// <summary>
    /// Skips each grid's first child, so only the rows that follow are returned.
    /// </summary>
    List<BookButton> Rows(string grid)
    {
        List<BookButton> rows = new();
        Transform t = transform.Find(grid);
        for (int i = 1; i < t.childCount; i++)
        {
            rows.Add(t.GetChild(i).GetComponent<BookButton>());
        }
        return rows;
    }

    public void ShowBookPanel()
    {
        Transform grid = transform.Find("Grid");
        Util.ClearGrid(grid);
        foreach (int id in table.GetItemIdList())
        {
            Util.AddRow(grid, id).GetComponent<BookButton>().SetItemInfo(id, MonoSingleton<BMInventory>.instance.GetItemCount(id));
        }
        DescClose();
        Filter();
        gameObject.SetActive(true);
    }

    void Filter()
    {
        // A grade of 0 shows every grade. A species below zero shows every species; otherwise
        // TypeHuman gives 0, which matches Species.Human.
        int grade = grade_tab - ButtonType.GradeAll, species = type_tab - ButtonType.TypeHuman;
        foreach (BookButton b in Rows("Grid"))
        {
            b.gameObject.SetActive((grade == 0 || table.GetItemGrade(b.item_id) == grade)
                && (species < 0 || (int)table.GetItemSpecies(b.item_id) == species));
        }
        foreach (BookButton tab in Rows("Tabs"))
        {
            // A tab is highlighted when it is the current grade tab or the current type tab.
            tab.Select(tab.button_type == grade_tab || tab.button_type == type_tab);
        }
    }

    public void ClickGradeTab(ButtonType type)
    {
        grade_tab = type;
        Filter();
    }

    public void ClickTypeTab(ButtonType type)
    {
        type_tab = type;
        Filter();
    }

    public void ClickItem(BookButton button)
    {
        foreach (BookButton b in Rows("Grid"))
        {
            // Only the clicked row stays selected.
            b.Select(b == button);
        }
        int id = button.item_id;
        Transform desc = transform.Find("Desc");
        UILabel name = desc.Find("Name").GetComponent<UILabel>();
        name.text = table.GetItemName(id);
        name.color = GameProperty.GetGradeColor(table.GetItemGrade(id));
        // Starts at zero because GetItemStat adds into the values.
        int[] s = new int[7];
        table.GetItemStat(id, ref s[0], ref s[1], ref s[2], ref s[3], ref s[4], ref s[5], ref s[6]);
        desc.Find("Stat").GetComponent<UILabel>().text = string.Format("ATK {0}\nMATK {1}\nDEF {2}\nMDEF {3}\nDEX {4}\nHP {5}\nSkill Power {6}", s[0], s[1], s[2], s[3], s[4], s[5], s[6]);
        Transform drops = desc.Find("Drops");
        Util.ClearGrid(drops);
        foreach (Vector2 d in table.GetItemDrops(id))
        {
            // Each row is named after its place, for example "3-2".
            Util.AddRow(drops, d.x + "-" + d.y).GetComponent<BookButton>().SetDungeonInfo((int)d.x, (int)d.y);
        }
        desc.gameObject.SetActive(true);
    }

    public void DescClose()
    {
        transform.Find("Desc").gameObject.SetActive(false);
    }

    public void GoDungeon(BookButton button)
    {
        // The book closes before the dungeon starts.
        Exit();
        MonoSingleton<World>.instance.StartDungeon(button.dungeon_num, button.area_num);
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }
}
