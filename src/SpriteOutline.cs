/*
 * Switches a shader outline on for this sprite while the component is enabled, even in edit mode,
 * by writing _Outline and _OutlineColor into the renderer's MaterialPropertyBlock.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour {

    public Color color = Color.white;
    private SpriteRenderer spriteRenderer;

    // Use this for initialization
    void OnEnable () {

        spriteRenderer = GetComponent<SpriteRenderer>();

        UpdateOutline(true);
    }

    void OnDisable () {
        UpdateOutline(false);
    }

    // Update is called once per frame
    void Update () {
        // Reapplied every frame so changes to color show up at once.
        UpdateOutline(true);
    }

    void UpdateOutline (bool outline) {

        MaterialPropertyBlock mpb = new MaterialPropertyBlock();

        // Reads the current block first, so other per-renderer properties survive the write.
        spriteRenderer.GetPropertyBlock(mpb);

        mpb.SetFloat("_Outline", outline ? 1f : 0f);
        mpb.SetColor("_OutlineColor", color);

        spriteRenderer.SetPropertyBlock(mpb);
    }
}
