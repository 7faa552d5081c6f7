using UnityEngine;

public static class Setting
{
    public static int screen_width = 1280;

    public static float DeviceHeightRatio()
    {
        return (float)Screen.height / Screen.width;
    }

    public static void AdjustUIResolution()
    {
        foreach (UIRoot root in UIRoot.list)
        {
            root.manualHeight = (int)(screen_width * DeviceHeightRatio());
        }
    }

    // The scenes are laid out for 1280x720; a taller or wider screen keeps the same visible width.
    public static void Adjust3DResolution(Camera cam)
    {
        float scale = DeviceHeightRatio() / 0.5625f;
        if (cam.orthographic)
        {
            cam.orthographicSize *= scale;
        }
        else
        {
            cam.fieldOfView = 2 * System.MathF.Atan(System.MathF.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2) * scale) * Mathf.Rad2Deg;
        }
    }
}
