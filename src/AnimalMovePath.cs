/*
 * Collects the child transforms of this object as waypoints and returns a random one whenever
 * asked.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalMovePath : MonoBehaviour
{
    private Transform[] points;

    void Start()
    {
        points = GetComponentsInChildren<Transform>();
        List<Transform> lst = new List<Transform>();
        for (int i = 0; i < points.Length; i++)
        {
            // GetComponentsInChildren also returns this object's own transform, so it is dropped
            // to keep only children.
            if (!points[i].Equals(transform))
            {
                lst.Add(points[i]);
            }
        }
        points = lst.ToArray();
    }


    public Transform GetPoint()
    {
        // The int overload excludes the upper bound, so any index from 0 to Length-1 can come
        // back; with no children the array is empty and indexing throws.
        return points[Random.Range(0, points.Length)];
    }
}
