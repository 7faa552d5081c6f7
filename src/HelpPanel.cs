/*
 * Fills the help panel's Text label with the localized help text and shows or hides Panel_Help
 * through Panels.
 */
using UnityEngine;

public class HelpPanel : MonoBehaviour
{
    public void ShowHelp()
    {
        transform.Find("Text").GetComponent<UILabel>().text = BMLocalize.GetText("HelpText");
        MonoSingleton<Panels>.instance.ShowPanel("Panel_Help");
    }

    public void Exit()
    {
        MonoSingleton<Panels>.instance.HidePanel("Panel_Help");
    }
}
