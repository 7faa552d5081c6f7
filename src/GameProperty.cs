/*
 * Holds the game's tuning numbers and small rules: reward multipliers and amounts, grade colors,
 * block grade and name, reinforce cost and the level curve.
 */
using UnityEngine;

public static class GameProperty
{
    public static float Gold_A_Multiply = 1.0f;
    public static float Gold_B_Multiply = 1.5f;
    public static float Gold_C_Multiply = 2.0f;
    public static int Exp_A_Amount = 100;
    public static int Exp_B_Amount = 300;
    public static int Exp_C_Amount = 1000;

    static Color32[] grade_colors =
    {
        new Color32(255, 255, 255, 255), new Color32(120, 230, 90, 255), new Color32(80, 160, 255, 255),
        new Color32(200, 100, 255, 255), new Color32(255, 160, 40, 255)
    };

    public static Color GetGradeColor(int grade)
    {
        // Grades outside 1-5 are clamped first, so grade 0 gets the first color (white) and grade
        // 9 gets the fifth.
        return grade_colors[Mathf.Clamp(grade, 1, 5) - 1];
    }

    public static string GetUseItemSpriteName(UseItemType type)
    {
        return type.ToString().ToLower();
    }

    public static int GetBlockGrade(BlockType type)
    {
        // Grade rises by two per enum step: value 0 gives 1, value 2 gives 5.
        return (int)type * 2 + 1;
    }

    public static string GetBlockName(BlockType type)
    {
        return type + " Block";
    }

    // A physical attacker gets half its matk, a magic one half its atk.
    public static void AdjustATKMATK(BlockMonster bm, int atk, int matk, out int out_atk, out int out_matk)
    {
        out_atk = bm.attack_type == DamageType.Magic ? atk / 2 : atk;
        out_matk = bm.attack_type == DamageType.Physical ? matk / 2 : matk;
    }

    public static int GoldForReinforce(int reinforce_number)
    {
        // Cost rises 1000 per reinforce: number 0 costs 1000, number 4 costs 5000.
        return 1000 * (reinforce_number + 1);
    }

    public static int GetExpForLevel(int level)
    {
        // Total exp to reach a level: level 1 needs 0, level 2 needs 100, level 3 needs 300, level
        // 4 needs 600.
        return level * (level - 1) * 50;
    }

    public static int GetLevel(int exp)
    {
        int level = 1;
        // Climbs while the next threshold is met: exp 300 passes 100 and 300, stops at 600 and
        // gives level 3. Negative exp still yields 1.
        while (GetExpForLevel(level + 1) <= exp)
        {
            level++;
        }
        return level;
    }
}
