using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

// A texture atlas: the material of its texture and where each sprite sits in it. The sprite list is the
// TextAsset at the atlas path, in TexturePacker's generic XML (<TextureAtlas width height><sprite n x y w h/>,
// in pixels). An atlas whose files are not there holds no sprites.
public class Uni2DAtlas
{
	public class TextureInfo
	{
		// Position and size in the atlas, 0..1 from its top left.
		public float x;
		public float y;
		public float w;
		public float h;
		// Size in pixels.
		public float width;
		public float height;
	}
	
	private Dictionary<string, TextureInfo> mTextureInfos = new Dictionary<string, TextureInfo>();
	private Material mMaterial;
	
	public void Load(string inAtlasPath)
	{
		mMaterial = Resources.Load(inAtlasPath, typeof(Material)) as Material;
		TextAsset tAtlasData = Resources.Load(inAtlasPath, typeof(TextAsset)) as TextAsset;
		if (tAtlasData == null)
		{
			return;
		}
		
		XmlDocument tDocument = new XmlDocument();
		tDocument.LoadXml(tAtlasData.text);
		XmlElement tAtlas = tDocument.DocumentElement;
		float tAtlasWidth = float.Parse(tAtlas.GetAttribute("width"), CultureInfo.InvariantCulture);
		float tAtlasHeight = float.Parse(tAtlas.GetAttribute("height"), CultureInfo.InvariantCulture);
		
		foreach (XmlElement tSprite in tAtlas.GetElementsByTagName("sprite"))
		{
			TextureInfo tInfo = new TextureInfo();
			tInfo.width = float.Parse(tSprite.GetAttribute("w"), CultureInfo.InvariantCulture);
			tInfo.height = float.Parse(tSprite.GetAttribute("h"), CultureInfo.InvariantCulture);
			tInfo.x = float.Parse(tSprite.GetAttribute("x"), CultureInfo.InvariantCulture) / tAtlasWidth;
			tInfo.y = float.Parse(tSprite.GetAttribute("y"), CultureInfo.InvariantCulture) / tAtlasHeight;
			tInfo.w = tInfo.width / tAtlasWidth;
			tInfo.h = tInfo.height / tAtlasHeight;
			mTextureInfos[tSprite.GetAttribute("n")] = tInfo;
		}
	}
	
	public void Unload()
	{
		mTextureInfos.Clear();
		mMaterial = null;
	}
	
	// Returns null when the atlas has no sprite of that name.
	public TextureInfo GetTextureInfo(string inTextureName)
	{
		TextureInfo tInfo = null;
		mTextureInfos.TryGetValue(inTextureName, out tInfo);
		return tInfo;
	}
	
	public Material GetMaterial()
	{
		return mMaterial;
	}
}
