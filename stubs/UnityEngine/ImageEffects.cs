// Stand-in for the Standard Assets' image-effect base classes (ImageEffectBase, ImageEffects):
// the effect's material is made from its shader and its parameters are set before the blit; no
// pixels are drawn.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material effectMaterial;

    protected virtual void Start()
    {
        if (shader == null) enabled = false;
    }

    protected Material material
    {
        get
        {
            return effectMaterial ?? (effectMaterial = new Material(shader));
        }
    }
}

public static class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
        material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
        Graphics.Blit(source, destination, material);
    }
}
