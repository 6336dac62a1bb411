/*
 * Copies each rendered frame through the inherited material in one full-screen blit, in play and
 * edit mode.
 */
using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu ("Image Effects/Color Adjustments/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase
{
    private void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit (source, destination, material);
    }
}
