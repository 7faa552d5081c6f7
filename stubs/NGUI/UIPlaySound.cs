// Stands in for NGUI's UIPlaySound: plays a named clip at NGUITools.soundVolume (printed).
public class UIPlaySound : UnityEngine.MonoBehaviour
{
	public string audioClip;
	public void Play() { if (NGUITools.soundVolume > 0) UnityEngine.Debug.Log("sound " + audioClip); }
}
