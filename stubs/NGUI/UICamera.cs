// Replacement of the NGUI kit's members that the game calls: UICamera (event delivery by message, press state, UI camera).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static List<UICamera> mList = new List<UICamera>();
	static HashSet<GameObject> mPressed = new HashSet<GameObject>();

	Camera mCam;

	/// <summary>No pointer device here, so the pointer is never over the UI.</summary>
	public static bool isOverUI
	{
		get { return false; }
	}

	/// <summary>The camera of the first enabled UICamera (Camera.main when there is none).</summary>
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < mList.Count; ++i)
				if (mList[i] != null) return mList[i].cachedCamera;
			return Camera.main;
		}
	}

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = GetComponent<Camera>();
			return mCam;
		}
	}

	protected virtual void OnEnable()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	protected virtual void OnDisable()
	{
		mList.Remove(this);
	}

	/// <summary>True between an "OnPress" true and "OnPress" false delivered to go through Notify.</summary>
	public static bool IsPressed(GameObject go)
	{
		return go != null && mPressed.Contains(go);
	}

	/// <summary>
	/// Delivers an NGUI event ("OnClick", "OnPress" with a bool, "OnDoubleClick", "OnDrag" with a Vector2, "OnDrop"...)
	/// to go like SendMessage: every MonoBehaviour on go that has a method of that name gets it, with obj as the
	/// argument when the method takes one. Nothing is delivered to an inactive object, one whose collider is disabled (NGUI's raycast
	/// would not hit it) or one whose UIButton is disabled.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return;
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;

		if (funcName == "OnPress")
		{
			if (obj is bool && (bool)obj) mPressed.Add(go);
			else mPressed.Remove(go);
		}

		go.SendMessage(funcName, obj);
	}
}
