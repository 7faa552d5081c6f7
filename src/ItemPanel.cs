using System.Collections.Generic;
using UnityEngine;

// Lists owned items (rows cloned from the first child). ChooseItem equips in the picker, else opens the monster list.
public class ItemPanel : MonoBehaviour
{
    bool for_equip;

    public void ShowItemPanel(UseItemType type, int n)
    {
        List(MonoSingleton<BMInventory>.instance.GetItemIdList(), false);
    }

    public void ShowItemPanelForEquip(BlockMonster bm, InvenMonster mon_data, int equip_from_inven_item_id)
    {
        MonoSingleton<Panels>.instance.HidePanel("Panel_MonsterView");
        List<int> ids = MonoSingleton<BMInventory>.instance.GetItemListFor(bm.species);
        // Opened to equip a chosen inventory item, the picker offers just that item while it is owned.
        bool owned = ids.Contains(equip_from_inven_item_id);
        List(ids.FindAll(id => !owned || id == equip_from_inven_item_id), true);
    }

    void List(List<int> ids, bool equip)
    {
        for_equip = equip;
        Util.ClearGrid(transform);
        foreach (int id in ids)
        {
            Util.AddRow(transform, id).GetComponent<UILabel>().text = MonoSingleton<DataTable>.instance.GetItemName(id) + " x" + MonoSingleton<BMInventory>.instance.GetItemCount(id);
        }
        MonoSingleton<Panels>.instance.ShowPanel("Panel_Item");
    }

    public void ChooseItem(int item_id)
    {
        Panels panels = MonoSingleton<Panels>.instance;
        panels.HidePanel("Panel_Item");
        if (for_equip)
        {
            // Not ShowPanel: PanelIsShown would forget the chosen slot.
            panels.GetPanel("Panel_MonsterView").SetActive(true);
            panels.GetPanel("Panel_MonsterView").GetComponent<MonsterViewPanel>().EquipSelected(item_id);
        }
        else
        {
            panels.GetPanel("Panel_Monster").GetComponent<MonsterPanel>().ShowMonsterInvenForEquip(item_id);
        }
    }

    public void OpenBook()
    {
        MonoSingleton<Panels>.instance.HidePanel("Panel_Item");
        MonoSingleton<Panels>.instance.GetPanel("Panel_Book").GetComponent<BookPanel>().ShowBookPanel();
    }
}
