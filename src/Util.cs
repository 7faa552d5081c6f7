/*
 * Shared helpers. GetColorType classifies a color as white, black, red, green, blue or grey from
 * its hue, saturation and lightness; GetMonsterColorType picks a monster's type from counts per
 * type, both using the tunable thresholds below. Other helpers map types to sprite names and
 * colors, vibrate when the setting allows, and build list grids from a template row.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Util
{
    // Hue in degrees (0-360), saturation and lightness 0-1, the percents 0-100.
    public static float white_l = 0.85f;
    public static float black_l = 0.15f;
    public static float black_s = 0.12f;
    public static float blue_black_l = 0.3f;
    public static float blue_black_s = 0.5f;
    public static float r1_h_min = 0;
    public static float r1_h_max = 20;
    public static float r2_h_min = 330;
    public static float r2_h_max = 360;
    public static float r_s = 0.3f;
    public static float r_l = 0.2f;
    public static float g_h_min = 70;
    public static float g_h_max = 170;
    public static float g_s = 0.25f;
    public static float g_l = 0.2f;
    public static float b_h_min = 190;
    public static float b_h_max = 260;
    public static float b_s = 0.25f;
    public static float b_l = 0.2f;
    public static float white_percent = 50;
    public static float black_percent = 50;
    /// <summary>
    /// Share that the largest of red, green and blue must reach for a monster to take that color.
    /// </summary>
    public static float rgb_percent = 40;

    /// <summary>
    /// ColorForColorType indexes this by the enum's integer value, so entry n is the color for
    /// value n.
    /// </summary>
    static Color32[] type_colors =
    {
        new Color32(255, 0, 0, 255), new Color32(0, 255, 0, 255), new Color32(0, 0, 255, 255),
        new Color32(255, 255, 255, 255), new Color32(0, 0, 0, 255), new Color32(128, 128, 128, 255)
    };

    public static ColorType GetColorType(Color32 c)
    {
        float r = c.r / 255f, g = c.g / 255f, b = c.b / 255f;
        float max = Mathf.Max(r, Mathf.Max(g, b)), min = Mathf.Min(r, Mathf.Min(g, b));
        float l = (max + min) / 2;
        float d = max - min;
        // Standard HSL. For (255,0,0): max 1, min 0, l 0.5, s 1, h 0, which lands in the red hue
        // range with s at least 0.3 and l at least 0.2, so the result is Red.
        float s = d == 0 ? 0 : d / (1 - Mathf.Abs(2 * l - 1));
        float h = d == 0 ? 0 : max == r ? 60 * ((g - b) / d) : max == g ? 60 * ((b - r) / d + 2) : 60 * ((r - g) / d + 4);
        // A negative hue wraps: (255,0,51) gives -12, then 348, inside the 330-360 red range.
        if (h < 0)
            h += 360;
        bool blue_hue = h >= b_h_min && h <= b_h_max;
        // Tests run in order: white before black before the hues, and grey as fallback. A dark,
        // weakly saturated blue counts as Black before the Blue test is reached.
        if (l >= white_l)
            return ColorType.White;
        if (l <= black_l || (s <= black_s && l < 0.5f) || (blue_hue && l <= blue_black_l && s <= blue_black_s))
            return ColorType.Black;
        if (((h >= r1_h_min && h <= r1_h_max) || (h >= r2_h_min && h <= r2_h_max)) && s >= r_s && l >= r_l)
            return ColorType.Red;
        if (h >= g_h_min && h <= g_h_max && s >= g_s && l >= g_l)
            return ColorType.Green;
        if (blue_hue && s >= b_s && l >= b_l)
            return ColorType.Blue;
        return ColorType.Grey;
    }

    public static ColorType GetMonsterColorType(Dictionary<ColorType, int> sum)
    {
        // Dividing by 100 makes sum/total a percent: 60 white of 100 gives 60, at least 50, so the
        // result is White. With all counts zero, 0/0 is NaN, every test fails and Grey comes back.
        // sum must hold the White, Black, Red, Green and Blue keys.
        float total = TotalNumOfColorTypeNumbers(sum) / 100f;
        if (sum[ColorType.White] / total >= white_percent)
            return ColorType.White;
        if (sum[ColorType.Black] / total >= black_percent)
            return ColorType.Black;
        // Only a strictly larger count replaces best, so ties keep the earlier of red, green,
        // blue.
        ColorType best = ColorType.Red;
        if (sum[ColorType.Green] > sum[best])
            best = ColorType.Green;
        if (sum[ColorType.Blue] > sum[best])
            best = ColorType.Blue;
        return sum[best] / total >= rgb_percent ? best : ColorType.Grey;
    }

    public static int TotalNumOfColorTypeNumbers(Dictionary<ColorType, int> sum)
    {
        int total = 0;
        foreach (int n in sum.Values)
        {
            total += n;
        }
        return total;
    }

    public static string SpriteNameForColorType(ColorType type)
    {
        return "color_" + type.ToString().ToLower();
    }

    public static Color32 ColorForColorType(ColorType type)
    {
        return type_colors[(int)type];
    }

    public static void Vibrate(long ms)
    {
        if (ApplicationManager.GetSetting("vibration"))
        {
            Vibrator.Vibrate(ms);
        }
    }

    // A list grid's first child is the inactive row template: ClearGrid drops the rows, AddRow clones one.
    public static void ClearGrid(Transform grid)
    {
        // Stops before index 0 to keep the template. Destroy takes effect at the end of the frame,
        // so the old rows still count as children until then.
        for (int i = grid.childCount - 1; i > 0; i--)
        {
            Object.Destroy(grid.GetChild(i).gameObject);
        }
    }

    public static Transform AddRow(Transform grid, object name)
    {
        // The clone is activated, so the template itself can stay inactive.
        Transform row = Object.Instantiate(grid.GetChild(0).gameObject).transform;
        // Assigning parent keeps the clone's world position, rotation and scale.
        row.parent = grid;
        row.name = name.ToString();
        row.gameObject.SetActive(true);
        return row;
    }

    public static void SetLocalPosX(Transform t, float x)
    {
        // localPosition returns a Vector3 struct copy, so it is changed and assigned back.
        Vector3 pos = t.localPosition;
        pos.x = x;
        t.localPosition = pos;
    }
}
