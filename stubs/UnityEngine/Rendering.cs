// Stand-in for UnityEngine's rendering types (Renderer, MeshRenderer, TrailRenderer, MeshFilter, Mesh, Material,
// Texture, Texture2D, WebCamTexture, TextMesh): no pixels come out; they hold their state.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}

	//! @brief Draws its object; here it keeps whether it shows and with what material.
	public class Renderer : Component
	{
		private Material mMaterial;

		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;

		//! @brief The renderer's own material; a default one is made on first use, as Unity's renderers always have one.
		public Material material
		{
			get
			{
				if (mMaterial == null)
				{
					mMaterial = new Material();
				}
				return mMaterial;
			}
			set { mMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	//! @brief A text drawn in the world.
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	//! @brief A texture whose pixels are kept in memory.
	public class Texture2D : Texture
	{
		private Color32[] mPixels;

		public Texture2D(int inWidth, int inHeight)
		{
			width = inWidth;
			height = inHeight;
			mPixels = new Color32[inWidth * inHeight];
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])mPixels.Clone();
		}

		public void SetPixels32(Color32[] inPixels)
		{
			mPixels = (Color32[])inPixels.Clone();
		}

		//! @brief Unity uploads the pixels to the graphics card here; there is none, so they stay in memory.
		public void Apply()
		{
		}
	}

	//! @brief A camera's picture; there is no camera, so every frame is black.
	public class WebCamTexture : Texture
	{
		public Color32[] GetPixels32()
		{
			return new Color32[width * height];
		}
	}
}
