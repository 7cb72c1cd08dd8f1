/*
 * Per-level game state holder, reached through the lazy instance property that finds the object
 * named Game. Start loads the current zone's atlas and scene additively and starts music and
 * ambience at the saved volumes. ResetState clears the dragging, height and award flags, stops
 * every audio source not tagged Music or Ambience, and runs ResetState then PostResetState across
 * all LevelResetComponent objects; ResetLevel and PlayNextLevel both build on it. The four award
 * flags record which fish rewards were given in the current attempt.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	public PhysicMaterial shapeDragPhysicsMaterial;
	public CameraComponent cameraComponent;
	public HUD hud;
	public bool shapeIsBeingDragged = false;
	public bool isDraggedShapeContacting	= false;	
	public float highestShapeHeight = -400.0f;
	public bool allShapesPlaced     = false;
	public int  remainingShapes     = 0;
	public int  unlockedZone        = 0;
	public GameObject hitVFX;
	public int  bubbleCount = 0;
	public int poppedBubbledCount = 0;
	public AudioSource heartbeat;
	public AudioSource mainMusic;

	public static float screenFadeDuration = 0.5f;
	
	private bool mLowerLineFishAwarded = false;
	private bool mHigherLineFishAwarded = false;
	private bool mTargetFishAwarded = false;
	private bool mBubbleFishAwarded = false;
	public Vector3 lastPoppedBubblePos = Vector3.zero;
	
	private static Game sInstance = null;
	
	private Game()
	{
	}
	
	/// <summary>
	/// Searches for the object named Game only until a component is found; returns null if none
	/// exists yet, and keeps returning the cached component afterwards.
	/// </summary>
	public static Game instance
	{
		get
		{
			if(sInstance == null)
			{
				GameObject tGameObject = GameObject.Find("Game");
				
				if(tGameObject != null)
				{
					sInstance = tGameObject.GetComponent<Game>();
				}
			}
			
			return (sInstance);
		}
	}

	void Start() 
	{
		// Zone names count from 1: current zone 0 loads the atlas and scene named Zone1.
		string tCurrentZone = "Zone" + (PlayerData.instance.GetCurrentZone()+1);
		Uni2DAtlasManager.Instance.LoadEnvironmentAtlas(tCurrentZone);
		Application.LoadLevelAdditive(tCurrentZone);
		
		mLowerLineFishAwarded = false;
		mHigherLineFishAwarded = false;
		mTargetFishAwarded = false;
		mBubbleFishAwarded = false;
		
		PlayerData.instance.UpdateVolumeToSettings();
		mainMusic.Play();
		mainMusic.volume = PlayerData.instance.GetMusicVolume();

		AudioSource tAmbience = GameObject.Find("Ambience").audio;
		tAmbience.Play();
		tAmbience.volume = PlayerData.instance.GetEffectsVolume();
	}
	
	public static bool IsPaused()
	{
		// A time scale below 0.2 counts as paused, which includes the 0 the loading screen sets.
		return(Time.timeScale < 0.2f);
	}
	
	public void ResetState()
	{
		highestShapeHeight = -400.0f;
		shapeIsBeingDragged = false;
		allShapesPlaced		= false;
		remainingShapes		= 0;
		unlockedZone		= 0;
		mLowerLineFishAwarded = false;
		mHigherLineFishAwarded = false;
		mTargetFishAwarded = false;
		mBubbleFishAwarded = false;
		
		AudioSource[] tAudioSources =  FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		
		GameObject[] tMusicObjects = GameObject.FindGameObjectsWithTag("Music");
		GameObject[] tAmbienceObjects = GameObject.FindGameObjectsWithTag("Ambience");
		
		foreach(AudioSource tAudioSource in tAudioSources)
		{
			bool tStopSound = true;
			
			foreach(GameObject tGameObject in tMusicObjects)
			{
				if(tAudioSource.gameObject == tGameObject)
				{
					tStopSound = false;
				}
			}
			foreach(GameObject tGameObject in tAmbienceObjects)
			{
				if(tAudioSource.gameObject == tGameObject)
				{
					tStopSound = false;
				}
			}
			
			if(tStopSound == true)
			{
				tAudioSource.Stop();
			}
		}

		LevelResetComponent [] tLevelResetComponents = FindObjectsOfType(typeof(LevelResetComponent)) as LevelResetComponent [];

		foreach (LevelResetComponent tLevelResetComponent in tLevelResetComponents)
		{
			tLevelResetComponent.ResetState();
		}

		// Queries again so PostResetState runs on every component only after all ResetState calls
		// have finished.
		tLevelResetComponents = FindObjectsOfType(typeof(LevelResetComponent)) as LevelResetComponent [];

		foreach (LevelResetComponent tLevelResetComponent in tLevelResetComponents)
		{
			tLevelResetComponent.PostResetState();
		}
	}
	
	public void ResetLevel(bool inPlayFlash = false)
	{
		PlayerData.instance.previousLevelNum = PlayerData.instance.GetLevelNumber( PlayerData.instance.GetCurrentZone(), PlayerData.instance.GetCurrentLevel() );
		
		ResetState();
		hud.InGameReset(!inPlayFlash);
		
		// With a flash the music is not restarted; without one the main music starts again at the
		// saved music volume.
		if(inPlayFlash)
		{
			ScreenFlash.instance.Activate(0.6f);
		}
		else
		{
			mainMusic.Play();
			mainMusic.volume = PlayerData.instance.GetMusicVolume();
		}
	}
	
	public void PlayNextLevel()
	{
		ResetState();
		hud.InGameReset(true);	
		
		mainMusic.Play();
		mainMusic.volume = PlayerData.instance.GetMusicVolume();
	}

	void Update() 
	{
		// Pressing S saves a screenshot named ScreenShot.png.
		if(Input.GetKeyDown("s"))
		{
			Application.CaptureScreenshot("ScreenShot.png");
		}
	}
	
	public void SetLowerLineFishAwarded()
	{
		mLowerLineFishAwarded = true;
	}
	
	public void SetHigherLineFishAwarded()
	{
		mHigherLineFishAwarded = true;
	}
	
	public void SetTargetFishAwarded()
	{
		mTargetFishAwarded = true;
	}
	
	public void SetBubbleFishAwarded()
	{
		mBubbleFishAwarded = true;
	}
	
	public bool LowerLineFishAwarded()
	{
		return(mLowerLineFishAwarded);
	}
	
	public bool HigherLineFishAwarded()
	{
		return(mHigherLineFishAwarded);
	}
	
	public bool TargetFishAwarded()
	{
		return(mTargetFishAwarded);
	}
	
	public bool BubbleFishAwarded()
	{
		return(mBubbleFishAwarded);
	}
	
	public void DisableCameraUpMovementInFreeMode()
	{
		cameraComponent.DisableUpMovementInFreeMode();
	}
	
}
