// Stands in for NGUI's NGUITools: the global UI sound volume.
public static class NGUITools { public static float soundVolume = 1; }
