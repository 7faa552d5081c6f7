using UnityEngine;

public class ExpGauge : MonoBehaviour
{
    // Level and exp text, and the fill of the exp gained within the current level.
    public void SetExp(int monster_id, int exp)
    {
        int level = GameProperty.GetLevel(exp);
        int from = GameProperty.GetExpForLevel(level);
        int need = GameProperty.GetExpForLevel(level + 1) - from;
        GetComponent<UILabel>().text = "Lv." + level + " " + (exp - from) + "/" + need;
        GetComponent<UISprite>().fillAmount = (exp - from) / (float)need;
    }
}
