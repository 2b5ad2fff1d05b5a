// Replacement of the NGUI kit's members that the game calls: NGUITools, NGUIMath, NGUIText.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state, bool compatibilityMode = true)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>Instantiates prefab under parent (local position 0, scale 1, parent's layer); a new empty child when prefab is null.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		// A null prefab gives a new empty child here, whereas NGUI hands the prefab straight to
		// Object.Instantiate, which in Unity throws ArgumentException for a null original.
		GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayer(child.gameObject, layer);
	}
}

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	/// <summary>Bounds, in relativeTo's space, of the active widgets under content (each widget's width/height around its pivot).</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>();
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in widgets)
		{
			if (!w.enabled) continue;
			Vector2 p = w.pivotOffset;
			float x0 = -p.x * w.width, x1 = x0 + w.width;
			float y0 = -p.y * w.height, y1 = y0 + w.height;
			Vector3[] corners = { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
			foreach (Vector3 c in corners)
			{
				Vector3 v = relativeTo.InverseTransformPoint(w.transform.TransformPoint(c));
				if (!any) { min = v; max = v; any = true; continue; }
				min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
				max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
			}
		}
		if (!any) return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds(0.5f * (min + max), max - min);
	}
}

public static class NGUIText
{
	public static Color tint = Color.white;
}
