/*
 * Builds a textured quad for a named sprite from the atlases held by Uni2DAtlasManager. Awake
 * removes any existing renderer and filter, then calls UpdateMesh unless a ShapeResizer is
 * present. UpdateMesh looks up the texture, re-adds both components and fills in the vertices, UVs
 * and two triangles. If the lookup yields no info or material, nothing is added.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class Uni2DSprite : MonoBehaviour 
{
	public string 	spriteTextureName;
	
	public bool		flipHorizontal;
	public bool		flipVertical;
	
	public float 	spriteScale = 1.0f;
	
	private Uni2DAtlas.TextureInfo textureInfo;
	private Material material;
	
	void Awake()
	{
		if ( gameObject.GetComponent<MeshRenderer>() != null )
		{
			DestroyImmediate(gameObject.GetComponent("MeshRenderer"), true);
		}
		
		if ( gameObject.GetComponent<MeshFilter>() != null )
		{
			DestroyImmediate(gameObject.GetComponent("MeshFilter"), true);
		}
		
		// With a ShapeResizer on the object, Awake builds no mesh.
		if ( GetComponent<ShapeResizer>() == null)
		{
				UpdateMesh();
		}
	}
	

	public void UpdateMesh()
	{
		UpdateMesh(0);
	}

	public void UpdateMesh( int inLayer )
	{	
		
		// Finds only textures in the atlases the manager has loaded for the current scene.
		Uni2DAtlasManager.Instance.GetTextureInfo( spriteTextureName, ref textureInfo, ref material);
		
		if ( textureInfo != null && material != null)
		{
			//create mesh
			if ( gameObject.GetComponent<MeshRenderer>() == null && gameObject.GetComponent<MeshFilter>() == null)
			{
				gameObject.AddComponent<MeshRenderer>();
				gameObject.AddComponent<MeshFilter>();
			}
			
			MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();
			MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
			
			// Destroys the previous mesh, so each call does not leave the old one behind.
			Destroy(meshFilter.mesh);
			Mesh mesh = new Mesh();
			meshFilter.mesh = mesh;
			
			//add render component
			meshRenderer.castShadows = false;
			meshRenderer.receiveShadows = false;
			meshRenderer.material = material;

			//vertices
			Vector3[] mVertices = new Vector3[4];
			
			// For example, a 200x100 texture at spriteScale 1 gives a half-width of 1 and a
			// half-height of 0.5.
			float height = textureInfo.height * (spriteScale/100) * 0.5f;
			float width = textureInfo.width * (spriteScale/100) * 0.5f;
			
			// A negative scale mirrors the corners while the UVs stay the same, so the image
			// appears flipped.
			float xScale = flipHorizontal ? -1 : 1;
			float yScale = flipVertical ? -1 : 1;
	
			// Corners run top-left, top-right, bottom-left, bottom-right, with inLayer as z.
			mVertices[0] = new Vector3(xScale * -width, yScale *  height, inLayer );
			mVertices[1] = new Vector3(xScale *  width , yScale * height, inLayer );
			mVertices[2] = new Vector3(xScale * -width, yScale * -height, inLayer );
			mVertices[3] = new Vector3(xScale *  width , yScale * -height, inLayer );

			mesh.vertices = mVertices;
			
			
			//uvs
			Vector2[] mUVs = new Vector2[4];
			
			// V is 1 minus y, so the info's y and h count downward from the top of the atlas.
			mUVs[0] = new Vector2( textureInfo.x, 1 - textureInfo.y );
			mUVs[1] = new Vector2( textureInfo.x + textureInfo.w, 1 - textureInfo.y );
			mUVs[2] = new Vector2( textureInfo.x, 1 - (textureInfo.y + textureInfo.h) );
			mUVs[3] = new Vector2( textureInfo.x + textureInfo.w , 1 - (textureInfo.y + textureInfo.h) );

			mesh.uv = mUVs;
			
			//triangles
			int[] mTris = {3, 2, 0, 3, 0, 1 };
			
			// The triangles 3,2,0 and 3,0,1 split the quad along the bottom-right to top-left
			// diagonal.
			mesh.triangles = mTris;
			
			meshFilter.mesh = mesh;
		}
	}
}
