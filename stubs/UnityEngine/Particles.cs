// Stand-in for Unity's legacy particles (no Unity here): ParticleEmitter, Particle, ParticleAnimator, and the
// ParticleSystem / ParticleSystemRenderer components (no members). Nothing is drawn and nothing is emitted
// continuously (emit is only a flag). Each Engine.Frame (after Update) every particle's energy falls by deltaTime
// and particles at 0 or below are removed.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position { get; set; }
		public Vector3 velocity { get; set; }
		public float energy { get; set; }
		public float size { get; set; }
		public Color color { get; set; }
	}

	public class ParticleEmitter : Component
	{
		List<Particle> m_Particles = new List<Particle>();

		public bool emit { get; set; } = true;
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		public float minEnergy { get; set; } = 3;
		public float maxEnergy { get; set; } = 3;
		public bool useWorldSpace { get; set; } = true;

		public Particle[] particles
		{
			get { return m_Particles.ToArray(); }
			set { m_Particles = new List<Particle>(value ?? new Particle[0]); }
		}
		public int particleCount { get { return m_Particles.Count; } }

		// n particles at the object's world position, energy and size drawn between min and max, white.
		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				m_Particles.Add(new Particle
				{
					position = transform.position,
					energy = Random.Range(minEnergy, maxEnergy),
					size = Random.Range(minSize, maxSize),
					color = Color.white,
				});
		}

		public void ClearParticles() { m_Particles.Clear(); }

		internal override void Step(float deltaTime)
		{
			for (int i = 0; i < m_Particles.Count; i++)
			{
				Particle p = m_Particles[i];
				p.energy -= deltaTime;
				m_Particles[i] = p;
			}
			m_Particles.RemoveAll(p => p.energy <= 0);
		}
	}

	public class ParticleAnimator : Component { }
	public class ParticleSystem : Component { }
	public class ParticleSystemRenderer : Component { }
}
