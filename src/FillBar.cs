using UnityEngine;

public class FillBar : GameBehavior {
	// PURPOSE: Represents graphical feature of FillBar which scales to given sprite (resource)
    //          Total length is divided by fraction.
	
	private const float cMinSize = 5f;

	private SpriteRenderer fillbarSpriteRenderer;
	private float totalWidth;
	private float height;
	
	/// <summary>
	/// Five units are reserved as the minimum width, and only the rest scales with the fraction.
	/// </summary>
	private void Awake() {
        // PURPOSE: Retrieve SpriteRendererer and assert that is exists
		fillbarSpriteRenderer = GetComponentAndAssert<SpriteRenderer>();
        GameBehavior.Assert(fillbarSpriteRenderer.size.x > 0);
        totalWidth = fillbarSpriteRenderer.size.x - cMinSize;
        height = fillbarSpriteRenderer.size.y;
	}

	/// <summary>
	/// For example, a sprite 105 wide gives totalWidth 100, so a fraction of 0.5 sets the width to
	/// 5 + 50 = 55. A fraction of 0 still shows 5.
	/// </summary>
	public void SetFraction(float fraction) {
		Assert(fraction >= 0f && fraction <= 1f, "Error: Fillbar fraction out of bounds");
		fillbarSpriteRenderer.size = new Vector2(cMinSize + totalWidth * fraction, height);
	}
}
