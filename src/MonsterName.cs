/*
 * Sets a label to name and level, adds +reinforce when above zero, and tints it by grade.
 */
using UnityEngine;

public class MonsterName : MonoBehaviour
{
    public void SetName(int grade, int level, string name, int reinforce)
    {
        UILabel label = GetComponent<UILabel>();
        label.text = name + " Lv." + level + (reinforce > 0 ? " +" + reinforce : "");
        label.color = GameProperty.GetGradeColor(grade);
    }
}
