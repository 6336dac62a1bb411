/*
 * Swirls the image around center, within a default radius of 0.4, by angle. Each frame it hands
 * these fields and the inherited material to the same distortion helper, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu ("Image Effects/Displacement/Vortex")]
public class VortexEffect : ImageEffectBase
{
    public Vector2 radius = new Vector2 (0.4F, 0.4F);
    public float angle = 50f;
    public Vector2 center = new Vector2 (0.5F, 0.5F);

    private void OnRenderImage (RenderTexture source, RenderTexture destination)
    {		
        ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
    }
}
