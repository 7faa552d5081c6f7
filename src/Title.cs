/*
 * Title screen: shows loading progress capped at 100. Once EnableTouch has been called, a tap
 * hides the title and opens the lobby.
 */
using UnityEngine;

public class Title : MonoBehaviour
{
    int progress = 0;
    bool touch_enabled = false;

    public void AddLoadingProgress(int percent)
    {
        // Capped, so adding 70 then 50 gives 100, not 120, and GetRemainLoadingPercent then
        // returns 0.
        progress = Mathf.Min(progress + percent, 100);
        transform.Find("Progress").GetComponent<UILabel>().text = "Loading " + progress + "%";
        transform.Find("Bar").GetComponent<UISprite>().fillAmount = progress / 100.0f;
    }

    public int GetRemainLoadingPercent()
    {
        return 100 - progress;
    }

    public void EnableTouch()
    {
        touch_enabled = true;
        transform.Find("Touch").gameObject.SetActive(true);
    }

    void OnClick()
    {
        // Taps before EnableTouch are ignored.
        if (!touch_enabled)
        {
            return;
        }
        // Preload textures are dropped before the lobby opens.
        MonoSingleton<World>.instance.game_init.DisablePreLoadTexture();
        MonoSingleton<Panels>.instance.HidePanel("Panel_Title");
        MonoSingleton<Panels>.instance.ShowPanel("Panel_Lobby");
    }
}
