/*
 * Empty virtual hooks for day and night effects; a subclass overrides only the phases it reacts
 * to, and the others do nothing.
 */
using UnityEngine;

/// <summary>
/// 昼夜效果基类，由DayAndNightEffect在各阶段调用
/// </summary>
public class DayNightEffectBase : MonoBehaviour
{
    public virtual void Init()
    {
    }

    public virtual void Morning()
    {
    }

    public virtual void Night()
    {
    }

    public virtual void ToMorning()
    {
    }

    public virtual void ToAfternoon()
    {
    }

    public virtual void ToNight()
    {
    }
}
