using System;
using System.Collections.Generic;

/// <summary>
/// Holds the panels: starts and saves them and lets their generators run time at once.
/// </summary>
public class PanelManager : SceneSingleton<PanelManager>
{
	/// <summary>
	/// Time runs in steps, so that producers one generator makes for another produce in the later
	/// steps.
	/// </summary>
	private const double cFastForwardStep = 1d;

	private Panel[] panels;

	private void Awake()
	{
		panels = GetComponentsInChildren<Panel>();
		Assert(panels.Length > 0);
	}

	public void Initialize()
	{
		foreach (Panel panel in panels)
		{
			panel.Initialize();
		}
	}

	public void Save()
	{
		foreach (Panel panel in panels)
		{
			panel.Save();
		}
	}

	/// <summary>
	/// Returns one resource for each resource type with what every generator made in that time.
	/// </summary>
	public List<Resource> FastForward(double seconds)
	{
		List<Resource> resources = new List<Resource>();
		foreach (ResourceType type in Enum.GetValues(typeof(ResourceType)))
		{
			resources.Add(new Resource(type, 0));
		}

		for (double timePassed = 0; timePassed < seconds; timePassed += cFastForwardStep)
		{
			double step = Math.Min(cFastForwardStep, seconds - timePassed);
			foreach (Panel panel in panels)
			{
				foreach (Generator generator in panel.GetGenerators())
				{
					Resource production = generator.FastForward(step);
					resources[(int)production.Type].Amount += production.Amount;
				}
			}
		}

		return resources;
	}
}
