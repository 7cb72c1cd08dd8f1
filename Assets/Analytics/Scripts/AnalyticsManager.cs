/*
 * Keeps one analytics manager alive across scene loads and ties an analytics session to the app's
 * pause, focus and quit events. The first read of Instance builds a GameObject, adds this
 * component, marks it to survive scene changes and creates the NerdFlurry object that all other
 * members call. Pausing or losing focus ends an active session and clears isInitialised. Resuming
 * or regaining focus calls Init, which starts a session only when none is marked active. Both
 * logging methods attach the same seven player-progress attributes before passing the event on.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsManager : MonoBehaviour 
{
	#region Singleton stuff
    /// <summary>
    /// Created lazily by Instance and null until the first access.
    /// </summary>
    private static AnalyticsManager sInstance = null;
	
	private AnalyticsManager ()
    {
    }

	private bool isInitialised;
    
	public static AnalyticsManager Instance
	{ 
		get
		{
	        if ( sInstance == null )
	        {
	            // Create a game object and add the manager to it
	            GameObject	container = new GameObject( "AnalyticsManager");
	            sInstance = container.AddComponent( "AnalyticsManager") as AnalyticsManager;
	            DontDestroyOnLoad( container);
				// nerdFlurry is assigned only here, so every other member relies on the manager
				// having been created through Instance.
				sInstance.nerdFlurry = new NerdFlurry();
	        }
	        
			return sInstance;
		}
	}
		#endregion
	
	void OnApplicationPause(bool paused) 
	{
		// Pausing ends the session only if one was started, and clearing the flag lets the next
		// Init start a fresh one. Unpausing goes straight to Init, whose own guard stops a second
		// start.
		if(paused && isInitialised)
        {
			isInitialised = false;
			
            nerdFlurry.EndSession();	
        }
        else if(!paused)
            Init ();
	}
	
	void OnApplicationFocus(bool focus)
	{
		// Focus mirrors the pause handling, so a pause and a focus loss arriving together end the
		// session once, because the first of them clears isInitialised.
		if(focus) 
		{
			Init ();
        }
		else if(isInitialised)
		{
			isInitialised = false;
			
			nerdFlurry.EndSession();
		}
	}

    void OnApplicationQuit()
    {
        // Quit ends the session without checking isInitialised, so it runs even if a pause or
        // focus loss already ended it.
        nerdFlurry.EndSession();
    }
	
	public void Init()
	{
		// Repeated calls do nothing until a pause or focus loss clears the flag.
		if(!isInitialised) {
			
            nerdFlurry.StartSession("YOUR_FLURRY_API_KEY");
			isInitialised = true;
		}
	}

    public void LogEvent( string inEventName)
    {
        // A new dictionary is made per call, so no attributes carry over between events.
        Dictionary<string,string> kvps = new Dictionary<string,string>();

        kvps["Total Fish"] = PlayerData.instance.GetTotalFishCount().ToString();
        kvps["Bubble Fish"] = PlayerData.instance.GetBubbleFishCount().ToString();
        kvps["Purchased Fish"] = PlayerData.instance.GetPurchasedFishCount().ToString();
        kvps["Spent Fish"] = PlayerData.instance.GetLostFishCount().ToString();
        // The zone is reported one higher than PlayerData returns, e.g. 0 becomes "1".
        kvps["Highest Zone Unlocked"] = (PlayerData.instance.GetHighestAvailableUnlockedZone() + 1).ToString();
        // bool.ToString gives "True" or "False".
        kvps["Owns Character Pack"] = PlayerData.instance.OwnsAccessoriesPack().ToString();
        kvps["Owns Gold Penguin Pack"] = PlayerData.instance.OwnsGoldenPack().ToString();

        nerdFlurry.LogEvent( inEventName, kvps, false);

    }

    /// <summary>
    /// Writes the shared attributes into the caller's dictionary, so it is modified in place and
    /// any caller keys with the same seven names are overwritten. kvps must not be null.
    /// </summary>
    public void LogEventParams( string inEventName, Dictionary<string,string> kvps)
    {
        kvps["Total Fish"] = PlayerData.instance.GetTotalFishCount().ToString();
        kvps["Bubble Fish"] = PlayerData.instance.GetBubbleFishCount().ToString();
        kvps["Purchased Fish"] = PlayerData.instance.GetPurchasedFishCount().ToString();
        kvps["Spent Fish"] = PlayerData.instance.GetLostFishCount().ToString();
        kvps["Highest Zone Unlocked"] = (PlayerData.instance.GetHighestAvailableUnlockedZone() + 1).ToString();
        kvps["Owns Character Pack"] = PlayerData.instance.OwnsAccessoriesPack().ToString();
        kvps["Owns Gold Penguin Pack"] = PlayerData.instance.OwnsGoldenPack().ToString();

        nerdFlurry.LogEvent( inEventName, kvps, false);
    }

    private NerdFlurry nerdFlurry;

}
