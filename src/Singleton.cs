/*
 * Lazily creates one shared instance of T through its parameterless constructor on first access to
 * Instance, using double-checked locking so that concurrent first calls still produce only one
 * instance.
 */
using UnityEngine;

/// <summary>
/// 单例类
/// </summary>
public class Singleton<T> where T : new()
{
    protected static T _instance;
    private static readonly object _lockObj = new object();
    /// <summary>
    /// 获取单例的实例
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_lockObj) {
                    if (_instance == null) {
                        _instance = new T();
                    }
                }
            }
            return _instance;
        }
    }
}
