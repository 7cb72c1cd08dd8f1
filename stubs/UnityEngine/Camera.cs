// Stand-in for UnityEngine's Camera and Ray: one orthographic view where a world unit is a screen pixel
// (768 x 1024): world x,y = screen x,y - (384, 512) + the camera's x,y; rays go along +z from the camera's z.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		internal Ray(Vector3 inOrigin, Vector3 inDirection)
		{
			origin = inOrigin;
			direction = inDirection;
		}
	}

	public class Camera : Behaviour
	{
		//! @brief The enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject tObject in Engine.SceneObjects)
				{
					Camera tCamera = tObject.tag == "MainCamera" && tObject.activeInHierarchy ? tObject.GetComponent<Camera>() : null;
					if (tCamera != null && tCamera.enabled)
					{
						return tCamera;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToViewportPoint(Vector3 inPosition)
		{
			return new Vector3(inPosition.x / Screen.width, inPosition.y / Screen.height, inPosition.z);
		}

		//! @brief The ray from the camera's plane through that viewport point, straight into the scene.
		public Ray ViewportPointToRay(Vector3 inPosition)
		{
			Vector3 tPoint = ScreenToWorldPoint(new Vector3(inPosition.x * Screen.width, inPosition.y * Screen.height, 0.0f));
			return new Ray(tPoint, new Vector3(0.0f, 0.0f, 1.0f));
		}

		//! @brief The world point under that screen pixel, inPosition.z in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 inPosition)
		{
			Vector3 tCameraPosition = transform.position;
			return new Vector3(inPosition.x - Screen.width / 2 + tCameraPosition.x, inPosition.y - Screen.height / 2 + tCameraPosition.y, tCameraPosition.z + inPosition.z);
		}

		//! @brief The screen pixel of a world point; z is its distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 inPosition)
		{
			Vector3 tCameraPosition = transform.position;
			return new Vector3(inPosition.x - tCameraPosition.x + Screen.width / 2, inPosition.y - tCameraPosition.y + Screen.height / 2, inPosition.z - tCameraPosition.z);
		}
	}
}
