/*
 * Checks the example scene's movement player: running speed and the Speed parameter, its facing,
 * and a mouse-click jump only while grounded.
 */
using UnityEngine;
using Xunit;

public class MovementTests {
	Scene s = Scene.Build();
	movement m => s.mover;
	Vector2 velocity => m.GetComponent<Rigidbody2D>().velocity;

	// The scene sets moveForce 100: 2 a step, up to maxSpeed 5.
	[Fact]
	public void Run() {
		foreach (float speed in new[] { 2f, 4f, 5f, 5f }) {
			s.Step("D");
			Assert.Equal(speed, velocity.x, 3);
		}
		Assert.Equal(1f, m.GetComponent<Animator>().GetFloat("Speed"));
		s.Step("");
		Assert.Equal(0f, m.GetComponent<Animator>().GetFloat("Speed"));
	}

	[Fact]
	public void Facing() {
		s.Step("A");
		Assert.False(m.facingRight);
		Assert.Equal(-1f, m.transform.localScale.x);
		s.Step("D");
		Assert.True(m.facingRight);
		Assert.Equal(1f, m.transform.localScale.x);
	}

	[Fact]
	public void JumpOnClick() {
		s.Step("Mouse0");
		Assert.Contains("Jump", s.Step(""));
		Assert.Equal(m.jumpForce * Time.fixedDeltaTime, velocity.y);
		// The ground box spans y -1 to 0, so a check at y 0.3 finds no ground and the click gives
		// no jump.
		m.groundCheck.position = new Vector3(10f, 0.3f, 0f);
		s.Step("Mouse0");
		Assert.Empty(s.Step(""));
	}
}
