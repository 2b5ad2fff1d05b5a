/*
 * Global, lazily created registry of modules, keyed by each module's type name string. Registering
 * a module that implements IUpdate also adds it to Game's update list. Unregistering releases the
 * module, removes that hook and drops the entry, so both lists stay in step when changes go
 * through this class.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModuleManager 
{
    private Dictionary<string, BaseObject> dicModulesData;

    private static ModuleManager instance;

    public ModuleManager()
    {
        dicModulesData = new Dictionary<string, BaseObject>();
    }


    public static ModuleManager Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ModuleManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Looks up by typeof(T).ToString(), so it finds a module only if it was registered under that
    /// exact type name. Returns null when the module is absent.
    /// </summary>
    public T GetModule<T>() where T : BaseObject
    {
        System.Type type = typeof(T);

        if (dicModulesData.ContainsKey(type.ToString()))
        {
            return dicModulesData[type.ToString()] as T;
        }

        return default(T);
    }

    public BaseObject GetModule(string key)
    {
        if (dicModulesData.ContainsKey(key))
        {
            return dicModulesData[key];
        }
        return null;
    }

    public void RegisterModule(BaseObject obj)
    {
        System.Type type = obj.GetType();
        string key = type.ToString();
        RegisterModule(key, obj);
    }

    public void RegisterModule(string key, BaseObject obj)
    {
        // A duplicate key is ignored, and the update hook is added only on the first registration.
        if(!dicModulesData.ContainsKey(key))
        {
            dicModulesData.Add(key, obj);

            // hook
            if (obj is IUpdate)
            {
                Game.Instance.RegisterUpdateObject(obj as IUpdate);
            }
        }
    }

    public void UnRegisterModule(string key)
    {
        if (dicModulesData.ContainsKey(key))
        {
            BaseObject obj = dicModulesData[key];
            obj.Release();

            // hook
            if (obj is IUpdate)
            {
                Game.Instance.UnRegisterUpdateObject(obj as IUpdate);
            }

            dicModulesData.Remove(key);
            obj = null;
        }
    }

    public void UnRegisterModule(BaseObject obj)
    {
        System.Type type = obj.GetType();
        string key = type.ToString();
        UnRegisterModule(key);
    }

    public void UnRegisterAllModule()
    {
        // The keys are copied first because UnRegisterModule removes entries, and removing from
        // the dictionary while enumerating it would throw.
        List<string> lstKey = new List<string>(dicModulesData.Keys);
        for (int i = 0; i < lstKey.Count; i++)
        {
            UnRegisterModule(lstKey[i]);
        }
        dicModulesData.Clear();
    }
}
