/*
 * Static helpers shared by gameplay and menus: easing curves, touch picking by raycasting from a
 * screen point through the main camera, an in-place list shuffle, and coroutines that tween a
 * position or wait. The raycast helpers test up to 10000 units along the ray and resolve
 * overlapping hits by world z, treating the lower z as nearer.
 */
using UnityEngine;
using System.Collections;

public class GameMaths : MonoBehaviour
{
	//
	// Maths
	//
	public static float SmoothStep(float inTime)
	{
		inTime = Mathf.Clamp(inTime, 0, 1);
		
		// Cubic 3t² - 2t³ on t clamped to 0..1: 0 maps to 0, 0.5 to 0.5 and 1 to 1, with zero
		// slope at both ends.
		return((3.0f * inTime * inTime) - (2.0f * inTime * inTime * inTime));
	}
	
	public static float SmoothStepBulge(float inTime, float inBulgeDuration, float inBulge)
	{
		inTime = Mathf.Clamp(inTime, 0, 1);
		
		// The first part eases up to 1 + inBulge and the last inBulgeDuration fraction eases back
		// down to 1. With duration 0.2 and bulge 0.1: t = 0.4 gives SmoothStep(0.5) * 1.1 = 0.55,
		// t = 0.8 reaches 1.1, and t = 1 returns 1.
		if(inTime < 1.0f - inBulgeDuration)
		{
			float tBulge = 1.0f + inBulge;
			return(SmoothStep(inTime / (1.0f - inBulgeDuration)) * tBulge);
		}
		
		float tTime = (inTime - (1.0f - inBulgeDuration)) / inBulgeDuration;
		return(1.0f + ((1.0f - SmoothStep(tTime)) * inBulge));
	}

	
	//
	//Input Helper methods
	//
	public static Ray ScreenPointToRay(Vector3 inPosition)
	{
        Vector3 tViewPortPosition = Camera.main.ScreenToViewportPoint(inPosition); 
        return Camera.main.ViewportPointToRay(tViewPortPosition);
	}
	
	public static bool IsInputColliding(Vector3 inInputPosition, GameObject inGameObject)
	{
		if(inGameObject != null)
		{
			Ray tRay = ScreenPointToRay(inInputPosition);
			
			RaycastHit [] tHits = Physics.RaycastAll(tRay, 10000);
			
			float tGameObjectZ = inGameObject.transform.position.z;
			float tClosestObjectZ = float.MaxValue;	
			
			bool tHit = false;
			for(int i = 0; i < tHits.Length; i++)
			{
				RaycastHit tRaycastHit = tHits[i];
			
				// Hits on the object or any of its children mark it as hit; other active hit
				// objects only lower the smallest z found.
				if(IsGameObjectHit(inGameObject, tRaycastHit.collider.gameObject) == false)
				{
					if(tRaycastHit.collider.gameObject.active && tRaycastHit.collider.gameObject.active)
					{
						if(tRaycastHit.collider.gameObject.transform.position.z < tClosestObjectZ)
						{
							tClosestObjectZ = tRaycastHit.collider.gameObject.transform.position.z;
						}
						
					}
				}
				else
				{
					tHit = true;
				}
			}
			
			if(tHit)
			{
				// True only when the object is hit and no other active hit object has a smaller z;
				// an equal z still counts as a hit.
				if(tGameObjectZ <= tClosestObjectZ)
				{
					return(true);
				}
				else
				{
					return(false);
				}
			}
			else
			{
				return(false);
			}
		}
		
		return(false);
	}
	
	private static bool IsGameObjectHit(GameObject inGameObject, GameObject inHitGameObject)
	{
		if(inGameObject == inHitGameObject)
		{
			return(true);
		}
		
		// Walks up the hit object's parents, so a collider on a child counts as hitting its
		// ancestor.
		if(inHitGameObject.transform.parent)
		{
			return(IsGameObjectHit(inGameObject, inHitGameObject.transform.parent.gameObject));
		}
		
		return(false);
	}
	
	public static GameObject GetTouchedGameObject(Vector3 inInputPosition)
	{	
		Ray tRay = ScreenPointToRay(inInputPosition);
		
		RaycastHit [] tHits = Physics.RaycastAll(tRay, 10000);
		
		GameObject tClosestGameObject = null;
		float tClosestGameObjectZ = float.MaxValue;
		for(int i = 0; i < tHits.Length; i++)
		{
			RaycastHit tRaycastHit = tHits[i];
			
			// Unlike IsInputColliding, active state and hierarchy are not considered; the hit with
			// the smallest z wins, and null is returned when nothing is hit.
			if(tRaycastHit.collider.gameObject.transform.position.z < tClosestGameObjectZ)
			{	
				tClosestGameObject = tRaycastHit.collider.gameObject;
				tClosestGameObjectZ = tRaycastHit.collider.gameObject.transform.position.z;
			}
			
		}
		
		return(tClosestGameObject);
	}
	
	public static bool IsGameObjectTouched(Vector3 inInputPosition, GameObject inGameObject)
	{
		Ray tRay = ScreenPointToRay(inInputPosition);
		
		RaycastHit [] tHits = Physics.RaycastAll(tRay, 10000);
		
		for(int i = 0; i < tHits.Length; i++)
		{
			RaycastHit tRaycastHit = tHits[i];
			
			if(tRaycastHit.collider.gameObject == inGameObject)
			{	
				return(true);
			}
		}	
		
		return(false);
	}
	
	public static void Shuffle(ArrayList inArrayList)
	{ 	    
		// Fisher-Yates shuffle: each pass swaps a random element from the first i into position i
		// - 1, which is then fixed.
		for(int i = inArrayList.Count; i > 1; i--) 
		{
			// Pick random element to swap.
		    int j = Random.Range(0, i); // 0 <= j <= i-1
		    // Swap.
		    Object tTempObject = (Object)inArrayList[j];
		    inArrayList[j] = inArrayList[i - 1];
		    inArrayList[i - 1] = tTempObject;
		}
	}
	
	public static IEnumerator MoveToPosition(GameObject inGameObject, Vector3 inStartPosition, Vector3 inEndPosition, float inDuration, bool inLocal)
	{
		// Local moves use easeInOutBack, which overshoots, and world moves use easeInOutQuad.
		if(inLocal)
		{
			yield return(MoveToPosition(inGameObject, inStartPosition, inEndPosition, inDuration, inLocal, Tween.EaseType.easeInOutBack));
		}
		else
		{
			yield return(MoveToPosition(inGameObject, inStartPosition, inEndPosition, inDuration, inLocal, Tween.EaseType.easeInOutQuad));
		}
	}
	
	public static IEnumerator MoveToPosition(GameObject inGameObject, Vector3 inStartPosition, Vector3 inEndPosition, float inDuration, bool inLocal, Tween.EaseType inEaseType)
	{
		Tween tTween = Tween.Create(Tween.IgnoreTimeScale.False);
		tTween.Run(inEaseType, inDuration);
		
		// Sets the position on every frame including the last, so the object lands on the tween's
		// final value before the loop exits.
		while(true)
		{
			if(inLocal)
			{
				inGameObject.transform.localPosition = Vector3.Lerp(inStartPosition, inEndPosition, tTween.GetValue());
			}
			else
			{
				inGameObject.transform.position = Vector3.Lerp(inStartPosition, inEndPosition, tTween.GetValue());
			}
			
			if(tTween.IsFinished())
			{
				break;
			}
			yield return(null);
		}
	}
				
	public static IEnumerator Wait(float inDuration)
	{
		Tween tTween = Tween.Create(Tween.IgnoreTimeScale.False);
		tTween.Run(Tween.EaseType.easeInOutQuad, inDuration);
		
		while(true)
		{
			if(tTween.IsFinished())
			{
				break;
			}
			yield return(null);
		}
	}
}
