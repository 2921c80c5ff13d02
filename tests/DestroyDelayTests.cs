using UnityEngine;
using Xunit;

public class DestroyDelayTests
{
	[Fact]
	public void ObjectGoesOnceItsParticlesAreDeadNotBefore()
	{
		// Whichever is longer, the particles' life or the delay, keeps the object at 0.6 s.
		foreach (var (life, delay) in new[] { (1f, 0.3f), (0.2f, 1f) })
		{
			Scene.New();
			GameObject go = new GameObject("Burst");
			ParticleEmitter emitter = go.AddComponent<ParticleEmitter>();
			emitter.minEnergy = life;
			emitter.maxEnergy = life;
			DestroyDelay dd = go.AddComponent<DestroyDelay>();
			dd.emitNum = 7;
			dd.delay = delay;

			Scene.Run(0.1f);
			Assert.Equal(7, emitter.particles.Length);
			Scene.Run(0.5f);
			Assert.True(go != null);
			Scene.Run(0.6f);
			Assert.True(go == null);
		}
	}
}
