// The tests share the engine stand-in's static state, so none runs in parallel, and each builds a
// fresh scene through the example.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Velocity follows the keys of the frame before, as FixedUpdate runs ahead of Update.
public class PlayerScriptTests {
	Scene s = Scene.Build();
	PlayerScript p => s.player;
	Vector2 velocity => p.r.velocity;
	static readonly Vector3 away = new Vector3(0f, 5f, 0f);

	void Frames(params string[] lines) {
		foreach (string line in lines)
			s.Step(line);
	}

	[Fact]
	public void Run() {
		Frames("A", "A");
		Assert.Equal(-p.speed, velocity.x);
		Assert.True(p.GetComponent<SpriteRenderer>().flipX);
		Frames("D", "D");
		Assert.Equal(p.speed, velocity.x);
		Assert.False(p.GetComponent<SpriteRenderer>().flipX);
		Frames("", "");
		Assert.Equal(0f, velocity.x);
	}

	// The scene sets sprintModifier 2.
	[Fact]
	public void Sprint() {
		Frames("D LeftShift", "D LeftShift");
		Assert.Equal(p.speed * 2f, velocity.x);
		Frames("D", "D");
		Assert.Equal(p.speed, velocity.x);
	}

	[Fact]
	public void GroundCheck() {
		s.Step("");
		Assert.True(p.grounded);
		p.groundCheck.position = away;
		s.Step("");
		Assert.False(p.grounded);
		p.groundCheck.position = p.transform.position;
		p.m_WhatIsGround = 1 << 8 | 1 << p.gameObject.layer;
		s.Step("");
		Assert.False(p.grounded);
	}

	[Fact]
	public void Jump() {
		float lift = p.m_JumpForce * Time.fixedDeltaTime;
		s.Step("Space");
		Assert.Equal(0f, velocity.y);
		Frames("Space", "Space", "");
		Assert.Equal(lift, velocity.y);
		p.groundCheck.position = away;
		Frames("Space", "");
		Assert.Equal(lift, velocity.y);
	}

	[Fact]
	public void Crouch() {
		Frames("D", "S D", "S D");
		Assert.Equal(0f, velocity.x);
		Assert.True(p.anim.GetBool("crouching"));
	}

	// The roll state lasts the frame after the trigger; the cooldown of 1 s is 50 frames.
	[Fact]
	public void CrouchRoll() {
		Assert.Contains("roll", s.Step("S A"));
		s.Step("S A");
		Assert.Equal(0f, velocity.x);
		s.Step("S A");
		Assert.Equal(-p.speed, velocity.x);
		s.Step("S A");
		Assert.Equal(0f, velocity.x);
		int rolls = 0;
		for (int frame = 5; frame <= 60; frame++) {
			if (s.Step("S A").Contains("roll")) {
				Assert.True(frame > 50);
				rolls++;
			}
		}
		Assert.Equal(1, rolls);
	}

	[Fact]
	public void Dive() {
		Assert.Equal(new List<string> { "dive" }, s.Step("S D LeftShift"));
		Assert.False(p.anim.GetBool("grounded"));
		// A slow frame: two physics steps before the next Update still dive once.
		p.gameObject.SendMessage("FixedUpdate");
		s.Step("");
		Assert.Equal(p.m_JumpForce * Time.fixedDeltaTime, velocity.y);
	}

	[Fact]
	public void Animator() {
		s.Step("");
		Assert.True(p.anim.GetBool("idle"));
		Assert.False(p.anim.GetBool("running"));
		s.Step("D");
		Assert.True(p.anim.GetBool("running"));
		Assert.False(p.anim.GetBool("idle"));
		p.groundCheck.position = away;
		s.Step("");
		Assert.False(p.anim.GetBool("grounded"));
		Assert.True(p.anim.GetBool("running"));
		Assert.False(p.anim.GetBool("idle"));
		Assert.False(p.anim.GetBool("crouching"));
	}

	[Fact]
	public void Gizmo() {
		TextWriter console = Console.Out;
		StringWriter drawn = new StringWriter();
		Console.SetOut(drawn);
		try {
			s = Scene.Build();
		} finally {
			Console.SetOut(console);
		}
		Vector3 size = new Vector3(p.groundedLength, 0.2f, 0f);
		Assert.Equal("gizmo: wire box at " + p.groundCheck.position + ", size " + size + ", colour " + Color.yellow, drawn.ToString().Trim());
	}
}
