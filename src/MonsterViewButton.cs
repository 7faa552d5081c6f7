using UnityEngine;

// An equip slot of the monster view: child Set (an IconInfo) shows the item, child Effect glows on reinforce.
public class MonsterViewButton : MonoBehaviour
{
    public int equip_index;

    public void SetEmpty()
    {
        transform.Find("Set").gameObject.SetActive(false);
    }

    public void SetItem(int item_id)
    {
        Transform set = transform.Find("Set");
        set.gameObject.SetActive(true);
        set.localScale = Vector3.one;
        set.GetComponent<IconInfo>().SetIcon(item_id);
    }

    public int GetEquipItemID(InvenMonster mon_data)
    {
        return mon_data.GetEquipItemIds()[equip_index];
    }

    MonsterViewPanel Panel()
    {
        return transform.parent.parent.GetComponent<MonsterViewPanel>();
    }

    void OnClick()
    {
        Panel().ItemEquip(this);
    }

    void OnPress(bool is_pressed)
    {
        Panel().EquipItemPressed(this, is_pressed);
    }
}
