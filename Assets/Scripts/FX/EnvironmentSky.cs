using UnityEngine;

/// <summary>
/// A plane that covers the view (sky, tutorial background, screen flash) and fades through its material's alpha.
/// </summary>
public class EnvironmentSky : MonoBehaviour
{
	public void SetAlpha(float inAlpha)
	{
		Color tColor = renderer.material.color;
		tColor.a = inAlpha;
		renderer.material.color = tColor;
	}
}
