/*
 * On Start, registers its particle system as the blood attractor, with a callback adding
 * bloodPerParticle blood to the inventory per call, then emits 10 particles.
 */
using UnityEngine;

public class TutorialScreenPotatoGrantBlood : GameBehavior
{
	[SerializeField] private ParticleSystem ParticleSystemBlood;
	[SerializeField] private int bloodPerParticle = 10;

	private void Start()
	{
		SceneSingleton<PlayerInventoryView>.Instance.SetParticleAttractorParticleSystem(ResourceType.BLOOD, ParticleSystemBlood, () => Singleton<PlayerInventory>.Instance.AddResource(new Resource(ResourceType.BLOOD, bloodPerParticle)));
		ParticleSystemBlood.Emit(10);
	}
}
