using UnityEngine;

namespace PenguinPlayer
{
	//! @brief What the frontend and the game scenes both hold: the camera, music, sounds, the dialog box, options.
	internal static class Common
	{
		//! @brief The main camera, looking at the scene from in front of everything.
		public static Camera Camera()
		{
			GameObject tObject = Build.Make("MainCamera", null);
			tObject.tag = "MainCamera";
			tObject.transform.position = new Vector3(0.0f, 0.0f, -1000.0f);
			return tObject.AddComponent<Camera>();
		}

		//! @brief The music (tagged Music), the game's sounds and the atlas manager.
		public static void SceneBasics(string inMusicName)
		{
			AudioSource tMusic = Build.Make<AudioSource>("Music", null);
			tMusic.gameObject.tag = "Music";
			tMusic.clip = Build.Clip(inMusicName);
			Build.Share("mainMusic", tMusic);

			Build.Fill(Build.Make<GameAudio>("GameAudio", null));
			Build.Make<Uni2DAtlasManager>("Uni2DAtlasManager", null);
		}

		//! @brief The yes/no dialog box.
		public static DialogBox Dialog(GameObject inManager)
		{
			DialogBox tDialog = Build.Screen<DialogBox>("DialogBox", inManager);
			tDialog.titleText = Build.Text("TitleText", tDialog.gameObject, 0.0f, 400.0f);
			tDialog.messageText = Build.Text("MessageText", tDialog.gameObject, 0.0f, 350.0f);
			Build.Button("YesButton", tDialog.gameObject, -120.0f, 0.0f);
			Build.Button("NoButton", tDialog.gameObject, 120.0f, 0.0f);
			return tDialog;
		}

		//! @brief The options screen: volume sliders, reset game, restore purchases, language (in the frontend), back.
		public static void Options(OptionsScreen inOptions, GameObject inBackScreen, GameObject inLanguageScreen)
		{
			GameObject tObject = inOptions.gameObject;
			inOptions.musicVolumeSlider = Slider("MusicVolumeSlider", tObject, 100.0f);
			inOptions.effectsVolumeSlider = Slider("EffectsVolumeSlider", tObject, -20.0f);
			Build.Button("ResetGameButton", tObject, -240.0f, -150.0f);
			Build.Button("RestoreButton", tObject, 0.0f, -150.0f);
			if (inLanguageScreen != null)
			{
				Build.Button("LanguageButton", tObject, 240.0f, -150.0f, inLanguageScreen);
			}
			Build.Button("BackButton", tObject, -300.0f, 450.0f, inBackScreen, true);
			inOptions.deleteProfileDialogTitle = Build.Words("ResetGameTitle", tObject, 0.0f, 0.0f, "Reset game", false);
			inOptions.deleteProfileDialogMessage = Build.Words("ResetGameMessage", tObject, 0.0f, 0.0f, "All progress will be lost. Are you sure?", false);
		}

		//! @brief A slider knob that moves between -150 and 150 across its screen.
		private static GUISlider Slider(string inName, GameObject inScreen, float inY)
		{
			GameObject tObject = Build.Make(inName, inScreen, 150.0f, inY);
			Build.Box(tObject, 60.0f, 60.0f);
			Build.Text(inName + "Label", inScreen, -300.0f, inY, inName == "MusicVolumeSlider" ? "Music" : "Effects");
			GUISlider tSlider = tObject.AddComponent<GUISlider>();
			tSlider.minPosition = -150.0f;
			tSlider.maxPosition = 150.0f;
			return tSlider;
		}
	}
}
