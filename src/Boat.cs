/*
 * Rocks the object using iTween, which rotates it linearly to endRotation in local space over 2
 * seconds and then ping-pongs back and forth indefinitely.
 */
using UnityEngine;

/// <summary>
/// 左右摆动的船
/// </summary>
public class Boat : MonoBehaviour 
{
    public Vector3 endRotation;

    void Start () 
    {
        iTween.RotateTo(gameObject, iTween.Hash(
            "rotation", endRotation,
            "time", 2f,
            "islocal", true,
            "easetype", iTween.EaseType.linear,
            "looptype", iTween.LoopType.pingPong));
    } 
}
