/*
 * Adds each object that carries this component to a shared static list when it wakes, while
 * record_object_for_preload is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGRootGameObject : MonoBehaviour
{
    public static bool record_object_for_preload = true;
    public static List<GameObject> object_list = new List<GameObject>();

    void Awake()
    {
        if (record_object_for_preload)
        {
            object_list.Add(gameObject);
        }
    }
}
