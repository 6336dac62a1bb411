// Stand-ins for Unity's standard image-effect helpers: ImageEffectBase makes the effect's material from its
// shader, and ImageEffects.RenderDistortion puts the distortion's values on it and blits through it. The
// renderer itself is not rebuilt.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	protected Material material => m_Material ?? (m_Material = new Material (shader));
}

public class ImageEffects
{
	public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat ("_Angle", angle);
		material.SetVector ("_Center", center);
		material.SetVector ("_Radius", radius);
		Graphics.Blit (source, destination, material);
	}
}
