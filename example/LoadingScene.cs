using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The scene "Loading": a bar that fills while "Main" loads.
/// </summary>
public static class LoadingScene
{
	public static void Build()
	{
		GameObject loading = Object("Loading");
		Image bar = Object("LoadingBar", loading.transform).AddComponent<Image>();
		bar.sprite = Sprite("LoadingBar");
		Add<LoadLevelAsync>(loading, "fillbar", bar);
	}
}
