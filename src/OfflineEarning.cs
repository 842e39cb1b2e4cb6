using System.Collections.Generic;

/// <summary>
/// Lets the panels run the time the player was away and offers a share of what they made.
/// </summary>
public class OfflineEarning : Singleton<OfflineEarning>
{
	/// <summary>
	/// The share of the production that is paid out, as the debug popup's offline-style skip pays.
	/// </summary>
	private const double cOfflineEarningShare = 1d / 40d;

	public void ApplyOfflineEarning(double seconds)
	{
		List<Resource> resources = SceneSingleton<PanelManager>.Instance.FastForward(seconds);
		Resource blood = resources.Find(resource => resource.Type == ResourceType.BLOOD) * cOfflineEarningShare;
		Resource influence = resources.Find(resource => resource.Type == ResourceType.INFLUENCE) * cOfflineEarningShare;

		// Watching the ad doubles the earnings.
		SceneSingleton<PopupManager>.Instance.ShowPopup<PopupOfflineEarning>().Initialize(blood, influence, (bool watchedAd) =>
		{
			double factor = watchedAd ? 2d : 1d;
			Singleton<PlayerInventory>.Instance.AddResources(new Resource[] { blood * factor, influence * factor });
		});
	}
}
