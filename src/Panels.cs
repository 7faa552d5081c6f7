/*
 * Registry and helper for UI panels. LoadPanels collects every child named Panel_ under the three
 * UI roots into a dictionary and deactivates it; the other methods look panels up by that name.
 * LoadPanels must therefore run first, and an unknown name throws KeyNotFoundException. ShowPanel
 * activates a panel and sends it PanelIsShown. The class also runs the timed message, the OK and
 * OK/Cancel boxes (their callbacks kept in two shared fields), the loading screen and the item and
 * skill tooltips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Panels : MonoSingleton<Panels>
{
    Dictionary<string, GameObject> panel_dic = new Dictionary<string, GameObject>();
    Action ok_action;
    Action cancel_action;

    public void LoadPanels(GameInit game_init)
    {
        foreach (Transform ui_root in new Transform[] { game_init.ui_root_back, game_init.ui_root, game_init.ui_root_2 })
        {
            foreach (Transform child in ui_root)
            {
                if (child.name.StartsWith("Panel_"))
                {
                    // Assigning by index lets a later root's panel with the same name replace an
                    // earlier one instead of throwing.
                    panel_dic[child.name] = child.gameObject;
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    public GameObject GetPanel(string name)
    {
        return panel_dic[name];
    }

    public void ShowPanel(string name)
    {
        GameObject panel = panel_dic[name];
        panel.SetActive(true);
        // SendMessage requires a receiver by default, so a panel without PanelIsShown logs an
        // error.
        panel.SendMessage("PanelIsShown");
    }

    public void HidePanel(string name)
    {
        panel_dic[name].SetActive(false);
    }

    public void ShowStartPanel()
    {
        ShowPanel("Panel_Title");
    }

    UILabel Label(string panel, string label)
    {
        return panel_dic[panel].transform.Find(label).GetComponent<UILabel>();
    }

    public void Msg(string text)
    {
        Label("Panel_Msg", "Label").text = text;
        ShowPanel("Panel_Msg");
        // Stopping earlier coroutines restarts the 1.5 s timer, so a second Msg stays up its full
        // time. This also stops any other coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(HideMsg());
    }

    IEnumerator HideMsg()
    {
        yield return new WaitForSeconds(1.5f);
        HidePanel("Panel_Msg");
    }

    public void OkMsg(string text, Action ok = null)
    {
        Label("Panel_OkMsg", "Label").text = text;
        // Only ok_action is replaced here; a null ok still overwrites an earlier one.
        ok_action = ok;
        ShowPanel("Panel_OkMsg");
    }

    public void OkCancelMsg(string text, Action ok, Action cancel)
    {
        ShowOkCancel(text, ok, cancel, false);
    }

    public void GoldGemOkCancelMsg(string text, int gold, int gem, Action ok, Action cancel)
    {
        // Invariant culture gives comma groups: 1000 shows as 1,000.
        Label("Panel_OkCancel", "Cost").text = gold.ToString("N0", CultureInfo.InvariantCulture);
        ShowOkCancel(text, ok, cancel, true);
    }

    void ShowOkCancel(string text, Action ok, Action cancel, bool show_cost)
    {
        Label("Panel_OkCancel", "Label").text = text;
        // The Cost label shows only for the gold/gem variant.
        Label("Panel_OkCancel", "Cost").gameObject.SetActive(show_cost);
        ok_action = ok;
        cancel_action = cancel;
        ShowPanel("Panel_OkCancel");
    }

    public void OnOk()
    {
        CloseBox(ok_action);
    }

    public void OnCancel()
    {
        CloseBox(cancel_action);
    }

    // The callbacks are cleared before running, so a callback may open the next box.
    void CloseBox(Action action)
    {
        // Both boxes are hidden whichever one was open, so OnOk and OnCancel serve either box.
        HidePanel("Panel_OkMsg");
        HidePanel("Panel_OkCancel");
        ok_action = null;
        cancel_action = null;
        if (action != null)
        {
            action();
        }
    }

    public void ShowLoading(bool show_gif)
    {
        // The GIF child is switched each time, so a call without it hides one left on by an
        // earlier call.
        panel_dic["Panel_Loading"].transform.Find("GIF").gameObject.SetActive(show_gif);
        ShowPanel("Panel_Loading");
    }

    public void HideLoading()
    {
        HidePanel("Panel_Loading");
    }

    public void ShowItemTooltip(int item_id, Vector3 screen_pos)
    {
        DataTable table = MonoSingleton<DataTable>.instance;
        UILabel name_label = Label("Panel_ItemTooltip", "Name");
        name_label.text = table.GetItemName(item_id);
        name_label.color = GameProperty.GetGradeColor(table.GetItemGrade(item_id));
        // Seven stats in stat_names order. Zero stats are left out and the rest are signed, one
        // per line: 5 shows as +5 and -3 as -3.
        int[] stats = new int[7];
        table.GetItemStat(item_id, ref stats[0], ref stats[1], ref stats[2], ref stats[3], ref stats[4], ref stats[5], ref stats[6]);
        string[] stat_names = { "ATK", "MATK", "DEF", "MDEF", "DEX", "HP", "Skill Power" };
        string stat_text = "";
        for (int i = 0; i < stats.Length; i++)
        {
            if (stats[i] != 0)
            {
                stat_text += stat_names[i] + " " + stats[i].ToString("+0;-0") + "\n";
            }
        }
        // Drops the last newline; with no nonzero stat the text is empty.
        Label("Panel_ItemTooltip", "Stat").text = stat_text.TrimEnd('\n');
        // The screen point is mapped through the ui_root_2 camera, and its z is taken as distance
        // from that camera.
        panel_dic["Panel_ItemTooltip"].transform.position = MonoSingleton<World>.instance.ui_root_2_camera.ScreenToWorldPoint(screen_pos);
        ShowPanel("Panel_ItemTooltip");
    }

    public void HideItemTooltip()
    {
        HidePanel("Panel_ItemTooltip");
    }

    public void ShowSkillTooltip(int skill_id)
    {
        Label("Panel_SkillTooltip", "Name").text = MonoSingleton<DataTable>.instance.GetSkillName(skill_id);
        Label("Panel_SkillTooltip", "Desc").text = MonoSingleton<DataTable>.instance.GetSkillDesc(skill_id);
        ShowPanel("Panel_SkillTooltip");
    }

    public void HideSkillTooltip()
    {
        HidePanel("Panel_SkillTooltip");
    }
}
