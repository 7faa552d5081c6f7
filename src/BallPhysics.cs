/// <summary>
/// Fills a ten-level ball speed table when InitBallSpeedSystem runs. Level 0 is 5 and each level
/// adds 1.5, so level 9 is 18.5.
/// </summary>
public static class BallPhysics
{
    public static float[] speed_table;

    public static void InitBallSpeedSystem()
    {
        speed_table = new float[10];
        for (int level = 0; level < speed_table.Length; level++)
        {
            speed_table[level] = 5.0f + level * 1.5f;
        }
    }
}
