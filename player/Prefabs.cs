using UnityEngine;

namespace PenguinPlayer
{
	//! @brief The prefabs the game loads or instantiates: the penguin shapes, crates and the egg, the IAP screen,
	//! bubbles, boxing gloves, fish buttons, cones, platforms, the level button group and the effects.
	internal static class Prefabs
	{
		public const string levelButtonGroup = "Prefabs/LevelButtonGroup";
		public const string hitVFX = "Prefabs/HitVFX";
		public const string firework = "Prefabs/Firework";
		public const string platform = "Platforms/Platform";

		//! @brief Penguin shapes by the type the level files and Level.SelectShapeFromType name.
		private static string[] sShapeTypes = { "Square", "GoldSquare", "SquareGirly", "SquarePinkSuit", "SquareSuitGlasses",
			"Circle", "GoldCircle", "CircleNappy", "Triangle", "GoldTriangle", "Hexagon", "HexagonGlasses", "HexagonUncle",
			"Rectangle", "RectangleHeadphones", "RectanglePantsGlasses", "RectanglePantsRed", "RectangleArmy", "RectangleFrank",
			"RectangleSpaceman", "TallRectangle", "TallRectangleAfro", "TallRectangleCaveman", "TallRectanglePirate" };

		public static void Register()
		{
			foreach (string tShapeType in sShapeTypes)
			{
				Build.Prefab("Shapes/" + tShapeType, () => Penguin(tShapeType));
			}
			foreach (string tCrateType in new string[] { "BalanceCrate", "BalanceCrate2", "BalanceCrate3" })
			{
				Build.Prefab("Shapes/" + tCrateType, () => Crate(tCrateType));
			}
			Build.Prefab("Shapes/BalanceEgg", Egg);
			Build.Prefab("Prefabs/IAPScreen", IAPScreen);
			Build.Prefab(levelButtonGroup, LevelButtons);
			Build.Prefab("Prefabs/BubbleLarge", () => Bubble("BubbleLarge", 120.0f));
			Build.Prefab("Prefabs/BubbleSmall", () => Bubble("BubbleSmall", 80.0f));
			Build.Prefab("Prefabs/BoxingGloveLeft", () => Glove("BoxingGloveLeft"));
			Build.Prefab("Prefabs/BoxingGloveRight", () => Glove("BoxingGloveRight"));
			Build.Prefab("Prefabs/BoxingGloveUp", () => Glove("BoxingGloveUp"));
			Build.Prefab("Prefabs/FishButton", FishButton);
			Build.Prefab("Prefabs/Cone", Cone);
			Build.Prefab(platform, Platform);
			Build.Prefab(hitVFX, () => Build.Make("HitVFX", null));
			Build.Prefab(firework, () => Build.Make("Firework", null));
		}

		//! @brief A body that falls and stacks: a rigidbody with a box the size of the shape at full scale, on the
		//! object itself or on a child named inColliderName.
		private static GameObject Body(string inName, float inWidth, float inHeight, string inColliderName = null)
		{
			GameObject tObject = Build.Make(inName, null);
			tObject.transform.position = new Vector3(0.0f, 0.0f, 40.0f);
			tObject.AddComponent<Rigidbody>();
			Build.Box(inColliderName == null ? tObject : Build.Make(inColliderName, tObject), inWidth, inHeight);
			tObject.AddComponent<ShapeResizer>();
			return tObject;
		}

		private static GameObject Penguin(string inType)
		{
			// full scale is Large: ShapeResizer scales a Medium penguin to three quarters, 100 (200) wide
			float tWidth = (inType.StartsWith("Rectangle") ? 200.0f : 100.0f) / 0.75f;
			float tHeight = (inType.StartsWith("TallRectangle") ? 200.0f : (inType.Contains("Triangle") || inType.Contains("Hexagon") ? 90.0f : 100.0f)) / 0.75f;
			GameObject tShape = Body(inType, tWidth, tHeight, "Collision");
			tShape.AddComponent<Uni2DSprite>().spriteTextureName = inType;
			tShape.AddComponent<ShapeDragComponent>();

			// the face: eyes that follow the touch, a blink, a beak that squawks; the wings flap while it moves
			GameObject tFace = Build.Make("Face", tShape, 0.0f, tHeight * 0.2f);
			Build.Make<EyeBehaviour>("EyeLeft", tFace, -15.0f, 0.0f);
			Build.Make<EyeBehaviour>("EyeRight", tFace, 15.0f, 0.0f);
			Build.Make<BlinkBehaviour>("Blink", tFace);
			BeakBehaviour tBeak = Build.Make<BeakBehaviour>("Beak", tFace, 0.0f, -15.0f);
			Build.Fill(tBeak);
			foreach (string tSide in new string[] { "Left", "Right" })
			{
				GameObject tWing = Build.Make<SpriteContainer>("Wing" + tSide, tShape, (tSide == "Left" ? -0.55f : 0.55f) * tWidth, 0.0f).gameObject;
				Build.Make("WingUp", tWing);
				Build.Make("WingDown", tWing);
			}
			return tShape;
		}

		//! @brief A crate of the balance levels: it breaks into debris when touched or hit by a boxing glove.
		private static GameObject Crate(string inType)
		{
			GameObject tCrate = Body(inType, 100.0f, 100.0f, "Collision");
			BalanceBlock tBlock = tCrate.AddComponent<BalanceBlock>();
			tBlock.hitVFX = Engine.GetPrefab(hitVFX);
			tBlock.collision = tCrate.transform.FindChild("Collision").gameObject;
			tBlock.debrisList = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				tBlock.debrisList[i] = Build.Make("Debris" + (i + 1), tCrate, i == 0 ? -25.0f : 25.0f, 0.0f);
				tBlock.debrisList[i].AddComponent<Rigidbody>();
			}
			return tCrate;
		}

		//! @brief The egg of the balance levels, to be brought down onto the platform.
		private static GameObject Egg()
		{
			GameObject tEgg = Body("BalanceEgg", 60.0f, 80.0f);
			tEgg.AddComponent<BalanceEgg>();
			return tEgg;
		}

		private static GameObject IAPScreen()
		{
			GameObject tScreen = Build.Make("IAPScreen", null);
			tScreen.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
			Build.Text("ConnectingText", tScreen, 0.0f, 0.0f, "Connecting to the store...");
			Build.Text("ErrorText", tScreen, 0.0f, 0.0f, "The store could not be reached");
			return tScreen;
		}

		//! @brief One level of the level select: a normal, a fish-button and a crate level button, the level
		//! number on each, and the fish won.
		private static GameObject LevelButtons()
		{
			LevelButtonGroup tGroup = Build.Make<LevelButtonGroup>("LevelButtonGroup", null);
			tGroup.levelButton = Build.Button("LevelButton", tGroup.gameObject, 0.0f, 0.0f);
			tGroup.challengeLevelButton = Build.Button("ChallengeLevelButton", tGroup.gameObject, 0.0f, 0.0f);
			tGroup.crateLevelButton = Build.Button("CrateLevelButton", tGroup.gameObject, 0.0f, 0.0f);
			tGroup.levelNumber = Build.Text("LevelNumber", tGroup.levelButton.gameObject, 0.0f, 0.0f);
			tGroup.challengeLevelNumber = Build.Text("ChallengeLevelNumber", tGroup.challengeLevelButton.gameObject, 0.0f, 0.0f);
			tGroup.crateLevelNumber = Build.Text("CrateLevelNumber", tGroup.crateLevelButton.gameObject, 0.0f, 0.0f);
			tGroup.gameObject.AddComponent<ScaleAnimation>();
			Build.Fill(tGroup);
			return tGroup.gameObject;
		}

		private static GameObject Bubble(string inName, float inSize)
		{
			GameObject tObject = Build.Make(inName, null);
			tObject.AddComponent<RotationAnimation>();
			Rigidbody tBody = tObject.AddComponent<Rigidbody>();
			tBody.useGravity = false;
			Build.Box(tObject, inSize, inSize);
			global::Bubble tBubble = tObject.AddComponent<global::Bubble>();
			tBubble.hitVFX = Engine.GetPrefab(hitVFX);
			tBubble.poppedBubbles = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				tBubble.poppedBubbles[i] = Build.Make("PoppedBubble" + (i + 1), tObject);
			}
			Build.Fill(tBubble);
			return tObject;
		}

		private static GameObject Glove(string inName)
		{
			GameObject tObject = Build.Make(inName, null);
			tObject.transform.position = new Vector3(0.0f, 0.0f, 40.0f);
			Build.Box(tObject, 80.0f, 60.0f);
			tObject.AddComponent<Rigidbody>().isKinematic = true;
			tObject.AddComponent<BoxingGlove>().hitVFX = Engine.GetPrefab(hitVFX);
			return tObject;
		}

		private static GameObject FishButton()
		{
			GameObject tObject = Build.Make("FishButton", null);
			tObject.transform.position = new Vector3(0.0f, 0.0f, 40.0f);
			Build.Box(tObject, 60.0f, 20.0f);
			tObject.AddComponent<global::FishButton>();
			return tObject;
		}

		private static GameObject Cone()
		{
			GameObject tObject = Build.Make("Cone", null);
			tObject.transform.position = new Vector3(0.0f, 0.0f, 40.0f);
			Build.Box(tObject, 60.0f, 80.0f);
			return tObject;
		}

		//! @brief The floating platform the tower stands on: its top at -335, the water below at -480.
		private static GameObject Platform()
		{
			GameObject tObject = Build.Make("Platform", null);
			tObject.transform.position = new Vector3(0.0f, -385.0f, 40.0f);
			Build.Box(tObject, 400.0f, 100.0f);
			return tObject;
		}
	}
}
