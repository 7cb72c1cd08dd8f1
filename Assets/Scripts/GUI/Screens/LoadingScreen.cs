/*
 * A loading screen that, once active and with no screen transition running, either fades out every
 * audio source and loads a scene after at least one second, or hands over to a follow-up screen.
 * Game time is frozen while it is shown, so its timing runs on Time.realtimeSinceStartup rather
 * than Time.deltaTime.
 */
using UnityEngine;

public class LoadingScreen : GUIScreen
{
	public int sceneToLoad = -1;
	public GUIScreen nextScreen; 
	public Uni2DSprite defaultSprite; 
	public Uni2DSprite alternativeSprite; 
	
	private static float sMinLoadDuration = 1.0f;
	
	private float mLoadTimer = 0;
	private float mTotalTimeLastFrame = 0.0f;
	private bool mUseAlternativeTexture = false;
	
	
	public override float GetTransitionTime()
	{
		return(0.8f);
	}
	
	public override Tween.EaseType GetTransitionCurve()
	{
		return(Tween.EaseType.easeOutBounce);
	}
	
	protected override void Start()
	{
		mLoadTimer = 0;
		mTotalTimeLastFrame = Time.realtimeSinceStartup;
	}
	
	public override void OnEnter()
	{
		mLoadTimer = 0;
		// Freezes gameplay while loading; OnExit restores the scale, and Update calls OnExit right
		// before the scene load.
		Time.timeScale = 0;
		mTotalTimeLastFrame = Time.realtimeSinceStartup;
		
		if(mUseAlternativeTexture && alternativeSprite)
		{
			alternativeSprite.gameObject.SetActiveRecursively(true);
			defaultSprite.gameObject.SetActiveRecursively(false);
		}
		else
		{
			if(alternativeSprite)
			{
				alternativeSprite.gameObject.SetActiveRecursively(false);
			}
			defaultSprite.gameObject.SetActiveRecursively(true);
		}
		
	}
	
	public override void OnExit()
	{
		Time.timeScale = 1;
	}
	
	protected override void Update()
	{	
		// Real elapsed time, capped at 1/15 s so one long frame advances the fade and timer by at
		// most about 0.067 s.
		float tDeltaTime = Mathf.Clamp(Time.realtimeSinceStartup - mTotalTimeLastFrame, 0, 1 / 15.0f);
		mTotalTimeLastFrame = Time.realtimeSinceStartup;
	
		if(mScreenManager == null)
		{
			mIsActive = true;
		}
		
		if(mIsActive && !GUIScreenManager.sIsTransitioning)
		{
			//Load next scene
			if(sceneToLoad >= 0)
			{
				
				AudioSource[] tAudioSources =  FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
				foreach ( AudioSource audioSource in tAudioSources )
				{
					// Lowers each volume by the elapsed seconds, so a source at full volume 1 goes
					// silent after about one second of loading.
					audioSource.volume = Mathf.Max(audioSource.volume - tDeltaTime, 0);
				}
				
				mLoadTimer += tDeltaTime;
				if(mLoadTimer > sMinLoadDuration)
				{
					OnExit();
					PlayerData.instance.previousSceneID = Application.loadedLevel;
					Application.LoadLevel(sceneToLoad);
				}
			}
			//Go to next screen
			else if(nextScreen)
			{
				SetNextScreen(nextScreen, false);
				nextScreen = null;
			}
		}
	
	}
	
	public void UseAlternativeTexture(bool inUseAlternative)
	{
		mUseAlternativeTexture = inUseAlternative;
	}
	
}
