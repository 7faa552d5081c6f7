/*
 * Keeps the prefab paths of the effects, and uses the pool to place one instance of each effect at
 * a point. Each instance is handed straight back to its pool.
 */
using UnityEngine;

public class EffectManager : MonoSingleton<EffectManager>
{
    public string[] effect_paths;

    public void Initialize()
    {
        // Initialize has to run before N_CreateAllEffect or PoolManager.InitGameObjects loop over
        // this array, since until then it is null and the foreach throws.
        effect_paths = new string[] { "Effect/Hit", "Effect/Explosion", "Effect/Heal" };
    }

    public void N_CreateAllEffect(Vector3 pos)
    {
        foreach (string path in effect_paths)
        {
            GameObject effect = MonoSingleton<PoolManager>.instance.NewObject(path);
            effect.transform.position = pos;
            // Each effect is activated at pos and pushed back into its pool within the same call,
            // so it ends inactive and the pool for its path is not empty afterward.
            MonoSingleton<PoolManager>.instance.ReleaseObject(path, effect);
        }
    }
}
