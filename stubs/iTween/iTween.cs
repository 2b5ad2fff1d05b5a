// Stands in for the iTween asset (project-modified copy with AccelerateByFixTime and CompleteMethod): moves, rotates and fades over time in Update, then calls the completion.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public delegate void CompleteMethod();

	/// <summary>
	/// Only linear exists here, and no easetype argument is ever read, so every tween runs
	/// linearly. iTween defaults to easeOutExpo and applies the ease it is given.
	/// </summary>
	public enum EaseType { linear }

	/// <summary>
	/// Has no loop value, which iTween's LoopType includes.
	/// </summary>
	public enum LoopType { none, pingPong }

	private enum Kind { Move, Rotate, Audio }

	private Kind kind;
	private Hashtable args;
	private bool isLocal;
	private LoopType loopType = LoopType.none;
	private float duration = 1f;
	private float elapsed;
	private bool started;
	private bool stopped;
	private bool forward = true;

	// move / rotate
	private Vector3[] path;
	private Vector3 from;
	private Vector3 to;
	private float speed;

	// audio
	private AudioSource audioSource;
	private float fromVolume;
	private float toVolume;

	#region statics

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		// An odd trailing argument is simply dropped here, whereas iTween's Hash logs an error and
		// returns null for an odd count.
		for (int k = 0; k + 1 < args.Length; k += 2)
		{
			hash[args[k]] = args[k + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	/// <summary>Fades the AudioSource on target to volume over time seconds (at once when time is 0). Pitch is not changed.</summary>
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		iTween tween = Launch(target, Hash("time", time), Kind.Audio);
		tween.toVolume = volume;
	}

	/// <summary>Stops every tween on target.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	private static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind)
				old.Dispose();
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		if (args.Contains("looptype"))
			tween.loopType = (LoopType)args["looptype"];
		// No delay key is read anywhere, so a tween starts on its first Update. iTween waits out
		// the given delay before starting.
		if (args.Contains("time"))
			tween.duration = Convert.ToSingle(args["time"]);
		if (args.Contains("speed"))
			tween.speed = Convert.ToSingle(args["speed"]);
		return tween;
	}

	#endregion

	/// <summary>Speeds the running tween up so that it ends within time seconds from now.</summary>
	public void AccelerateByFixTime(float time)
	{
		if (!started)
			Begin();
		float remaining = duration - elapsed;
		if (remaining <= time || duration <= 0)
			return;
		float percentage = elapsed / duration;
		duration = time / (1 - percentage);
		elapsed = percentage * duration;
	}

	private void Begin()
	{
		started = true;
		switch (kind)
		{
			case Kind.Move:
				if (args.Contains("path"))
				{
					path = (Vector3[])args["path"];
					from = path[0];
					to = path[path.Length - 1];
				}
				else
				{
					from = isLocal ? transform.localPosition : transform.position;
					to = (Vector3)args["position"];
				}
				if (args.Contains("speed"))
					duration = PathLength() / speed;
				break;
			case Kind.Rotate:
				from = (isLocal ? transform.localRotation : transform.rotation).eulerAngles;
				to = (Vector3)args["rotation"];
				// the shortest way round for each angle
				to = new Vector3(from.x + ShortAngle(from.x, to.x), from.y + ShortAngle(from.y, to.y), from.z + ShortAngle(from.z, to.z));
				break;
			case Kind.Audio:
				audioSource = GetComponent<AudioSource>();
				fromVolume = audioSource.volume;
				break;
		}
	}

	private void Update()
	{
		if (stopped)
			return;
		if (!started)
			Begin();
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp(elapsed / duration, 0, 1) : 1;
		Apply(forward ? t : 1 - t);
		if (t < 1)
			return;
		if (loopType == LoopType.pingPong)
		{
			forward = !forward;
			elapsed = 0;
			return;
		}
		stopped = true;
		CallComplete();
		Dispose();
	}

	private void Apply(float t)
	{
		switch (kind)
		{
			case Kind.Move:
				Vector3 position = path != null ? PathPoint(t) : Vector3.Lerp(from, to, t);
				if (isLocal)
					transform.localPosition = position;
				else
					transform.position = position;
				break;
			case Kind.Rotate:
				Quaternion rotation = Quaternion.Euler(Vector3.Lerp(from, to, t));
				if (isLocal)
					transform.localRotation = rotation;
				else
					transform.rotation = rotation;
				break;
			case Kind.Audio:
				audioSource.volume = Mathf.Lerp(fromVolume, toVolume, t);
				break;
		}
	}

	private void CallComplete()
	{
		if (!args.Contains("oncomplete"))
			return;
		object complete = args["oncomplete"];
		CompleteMethod method = complete as CompleteMethod;
		if (method != null)
		{
			method();
			return;
		}
		// a method name, sent to oncompletetarget (this object by default)
		GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (args.Contains("oncompleteparams"))
			target.SendMessage((string)complete, args["oncompleteparams"]);
		else
			target.SendMessage((string)complete);
	}

	private void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	#region path

	private static float ShortAngle(float start, float end)
	{
		float delta = (end - start) % 360;
		if (delta > 180) delta -= 360;
		if (delta < -180) delta += 360;
		return delta;
	}

	private float PathLength()
	{
		if (path == null)
			return Vector3.Distance(from, to);
		float length = 0;
		for (int k = 1; k < path.Length; k++)
			length += Vector3.Distance(path[k - 1], path[k]);
		return length;
	}

	// a Catmull-Rom curve through the path's points, its ends repeated as control points
	private Vector3 PathPoint(float t)
	{
		int sections = path.Length - 1;
		if (sections < 1)
			return path[0];
		int current = Math.Min((int)(t * sections), sections - 1);
		float u = t * sections - current;
		Vector3 a = path[Math.Max(current - 1, 0)];
		Vector3 b = path[current];
		Vector3 c = path[current + 1];
		Vector3 d = path[Math.Min(current + 2, sections)];
		return 0.5f * ((u * u * u) * (-1f * a + 3f * b - 3f * c + d) + (u * u) * (2f * a - 5f * b + 4f * c - d) + u * (c - a) + 2f * b);
	}

	#endregion
}
