/*
 * Slides each child sprite horizontally in proportion to how much wider it is than the camera
 * view, so wider layers travel further for the same scroll value.
 */
using UnityEngine;

public class ParallaxBackground : GameBehavior
{
    private static readonly float minDistance;

    private SpriteRenderer[] layers;
    float[] widths;
    float screenWidth;

    public void Awake()
    {
        layers = GetComponentsInChildren<SpriteRenderer>();

        // Visible view width in world units, measured once in Awake.
        screenWidth = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f)).x - Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).x;
    }

    public void SetScrollValue(float screenFraction)
    {
        foreach (var layer in layers)
        {
            // Half the sprite's overhang. Example: a 30-unit sprite with a 20-unit view gives 5,
            // so a scroll of 0.5 puts the layer at x = -2.5.
            float startOffset = (layer.sprite.bounds.size.x - screenWidth) * 0.5f;
            var localPosition = layer.transform.localPosition;
            // Only X moves; Y and Z keep their local values.
            layer.transform.localPosition = new Vector3(-screenFraction * startOffset, localPosition.y, localPosition.z);
        }
    }
}
