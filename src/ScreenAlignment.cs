/// <summary>
/// Three alignment choices: center, top and bottom.
/// </summary>
public enum ScreenAlignment {
	CENTER,
	TOP,
	BOTTOM
}
