using UnityEngine;
using Xunit;

public class DestroyDelayTests
{
	[Fact]
	public void ObjectGoesOnceItsParticlesAreDeadNotBefore()
	{
		Scene.New();
		GameObject go = new GameObject("Burst");
		ParticleEmitter emitter = go.AddComponent<ParticleEmitter>();
		emitter.minEnergy = 1f;
		emitter.maxEnergy = 1f;
		DestroyDelay dd = go.AddComponent<DestroyDelay>();
		dd.emitNum = 7;
		dd.delay = 0.3f;

		Scene.Run(0.1f);
		Assert.Equal(7, emitter.particles.Length);
		Scene.Run(0.5f);
		Assert.True(go != null);
		Scene.Run(0.6f);
		Assert.True(go == null);
	}
}
