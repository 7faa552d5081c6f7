/*
 * Shows one inventory monster in a detail panel with its name, species, attack types, stats and
 * equipment bonuses, skills, experience and four equipment slots. It also offers actions to equip
 * items, reinforce, customise and step through the inventory. The panel keeps only an inventory
 * index, plus an item id when it is opened for equipping from the inventory. Every refresh
 * re-reads the monster and its saved data from the BMInventory singleton by that index.
 * ShowMonsterViewPanel stores those values and asks Panels to show the panel; PanelIsShown then
 * runs Init once, followed by ShowProcess. A debug section copies colour tuning values between
 * Util's static fields and this panel's inspector fields, so they can be edited and the monster
 * rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class MonsterViewPanel : MonoBehaviour
{
    /// <summary>
    /// Looked up from the "MonsterName" child in Init, so it is null until Init has run.
    /// </summary>
    private MonsterName monster_name;
    public Transform skill_grid;
    public GameObject stat_window;
    public GameObject skill_window;
    public GameObject equip_window;
    /// <summary>
    /// Tracks whether the stat, skill and equip windows are visible. ShowProcess(true) and Info set
    /// it, and RefreshViewInfoButton reads it to pick the button text.
    /// </summary>
    bool show_info_window;
    /// <summary>
    /// The slot chosen in ItemEquip, which EquipSelected later reads for its equip_index.
    /// ShowProcess clears it on each refresh.
    /// </summary>
    private MonsterViewButton cur_equip_button;
    public Transform equip_item_grid;
    /// <summary>
    /// Filled by Init in the child order of equip_item_grid, so entry i shows equip_item_id_(i+1).
    /// RefreshEquipItem indexes entries 0 to 3, so the grid needs at least four children.
    /// </summary>
    List<MonsterViewButton> equip_buttons = new List<MonsterViewButton>();
    public Transform stat_grid;
    /// <summary>
    /// Stays -1 until ShowMonsterViewPanel sets it. LeftMon and RightMon change it while the panel
    /// is open.
    /// </summary>
    public int monster_inven_index = -1;
    public UILabel skill_power_label;
    public UILabel species_label;
    public UILabel attack_type_label;
    public UILabel rage_attack_type_label;
    public UISprite color_type_sprite;
    public Transform exp_info;
    /// <summary>
    /// A value above 0 means the panel was opened to equip this inventory item. In that mode the
    /// Menu is hidden, navigation stays within the same species, and Exit returns to the equip
    /// inventory view.
    /// </summary>
    int equip_from_inven_item_id;
    public UILabel view_info_button_label;
    public Transform color_type_debug;
    public UILabel color_percent_label;

    /// <summary>
    /// These tuning fields mirror the statics of the same names on Util. RefreshColorTypeInfo
    /// copies Util into them, and ReCreate writes them back.
    /// </summary>
    public float white_l; 
    public float black_l; 
    public float black_s;
    public float blue_black_l;
    public float blue_black_s;
    public float r1_h_min;
    public float r1_h_max;
    public float r2_h_min;
    public float r2_h_max;
    public float r_s;
    public float r_l;
    public float g_h_min;
    public float g_h_max;
    public float g_s;
    public float g_l;
    public float b_h_min;
    public float b_h_max;
    public float b_s;
    public float b_l;
    public float white_percent;
    public float black_percent;
    public float rgb_percent;

	// Use this for initialization
	void Start ()
    {
        Init();
	}
    /// <summary>
    /// Init is reached from both Start and PanelIsShown. Without this guard a second run would
    /// append every slot to equip_buttons again.
    /// </summary>
    bool inited = false;
    void Init()
    {
        if (inited) 
            return;
        inited = true;
        monster_name = transform.Find("MonsterName").GetComponent<MonsterName>();
        int index = 0;
        // Slot indices come from child order. For example, the third child gets equip_index 2,
        // which matches equip_item_id_3.
        foreach (Transform item_button in equip_item_grid)
        {
            equip_buttons.Add(item_button.GetComponent<MonsterViewButton>());
            item_button.GetComponent<MonsterViewButton>().equip_index = index;
            index ++;
        }
    }
    /// <summary>
    /// Passing true makes all three info windows visible again each time the panel is shown.
    /// </summary>
    void PanelIsShown()
    {
        Init();
        ShowProcess(true);
        RefreshViewInfoButton();
    }
    /// <summary>
    /// With show_info false, the window visibility is left as it is. LeftMon and RightMon rely on
    /// this so that the user's Info toggle survives a change of monster.
    /// </summary>
    void ShowProcess(bool show_info)
    {
        // Cleared so that a slot picked for the previous monster cannot receive an item for this
        // one.
        cur_equip_button = null;
        RefreshEquipItem();
        RefreshStat();
        if (show_info)
        {
            show_info_window = true;
            skill_window.SetActive(true);
            stat_window.SetActive(true);
            equip_window.SetActive(true);
        }
        // Every inventory monster is hidden first, so only the selected one is shown with the UI
        // transform.
        MonoSingleton<BMInventory>.instance.HideAllMonster();
        BlockMonster block_monster = MonoSingleton<BMInventory>.instance.GetBlockMonster(monster_inven_index);
        block_monster.ShowMonster(false);
        block_monster.SetUITransform(0);

        // The Menu child is hidden in equip-from-inventory mode and shown otherwise.
        if (equip_from_inven_item_id > 0)
        {
            transform.Find("Menu").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Menu").gameObject.SetActive(true);
        }

        // The colour debug section is shown and filled only when World's
        // game_init.color_type_debug flag is on.
        if (MonoSingleton<World>.instance.game_init.color_type_debug)
        {
            color_type_debug.gameObject.SetActive(true);
            RefreshColorTypeInfo();
        }
        else
        {
            color_type_debug.gameObject.SetActive(false);
        }
    }
    public void RefreshColorType()
    {
        BlockMonster block_monster = MonoSingleton<BMInventory>.instance.GetBlockMonster(monster_inven_index);
        color_type_sprite.spriteName = Util.SpriteNameForColorType(block_monster.color_type);
    }
    /// <summary>
    /// Skills are established before anything is read. Value labels show the org_ base stats, and
    /// HP shows current HP over org_max_hp. Add labels show the bonus: for atk and matk it is the
    /// adjusted total minus the base, for example an adjusted 65 against org_atk 50 gives "+15".
    /// The other bonuses come from InvenMonster's GetAdditional_ methods.
    /// </summary>
    void RefreshStat()
    {
        BlockMonster block_monster = MonoSingleton<BMInventory>.instance.GetBlockMonster(monster_inven_index);
        InvenMonster mon_data = MonoSingleton<BMInventory>.instance.GetMonsterData(monster_inven_index);
        block_monster.EstablishSkillsInGame();
        string mon_name = block_monster.GetName();
        int displayed_level = block_monster.level;
        int grade = block_monster.grade;
        int reinforce_number = mon_data.reinforce_number;
        monster_name.SetName(grade, displayed_level, mon_name, reinforce_number);
        // There is no default branch, so a species outside these three leaves the label text from
        // the last monster shown.
        switch (block_monster.species)
        {
            case BlockMonster.Species.Animal :
                species_label.text = "Animal Type";
                break;
            case BlockMonster.Species.Human :
                species_label.text = "Human Type";
                break;
            case BlockMonster.Species.Machine :
                species_label.text = "Machine type";
                break;
        }
        RefreshColorType();
        switch (block_monster.attack_type)
        {
            case DamageType.Physical :
                attack_type_label.text = "Physical";
                break;
            case DamageType.Magic :
                attack_type_label.text = "Magic";
                break;
            case DamageType.Both :
                attack_type_label.text = "Physical+Magic";
                break;
        }
        switch (block_monster.rage_attack_type)
        {
            case DamageType.Physical :
                rage_attack_type_label.text = "Physical";
                break;
            case DamageType.Magic :
                rage_attack_type_label.text = "Magic";
                break;
            case DamageType.Both :
                rage_attack_type_label.text = "Physical+Magic";
                break;
        }
        stat_grid.Find("atk").Find("value").GetComponent<UILabel>().text = block_monster.org_atk.ToString();
        stat_grid.Find("matk").Find("value").GetComponent<UILabel>().text = block_monster.org_matk.ToString();
        stat_grid.Find("def").Find("value").GetComponent<UILabel>().text = block_monster.org_def.ToString();
        stat_grid.Find("mdef").Find("value").GetComponent<UILabel>().text = block_monster.org_mdef.ToString();
        stat_grid.Find("dex").Find("value").GetComponent<UILabel>().text = block_monster.org_dex.ToString();
        stat_grid.Find("hp").Find("value").GetComponent<UILabel>().text = block_monster.GetHP().ToString() + "/" + block_monster.org_max_hp.ToString();
        int total_atk;
        int total_matk;
        // The tot_atk and tot_matk totals are passed through AdjustATKMATK, and its outputs, not
        // the raw totals, set the displayed bonuses.
        GameProperty.AdjustATKMATK(block_monster, block_monster.tot_atk, block_monster.tot_matk, out total_atk, out total_matk);
        int add_atk = total_atk - block_monster.org_atk;
        int add_matk = total_matk - block_monster.org_matk;

        SetAddValue(stat_grid.Find("atk").Find("add").GetComponent<UILabel>(), add_atk);
        SetAddValue(stat_grid.Find("matk").Find("add").GetComponent<UILabel>(), add_matk);
        SetAddValue(stat_grid.Find("def").Find("add").GetComponent<UILabel>(), mon_data.GetAdditional_DEF());
        SetAddValue(stat_grid.Find("mdef").Find("add").GetComponent<UILabel>(), mon_data.GetAdditional_MDEF());
        SetAddValue(stat_grid.Find("dex").Find("add").GetComponent<UILabel>(), mon_data.GetAdditional_DEX());
        SetAddValue(stat_grid.Find("hp").Find("add").GetComponent<UILabel>(), mon_data.GetAdditional_HP());
        int total_skill_power = mon_data.GetTotalSkillPower();
        skill_power_label.text = "Skill Power : "+ total_skill_power;
        // The same total skill power is shown in the label and passed to the skill grid refresh.
        SkillEntry.RefreshSkillGrid(skill_grid, block_monster, true, total_skill_power);

        exp_info.GetComponent<ExpGauge>().SetExp(mon_data.id, mon_data.exp);
    }
    /// <summary>
    /// A positive value shows "+" and the number in green. A negative value shows its own minus
    /// sign in red, for example -3 shows "-3". A zero value hides the label.
    /// </summary>
    void SetAddValue(UILabel add_label, int value)
    {
        // The label is reactivated first because the zero case hides it. Otherwise a label hidden
        // for one monster would stay hidden for the next.
        add_label.gameObject.SetActive(true);
        if (value > 0)
        {
            add_label.text = "+" + value.ToString(); 
            add_label.color = new Color32(170,255,150,255);
        }
        else if (value < 0)
        {
            add_label.text = value.ToString();
            add_label.color = new Color32(252, 91, 64, 255);
        }
        else
        {
            add_label.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// All slots are emptied first, then each slot whose id is above 0 is filled. An id of 0 or
    /// below means the slot stays empty.
    /// </summary>
    void RefreshEquipItem()
    {
        foreach (MonsterViewButton item_button in equip_buttons)
        {
            item_button.SetEmpty();
        }
        InvenMonster mon_data = MonoSingleton<BMInventory>.instance.GetMonsterData(monster_inven_index);
        if (mon_data.equip_item_id_1 > 0)
        {
            equip_buttons[0].SetItem(mon_data.equip_item_id_1);
        }
        if (mon_data.equip_item_id_2 > 0)
        {
            equip_buttons[1].SetItem(mon_data.equip_item_id_2);
        }
        if (mon_data.equip_item_id_3 > 0)
        {
            equip_buttons[2].SetItem(mon_data.equip_item_id_3);
        }
        if (mon_data.equip_item_id_4 > 0)
        {
            equip_buttons[3].SetItem(mon_data.equip_item_id_4);
        }
    }
    
	// Update is called once per frame
	void Update ()
    {
	}
    /// <summary>
    /// The tooltip is hidden before the panel closes so it does not stay on screen. The Monster
    /// panel then reopens in equip mode for the same item, or in Normal mode.
    /// </summary>
    public void Exit()
    {
        HideEquipItemDescription();
        MonoSingleton<Panels>.instance.HidePanel("Panel_MonsterView");
        if (equip_from_inven_item_id > 0)
            MonoSingleton<Panels>.instance.GetPanel("Panel_Monster").GetComponent<MonsterPanel>().ShowMonsterInvenForEquip(equip_from_inven_item_id);
        else
            MonoSingleton<Panels>.instance.GetPanel("Panel_Monster").GetComponent<MonsterPanel>().ShowMonsterInven(MonsterPanel.Mode.Normal);
    }
    /// <summary>
    /// An item_id of 0, the default, opens the normal view. Any positive id opens
    /// equip-from-inventory mode.
    /// </summary>
    public void ShowMonsterViewPanel(int inven_index, int item_id = 0)
    {
        monster_inven_index = inven_index;
        equip_from_inven_item_id = item_id;
        MonoSingleton<Panels>.instance.ShowPanel("Panel_MonsterView");
    }
    /// <summary>
    /// Hands the current inventory index to the Customizing panel after this panel is hidden.
    /// </summary>
    public void Customizing()
    {
        MonoSingleton<Panels>.instance.HidePanel("Panel_MonsterView");
        MonoSingleton<Panels>.instance.GetPanel("Panel_Customizing").GetComponent<CustomizingPanel>().ShowCustomizingPanel(monster_inven_index);
    }

    /// <summary>
    /// Reinforcing needs reinforce_number below 5 and all four slots filled, and the gold check is
    /// made only after the player confirms. On success the four items' stats are added permanently
    /// to the monster's base stats, and the slots are emptied.
    /// </summary>
    public void Reinforce()
    {
        InvenMonster mon_data = MonoSingleton<BMInventory>.instance.GetMonsterData(monster_inven_index);
        if (mon_data.reinforce_number >= 5)
        {
            MonoSingleton<Panels>.instance.Msg(BMLocalize.GetText("CantReinforceMore"));
            return;
        }
        if (!(mon_data.equip_item_id_1 > 0 && mon_data.equip_item_id_2 > 0 && mon_data.equip_item_id_3 > 0 && mon_data.equip_item_id_4 > 0))
        {
            MonoSingleton<Panels>.instance.Msg(BMLocalize.GetText("EquipAllItem"));
            return;
        }
        // The cost depends on the current reinforce count. The dialog is given 0 as its second
        // amount.
        int NeedGold = GameProperty.GoldForReinforce(mon_data.reinforce_number);
        MonoSingleton<Panels>.instance.GoldGemOkCancelMsg(BMLocalize.GetText("ReinforceMsg"), NeedGold, 0,
            () =>
            {
                if (MonoSingleton<Status>.instance.GetGold() < NeedGold)
                {
                    MonoSingleton<Panels>.instance.Msg(BMLocalize.GetText("NotEnoughGolds"));
                    return;
                }

                // The loading overlay covers the animation and is removed in the callback at 1
                // second.
                MonoSingleton<Panels>.instance.ShowLoading(false);
                // The timeline runs per slot as follows. From 0s each effect fades in over 0.3s.
                // At 0.8s the "Set" child shrinks to zero over 0.2s while the effect fades out
                // over 0.3s. At 1.0s the data changes are applied. At 1.1s the rotation is killed.
                Sequence mysequence = DOTween.Sequence();
                foreach (MonsterViewButton item_button in equip_buttons)
                {
                    Transform setTransform = item_button.transform.Find("Set");
                    Transform effect = item_button.transform.Find("Effect");
                    effect.transform.localRotation = Quaternion.identity;
                    UIWidget effect_widget = effect.GetComponent<UIWidget>();
                    effect_widget.alpha = 0;
                    // This looping rotation is not part of the sequence, so it is stopped
                    // separately with DOTween.Kill on the effect target at 1.1s.
                    effect.DOLocalRotate(new Vector3(0, 0, 360), 2.2f, RotateMode.FastBeyond360).SetLoops(-1);
                    mysequence.Insert(0, DOTween.To(() => effect_widget.alpha, x => effect_widget.alpha = x, 1, 0.3f));
                    mysequence.Insert(0.8f, setTransform.DOScale(Vector3.zero, 0.2f));
                    mysequence.Insert(0.8f, DOTween.To(() => effect_widget.alpha, x => effect_widget.alpha = x, 0, 0.3f));
                    mysequence.InsertCallback(1.1f, () => {
                        DOTween.Kill(effect);
                    });
                }
                // This runs at 1s, just as the Set children finish shrinking at 0.8 + 0.2s, so the
                // emptied slots are redrawn while they are invisible.
                mysequence.InsertCallback(1,
                    () =>
                    {
                        MonoSingleton<Panels>.instance.HideLoading();
                        MonoSingleton<Status>.instance.RemoveGold(NeedGold);
                        // Raising the count from 4 to 5, for example, makes the next Reinforce
                        // stop at the limit check.
                        mon_data.reinforce_number = mon_data.reinforce_number + 1;
                        int atk, matk, def, mdef, dex, hp;
                        // The six stat counters and the skill power counter start at zero, and ref
                        // arguments must be assigned before the call.
                        hp = dex = mdef = def = matk = atk = 0;
                        int item_skill_power = 0;
                        mon_data.GetTotalItemStat(ref atk, ref matk, ref def, ref mdef, ref dex, ref hp, ref item_skill_power);
                        mon_data.atk = mon_data.atk + atk;
                        mon_data.matk = mon_data.matk + matk;
                        mon_data.def = mon_data.def + def;
                        mon_data.mdef = mon_data.mdef + mdef;
                        mon_data.dex = mon_data.dex + dex;
                        mon_data.hp = mon_data.hp + hp;
                        // Slots are emptied only after GetTotalItemStat above, so the totals are
                        // read while all four items are still equipped.
                        mon_data.equip_item_id_1 = 0;
                        mon_data.equip_item_id_2 = 0;
                        mon_data.equip_item_id_3 = 0;
                        mon_data.equip_item_id_4 = 0;
                        RefreshEquipItem();
                        RefreshStat();
                        // Saved after the gold, stat and slot changes so they persist together.
                        MonoSingleton<BMInventory>.instance.SaveMonsterData();
                        MonoSingleton<Panels>.instance.Msg(BMLocalize.GetText("ReinforceSuccess"));
                        MyAchievement.UnlockFirstMonsterReinforce();
                    }
                    );

            }, null);
    }
    void ShowEquipItemDescription(int equip_item_id, Vector3 scr_pos)
    {
        MonoSingleton<Panels>.instance.ShowItemTooltip(equip_item_id, scr_pos);
    }
    void HideEquipItemDescription()
    {
        MonoSingleton<Panels>.instance.HideItemTooltip();
    }
    /// <summary>
    /// On press, an occupied slot shows the item tooltip at the button's screen position, projected
    /// through the UI root camera. An empty slot shows nothing. Release hides the tooltip.
    /// </summary>
    public void EquipItemPressed(MonsterViewButton item_button, bool is_pressed)
    {
        if (is_pressed)
        {
            InvenMonster mon_data = MonoSingleton<BMInventory>.instance.GetMonsterData(monster_inven_index);
            int item_id = item_button.GetEquipItemID(mon_data);
            if (item_id > 0)
            {
                Vector3 item_scr_pos = MonoSingleton<World>.instance.ui_root_camera.WorldToScreenPoint(item_button.transform.position);
                ShowEquipItemDescription(item_id, item_scr_pos);
            }
        }
        else
        {
            HideEquipItemDescription();
        }
    }

    /// <summary>
    /// Stops early when the inventory has no item for this monster's species. An occupied slot asks
    /// for confirmation first. cur_equip_button is set only when the item panel actually opens, so
    /// cancelling leaves it unchanged.
    /// </summary>
    public void ItemEquip(MonsterViewButton item_button)
    {
        BlockMonster block_monster = MonoSingleton<BMInventory>.instance.GetBlockMonster(monster_inven_index);
        if (!MonoSingleton<BMInventory>.instance.ExistItemFor(block_monster.species))
        {
            MonoSingleton<Panels>.instance.OkMsg(BMLocalize.GetText("NoItemToEquip"));
            return;
        }
        InvenMonster mon_data = MonoSingleton<BMInventory>.instance.GetMonsterData(monster_inven_index);
        int orginal_item_id = item_button.GetEquipItemID(mon_data);
        if (orginal_item_id > 0)
        {
            MonoSingleton<Panels>.instance.OkCancelMsg(BMLocalize.GetText("EquipItemAgain"), 
                ()=>
                {
                    cur_equip_button = item_button;
                    MonoSingleton<Panels>.instance.GetPanel("Panel_Item").GetComponent<ItemPanel>().ShowItemPanelForEquip(block_monster, mon_data, equip_from_inven_item_id);
                }, null);
        }
        else
        {
            cur_equip_button = item_button;
            MonoSingleton<Panels>.instance.GetPanel("Panel_Item").GetComponent<ItemPanel>().ShowItemPanelForEquip(block_monster, mon_data, equip_from_inven_item_id);
        }
    }

    /// <summary>
    /// Max HP is measured before and after EquipItem, and only an increase is added to current HP.
    /// For example, if max goes from 100 to 120 with current at 80, current becomes 100. A decrease
    /// leaves current HP as it was before the call to SetHP.
    /// </summary>
    public void EquipSelected(int item_id)
    {
        int item_index = cur_equip_button.equip_index;
        BlockMonster block_monster = MonoSingleton<BMInventory>.instance.GetBlockMonster(monster_inven_index);
        int before_total_hp = block_monster.tot_max_hp;
        MonoSingleton<BMInventory>.instance.EquipItem(monster_inven_index, item_index, item_id);
        int added_hp = block_monster.tot_max_hp - before_total_hp;
        int cur_monster_hp = block_monster.GetHP();
        if (added_hp > 0)
        {
            cur_monster_hp += added_hp;
        }
        block_monster.SetHP(cur_monster_hp);
        RefreshEquipItem();
        RefreshStat();
    }

    /// <summary>
    /// Flips show_info_window and sets all three windows to match, then updates the button text.
    /// </summary>
    public void Info(UILabel button_label)
    {
        if (show_info_window)
        {
            show_info_window = false;
            stat_window.SetActive(false);
            skill_window.SetActive(false);
            equip_window.SetActive(false);
            RefreshViewInfoButton();
        }
        else
        {
            show_info_window = true;
            stat_window.SetActive(true);
            skill_window.SetActive(true);
            equip_window.SetActive(true);
            RefreshViewInfoButton();
        }
    }
    /// <summary>
    /// Shows MonView_View while the windows are visible and MonView_Info while they are hidden.
    /// </summary>
    void RefreshViewInfoButton()
    {
        if (show_info_window)
        {
            view_info_button_label.text = BMLocalize.GetText("MonView_View"); 
        }
        else
        {
            view_info_button_label.text = BMLocalize.GetText("MonView_Info"); 
        }
    }
    /// <summary>
    /// In equip-from-inventory mode the next index is limited to the same species.
    /// ShowProcess(false) keeps the current window visibility.
    /// </summary>
    public void RightMon()
    {
        if (equip_from_inven_item_id > 0)
        {
            monster_inven_index = MonoSingleton<BMInventory>.instance.GetNextSameSpeciesIndex(monster_inven_index);
        }
        else
        {
            monster_inven_index = MonoSingleton<BMInventory>.instance.GetNextIndex(monster_inven_index);
        }
        ShowProcess(false);
    }
    public void LeftMon()
    {
        if (equip_from_inven_item_id > 0)
        {
            monster_inven_index = MonoSingleton<BMInventory>.instance.GetPrevSameSpeciesIndex(monster_inven_index);
        }
        else
        {
            monster_inven_index = MonoSingleton<BMInventory>.instance.GetPrevIndex(monster_inven_index);
        }
        ShowProcess(false);
    }

    /// <summary>
    /// Each colour's share is a count over the total times 100, truncated to an int. For example, 7
    /// of 30 gives 23.33, shown as 23, so the shown values can sum to less than 100. The Util
    /// thresholds are then pulled into the inspector fields.
    /// </summary>
    void RefreshColorTypeInfo()
    {
        BlockMonster block_monster = MonoSingleton<BMInventory>.instance.GetBlockMonster(monster_inven_index);
        int total = Util.TotalNumOfColorTypeNumbers(block_monster.color_type_sum);
        float ftotal = total;
        int red = (int)(block_monster.color_type_sum[ColorType.Red] / ftotal * 100);
        int green = (int)(block_monster.color_type_sum[ColorType.Green] / ftotal * 100);
        int blue = (int)(block_monster.color_type_sum[ColorType.Blue] / ftotal * 100);
        int white = (int)(block_monster.color_type_sum[ColorType.White] / ftotal * 100);   
        int black = (int)(block_monster.color_type_sum[ColorType.Black] / ftotal * 100);
        int grey = (int)(block_monster.color_type_sum[ColorType.Grey] / ftotal * 100);
        color_percent_label.text = "R : " + red + " , G : " + green + " , B : " + blue + " , Wh : " + white + " , Bk : " + black + " , Gr : " + grey;

        white_l = Util.white_l;
        black_l = Util.black_l;
        black_s = Util.black_s;
        blue_black_l = Util.blue_black_l; 
        blue_black_s = Util.blue_black_s;
        r1_h_min = Util.r1_h_min;
        r1_h_max = Util.r1_h_max;
        r2_h_min = Util.r2_h_min;
        r2_h_max = Util.r2_h_max;
        r_s = Util.r_s;
        r_l = Util.r_l;
        g_h_min = Util.g_h_min;
        g_h_max = Util.g_h_max;
        g_s = Util.g_s;
        g_l = Util.g_l;
        b_h_min = Util.b_h_min;
        b_h_max = Util.b_h_max;
        b_s = Util.b_s;
        b_l = Util.b_l;
        white_percent = Util.white_percent;
        black_percent = Util.black_percent;
        rgb_percent = Util.rgb_percent;
    }
    /// <summary>
    /// Asks the current monster to toggle its colour type display.
    /// </summary>
    public void ShowColorType()
    {
        BlockMonster block_monster = MonoSingleton<BMInventory>.instance.GetBlockMonster(monster_inven_index);
        block_monster.ToggleColorType();
    }
    /// <summary>
    /// Util is updated before ReCreateMonster so the rebuilt monster uses the edited values. The
    /// debug text and stats are then refreshed from the result.
    /// </summary>
    public void ReCreate()
    {
        Util.white_l = white_l;
        Util.black_l = black_l;
        Util.black_s = black_s;
        Util.blue_black_l = blue_black_l; 
        Util.blue_black_s = blue_black_s;
        Util.r1_h_min = r1_h_min;
        Util.r1_h_max = r1_h_max;
        Util.r2_h_min = r2_h_min;
        Util.r2_h_max = r2_h_max;
        Util.r_s = r_s;
        Util.r_l = r_l;
        Util.g_h_min = g_h_min;
        Util.g_h_max = g_h_max;
        Util.g_s = g_s;
        Util.g_l = g_l;
        Util.b_h_min = b_h_min;
        Util.b_h_max = b_h_max;
        Util.b_s = b_s;
        Util.b_l = b_l;
        Util.white_percent = white_percent;
        Util.black_percent = black_percent;
        Util.rgb_percent = rgb_percent;
        MonoSingleton<BMInventory>.instance.ReCreateMonster(monster_inven_index);
        RefreshColorTypeInfo();
        RefreshStat();
    }
}
