// Stand-in for UnityEngine's AudioSource and AudioClip: no sound comes out; they hold their state.
namespace UnityEngine
{
	//! @brief A sound asset; only its name is known here.
	public class AudioClip : Object
	{
	}

	//! @brief Plays a clip: here it only keeps what is set and whether it plays.
	public class AudioSource : Behaviour
	{
		private bool mIsPlaying = false;

		public AudioClip clip;
		public float volume = 1.0f;

		public bool isPlaying
		{
			get { return mIsPlaying; }
		}

		public void Play()
		{
			mIsPlaying = true;
		}

		public void Stop()
		{
			mIsPlaying = false;
		}
	}
}
