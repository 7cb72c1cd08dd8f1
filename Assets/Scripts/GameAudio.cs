using UnityEngine;

public class GameAudio : MonoBehaviour
{
	public AudioClip guiSlide;
	public AudioClip guiButtonClickDown;
	public AudioClip guiButtonClickUp;
	public AudioClip hudSlide;
	public AudioClip clank;
	public AudioClip countdownBeep;
	public AudioClip starFishAward1;
	public AudioClip thumbsUp1;
	public AudioClip thumbsUp2;
	public AudioClip splash;
	public AudioClip penguinContact;
	public AudioClip penguinFalling;
	public AudioClip penguin1;
	public AudioClip penguin2;
	public AudioClip penguin3;
	public AudioClip bubble1;
	public AudioClip bubble2;
	public AudioClip bubble3;
	public AudioClip bubble4;
	public AudioClip firework;
	public AudioClip celebration;
	public AudioClip boxingGloveSlide;
	public AudioClip explosion;

	// Sounds take turns on these sources so that a new one does not cut the ones just started.
	private static int sSourceCount = 8;
	private AudioSource[] mSources;
	private int mNextSource = 0;

	private static GameAudio sInstance = null;
	public static GameAudio instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = FindObjectOfType(typeof(GameAudio)) as GameAudio;
			}
			return sInstance;
		}
	}

	void Awake()
	{
		mSources = new AudioSource[sSourceCount];
		for(int i = 0; i < sSourceCount; i++)
		{
			mSources[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	// Plays a sound effect at the effects volume.
	public static void PlaySound(AudioClip inClip)
	{
		AudioSource tSource = instance.mSources[instance.mNextSource];
		instance.mNextSource = (instance.mNextSource + 1) % sSourceCount;

		tSource.clip = inClip;
		tSource.volume = PlayerData.instance.GetEffectsVolume();
		tSource.Play();
	}

	// Plays a music on the scene's music source (the object named Music) at the music volume.
	public static void PlayMusic(AudioClip inClip)
	{
		AudioSource tMusic = GameObject.Find("Music").audio;
		tMusic.clip = inClip;
		tMusic.volume = PlayerData.instance.GetMusicVolume();
		tMusic.Play();
	}
}
