/*
 * Forwards Play and Stop to the ParticleSystem on this object, cached in Awake.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour
{
	ParticleSystem system;

	private void Awake()
	{
		system = GetComponent<ParticleSystem>();
	}

	public void Play()
	{
		system.Play();
	}

	public void Stop()
	{
		system.Stop();
	}
}
