/*
 * Keeps a particle system playing from Start with emission off, and turns emission on and off with
 * the given power's start and end events.
 */
using UnityEngine;

public class LeafFireParticle : MonoBehaviour
{
    public  LeafPower     FirePower;
	public ParticleSystem Particle;

    void Awake()
    {
        FirePower.OnPowerStart += OnPowerStart;
        FirePower.OnPowerEnd += OnPowerEnd;
    }

    void Start()
    {
		Particle.Play();
		Particle.enableEmission = false;
    }

    void OnPowerStart()
    {
        Particle.enableEmission = true;
    }

    void OnPowerEnd()
    {
        Particle.enableEmission = false;
    }
}
