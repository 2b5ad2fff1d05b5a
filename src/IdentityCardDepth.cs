/*
 * Swaps the draw depths of two UI textures while this object's Y rotation passes through odd
 * 90-degree bands, so the side turned to the viewer draws on top; Toggle starts a flip and End
 * settles the final order.
 */
using UnityEngine;

public class IdentityCardDepth : MonoBehaviour
{

	public UITexture texture_Identity;

	public UITexture texture_Bg;
	bool canChange=false;
	bool isPlay=false;

	bool isForward = true;

	void Update ()
	{
		if (!isPlay)
						return;
		int current;
		if (isForward)
			current = Mathf.FloorToInt (Mathf.Abs (transform.localRotation.eulerAngles.y));
		else
			current = Mathf.CeilToInt (Mathf.Abs (transform.localRotation.eulerAngles.y));
		// Angles from 90 to 179 and from 270 to 359 give an odd quotient. canChange allows one
		// swap each time the rotation enters such a band: at 95, 95/90 is 1, so the depths swap
		// once, and at 185 the flag is re-armed.
		if (current / 90 % 2 == 1) {
			if (canChange) {
					
				int temp=texture_Identity.depth;
				texture_Identity.depth=texture_Bg.depth;
				texture_Bg.depth=temp;
				canChange=false;
			
			}
		}
		else
		{
			canChange=true;
		}
	
	}

	public void Toggle ()
	{
		isForward = !isForward;
		isPlay = true;
	}
	public void End()
	{
		isPlay = false;
		int current ;
		current = Mathf.CeilToInt (Mathf.Abs (transform.localRotation.eulerAngles.y));
		int maxDepth = Mathf.Max (texture_Bg.depth, texture_Identity.depth);
		int minDepth = Mathf.Min (texture_Bg.depth, texture_Identity.depth);
		// At 180 degrees the background texture gets the higher depth.
		if(current%360==180)
		{
			texture_Bg.depth=maxDepth;
			texture_Identity.depth=minDepth;
		}
		else
		{
			texture_Bg.depth=minDepth;
			texture_Identity.depth=maxDepth;
		}
	}

}
