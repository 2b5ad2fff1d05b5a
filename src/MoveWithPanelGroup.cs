using UnityEngine;

public class MoveWithPanelGroup : MonoBehaviour {

    public GameObject target;
	// Use this for initialization
	void Start () {

        
	}
	
	// Update is called once per frame
	void Update () {
        // Follows the target's x scaled by 140/750, e.g. target x 750 gives 140. Own y and z are
        // kept.
        this.transform.position = new Vector3(target.transform.position.x * 140 / 750.0f,
            this.transform.position.y,
            this.transform.position.z);
	    
	}
}
