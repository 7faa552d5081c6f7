/*
 * Each call finds its named child afresh, so the prefab must keep children named Icon, Border and
 * Number.
 */
using UnityEngine;

/// <summary>
/// An item or reward icon: Icon sprite, Border sprite named after the grade, Number label.
/// </summary>
public class IconInfo : MonoBehaviour
{
    public void SetIcon(string sprite_name)
    {
        transform.Find("Icon").GetComponent<UISprite>().spriteName = sprite_name;
    }

    /// <summary>
    /// Looks up the item's sprite name in the data table, then passes it to the string overload.
    /// </summary>
    public void SetIcon(int item_id)
    {
        SetIcon(MonoSingleton<DataTable>.instance.GetItemSpriteName(item_id));
    }

    public void SetGrade(int grade)
    {
        // Grade 3, for example, selects the sprite border_grade3.
        transform.Find("Border").GetComponent<UISprite>().spriteName = "border_grade" + grade;
    }

    public void EnableBorder(bool enable)
    {
        // Deactivating leaves the sprite name untouched, so re-enabling shows the last grade set.
        transform.Find("Border").gameObject.SetActive(enable);
    }

    public void EnableNumber(bool enable)
    {
        transform.Find("Number").gameObject.SetActive(enable);
    }

    public void SetNumber(int number)
    {
        transform.Find("Number").GetComponent<UILabel>().text = number.ToString();
    }
}
