// Does the Unity player's part: builds the match scene and plays typed input lines.
using System;
using UnityEngine;

public static class Example {
	static void Main () {
		Load();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 3 && w[0] == "hit") {
				Hit(w[1], w[2]);
			}
			else if (w.Length == 2 && w[0] == "wait") {
				Play(float.Parse(w[1]));
				foreach ((Rect r, string text) in GUI.boxes)
					Console.WriteLine($"box at {r.x},{r.y} {r.width}x{r.height}: {text}");
				foreach (GameObject g in Engine.objects)
					Console.WriteLine($"{g.name} [{g.tag}] at {g.transform.position} angles {g.transform.localEulerAngles}");
			}
			else if (w.Length == 2) {
				Input.axes[w[0]] = float.Parse(w[1]);
			}
		}
		if (Engine.quit)
			Console.WriteLine($"the game quit at {Time.time:0.##} s");
	}

	// The match scene, as the editor would hold it.
	public static void Load () {
		Engine.Load();
		GameObject streck = Engine.Prefab("Streck", "Streck");
		streck.AddComponent<Streck>();
		GameObject explosion = Engine.Prefab("Explosion", null);
		GameObject p1 = Player("Player1", new Vector3(0, 100, -100), streck, explosion);
		GameObject p2 = Player("Player2", new Vector3(0, 100, -90), streck, explosion);
		((PlayerAttack)p1.GetComponent("PlayerAttack")).target = p2;
		((PlayerAttack)p2.GetComponent("PlayerAttack")).target = p1;
		ControllScript match = new GameObject("Match").AddComponent<ControllScript>();
		match.target1 = p1;
		match.target2 = p2;
		match.PowerUp = Engine.Prefab("PowerUp", "Power-up");
		new GameObject("Camera").AddComponent<WobblyCamera>();
		new GameObject("Look").AddComponent<MouseLook>();
	}

	static GameObject Player (string name, Vector3 spawn, GameObject streck, GameObject explosion) {
		GameObject p = new GameObject(name);
		p.transform.position = spawn;
		p.AddComponent<Rigidbody>();
		p.AddComponent<AudioSource>();
		p.AddComponent<PlayerHealth>();
		p.AddComponent<FlightScript>();
		PlayerAttack attack = p.AddComponent<PlayerAttack>();
		attack.dropper = p;
		attack.streck = streck;
		PlayerScript script = p.AddComponent<PlayerScript>();
		script.explosion = explosion;
		script.spawn = new GameObject(name + " spawn");
		script.spawn.transform.position = spawn;
		// Arm picks its axis by its object's name, so the arm carries its player's name.
		GameObject arm = new GameObject(name) { tag = "Arm" + name[^1] };
		arm.AddComponent<Animation>();
		arm.AddComponent<Arm>();
		return p;
	}

	// The host's physics: the object so named runs into a new object tagged tag.
	public static void Hit (string name, string tag) {
		Engine.Collide(GameObject.Find(name), Engine.Prefab(tag, tag));
	}

	// Plays frame by frame, the camera kept at Player1 as a child of the plane would be.
	public static void Play (float seconds) {
		GameObject camera = GameObject.Find("Camera");
		GameObject p1 = GameObject.Find("Player1");
		for (int i = (int)MathF.Round(seconds / Time.fixedDeltaTime); i > 0 && !Engine.quit; i--) {
			camera.transform.position = p1.transform.position;
			Engine.Frame();
		}
	}
}
