/*
 * Each frame, moves the object to the parent's world position plus offset. Without a parent it
 * stays where it is.
 */
using UnityEngine;

public class FollowPoint : MonoBehaviour 
{
    public GameObject parent;
    public Vector3 offset;

    void Update()
    {
        if (parent != null)
        {
            transform.position = parent.transform.position + offset;
        }
    }
}
