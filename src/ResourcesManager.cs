/*
 * Singleton wrapper around Unity's Resources. It loads assets by path, can instantiate the loaded
 * object as a GameObject, and can place that object at a given world position and rotation.
 */
using UnityEngine;

/// <summary>
/// 资源加载管理 单例
/// </summary>
public class ResourcesManager : Singleton<ResourcesManager>
{
    /// <summary>
    /// 从Resources加载资源
    /// </summary>
    public Object ResourcesLoad(string path)
    {
        return Resources.Load(path);
    }

    /// <summary>
    /// 从Resources加载并实例化
    /// </summary>
    public GameObject ResourcesLoadInstance(string path)
    {
        // The as-cast gives null when the instantiated object is not a GameObject.
        return Object.Instantiate(ResourcesLoad(path)) as GameObject;
    }

    public GameObject ResourcesLoadInstance(string path, Vector3 position, Quaternion rotation)
    {
        GameObject go = ResourcesLoadInstance(path);
        // Position and rotation are set in world space after instantiation.
        go.transform.position = position;
        go.transform.rotation = rotation;
        return go;
    }
}
