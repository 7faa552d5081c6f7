/*
 * Measures frame rate: counts frames and, once half a second or more has passed, sets fps to
 * frames over elapsed time and restarts the count.
 */
using UnityEngine;

public class HUDFPS : MonoSingleton<HUDFPS>
{
    public Rect startRect;
    public float fps;

    float elapsed = 0.0f;
    int frames = 0;

    void Update()
    {
        elapsed += Time.deltaTime;
        frames++;
        if (elapsed >= 0.5f)
        {
            fps = frames / elapsed;
            elapsed = 0.0f;
            frames = 0;
        }
    }
}
