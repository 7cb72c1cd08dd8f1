/*
 * Offers sharing through a lazily created singleton that survives scene loads. On iOS, Twitter and
 * Facebook open a SocialXT post prefilled with a randomly chosen penguin fact message. On other
 * platforms they open the game's page on that service in the browser instead.
 */
using UnityEngine;
using U3DXT.iOS.Social;

public class SocialManager : MonoBehaviour
{
	// BEGIN PRIVATE VARIABLES ---------------------------------------------------------------------
	
	private string[] mSocialMessage = {
		"Fact: Emperor Penguins can stay underwater for around 20 minutes at a time. www.appstore.com/penguinpileup #PenguinPileUp",
		"Fact: Most penguins live in the Southern Hemisphere. www.appstore.com/penguinpileup #PenguinPileUp",
		"Fact: Penguins can drink sea water. www.appstore.com/penguinpileup #PenguinPileUp",
		"Fact: Penguin eyes work better underwater than they do in the air. www.appstore.com/penguinpileup #PenguinPileUp",
		"Fact: Penguins spend around half their time in water and the other half on land. www.appstore.com/penguinpileup #PenguinPileUp",
	};
	
	// END PRIVATE VARIABLES -----------------------------------------------------------------------

	// BEGIN Singleton Class -----------------------------------------------------------------------
	private SocialManager()
	{
	}
	
	private static SocialManager sInstance = null;
	public static SocialManager Instance
	{
		get 
		{
			if (sInstance == null)
			{
				GameObject newGameObject = new GameObject("SocialManager");
				DontDestroyOnLoad(newGameObject);
				sInstance = newGameObject.AddComponent<SocialManager>();
				// Because the object survives scene loads, Init normally runs once per app run and
				// registers the post handler once.
				sInstance.Init();
			}
			return sInstance; 
		}
	}
	// END Singleton Class -------------------------------------------------------------------------
	
	// BEGIN CLASS FUNCTIONS -------------------------------------------------------------------
	public void StartUp()
	{
		
	}

	private void Init()
	{	

		// Off iOS no handler is registered; on iOS the handler only logs when a post completes.
		if(Application.platform != RuntimePlatform.IPhonePlayer)
			return;
		
		//Register our events with the dialog events
		SocialXT.PostCompleted += (sender, e) =>
		{
			Debug.Log("Social post complete");
		};
	}
	
	public void Twitter()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The int overload of Random.Range excludes its maximum, so with five messages the
			// index is 0 to 4.
			SocialXT.Post("com.apple.social.twitter", mSocialMessage[Random.Range(0, mSocialMessage.Length)], null, null, true);
		}
		else
		{
			Application.OpenURL("http://www.twitter.com/penguinpileup");
		}
	}
	
	public void Facebook()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// The message is chosen the same way as in Twitter; only the service type string
			// differs.
			SocialXT.Post("com.apple.social.facebook", mSocialMessage[Random.Range(0, mSocialMessage.Length)], null, null, true);
		}
		else
		{
			Application.OpenURL("http://www.facebook.com/penguinpileup");
		}
	}
	
	// END CLASS FUNCTIONS ------------------------------------------------------------------------
}
