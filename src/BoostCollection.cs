using System;

/// <summary>
/// The boosts of one configuration: they run one after another, and together they last no longer
/// than the configuration's maximum.
/// </summary>
public class BoostCollection : ISaveable<BoostCollectionModel>
{
	private BoostConfiguration configuration;
	private BoostView view;

	public BoostCollectionModel model { get; private set; } = new BoostCollectionModel();

	public bool isChangeResistant => false;

	public Boost CurrentBoost => model.boosts.Count > 0 ? model.boosts[0] : null;

	/// <summary>
	/// The view may be null; it then shows nothing.
	/// </summary>
	public BoostCollection(BoostConfiguration configuration, BoostView view)
	{
		this.configuration = configuration;
		this.view = view;
		Singleton<BoostManager>.Instance.RegisterBoostController(this);
	}

	/// <summary>
	/// Queues a boost of the configuration's length, cut short where the stack would pass the
	/// maximum; nothing is queued once the stack is full.
	/// </summary>
	public void CreateBoost()
	{
		TimeSpan duration = new TimeSpan(configuration.hours, configuration.minutes, configuration.seconds);
		TimeSpan maxStackable = new TimeSpan(configuration.MaxStackableHours, configuration.MaxStackableMinutes, configuration.MaxStackableSeconds);
		double seconds = Math.Min(duration.TotalSeconds, (maxStackable - GetTotalTimeSpanOfStackedBoosters()).TotalSeconds);

		if (seconds > 0)
		{
			model.boosts.Add(new Boost(configuration.multiplicator, seconds));
		}
		UpdateView();
	}

	public TimeSpan GetTotalTimeSpanOfStackedBoosters()
	{
		double seconds = 0;
		foreach (Boost boost in model.boosts)
		{
			seconds += boost.remainingTime;
		}
		return MathHelper.SecondsToTimeSpan(seconds);
	}

	/// <summary>
	/// Runs the current boost down; the next one takes over the rest of the time when it ends.
	/// </summary>
	public void Forward(double seconds)
	{
		while (seconds > 0 && model.boosts.Count > 0)
		{
			Boost boost = model.boosts[0];
			double spent = Math.Min(seconds, boost.remainingTime);
			boost.remainingTime -= spent;
			seconds -= spent;
			if (boost.remainingTime <= 0)
			{
				model.boosts.RemoveAt(0);
			}
		}
		UpdateView();
	}

	public void Load()
	{
		model = SaveHelper.Load(this);
		UpdateView();
	}

	private void UpdateView()
	{
		if (view != null)
		{
			view.SetTime(GetTotalTimeSpanOfStackedBoosters());
			view.SetMultiplicator(CurrentBoost != null ? CurrentBoost.multiplicator : 1f);
		}
	}

	public string GetSaveFileName()
	{
		return "Boost" + configuration.GetHashCode();
	}
}
