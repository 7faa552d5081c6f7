/*
 * Runs the game's top-level flow as a singleton. InitMain keeps the GameInit and its UI root
 * cameras, registers the scene cameras with the camera shaker, and preloads unless in editor or
 * viewer mode. StartDungeon, StartChallenge and NextStage all end in Play, which stores the
 * dungeon, area and challenge mode, runs the stage battle and opens the result panel with gold and
 * three random rewards. NextStage reads that stored state, so it follows an earlier Play.
 * StartViewer and StartEditor create every inventory block monster before opening their panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class World : MonoSingleton<World>
{
    public GameInit game_init;
    public Camera ui_root_camera;
    public Camera ui_root_2_camera;

    public void InitMain(GameInit init)
    {
        game_init = init;
        ui_root_camera = init.ui_root_camera;
        ui_root_2_camera = init.ui_root_2_camera;

        CameraShake camera_shake = Object.FindObjectOfType<CameraShake>();
        camera_shake.AddCamera(init.capture_camera.gameObject);
        camera_shake.AddCamera(init.main_ui_camera.gameObject);
        camera_shake.AddCamera(init.inven_camera.gameObject);
        camera_shake.AddCamera(init.left_1_camera.gameObject);
        camera_shake.AddCamera(init.right_2_camera.gameObject);
        camera_shake.AddCamera(init.gauge_camera.gameObject);
        camera_shake.AddCamera(init.effect_on_ui_camera.gameObject);
        // The UI root cameras go through AddUICamera, the shaker's separate entry point; the other
        // cameras use AddCamera.
        camera_shake.AddUICamera(init.ui_root_back_camera.gameObject);
        camera_shake.AddUICamera(ui_root_camera.gameObject);
        camera_shake.AddUICamera(ui_root_2_camera.gameObject);

        if (!init.editor_mode && !init.viewer_mode)
        {
            init.PreLoad();
        }
    }

    void CreateAllBlockMonsters()
    {
        List<InvenMonster> mon_data_list = MonoSingleton<BMInventory>.instance.GetTotalMonsterData();
        for (int i = 0; i < mon_data_list.Count; i++)
        {
            MonoSingleton<BMInventory>.instance.CreateInvenBlockMonster(mon_data_list[i], i);
        }
    }

    public class RewardItem
    {
        public RewardItemType type;
        public int id;
        public BlockType block_type;
        public int block_number;
    }

    /// <summary>
    /// Every Play call sets these fields. chal_gold adds up the gold from a challenge's won stages
    /// and is reset only by StartChallenge.
    /// </summary>
    public int dungeon, area, chal_gold;
    bool challenge;

    public void StartDungeon(int dungeon, int area)
    {
        Play(dungeon, area, false);
    }

    // Areas 1, 2, 3... of dungeon 1, gathering gold.
    public void StartChallenge()
    {
        chal_gold = 0;
        Play(1, 1, true);
    }

    public void NextStage(int step)
    {
        // Reuses the stored dungeon and mode, so a challenge keeps adding to chal_gold. For
        // example, after area 2, NextStage(1) plays area 3.
        Play(dungeon, area + step, challenge);
    }

    void Play(int d, int a, bool chal)
    {
        dungeon = d;
        area = a;
        challenge = chal;
        bool win = StageBattle.Play(d, a);
        if (chal && win)
            chal_gold += StageBattle.Gold(d, a);
        Panels panels = MonoSingleton<Panels>.instance;
        panels.HidePanel("Panel_Lobby");
        panels.ShowPanel("Panel_GameResult");
        // A challenge reports its running total. A normal run reports the stage's gold even when
        // win is false.
        panels.GetPanel("Panel_GameResult").GetComponent<GameResultPanel>().Show(win, chal ? chal_gold : StageBattle.Gold(d, a), chal, NewRewards());
    }

    public RewardItem[] NewRewards()
    {
        DataTable table = MonoSingleton<DataTable>.instance;
        RewardItem[] items = new RewardItem[3];
        for (int i = 0; i < 3; i++)
        {
            RewardItem r = items[i] = new RewardItem();
            // Integer Random.Range leaves out its maximum, so type is drawn from 0 to 8,
            // block_type from 0 to 2 and block_number from 1 to 5.
            r.type = (RewardItemType)Random.Range(0, 9);
            // Only the Monster type draws from monster ids; every other type draws from item ids.
            List<int> ids = r.type == RewardItemType.Monster ? table.GetMonsterIdList() : table.GetItemIdList();
            r.id = ids[Random.Range(0, ids.Count)];
            r.block_type = (BlockType)Random.Range(0, 3);
            r.block_number = Random.Range(1, 6);
        }
        return items;
    }

    public void StartViewer()
    {
        CreateAllBlockMonsters();
        MonoSingleton<Panels>.instance.GetPanel("Panel_MonsterView").GetComponent<MonsterViewPanel>().ShowMonsterViewPanel(0);
    }

    public void StartEditor()
    {
        CreateAllBlockMonsters();
        MonoSingleton<Panels>.instance.GetPanel("Panel_Customizing").GetComponent<CustomizingPanel>().ShowCustomizingPanel(0);
    }
}
