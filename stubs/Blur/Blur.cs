// Stands in for the Blur image effect (a camera renderer effect): nothing is drawn here; its resources are always there.
using UnityEngine;

public class Blur : MonoBehaviour
{
	public bool CheckResources()
	{
		return true;
	}
}
