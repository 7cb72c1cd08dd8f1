using System.IO;
using UnityEngine;
using Xunit;

namespace PenguinTests
{
	//! @brief A level file read by the game's Level on a bare scene (the start's prefabs, nothing else running).
	public class LevelTests : GameTest
	{
		private string mLevelFile = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Levels", "Level51.xml");

		//! @brief Writes the test's level as level 51 (zone 6, level 1), loads it and returns the Level.
		private Level Load(string inLevelXml)
		{
			File.WriteAllText(mLevelFile, "<Level>" + inLevelXml + "</Level>");
			UnityEngine.Object.DestroyImmediate(GameObject.Find("InitialLoad"), false);
			PlayerData.instance.SetCurrentZone(5);
			PlayerData.instance.SetCurrentLevel(0);

			Level tLevel = new GameObject("Level").AddComponent<Level>();
			tLevel.boxingGloveRightPrefab = Engine.GetPrefab("Prefabs/BoxingGloveRight");
			tLevel.fishButtonPrefab = Engine.GetPrefab("Prefabs/FishButton");
			tLevel.conePrefab = Engine.GetPrefab("Prefabs/Cone");
			tLevel.platformPrefabList = new GameObject[] { Engine.GetPrefab("Platforms/Platform") };
			Engine.Frame();
			File.Delete(mLevelFile);
			return tLevel;
		}

		private static string Shape(string inType, string inMore = "")
		{
			return "<Shape><Type>" + inType + "</Type>" + inMore + "</Shape>";
		}

		[Fact]
		public void TheFileGivesLinesTargetPlatformConeAndGlove()
		{
			Level tLevel = Load("<Platform><Type>Platform</Type><Position>30</Position><Rotation>5</Rotation></Platform>" +
				"<LowerLineFish>-200</LowerLineFish><HigherLineFish>40</HigherLineFish><TargetFish><X>20</X><Y>-90</Y></TargetFish>" +
				"<Cone><X>-165</X><Y>-295</Y></Cone>" +
				"<BoxingGlove><X>-300</X><Y>-250</Y><Distance>100</Distance><Direction>Right</Direction></BoxingGlove>" +
				Shape("Square") + Shape("Circle", "<Size>Large</Size>"));

			Assert.Equal(-200.0f, tLevel.GetLowerLineHeight());
			Assert.Equal(40.0f, tLevel.GetHigherLineHeight());
			Assert.Equal(new Vector3(20.0f, -90.0f, 0.0f), tLevel.GetTargetFishPosition());
			Assert.Equal(2, tLevel.GetTotalShapeCount());
			Assert.False(tLevel.IsButtonLevel() || tLevel.IsBalanceLevel());

			GameObject tPlatform = GameObject.Find("Platform(Clone)");
			Assert.Equal(30.0f, tPlatform.transform.position.x);
			Assert.Equal(-165.0f, GameObject.Find("Cone(Clone)").transform.position.x);
			BoxingGlove tGlove = Find<BoxingGlove>();
			Assert.Equal(BoxingGlove.eDirection.Right, tGlove.mDirection);
			Assert.Equal(new Vector3(-200.0f, -250.0f, tGlove.mStartPosition.z), tGlove.mEndPosition);
		}

		[Fact]
		public void ShapesWaitOffTheSceneUntilTheirWaveSpawns()
		{
			Level tLevel = Load("<ShapesPerWave>3</ShapesPerWave>" + Shape("Square", "<Rotation>90</Rotation>") + Shape("Circle") +
				Shape("Triangle") + Shape("Hexagon") + Shape("Rectangle"));
			Assert.True(tLevel.AreAllShapesCreated());
			Assert.Null(Find<ShapeDragComponent>());
			Assert.Equal(2, tLevel.GetNextWaveSpawnCount());

			GameObject tFirst = tLevel.SpawnNextShape();
			Assert.Equal("Square(Clone)", tFirst.name);
			Assert.True(tFirst.activeSelf);
			Assert.Equal(Quaternion.Euler(0.0f, 0.0f, 90.0f).z, tFirst.transform.rotation.z, 3);
			tLevel.SpawnNextShape();
			tLevel.MarkWaveSpawned();
			Assert.Equal(2, tLevel.GetNextWaveSpawnCount());
			tLevel.SpawnNextShape();
			tLevel.SpawnNextShape();
			tLevel.MarkWaveSpawned();
			Assert.Equal(1, tLevel.GetNextWaveSpawnCount());
			Assert.False(tLevel.IsFinished());
			tLevel.SpawnNextShape();
			tLevel.MarkWaveSpawned();
			Assert.True(tLevel.IsFinished());
			Assert.Equal(3, tLevel.GetCurrentWaveCount());

			GameObject tExtra = tLevel.SpawnNextShape();
			Assert.True(tExtra.GetComponent<ShapeDragComponent>().WasRandomShape());
			Assert.Equal(1, tLevel.GetNextWaveSpawnCount());
		}

		[Fact]
		public void NextShapeInfoNamesTheComingWave()
		{
			Level tLevel = Load(Shape("Square", "<Rotation>45</Rotation>") + Shape("Hexagon") + Shape("Circle"));
			string tName = null;
			float tRotation = 0.0f;
			Assert.True(tLevel.GetNextShapeInfo(0, ref tName, ref tRotation));
			Assert.Equal("Square", tName);
			Assert.Equal(45.0f, tRotation);
			Assert.True(tLevel.GetNextShapeInfo(1, ref tName, ref tRotation));
			Assert.Equal("Hexagon", tName);
			Assert.False(tLevel.GetNextShapeInfo(2, ref tName, ref tRotation));

			tLevel.SpawnNextShape();
			tLevel.SpawnNextShape();
			tLevel.MarkWaveSpawned();
			Assert.True(tLevel.GetNextShapeInfo(0, ref tName, ref tRotation));
			Assert.Equal("Circle", tName);
			Assert.False(tLevel.GetNextShapeInfo(1, ref tName, ref tRotation));
		}

		[Fact]
		public void AFishButtonLevelHasNoLinesAndCountsTheButtonsDown()
		{
			Level tLevel = Load("<LowerLineFish>-200</LowerLineFish><Button><X>-100</X><Y>-325</Y></Button>" +
				"<Button><X>100</X><Y>-325</Y></Button>" + Shape("Square"));
			Assert.True(tLevel.IsButtonLevel());
			Assert.Equal(100000.0f, tLevel.GetLowerLineHeight());
			Assert.False(tLevel.AreAllFishButtonsPressedDown());
			Assert.Equal(0.0f, tLevel.GetButtonPercentage());
			Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(FishButton)).Length);
		}

		[Fact]
		public void ABalanceLevelStandsItsShapesInPlaceAndHidesTheTargetFish()
		{
			Level tLevel = Load("<TargetFish><X>0</X><Y>-90</Y></TargetFish>" +
				Shape("BalanceCrate", "<X>40</X><Y>-285</Y>") + Shape("BalanceEgg", "<X>40</X><Y>-185</Y>"));
			Assert.True(tLevel.IsBalanceLevel());
			Assert.Equal(10000.0f, tLevel.GetTargetFishPosition().x);
			Assert.Equal(100000.0f, tLevel.GetHigherLineHeight());
			BalanceEgg tEgg = Find<BalanceEgg>();
			Assert.Equal(40.0f, tEgg.transform.position.x);
			Assert.Equal(-185.0f, tEgg.transform.position.y, 0);
			Assert.NotNull(Find<BalanceBlock>());
		}
	}
}
