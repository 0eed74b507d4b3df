/*
 * Advances its particle system by real elapsed time each frame, so particles keep moving even when
 * Time.timeScale is zero.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{

	float lastTime;
	ParticleSystem ps;

	void Awake()
	{
		ps = GetComponent<ParticleSystem> ();
	}
		
	void OnEnable()
	{
		lastTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float deltaTime = Time.realtimeSinceStartup - lastTime;
		ps.Simulate (deltaTime, true, false);
		lastTime = Time.realtimeSinceStartup;
	}

}
