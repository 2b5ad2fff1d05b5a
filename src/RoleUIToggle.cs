/*
 * Pairs a toggle with its page prefab; ObjectUI is left for callers to fill.
 */
using UnityEngine;

public class RoleUIToggle
{
    public UIToggle Toggle;
    public GameObject Prefab;
    public GameObject ObjectUI;

    public RoleUIToggle(UIToggle toggle, GameObject prefab)
    {
        Toggle = toggle;
        Prefab = prefab;
    }
}
