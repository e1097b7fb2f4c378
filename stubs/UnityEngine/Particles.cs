// Stand-in for UnityEngine.ParticleSystem: a small real simulation (emission over time, lifetime, movement by velocity) so particle counts and Get/SetParticles behave; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Vector3 animatedVelocity { get { return Vector3.zero; } }
            public Vector3 totalVelocity { get { return velocity; } }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
            public float rotation { get; set; }
            public float angularVelocity { get; set; }
            public uint randomSeed { get; set; }
            public float lifetime { get { return remainingLifetime; } set { remainingLifetime = value; } }
            public float size { get { return startSize; } set { startSize = value; } }
            public Color32 color { get { return startColor; } set { startColor = value; } }
        }

        public struct EmitParams
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
        }

        readonly List<Particle> m_Particles = new List<Particle>();
        bool m_Playing, m_Emitting, m_Paused;
        float m_Time, m_EmitAccumulator;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public int maxParticles { get; set; } = 1000;
        public ParticleSystemSimulationSpace simulationSpace { get; set; } = ParticleSystemSimulationSpace.World;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isEmitting { get { return m_Playing && m_Emitting && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing && m_Particles.Count == 0; } }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return m_Playing || m_Particles.Count > 0; }
        public int particleCount { get { return m_Particles.Count; } }
        public float time { get { return m_Time; } set { m_Time = value; } }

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

        public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var ps in WithChildren(withChildren))
            {
                ps.m_Playing = false; ps.m_Emitting = false; ps.m_Paused = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.m_Particles.Clear();
            }
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (var ps in WithChildren(withChildren)) if (ps.m_Playing) ps.m_Paused = true; }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { foreach (var ps in WithChildren(withChildren)) ps.m_Particles.Clear(); }
        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (var ps in WithChildren(withChildren))
            {
                if (restart) { ps.m_Particles.Clear(); ps.m_Time = 0f; ps.m_Playing = ps.m_Emitting = true; }
                ps.Step(t);
                ps.m_Paused = true;
            }
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count && m_Particles.Count < maxParticles; i++)
                m_Particles.Add(new Particle
                {
                    position = transform.position,
                    velocity = Random.onUnitSphere * startSpeed,
                    remainingLifetime = startLifetime,
                    startLifetime = startLifetime,
                    startSize = startSize,
                    startColor = startColor,
                    rotation = startRotation,
                    randomSeed = (uint)Random.Range(0, int.MaxValue),
                });
        }

        public void Emit(EmitParams emitParams, int count)
        {
            for (int i = 0; i < count && m_Particles.Count < maxParticles; i++)
                m_Particles.Add(new Particle
                {
                    position = emitParams.position, velocity = emitParams.velocity,
                    remainingLifetime = emitParams.startLifetime > 0 ? emitParams.startLifetime : startLifetime,
                    startLifetime = emitParams.startLifetime > 0 ? emitParams.startLifetime : startLifetime,
                    startSize = emitParams.startSize > 0 ? emitParams.startSize : startSize,
                    startColor = emitParams.startColor,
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
        public int GetParticles(Particle[] particles, int size) { return GetParticles(particles, size, 0); }
        public int GetParticles(Particle[] particles, int size, int offset)
        {
            int n = Math.Min(Math.Min(particles.Length, size), m_Particles.Count - offset);
            for (int i = 0; i < n; i++) particles[i] = m_Particles[offset + i];
            return Math.Max(0, n);
        }

        /// <summary>Replaces the live particles with the first size entries (those with no lifetime left are dropped).</summary>
        public void SetParticles(Particle[] particles) { SetParticles(particles, particles == null ? 0 : particles.Length); }
        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles.Clear();
            if (particles == null) return;
            for (int i = 0; i < size && i < particles.Length; i++)
                if (particles[i].remainingLifetime > 0f) m_Particles.Add(particles[i]);
        }
        public void SetParticles(Particle[] particles, int size, int offset)
        {
            for (int i = 0; i < size && offset + i < m_Particles.Count && i < particles.Length; i++) m_Particles[offset + i] = particles[i];
        }

        internal override void EngineUpdateInternal()
        {
            if (m_Paused || gameObject == null || !gameObject.activeInHierarchy) return;
            Step(Time.deltaTime * playbackSpeed);
        }

        void Step(float dt)
        {
            if (dt <= 0f) return;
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
