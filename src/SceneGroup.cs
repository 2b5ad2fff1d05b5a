/*
 * Serializable pair of a focus camera and a day-night effect, so both can be assigned in the Unity
 * inspector as one group.
 */
using System;
using UnityEngine;

/// <summary>
/// 场景组（SceneRender中的主场景组/登录场景组）：焦点摄像机与昼夜效果
/// </summary>
[Serializable]
public class SceneGroup
{
    public Camera focusCamera;

    public DayAndNightEffect sceneEffect;
}
