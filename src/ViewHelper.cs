/*
 * Gives scene-wide access to the resource icons and to a runtime copy of the fill-bar max
 * material. Update lowers that copy's texture x offset by 0.3 per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewHelper : SceneSingleton<ViewHelper> {
    [SerializeField] private Sprite IconBloodDrop = null;
    [SerializeField] private Sprite IconInfluence = null;
    [SerializeField] private Material FillBarMaxMaterial = null;

    static readonly float cFillBarScrollSpeed = 0.3f;

    public Material fillBarMaxMaterial { get; private set; }

    private void Awake() {
        AssertNotNull(IconBloodDrop);
        AssertNotNull(IconInfluence);
        // Instantiate makes a separate material, so scrolling its offset leaves the asset itself
        // unchanged.
        fillBarMaxMaterial = Instantiate(FillBarMaxMaterial);
    }

    private void Update()
    {
        AnimateBarTexture();
    }

    void AnimateBarTexture() {
        fillBarMaxMaterial.mainTextureOffset = new Vector2(Time.time * -cFillBarScrollSpeed, 0f);
    }

    public Sprite GetResourceIcon(ResourceType type) {
        return type == ResourceType.BLOOD ? IconBloodDrop : IconInfluence;
    }
}
