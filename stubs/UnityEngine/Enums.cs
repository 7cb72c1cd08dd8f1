// Stand-in for UnityEngine's enums (KeyCode, TouchPhase, RuntimePlatform, SystemLanguage, RigidbodyConstraints): the
// values the game names, and those the stand-ins answer with.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape,
	}

	public enum TouchPhase
	{
		Began,
		Ended,
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		IPhonePlayer,
		LinuxPlayer,
	}

	//! @brief The languages the game has text for, and Unknown for any other.
	public enum SystemLanguage
	{
		English,
		French,
		German,
		Italian,
		Portuguese,
		Spanish,
		Unknown,
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionZ = 1,
		FreezeRotationX = 2,
		FreezeRotationY = 4,
	}
}
