// Stands in for the FingerGestures asset: its types only. There is no touch device here, so no finger is down and no gesture fires.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public interface IFingerList
	{
		int Count { get; }
	}

	private class NoFingers : IFingerList
	{
		public int Count { get { return 0; } }
	}

	private static readonly IFingerList touches = new NoFingers();

	/// <summary>The fingers touching the screen: none.</summary>
	public static IFingerList Touches
	{
		get { return touches; }
	}
}

public static class FingerGesturesExtensions
{
	/// <summary>Screen pixels to centimetres, at a desktop's 96 dots per inch.</summary>
	public static float Centimeters(this float pixels)
	{
		return pixels * 2.54f / 96f;
	}
}

public enum GestureRecognitionState
{
	Ready,
	Ended,
}

public class Gesture
{
	public GestureRecognitionState State;
}

public class DragGesture : Gesture
{
	public Vector2 DeltaMove;
}

public class PinchGesture : Gesture
{
	public float Delta;
}

public abstract class GestureRecognizer : MonoBehaviour
{
}

public abstract class GestureRecognizerTS<T> : GestureRecognizer where T : Gesture
{
}

public class DragRecognizer : GestureRecognizerTS<DragGesture>
{
}

public class PinchRecognizer : GestureRecognizerTS<PinchGesture>
{
}
