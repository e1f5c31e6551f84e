using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pool entries (prefabs) of one group.
/// </summary>
[System.Serializable]
public class PoolGroup
{
    public GameObject[] pools;
}

/// <summary>
/// Keeps inactive instances of each group's pool entries for reuse.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool current;

    public PoolGroup[] groups;

    private Dictionary<GameObject, List<GameObject>> freeObjects = new Dictionary<GameObject, List<GameObject>>();

    private void Awake()
    {
        if (current == null) current = this;
    }

    /// <summary>
    /// A free, inactive instance; a new one when none is free. The caller activates it.
    /// </summary>
    public GameObject GetObject(int groupNum, int poolNum)
    {
        List<GameObject> _free = FreeList(groupNum, poolNum);
        if (_free.Count > 0)
        {
            GameObject _obj = _free[_free.Count - 1];
            _free.RemoveAt(_free.Count - 1);
            return _obj;
        }
        GameObject _new = Instantiate(groups[groupNum].pools[poolNum]);
        _new.SetActive(false);
        _new.transform.SetParent(transform);
        return _new;
    }

    /// <summary>
    /// Deactivates the instance and keeps it for reuse.
    /// </summary>
    public void PoolObject(int groupNum, GameObject obj, int poolNum)
    {
        obj.SetActive(false);
        obj.transform.SetParent(transform);
        FreeList(groupNum, poolNum).Add(obj);
    }

    private List<GameObject> FreeList(int groupNum, int poolNum)
    {
        GameObject _prefab = groups[groupNum].pools[poolNum];
        if (!freeObjects.ContainsKey(_prefab))
        {
            freeObjects[_prefab] = new List<GameObject>();
        }
        return freeObjects[_prefab];
    }
}
