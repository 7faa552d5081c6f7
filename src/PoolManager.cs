/*
 * Reuses GameObjects by keeping one stack of inactive instances per Resources path. NewObject pops
 * from the path's stack or instantiates the loaded prefab and activates it. ReleaseObject
 * deactivates the object and pushes it back, so a caller must release under the same path it
 * created with.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoSingleton<PoolManager>
{
    public int initial_block_pool_number = 1000;
    Dictionary<string, Stack<GameObject>> pools = new Dictionary<string, Stack<GameObject>>();

    Stack<GameObject> Pool(string path)
    {
        Stack<GameObject> pool;
        if (!pools.TryGetValue(path, out pool))
        {
            pool = new Stack<GameObject>();
            pools[path] = pool;
        }
        return pool;
    }

    public void InitGameObjectsFromMain()
    {
        Resources.Load<GameObject>("Block/DebrisBlock");
        Resources.Load<GameObject>("SpritePrefabs/damage_msg");
    }

    public void InitGameObjects()
    {
        foreach (string path in MonoSingleton<EffectManager>.instance.effect_paths)
        {
            List<GameObject> created = new List<GameObject>();
            // All three are created before any is released; otherwise each NewObject would pop the
            // one just pushed and the pool would hold only one.
            for (int i = 0; i < 3; i++)
            {
                created.Add(NewObject(path));
            }
            foreach (GameObject obj in created)
            {
                ReleaseObject(path, obj);
            }
        }
    }

    public GameObject NewObject(string path)
    {
        Stack<GameObject> pool = Pool(path);
        // A missing resource makes Resources.Load return null, and Instantiate then throws.
        GameObject obj = pool.Count > 0 ? pool.Pop() : Instantiate(Resources.Load<GameObject>(path));
        obj.SetActive(true);
        return obj;
    }

    public void ReleaseObject(string path, GameObject obj)
    {
        obj.SetActive(false);
        // Pushing the same object twice puts it in the stack twice.
        Pool(path).Push(obj);
    }
}
