/*
 * Spawns a particle effect after a delay and reports when it has finished. Initial stores the
 * position and callback, then starts DelayOnLoad. DelayOnLoad waits, instantiates the effect from
 * path under this object, and schedules PlayFinishEffect for the longest child duration. The
 * callback receives this GameObject. If loading fails, the error is logged and the callback fires
 * without further delay.
 */
using System.Collections;
using System;
using UnityEngine;

public class ParticleItem : MonoBehaviour
{
    private Action<GameObject> _eventFinish;
    private ParticleSystem _particle;
    private Vector3 _position;


    public void Initial(string path, Vector3 pos, Action<GameObject> callback, float delayTime)
    {
        _position = pos;
        _eventFinish = callback;
        StartCoroutine(DelayOnLoad(delayTime, path));
    }

    private IEnumerator DelayOnLoad(float time, string path)
    {
        yield return new WaitForSeconds(time);

        GameObject effect = ResourcesManager.Instance.ResourcesLoadInstance(path);
        if (effect == null)
        {
            GameDebug.LogError("  Load  Path  Error  " + path);
            StartCoroutine(PlayFinishEffect(0));
            yield break;
        }
        
        // The effect is parented first and then moved to the world position given to Initial.
        effect.transform.parent = gameObject.transform;
        effect.transform.position = _position;
        StartCoroutine(PlayFinishEffect(ParticleSystemLegth(effect.transform)));
    }

    /// <summary>
    /// Returns the longest main.duration among all ParticleSystems in the effect, or 0 when there
    /// are none. Example: durations 1.5 and 3 give 3.
    /// </summary>
    private float ParticleSystemLegth(Transform trans)
    {
        var list = trans.GetComponentsInChildren<ParticleSystem>();
        float time = 0;
        foreach (var item in list)
        {
            if (item.main.duration > time)
            {
                time = item.main.duration;
            }
        }
        return time;

    }

    private IEnumerator PlayFinishEffect(float time)
    {
        yield return new WaitForSeconds(time);
        if (_eventFinish != null)
        {
            _eventFinish(gameObject);
        }
    }
}
