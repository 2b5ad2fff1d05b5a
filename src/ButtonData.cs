/*
 * Component that stores an integer buttonId, which UIExtraManager copies into ButtonScript.
 */
using UnityEngine;

public class ButtonData : MonoBehaviour
{
    public int buttonId;

    void Awake()
    {   
    }

    void Start ()
    {
        
	}
	
}
