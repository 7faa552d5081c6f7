/*
 * Opens the customizing panel for one inventory monster. It hides every block monster, shows that
 * one in the first UI slot and puts its name in this object's label.
 */
using UnityEngine;

public class CustomizingPanel : MonoBehaviour
{
    public void ShowCustomizingPanel(int inven_index)
    {
        MonoSingleton<Panels>.instance.ShowPanel("Panel_Customizing");
        BMInventory inventory = MonoSingleton<BMInventory>.instance;
        inventory.HideAllMonster();
        BlockMonster bm = inventory.GetBlockMonster(inven_index);
        bm.ShowMonster(false);
        bm.SetUITransform(0);
        GetComponent<UILabel>().text = bm.GetName();
    }
}
