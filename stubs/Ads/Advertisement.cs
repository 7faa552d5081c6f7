// Plain ad stand-in: plays no video and reports the ad as watched.
public static class Advertisement
{
    public static void Show(System.Action watched)
    {
        UnityEngine.Debug.Log("ad watched");
        watched();
    }
}
