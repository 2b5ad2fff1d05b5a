/*
 * Spawns particle effects as children of one scene-persistent container and destroys each once it
 * reports it has finished. The lazily created single instance owns that container and a list of
 * live effect objects; each effect is added to the list when shown and removed when done.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ParticleManager  
{
    private static ParticleManager _instance;
    private GameObject gameObject;
    private List<GameObject> _listItems = null;
    private ParticleManager()
    {
        _listItems = new List<GameObject>();
        gameObject = new GameObject("ParticleManager");
        // The singleton outlives scenes, so its container must too.
        GameObject.DontDestroyOnLoad(gameObject);
    }

    public static ParticleManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ParticleManager();
            }
            return _instance;
        }
    }

    public void ShowParticle(string path, Vector3 pos, float delayTime = 0.0f, Action<ParticleItem> callFinish = null)
    {
        GameObject obj;
        // The name is the live count, so names can repeat once earlier effects are removed.
        obj = new GameObject(_listItems.Count.ToString());
        ParticleItem t = NGUITools.AddMissingComponent<ParticleItem>(obj);
        _listItems.Add(t.gameObject);
        t.transform.parent = gameObject.transform;
        // The caller's callback runs before removal, so the item still exists inside it.
        t.Initial(path, pos, o => { if (callFinish != null) callFinish(t); EventItemPlayFinish(o); }, delayTime);
    }

    private void EventItemPlayFinish(GameObject obj)
    {
        _listItems.Remove(obj);
        GameObject.Destroy(obj);
    }
}
