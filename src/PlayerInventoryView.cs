using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the player's blood and influence, and draws particles of registered systems to the
/// counter of their resource.
/// </summary>
public class PlayerInventoryView : SceneSingleton<PlayerInventoryView>
{
	private const float cParticleSpeed = 2000f;
	private const int cMaxParticles = 100;

	[SerializeField] private TextMeshPro BloodLabel = default;
	[SerializeField] private TextMeshPro InfluenceLabel = default;

	private Dictionary<ParticleSystem, (ResourceType type, Action onParticleArrived)> particleAttractors = new Dictionary<ParticleSystem, (ResourceType, Action)>();
	private ParticleSystem.Particle[] particles = new ParticleSystem.Particle[cMaxParticles];

	private void Awake()
	{
		AssertNotNull(BloodLabel);
		AssertNotNull(InfluenceLabel);
		Singleton<PlayerInventory>.Instance.onInventoryChanged += EventWrapper.MakeSilencable(UpdateLabels);
	}

	/// <summary>
	/// The action runs once for each particle of the system that reaches the resource's counter.
	/// </summary>
	public void SetParticleAttractorParticleSystem(ResourceType type, ParticleSystem particleSystem, Action onParticleArrived)
	{
		particleAttractors[particleSystem] = (type, onParticleArrived);
	}

	private void Update()
	{
		foreach (ParticleSystem system in particleAttractors.Keys.ToList())
		{
			if (system == null)
			{
				particleAttractors.Remove(system);
				continue;
			}
			AttractParticles(system, particleAttractors[system].type, particleAttractors[system].onParticleArrived);
		}
	}

	private void AttractParticles(ParticleSystem system, ResourceType type, Action onParticleArrived)
	{
		Vector3 target = (type == ResourceType.BLOOD ? BloodLabel : InfluenceLabel).transform.position;
		int count = system.GetParticles(particles);
		for (int i = 0; i < count; i++)
		{
			Vector3 toTarget = target - particles[i].position;
			float step = cParticleSpeed * Time.deltaTime;
			if (toTarget.magnitude <= step)
			{
				particles[i].position = target;
				particles[i].remainingLifetime = 0f;
				onParticleArrived();
			}
			else
			{
				particles[i].position += toTarget.normalized * step;
			}
		}
		system.SetParticles(particles, count);
	}

	private void UpdateLabels()
	{
		BloodLabel.text = StringHelper.DoubleToIdleFormat(Singleton<PlayerInventory>.Instance.Blood.Amount);
		InfluenceLabel.text = StringHelper.DoubleToIdleFormat(Singleton<PlayerInventory>.Instance.Influence.Amount);
	}
}
