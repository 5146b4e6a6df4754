// The tests share the engine stand-in's static state, so none runs in parallel, and each builds a
// fresh scene through the example.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerScriptTests {
	// Velocity follows the keys of the frame before, as FixedUpdate runs ahead of Update.
	[Fact]
	public void Run() {
		Scene s = Scene.Build();
		s.Step("D");
		s.Step("D");
		Assert.Equal(s.player.speed, s.player.r.velocity.x);
		Assert.False(s.player.GetComponent<SpriteRenderer>().flipX);
	}
}
