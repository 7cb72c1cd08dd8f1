/*
 * Keeps one persistent manager object that loads the texture atlases a scene needs and answers
 * lookups for named textures. The Instance getter finds or creates that object, and both the
 * getter and each level load call LoadAtlasesForScene. That method unloads everything in
 * mLoadedAtlasList before loading the scene's set. Sprites then call GetTextureInfo, which
 * searches only the atlases currently in that list.
 */
using UnityEngine;
using System.Collections;

public class Uni2DAtlasManager : MonoBehaviour {
	
	public bool textureLoadingEnabled;
	
	/// <summary>
	/// Holds each Uni2DAtlas loaded since the last UnloadAtlases, and GetTextureInfo searches it in
	/// load order.
	/// </summary>
	private ArrayList mLoadedAtlasList = new ArrayList();
	
	private static Uni2DAtlasManager sInstance = null;
	public static Uni2DAtlasManager Instance
	{
		get
		{
			// On first access, an object already named Uni2DAtlasManager is reused. Otherwise one
			// is created and kept across scene loads, and the atlases for the current scene load
			// at once.
			if (sInstance == null)
			{		
				GameObject obj = GameObject.Find( "Uni2DAtlasManager");
				if (obj == null)
				{			
					obj = new GameObject("Uni2DAtlasManager");
					obj.AddComponent<Uni2DAtlasManager>();
					DontDestroyOnLoad(obj);
				}	
				sInstance = obj.GetComponent<Uni2DAtlasManager>();	
				
				sInstance.LoadAtlasesForScene(Application.loadedLevelName, false);
			}
	
			return sInstance;
		}
	}
	
	private int currentScene = -1;
	
	private TextureQuality mTextureQuality;
	
	public enum TextureQuality
	{
		Standard,
		High
	}
	
	private void CalculateRequiredTextureQuality()
	{
		// Both dimensions must exceed the limits: 1536x2048 gives High, while 1152x1536 or
		// 2048x1024 gives Standard.
		if ( Screen.width > 1152 && Screen.height > 1536 )
		{
			mTextureQuality = TextureQuality.High;
		}
		else
		{
			mTextureQuality = TextureQuality.Standard;
		}
	}
	
	//load atlas
	void OnLevelWasLoaded(int inSceneID) {
		LoadAtlasesForScene(Application.loadedLevelName, false);
	}
	
	public void LoadAtlasesForScene(string inSceneName, bool inForce)	
	{
		// Runs once per scene index unless forced. A forced call keeps the current quality, so a
		// value set through SetTextureQuality is not recomputed.
		if ( currentScene != Application.loadedLevel || inForce )
		{
			if ( !inForce )
			{
				CalculateRequiredTextureQuality();
			}
			

			//unload atlases not required for scene
			UnloadAtlases();
			
			// In a build or in play mode, only the named scene's set loads, and an unlisted scene
			// name leaves the list empty.
			if ( !Application.isEditor || Application.isPlaying )
			{
				//load initial level atlases
				if ( inSceneName == "InitialLoad2D" )
				{
					LoadInitialLoadAtlases();
				}
		
				//load frontend shapes atlases
				else if ( inSceneName == "Frontend2D" )
				{
					LoadFrontendAtlases();
				}
				//load game atlases
				else if ( inSceneName == "Game2D" )
				{		
					LoadGameAtlases();
				}
			}
			else
			{
				// In the editor outside play mode, atlases load only when textureLoadingEnabled is
				// set, and then every set plus the Zone2 environment atlas loads.
				if ( textureLoadingEnabled )
				{
					LoadInitialLoadAtlases();
					LoadFrontendAtlases();
					LoadGameAtlases();
					LoadEnvironmentAtlas("Zone2");
				}
			}
			
			currentScene = Application.loadedLevel; // we need this membervariable because the singleton might be instantiated before the first level load
		}
	}
	
	private void LoadInitialLoadAtlases()
	{
		LoadAtlas("Textures/Frontend_Atlas4");	
	}
	
	private void LoadFrontendAtlases()	
	{
		LoadAtlas("Textures/Frontend_Atlas1");
		LoadAtlas("Textures/Frontend_Atlas2");
		// Frontend_Atlas4 is also in the initial set, and each load adds its own list entry.
		LoadAtlas("Textures/Frontend_Atlas4");
	}
	
	private void LoadGameAtlases()	
	{
		LoadAtlas("Textures/HUD_Atlas");
		LoadAtlas("Textures/Game_Shapes_Atlas");
	}
	
	public void LoadEnvironmentAtlas(string inZoneName)	
	{
		if ( textureLoadingEnabled || !Application.isEditor || Application.isPlaying )
		{		
			// With "Zone2", this loads Textures/Environment_Zone2_Atlas.
			LoadAtlas("Textures/Environment_"+inZoneName+"_Atlas");
		}
	}
	
	private void LoadAtlas(string inAtlasPath)
	{
		Uni2DAtlas newAtlas = new Uni2DAtlas();			
		newAtlas.Load(inAtlasPath);
			
		mLoadedAtlasList.Add(newAtlas);
	}
	
	private void UnloadAtlases()
	{
		foreach (Uni2DAtlas atlas in mLoadedAtlasList)
		{
			atlas.Unload();
		}
		
		mLoadedAtlasList.Clear();
	}
	
	//Texture quality
	public void SetTextureQuality(TextureQuality inTextureQuality)
	{
		mTextureQuality = inTextureQuality;	
	}
	
	public TextureQuality GetTextureQuality(){
		return mTextureQuality;	
	}
	
	public float GetTextureQualityScale()
	{
		if ( mTextureQuality == TextureQuality.Standard )
		{
			return 1.0f;	
		}
		
		return 0.5f;
	}
	
	public void GetTextureInfo(string inTextureName, ref Uni2DAtlas.TextureInfo outTextureInfo, ref Material outMaterial){
	
		// Stops at the first atlas that gives both info and a material. If none does,
		// outTextureInfo ends as the last atlas's result and outMaterial keeps any earlier value.
		// An empty list leaves both refs unchanged.
		foreach (Uni2DAtlas atlas in this.mLoadedAtlasList)
		{	
			outTextureInfo = atlas.GetTextureInfo(inTextureName);
			if ( outTextureInfo != null )
			{
				outMaterial = atlas.GetMaterial();
			}
			
			if ( outTextureInfo != null && outMaterial != null )
			{
				break;
			}
		}
	}
}
