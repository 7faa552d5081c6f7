/*
 * Owns the music AudioSource and sets music and effect volume to full or mute from the bgm and sfx
 * settings. Initialize must run first.
 */
using UnityEngine;

public class MySoundManager : MonoSingleton<MySoundManager>
{
    AudioSource bgm_source;

    public void Initialize()
    {
        bgm_source = gameObject.AddComponent<AudioSource>();
    }

    public static void SetDefaultVolume()
    {
        SetBGMVolume(ApplicationManager.GetSetting("bgm") ? 1 : 0);
        NGUITools.soundVolume = ApplicationManager.GetSetting("sfx") ? 1 : 0;
    }

    public static void SetBGMVolume(float volume)
    {
        instance.bgm_source.volume = volume;
    }
}
