using System.Collections.Generic;
using UnityEngine;

// Lists the owned monsters (rows cloned from the first child); ChooseMonster opens one in the monster view.
public class MonsterPanel : MonoBehaviour
{
    public enum Mode
    {
        Normal,
        Equip
    }

    int item_id;

    public void ShowMonsterInven(Mode mode)
    {
        List(0);
    }

    // Only the monsters of the item's species, for equipping it.
    public void ShowMonsterInvenForEquip(int equip_item_id)
    {
        List(equip_item_id);
    }

    void List(int id)
    {
        item_id = id;
        DataTable table = MonoSingleton<DataTable>.instance;
        List<InvenMonster> list = MonoSingleton<BMInventory>.instance.GetTotalMonsterData();
        Util.ClearGrid(transform);
        for (int i = 0; i < list.Count; i++)
        {
            if (id == 0 || table.GetMonsterSpecies(list[i].id) == table.GetItemSpecies(id))
            {
                Util.AddRow(transform, i).GetComponent<UILabel>().text = table.GetMonsterName(list[i].id) + " Lv." + GameProperty.GetLevel(list[i].exp);
            }
        }
        MonoSingleton<Panels>.instance.ShowPanel("Panel_Monster");
    }

    public void ChooseMonster(int index)
    {
        MonoSingleton<Panels>.instance.HidePanel("Panel_Monster");
        MonoSingleton<Panels>.instance.GetPanel("Panel_MonsterView").GetComponent<MonsterViewPanel>().ShowMonsterViewPanel(index, item_id);
    }
}
