/*
 * Component that stores an integer keyId on the GameObject it is attached to.
 */
using UnityEngine;

public class KeyComponent : MonoBehaviour
{
    public int keyId;

    void Awake()
    {

        if (Application.isPlaying)
        {
        }
    }
	
}
