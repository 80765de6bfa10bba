using UnityEngine;
using net.krej.Singleton;
using net.krej.FPSCounter;
using net.krej.AutoQualityChooser;

public class ParticleAmountIncreaser : MonoBehaviour
{
	ParticleSystem particles;

	void Start()
	{
		particles = GetComponent<ParticleSystem>();

		// Zero out particles at start
		particles.emissionRate = 0f;
	}


	void Update()
	{
		// Only if framerate is at least 90% of the minimum, slowly increase number of particles
		if (Singleton<FramerateCounter>.Instance.currentFrameRate >= 0.9 * Singleton<AutoQualityChooser>.Instance.settings.minAcceptableFramerate)
		{
			// Emission never drops here; it grows by 10 per second of good framerate, so after 3
			// such seconds it is 30.
			particles.emissionRate += Time.deltaTime * 10f;
		}
	}
}
