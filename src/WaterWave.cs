using UnityEngine;

/// <summary>
/// 摄像机水波纹屏幕特效，通过enabled开关（这里没有渲染，开关即全部）
/// </summary>
public class WaterWave : MonoBehaviour
{
}
