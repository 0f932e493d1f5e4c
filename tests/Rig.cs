using UnityEngine;

/// <summary>Scene parts the tests share; call them inside a build action.</summary>
public static class Rig
{
    /// <summary>A pool object of that name holding howMany copies of prefab.</summary>
    public static ObjectPool Pool(string name, GameObject prefab, int howMany)
    {
        var pool = new GameObject(name).AddComponent<ObjectPool>();
        pool.Object = prefab;
        pool.HowMany = howMany;
        return pool;
    }
}
