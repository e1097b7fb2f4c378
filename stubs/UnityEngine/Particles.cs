// Stand-in for UnityEngine.ParticleSystem: a small real simulation (emission over time, lifetime, movement by velocity) so particle counts and Get/SetParticles behave; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public uint randomSeed { get; set; }
        }

        readonly List<Particle> m_Particles = new List<Particle>();
        bool m_Playing, m_Emitting, m_Paused;
        float m_Time, m_EmitAccumulator;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float gravityModifier { get; set; }
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public int maxParticles { get; set; } = 1000;
        public int particleCount { get { return m_Particles.Count; } }

        internal override void OnAttachedInternal() { EngineLoop.s_EngineUpdated.Add(this); }

        IEnumerable<ParticleSystem> WithChildren(bool withChildren)
        {
            yield return this;
            if (!withChildren) yield break;
            foreach (var c in gameObject.GetComponentsInChildren(typeof(ParticleSystem), true))
                if (!ReferenceEquals(c, this)) yield return (ParticleSystem)c;
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (var ps in WithChildren(withChildren))
            {
                if (ps.m_Paused) { ps.m_Paused = false; continue; }
                if (ps.m_Playing && ps.m_Emitting) continue;
                ps.m_Playing = true; ps.m_Emitting = true; ps.m_Time = 0f; ps.m_EmitAccumulator = 0f;
            }
        }

        /// <summary>
        /// Every particle starts at the transform's position and moves in a random direction from
        /// Random.onUnitSphere at startSpeed. The stub has no shape module, whereas in Unity the
        /// shape module decides where particles spawn and which way they move.
        /// </summary>
        public void Emit(int count)
        {
            for (int i = 0; i < count && m_Particles.Count < maxParticles; i++)
                m_Particles.Add(new Particle
                {
                    position = transform.position,
                    velocity = Random.onUnitSphere * startSpeed,
                    remainingLifetime = startLifetime,
                    randomSeed = (uint)Random.Range(0, int.MaxValue),
                });
        }

        /// <summary>Copies the live particles into the array; returns how many were copied.</summary>
        public int GetParticles(Particle[] particles)
        {
            if (particles == null) throw new ArgumentNullException(nameof(particles));
            int n = Math.Min(particles.Length, m_Particles.Count);
            for (int i = 0; i < n; i++) particles[i] = m_Particles[i];
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles.Clear();
            if (particles == null) return;
            for (int i = 0; i < size && i < particles.Length; i++)
                if (particles[i].remainingLifetime > 0f) m_Particles.Add(particles[i]);
        }

        internal override void EngineUpdateInternal()
        {
            if (m_Paused || gameObject == null || !gameObject.activeInHierarchy) return;
            Step(Time.deltaTime * playbackSpeed);
        }

        void Step(float dt)
        {
            if (dt <= 0f) return;
            // Gravity here is a fixed 9.81 downward, scaled by gravityModifier. Unity instead
            // scales the project's Physics.gravity setting.
            Vector3 gravity = new Vector3(0, -9.81f * gravityModifier, 0);
            for (int i = m_Particles.Count - 1; i >= 0; i--)
            {
                Particle p = m_Particles[i];
                p.remainingLifetime -= dt;
                if (p.remainingLifetime <= 0f) { m_Particles.RemoveAt(i); continue; }
                p.velocity += gravity * dt;
                p.position += p.velocity * dt;
                m_Particles[i] = p;
            }
            if (!m_Playing) return;
            if (m_Emitting)
            {
                m_Time += dt;
                if (m_Time >= startDelay && enableEmission)
                {
                    m_EmitAccumulator += emissionRate * dt;
                    int n = (int)m_EmitAccumulator;
                    if (n > 0) { m_EmitAccumulator -= n; Emit(n); }
                }
                if (!loop && m_Time >= startDelay + duration) m_Emitting = false;
                else if (loop && m_Time >= startDelay + duration) m_Time -= duration;
            }
            if (!m_Emitting && m_Particles.Count == 0) m_Playing = false;
        }
    }
}
