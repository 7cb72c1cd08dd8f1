using System.IO;
using Xunit;

namespace PenguinTests
{
	//! @brief The sprite atlas the penguins' sprites are read from.
	public class AtlasTests
	{
		[Fact]
		public void AnAtlasFileGivesEachSpritesPlaceAndAMissingOneHoldsNone()
		{
			string tFile = Path.Combine(System.AppContext.BaseDirectory, "Resources", "TestAtlas.xml");
			File.WriteAllText(tFile, "<TextureAtlas width=\"512\" height=\"256\"><sprite n=\"Square\" x=\"128\" y=\"64\" w=\"64\" h=\"32\"/></TextureAtlas>");
			Uni2DAtlas tAtlas = new Uni2DAtlas();
			tAtlas.Load("TestAtlas");
			File.Delete(tFile);

			Uni2DAtlas.TextureInfo tInfo = tAtlas.GetTextureInfo("Square");
			Assert.Equal(new float[] { 0.25f, 0.25f, 0.125f, 0.125f, 64.0f, 32.0f }, new float[] { tInfo.x, tInfo.y, tInfo.w, tInfo.h, tInfo.width, tInfo.height });
			Assert.Null(tAtlas.GetTextureInfo("Circle"));
			tAtlas.Unload();
			Assert.Null(tAtlas.GetTextureInfo("Square"));

			Uni2DAtlas tMissing = new Uni2DAtlas();
			tMissing.Load("Atlases/NotThere");
			Assert.Null(tMissing.GetTextureInfo("Square"));
		}
	}
}
