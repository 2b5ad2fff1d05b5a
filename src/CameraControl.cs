/*
 * Pans and zooms a camera from touch gestures, with smoothing. The gesture callbacks only store
 * the live drag or pinch. Update turns them into moves of the target idealPos, clamps it to the
 * moveArea box, rescales drag sensitivity by depth, and eases the real position toward it.
 * TeleportTo, FlyTo and Focus set the same target from code.
 */
using UnityEngine;

[RequireComponent(typeof(DragRecognizer))]
[RequireComponent(typeof(PinchRecognizer))]
public class CameraControl : MonoBehaviour
{

	Transform cachedTransform;

    public Transform zoomForward;
    public float sensitivity = 1;
    public float zoomSpeed = 5;
    public float smoothSpeed = 10;

	public BoxCollider moveArea;

	// the position we'd like to be in (maybe not quite there yet, because of smoothing)
	Vector3 idealPos;
    float zoomAmount;

	DragGesture dragGesture;
	PinchGesture pinchGesture;


	void Awake()
	{
		cachedTransform = transform;
	}

    void Start()
    {

    }


    public void Init()
    {
		// Until this runs, idealPos is the zero vector, so Update pulls the camera toward the
		// origin, clamped to moveArea.
		idealPos = cachedTransform.position;
    }


	void OnDrag( DragGesture gesture )
	{
		if( UICamera.isOverUI )
		{
			dragGesture = null;
			return;
		}

		if( FingerGestures.Touches.Count > 1)
		{
			dragGesture = null;
			return;
		}

		// the drag gesture only gets fed single finger movement
		dragGesture = gesture.State == GestureRecognitionState.Ended ? null : gesture;
	}


	void OnPinch( PinchGesture gesture )
	{
		if( UICamera.isOverUI )
		{
			pinchGesture = null;
			return;
		}

        pinchGesture = gesture.State == GestureRecognitionState.Ended ? null : gesture;
        zoomAmount = zoomSpeed * gesture.Delta.Centimeters();
	}


	void Update()
	{
		if( dragGesture != null && dragGesture.DeltaMove.SqrMagnitude() > 0 )
		{
            Vector2 deltaGesture = sensitivity * dragGesture.DeltaMove;
            // Only horizontal finger movement pans, along the camera's right axis, moving the
            // camera opposite to the finger.
            Vector3 deltaGestureTranform = deltaGesture.x * cachedTransform.right;
            idealPos -= deltaGestureTranform ; // for panning in local space
		}

        if (pinchGesture != null)
        {
            Vector3 amount = Vector3.zero;
            // In front of zoomForward the zoom runs along world forward, and behind it along
            // zoomForward's own forward axis; x is then zeroed so zooming never pans sideways.
            if (idealPos.z <= zoomForward.position.z)
            {
                amount = zoomAmount * -1 * Vector3.forward;
            }
            else
            {
                amount = zoomAmount * -1 * zoomForward.forward;
            }
            amount.x = 0;
            idealPos += amount;
            // Each pinch event's delta is applied once; held fingers send no new delta.
            zoomAmount = 0;
        }

        idealPos = ConstrainToMoveArea(idealPos);
        ChangeSensitivityByZ(idealPos);
		// Covers a fixed share of the remaining gap each frame: at 60 fps with smoothSpeed 10,
		// about a sixth.
		cachedTransform.position = Vector3.Lerp( cachedTransform.position, idealPos, Time.deltaTime * smoothSpeed );
	}


	// force the point onto the camera's current local XY plane
	public Vector3 ConstrainToPanningPlane( Vector3 p )
	{
		Vector3 lp = cachedTransform.InverseTransformPoint( p );
		lp.z = 0;
    	return cachedTransform.TransformPoint( lp );
	}


	public void TeleportTo( Vector3 worldPos )
	{
		// Setting both values skips the smoothing; clamping to moveArea waits for the next Update.
		cachedTransform.position = idealPos = ConstrainToPanningPlane(worldPos);
	}

	public void FlyTo( Vector3 worldPos )
	{
		// this will be done gradually in the Update method
		idealPos = ConstrainToPanningPlane( worldPos );
	}

    public Vector3 ConstrainToMoveArea (Vector3 p)
    {
        if (moveArea)
        {
            Vector3 min, max;
            min = moveArea.bounds.min;
            max = moveArea.bounds.max;
            p.x = Mathf.Clamp(p.x, min.x, max.x);
            p.y = Mathf.Clamp(p.y, min.y, max.y);
            p.z = Mathf.Clamp(p.z, min.z, max.z);
        }
        return p;
    }

    public void ChangeSensitivityByZ(Vector3 p)
    {
        if (moveArea)
        {
            Vector3 min, max;
            min = moveArea.bounds.min;
            max = moveArea.bounds.max;
            // At min.z the factor is 0.0055, at max.z it is 0.017, and at the midpoint 0.01125;
            // Mathf.Lerp clamps depths outside the box.
            sensitivity = Mathf.Lerp(0.0055f, 0.017f, (p.z - min.z) / (max.z - min.z));
        }

    }
    
    public void Focus (Vector3 targetPosition)
    {
        // Halts any iTween animation on this object so it won't fight the new target.
        iTween.Stop (this.gameObject);

        Vector3 min, max;
        min = moveArea.bounds.min;
        max = moveArea.bounds.max;
        
        idealPos.x = targetPosition.x;
        // Keeps the target's x but puts it at the box's top and far z limits.
        idealPos.y = max.y;
        idealPos.z = max.z;
        idealPos = ConstrainToMoveArea(idealPos);
        ChangeSensitivityByZ(idealPos);
    }
}
