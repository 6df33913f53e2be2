using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds poolSize inactive copies of prefab under this object. The copies keep the prefab's name,
/// which the damage rules read.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public GameObject prefab;
    public int poolSize = 10;
    List<GameObject> pool = new List<GameObject>();

    void Awake()
    {
        for (int i = 0; i < poolSize; i++)
        {
            GameObject item = Instantiate(prefab, transform);
            item.name = prefab.name;
            item.SetActive(false);
            pool.Add(item);
        }
    }

    /// <summary>
    /// Hands out an inactive copy, or null when every copy is in use.
    /// </summary>
    public GameObject GetBulletObject()
    {
        foreach (GameObject item in pool)
        {
            if (!item.activeSelf)
                return item;
        }
        return null;
    }
}
