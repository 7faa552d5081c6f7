/*
 * Starts the game and warms up its assets. Awake sets up the managers and panels, scales the
 * cameras and initializes the battle cameras, sound and effects. It then either starts the World
 * in editor or viewer mode, filling the pools at once, or calls the normal InitMain. PreLoad runs
 * a coroutine that pre-renders fonts and maps, fills the object pools, creates effects and
 * inventory monsters, and reports progress to the title panel. It yields between steps so frames
 * keep drawing. DisablePreLoadTexture later frees the render target that the coroutine leaves on
 * the preload camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameInit : MonoBehaviour
{
    public bool show_debug_info = false;
    public bool editor_mode = false;
    public bool viewer_mode = false;
    public bool color_type_debug = false;

    public string player_name;
    public int player_level;
    public string enemy_name;
    public int enemy_level;

    public bool disable_skill_power_limit = false;
    public bool player_infinite_active_skill = false;
    public bool enemy_infinite_active_skill = false;
    public bool show_all_dungeons = false;
    public bool show_test_button = false;
    public bool dont_submit_score = false;

    public Transform ui_root_back;
    public Transform ui_root;
    public Transform ui_root_2;

    public Camera capture_camera;
    public Camera font_preload_camera;
    public Camera preload_camera;
    public Camera ui_root_back_camera;
    public Camera main_ui_camera;
    public Camera left_1_camera;
    public Camera right_2_camera;
    public Camera gauge_camera;
    public Camera inven_camera;
    public Camera ui_root_camera;
    public Camera canvas_camera;
    public Camera ui_root_2_camera;
    public Camera effect_on_ui_camera;
    public RenderTexture preload_rt = null;
    public RenderTexture dynamic_font_rt = null;

    public bool show_fps = true;
    public UILabel debug_str;

    void Awake()
    {
        // ApplicationManager is initialized first. Panels are loaded before the start panel is
        // shown.
        MonoSingleton<ApplicationManager>.instance.Initialize();

        MonoSingleton<Panels>.instance.LoadPanels(this);
        MonoSingleton<Panels>.instance.ShowStartPanel();

        Setting.AdjustUIResolution();
        Setting.Adjust3DResolution(capture_camera);
        Setting.Adjust3DResolution(main_ui_camera);
        Setting.Adjust3DResolution(effect_on_ui_camera);
        Setting.Adjust3DResolution(inven_camera);
        Setting.Adjust3DResolution(canvas_camera);
        Setting.Adjust3DResolution(left_1_camera);
        Setting.Adjust3DResolution(right_2_camera);
        Setting.Adjust3DResolution(gauge_camera);

        // The static BattleCamera fields must be assigned before Init is called through them.
        BattleCamera.left_1_camera = left_1_camera.GetComponent<BattleCamera>();
        BattleCamera.right_2_camera = right_2_camera.GetComponent<BattleCamera>();
        BattleCamera.left_1_camera.Init();
        BattleCamera.right_2_camera.Init();

        if (show_fps)
        {
            // The FPS display starts 10 pixels from the corner and is 75 by 50.
            MonoSingleton<HUDFPS>.instance.startRect = new Rect(10, 10, 75, 50);
        }

        BallPhysics.InitBallSpeedSystem();

        MonoSingleton<MySoundManager>.instance.Initialize();
        MonoSingleton<EffectManager>.instance.Initialize();

   
        // In editor or viewer mode the pools are filled here instead of by PreLoad. Background
        // objects are not recorded for preloading. Viewer wins if both flags are set. The return
        // skips the second InitMain below.
        if( editor_mode || viewer_mode)
        {
            MonoSingleton<PoolManager>.instance.InitGameObjectsFromMain();
            MonoSingleton<PoolManager>.instance.InitGameObjects();
            MonoSingleton<World>.instance.InitMain(this);

            BGRootGameObject.record_object_for_preload = false;
            if (viewer_mode == true)
            {
                MonoSingleton<World>.instance.StartViewer();
            }
            else
            {
                MonoSingleton<World>.instance.StartEditor();
            }
            return;
        }

        MonoSingleton<World>.instance.InitMain(this);
    }

    // Use this for initialization
    void Start()
    {
        MySoundManager.SetDefaultVolume();
    }

    public void PreLoad()
    {
        // With no preload camera assigned, nothing is preloaded and the title panel gets no
        // progress from here.
        if (preload_camera == null)
        {
            return;
        }

        StartCoroutine(PreLoadProcess());
    }


    IEnumerator PreLoadProcess()
    {
        // The preload panel is a sibling of the font camera under the same parent. Only its
        // InTitle part is shown.
        Transform preload_panel = font_preload_camera.transform.parent.Find("Panel_Preload");
        preload_panel.Find("InTitle").gameObject.SetActive(true);
        preload_panel.Find("InGame").gameObject.SetActive(false);
        preload_panel.Find("GIF").gameObject.SetActive(false);


        // The font camera renders once into a temporary screen-sized texture. The texture is
        // destroyed a frame later and RenderTexture.active is reset to null.
        font_preload_camera.gameObject.SetActive(true);

        dynamic_font_rt = new RenderTexture(Screen.width, Screen.height, 0);
        RenderTexture.active = dynamic_font_rt;
        font_preload_camera.targetTexture = dynamic_font_rt;

        yield return new WaitForSeconds(0.0f);
        font_preload_camera.Render();

        yield return new WaitForSeconds(0.0f);
        RenderTexture.active = null;
        font_preload_camera.gameObject.SetActive(false);
        font_preload_camera.targetTexture = null;
        Destroy(dynamic_font_rt);
        dynamic_font_rt = null;

        Title title_panel = MonoSingleton<Panels>.instance.GetPanel("Panel_Title").GetComponent<Title>();
        // Steps 5, 2 and 3 bring progress to 10 before the debris loop.
        title_panel.AddLoadingProgress(5);

        yield return new WaitForSeconds(0.0f);

        MonoSingleton<PoolManager>.instance.InitGameObjectsFromMain();
        title_panel.AddLoadingProgress(2);

        yield return new WaitForSeconds(0.0f);

        MonoSingleton<PoolManager>.instance.InitGameObjects();
        title_panel.AddLoadingProgress(3);
        
        yield return new WaitForSeconds(0.0f);

        List<GameObject> debris_list = new List<GameObject>();
        debris_list.Capacity = MonoSingleton<PoolManager>.instance.initial_block_pool_number;

        // Progress is added once per 200 blocks. With 1000 blocks, update_number is 5 and
        // percent_step is 80/5 = 16, giving 80 in total. With fewer than 200 blocks, no updates
        // happen in the loop and the step stays 10.
        int max_check_count = 200;
        int check_count = max_check_count;

        int update_number = MonoSingleton<PoolManager>.instance.initial_block_pool_number / max_check_count;
        int percent_step = 10;
        if (update_number > 0)
        {
            percent_step = 80 / update_number;
        }

        for (int i = 0; i < MonoSingleton<PoolManager>.instance.initial_block_pool_number; i++)
        {
            GameObject debris_object = MonoSingleton<PoolManager>.instance.NewObject("Block/DebrisBlock");
            Debris debris = debris_object.GetComponent<Debris>();
            if( i == 0 )
            {
                // One colour array, sized by the first debris mesh's vertex count, is assigned to
                // every debris mesh.
                Debris.mesh_colors = new Color32[debris.mesh_filter.mesh.vertices.Length];
            }
            debris.mesh_filter.mesh.colors32 = Debris.mesh_colors;
            // Every block is held out of the pool until all have been created. All are then
            // released together and one more step is added.
            debris_list.Add(debris_object);

            check_count--;
            if( check_count <= 0 )
            {
                check_count = max_check_count;
                title_panel.AddLoadingProgress(percent_step);
                yield return new WaitForSeconds(0.0f);
            }
        }

        for (int i = 0; i < debris_list.Count; i++)
        {
            GameObject debris_object = debris_list[i];
            MonoSingleton<PoolManager>.instance.ReleaseObject("Block/DebrisBlock", debris_object);
        }
        debris_list.Clear();
        title_panel.AddLoadingProgress(percent_step);

        yield return new WaitForSeconds(0.0f);


        preload_camera.gameObject.SetActive(true);

        // The preload camera renders into a 128 by 128 texture with a 16-bit depth buffer, and
        // this stays in place until DisablePreLoadTexture.
        preload_rt = new RenderTexture(128,128,16);
        RenderTexture.active = preload_rt;
        preload_camera.targetTexture = preload_rt;

        // Half of the remaining progress goes to the maps and half to the monsters. For example,
        // 10 remaining with 2 maps gives 10/2/2 = 2 per map.
        int remain_percent = title_panel.GetRemainLoadingPercent();
        int map_number = 2;
        percent_step = remain_percent / 2 / map_number;

        for (int i = 0; i < map_number; i++)
        {
            string map_name = "Map" + (i + 1).ToString();

            // Map1 and Map2 are loaded additively. After a frame, their recorded root objects are
            // moved to the camera's x and y with z kept, rendered once, then destroyed.
            Application.LoadLevelAdditive(map_name);

            yield return new WaitForSeconds(0.0f);

            foreach (GameObject root_obj in BGRootGameObject.object_list)
            {
                Vector3 pos = root_obj.transform.position;
                pos.x = preload_camera.transform.position.x;
                pos.y = preload_camera.transform.position.y;
                root_obj.transform.position = pos;
            }

            preload_camera.Render();

            foreach (GameObject root_obj in BGRootGameObject.object_list)
            {
                GameObject.Destroy(root_obj);
            }
            BGRootGameObject.object_list.Clear();
            title_panel.AddLoadingProgress(percent_step);

            yield return new WaitForSeconds(0.0f);
        }

        // Recording is turned off so later scene loads do not add to object_list.
        BGRootGameObject.object_list.Clear();
        BGRootGameObject.record_object_for_preload = false;


        Vector3 effect_pos = preload_camera.transform.position;
        // All effects are created at the camera position. A damage message is placed there with z
        // set to 0, kept for one frame, then returned to the pool.
        MonoSingleton<EffectManager>.instance.N_CreateAllEffect(effect_pos);

        GameObject msg_object = MonoSingleton<PoolManager>.instance.NewObject("SpritePrefabs/damage_msg");
        effect_pos = preload_camera.transform.position;
        effect_pos.z = 0.0f;
        msg_object.transform.position = effect_pos;

        yield return new WaitForSeconds(0.0f);

        MonoSingleton<PoolManager>.instance.ReleaseObject("SpritePrefabs/damage_msg", msg_object);



        List<InvenMonster> mon_data_list = MonoSingleton<BMInventory>.instance.GetTotalMonsterData();
        max_check_count = 2;
        check_count = max_check_count;

        if (mon_data_list.Count > 0)
        {
            // Progress is added every 2 monsters, and integer division truncates. For example, 10
            // remaining and 4 monsters give 10/2/4*2 = 2, added twice.
            percent_step = remain_percent / 2 / mon_data_list.Count * max_check_count;
        }
        for (int i = 0; i < mon_data_list.Count; i++)
        {
            InvenMonster mon_data = mon_data_list[i];
            MonoSingleton<BMInventory>.instance.CreateInvenBlockMonster(mon_data, i);

            check_count--;
            if (check_count <= 0)
            {
                check_count = max_check_count;
                title_panel.AddLoadingProgress(percent_step);
                yield return new WaitForSeconds(0.0f);
            }
        }

        int loaded = MonoSingleton<ApplicationManager>.instance.Load_LoadCheck();
        // When the stored flag is 1, it is reset to 0 and the custom data file is deleted if
        // present. Each block monster then writes its custom data again.
        if(loaded == 1)
        {
            MonoSingleton<ApplicationManager>.instance.Save_LoadCheck(0);

            if (ES2.Exists(ApplicationManager.custom_data_file_name) == true)
            {
                ES2.Delete(ApplicationManager.custom_data_file_name);
            }

            List<BlockMonster> block_monster_list = MonoSingleton<BMInventory>.instance.GetBlockMonsterList();
            for (int i = 0; i < block_monster_list.Count; i++)
            {
                BlockMonster block_monster = block_monster_list[i];
                block_monster.WriteCustomData();
            }
        }

        // A final 100 is added whatever progress has built up, and only then is touch enabled on
        // the title panel.
        title_panel.AddLoadingProgress(100);
        yield return new WaitForSeconds(0.0f);

        title_panel.EnableTouch();

        yield return 0;
    }

    /// <summary>
    /// Undoes the preload camera setup from PreLoadProcess. The target texture is detached before
    /// the texture is destroyed.
    /// </summary>
    public void DisablePreLoadTexture()
    {
        preload_camera.targetTexture = null;
        preload_camera.gameObject.SetActive(false);
        RenderTexture.active = null;
        Destroy(preload_rt);
        preload_rt = null;
    }
}
