// Stands in for iTween's iTweenPath component: a named list of points, found by its name while enabled.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	private static List<iTweenPath> paths = new List<iTweenPath>();

	private void OnEnable()
	{
		paths.Add(this);
	}

	private void OnDisable()
	{
		paths.Remove(this);
	}

	/// <summary>The points of the enabled path named requestedName (any case); null when there is none.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		foreach (iTweenPath path in paths)
		{
			if (path != null && string.Equals(path.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase))
				return path.nodes.ToArray();
		}
		Debug.Log("iTweenPath: no path named " + requestedName);
		return null;
	}
}
