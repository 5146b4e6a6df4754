// Does the engine's part for the two scripts: builds the scene, then runs one frame for each line
// of standard input, with the keys that the line names held in that frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

Scene scene = Scene.Build();
string line;
while ((line = Console.ReadLine()) != null)
	scene.Step(line);

public class Scene {
	public PlayerScript player;
	public movement mover;
	int frame;

	static GameObject At(float x, float y) {
		GameObject o = new GameObject();
		o.transform.position = new Vector3(x, y, 0f);
		return o;
	}

	// A wide ground box, the PlayerScript player standing on it and the movement player beside it.
	public static Scene Build() {
		Physics2D.Clear();
		Input.SetKeys(new KeyCode[0]);
		LayerMask.names[8] = "Ground";

		GameObject ground = At(0f, -0.5f);
		ground.layer = 8;
		ground.AddComponent<Collider2D>().size = new Vector2(100f, 1f);

		GameObject body = At(0f, 0.5f);
		body.AddComponent<Collider2D>();
		body.AddComponent<SpriteRenderer>();
		PlayerScript player = body.AddComponent<PlayerScript>();
		player.groundCheck = At(0f, 0f).transform;
		player.speed = 5f;
		player.sprintModifier = 2f;
		player.characterName = "knight";
		player.m_WhatIsGround = 1 << 8;
		player.r = body.AddComponent<Rigidbody2D>();
		player.anim = body.AddComponent<Animator>();

		GameObject other = At(10f, 0.5f);
		other.AddComponent<Rigidbody2D>();
		other.AddComponent<Animator>();
		movement mover = other.AddComponent<movement>();
		mover.groundCheck = At(10f, -0.1f).transform;
		mover.moveForce = 100f;

		foreach (string message in new[] { "Awake", "Start" }) {
			body.SendMessage(message);
			other.SendMessage(message);
		}
		// As the editor does for the selected object.
		body.SendMessage("OnDrawGizmosSelected");
		return new Scene { player = player, mover = mover };
	}

	// One frame: a physics step, then Update, for both players; prints their state and returns the
	// triggers that fired.
	public List<string> Step(string line) {
		List<KeyCode> keys = new List<KeyCode>();
		foreach (string name in line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)) {
			if (Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(key))
				keys.Add(key);
			else
				Console.WriteLine("unknown key: " + name);
		}
		Input.SetKeys(keys);
		GameObject[] objects = { player.gameObject, mover.gameObject };
		foreach (GameObject o in objects)
			o.SendMessage("FixedUpdate");
		foreach (GameObject o in objects)
			o.SendMessage("Update");
		frame++;

		// Stands in for the animator controller: a roll plays the roll state for the next frame.
		Animator a = player.anim, m = mover.GetComponent<Animator>();
		a.Play(a.GetBool("roll") ? player.characterName + "_crouch_roll" : "");
		List<string> fired = new List<string>();
		string Fired(Animator anim) {
			string said = "";
			foreach (string trigger in new[] { "roll", "dive", "Jump" }) {
				if (anim.GetBool(trigger)) {
					fired.Add(trigger);
					said += " " + trigger;
					anim.ResetTrigger(trigger);
				}
			}
			return said == "" ? " none" : said;
		}
		Console.WriteLine($"frame {frame} player: velocity {player.r.velocity}, grounded {player.grounded}, flipX {player.GetComponent<SpriteRenderer>().flipX}; animator grounded {a.GetBool("grounded")}, idle {a.GetBool("idle")}, running {a.GetBool("running")}, crouching {a.GetBool("crouching")}; triggers{Fired(a)}");
		bool grounded = (bool)typeof(movement).GetField("grounded", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mover);
		Console.WriteLine($"frame {frame} mover: velocity {mover.GetComponent<Rigidbody2D>().velocity}, grounded {grounded}, facing {(mover.facingRight ? "right" : "left")}; animator Speed {m.GetFloat("Speed")}; triggers{Fired(m)}");
		return fired;
	}
}
