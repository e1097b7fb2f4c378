/*
 * Each physics step moves every particle's velocity 10% of the way toward a vector of length force
 * aimed at the attractor. For example, zero velocity with force 10 along x becomes (1,0,0).
 */
using UnityEngine;

public class ParticleAttractor : MonoBehaviour
{
    public ParticleSystem particles;
    public GameObject attractor;
    public float force;

    void FixedUpdate()
    {
        if (!particles || !attractor)
        {
            return;
        }

        ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[particles.particleCount];
        particles.GetParticles(m_Particles);
        for (int i = 0; i < m_Particles.Length; i++)
        {
            m_Particles[i].velocity = Vector3.Lerp(m_Particles[i].velocity, (attractor.transform.position - m_Particles[i].position).normalized * force, 0.1f);
        }
        particles.SetParticles(m_Particles, m_Particles.Length);
    }
}
