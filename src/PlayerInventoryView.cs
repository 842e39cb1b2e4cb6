/*
 * Keeps two labels in step with the inventory and pulls particles of registered systems toward
 * their resource's label. Awake subscribes UpdateLabels to onInventoryChanged. Registration stores
 * a type and a callback per system in two dictionaries with the same keys, and each Update moves
 * those systems' particles.
 */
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

	private Dictionary<ParticleSystem, ResourceType> particleAttractorTypes = new Dictionary<ParticleSystem, ResourceType>();
	private Dictionary<ParticleSystem, Action> particleAttractorCallbacks = new Dictionary<ParticleSystem, Action>();
	/// <summary>
	/// Reused for every system, so at most cMaxParticles particles of a system are read and written
	/// back each frame.
	/// </summary>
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
		particleAttractorTypes[particleSystem] = type;
		particleAttractorCallbacks[particleSystem] = onParticleArrived;
	}

	private void Update()
	{
		// ToList copies the keys, because removing destroyed systems while enumerating the
		// dictionary itself would throw.
		foreach (ParticleSystem system in particleAttractorTypes.Keys.ToList())
		{
			if (system == null)
			{
				particleAttractorTypes.Remove(system);
				particleAttractorCallbacks.Remove(system);
				continue;
			}
			AttractParticles(system, particleAttractorTypes[system], particleAttractorCallbacks[system]);
		}
	}

	private void AttractParticles(ParticleSystem system, ResourceType type, Action onParticleArrived)
	{
		Vector3 target = (type == ResourceType.BLOOD ? BloodLabel : InfluenceLabel).transform.position;
		int count = system.GetParticles(particles);
		for (int i = 0; i < count; i++)
		{
			Vector3 toTarget = target - particles[i].position;
			// With deltaTime 0.016 s, step is 32 units. A particle 40 away moves 32 this frame,
			// then arrives the next frame from 8 away.
			float step = cParticleSpeed * Time.deltaTime;
			if (toTarget.magnitude <= step)
			{
				particles[i].position = target;
				// Zero lifetime lets the system drop the particle when lifetimes next run down, so
				// each particle triggers its callback once.
				particles[i].remainingLifetime = 0f;
				onParticleArrived();
			}
			else
			{
				particles[i].position += toTarget.normalized * step;
			}
		}
		// Particle is a struct, so the moved copies in the buffer only take effect once written
		// back.
		system.SetParticles(particles, count);
	}

	private void UpdateLabels()
	{
		BloodLabel.text = StringHelper.DoubleToIdleFormat(Singleton<PlayerInventory>.Instance.Blood.Amount);
		InfluenceLabel.text = StringHelper.DoubleToIdleFormat(Singleton<PlayerInventory>.Instance.Influence.Amount);
	}
}
