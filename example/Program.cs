// The start: does the engine's part for one round of Catsplode. It builds the objects the scenes hold, runs the
// frames, feeds input and reports the contacts that the physics engine would; the scripts do all the rest.
using System;
using UnityEngine;

public static class Program {
	static GameObject floor, paw, feet;

	public static void Main() {
		// These numbers match the layers given to the paw and to each Thing below, and the pair 8
		// and 11 that Swat checks, so names looked up by the scripts and the numbers set here
		// agree.
		LayerMask.layers["Paw"] = 8;
		LayerMask.layers["PhysObj"] = 11;
		Application.platform = RuntimePlatform.LinuxPlayer;

		// Level 0: the main menu
		new GameObject("Main Menu").AddComponent<MainMenu>().logo = new Texture2D { name = "Catsplode logo" };
		// The first frame gives the new menu script Awake and Start, then OnGUI fills GUI.screen,
		// which Show prints.
		Engine.Frame();
		Show("Main menu");
		// The click is taken by the GUI.Button with this exact text during the next frame's OnGUI;
		// if no button matches, the frame clears it at its end.
		GUI.clicked = "Start";
		Engine.Frame();
		Console.WriteLine("Start clicked: cursor locked " + Screen.lockCursor + ", level " + Application.loadedLevel + " loaded");

		// Level 1: the room
		var room = new GameObject("Room Manager") { tag = "RoomManager" }.AddComponent<RoomManager>();
		room.version = "0.3";
		floor = new GameObject("Floor") { tag = "Floor" };
		var cup = Thing("Cup", 200, 0.5f);
		var plate = Thing("Plate", 300, 1);
		var lamp = Thing("Lamp", 500, 3);
		var player = new GameObject("Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<AudioSource>();
		player.AddComponent<RigidbodyFPS>();
		player.AddComponent<NewMouseLook>();
		feet = new GameObject("Feet");
		feet.transform.parent = player.transform;
		feet.AddComponent<SetGrounded>().player = player;
		var outline = new GameObject("Paw Outline");
		outline.AddComponent<MeshFilter>();
		outline.AddComponent<MeshRenderer>();
		// Layer 8 is the one registered as "Paw", and the offset and 90-degree yaw place the paw
		// to the player's right, turned with it.
		paw = new GameObject("Paw") { layer = 8 };
		paw.transform.parent = player.transform;
		paw.transform.localPosition = new Vector3(0.5f, 0, 0);
		paw.transform.localRotation = Quaternion.Euler(0, 90, 0);
		var swatPaw = paw.AddComponent<SwatPaw>();
		swatPaw.outlineObj = outline;
		swatPaw.rightPawMesh = new Mesh { name = "Right paw" };
		swatPaw.leftPawMesh = new Mesh { name = "Left paw" };
		swatPaw.swatAudios.swatAudio1 = swatPaw.swatAudios.swatAudio2 = new AudioClip { name = "Swish" };
		swatPaw.swatAudios.hitAudio1 = new AudioClip { name = "Thump" };
		paw.AddComponent<MeshRenderer>();
		paw.AddComponent<MeshFilter>();
		paw.AddComponent<Rigidbody>();
		paw.AddComponent<AudioSource>();
		Engine.Frame();
		Show("Level 1");

		Input.axes["Vertical"] = 1;
		Input.Press("Sprint");
		// Each of these frames reports OnTriggerStay to the feet between FixedUpdate and Update,
		// standing in for the ground the physics engine would touch.
		Run(10, () => feet.SendMessage("OnTriggerStay"));
		Input.Release("Sprint");
		Input.axes.Clear();
		Console.WriteLine("Sprinted: velocity " + player.rigidbody.velocity);
		Input.axes["Mouse X"] = 1;
		Run(3);
		Input.axes.Clear();
		Console.WriteLine("Looked about: facing " + player.transform.rotation.eulerAngles);
		Input.Press("Jump");
		// The Jump press lasts one frame, during which the feet still report the ground; the five
		// frames after report OnTriggerExit instead.
		Engine.Frame(() => feet.SendMessage("OnTriggerStay"));
		Run(5, () => feet.SendMessage("OnTriggerExit"));
		Input.Release("Jump");
		Console.WriteLine("Jumped: velocity " + player.rigidbody.velocity);

		Swat("Swat2", cup);
		Show("Swatted right into the cup");
		Run(30);
		Show("The combo is in");
		Swat("Swat1", plate);
		Swat("Swat3", lamp);
		Show("Swatted left into the plate, poked the lamp");
		Console.WriteLine("Particles in the room: " + GameObject.FindGameObjectsWithTag("Particles").Length);
		// With timeScale 1, each frame now moves Time.time by a whole second, so the 120 frames
		// below advance the clock by 120, well past the one-second life of every particle object.
		Time.step = 1;
		Run(120);
		Show("Time is up");
		Console.WriteLine("Particles in the room: " + GameObject.FindGameObjectsWithTag("Particles").Length);
		GUI.clicked = "Play Again?";
		Engine.Frame();
		Console.WriteLine("Play Again? clicked: level " + Application.loadedLevel + " loaded");
	}

	// An object on a table, with its particle prefabs.
	static GameObject Thing(string name, int points, float mass) {
		// Layer 11 is the one registered as "PhysObj" and the one Swat checks against the paw.
		var thing = new GameObject(name) { tag = "PhysObj", layer = 11 };
		thing.AddComponent<Rigidbody>().mass = mass;
		thing.AddComponent<Collider>();
		thing.AddComponent<AudioSource>();
		var properties = thing.AddComponent<PhysObjProperties>();
		properties.pointValue = points;
		properties.audios.audio1 = properties.audios.audio2 = new AudioClip { name = "Crash" };
		properties.crashParticles = Particles("Crash");
		properties.dustParticles = Particles("Dust");
		return thing;
	}

	static GameObject Particles(string name) {
		// Made as assets, these prefabs stay out of the scene, so they get no messages and the tag
		// count below finds only copies made from them.
		var prefab = new GameObject(name, true) { tag = "Particles" };
		prefab.AddComponent<ParticleSystem>();
		prefab.AddComponent<DestroyParticleObject>();
		return prefab;
	}

	// A swat: the paw touches the target once while it shows and collides with objects, then the target falls.
	static void Swat(string button, GameObject target) {
		var shown = (MeshRenderer)paw.GetComponent(typeof(MeshRenderer));
		var touched = false;
		Input.Press(button);
		// The loop always runs one frame and then keeps going while the paw's renderer stays
		// enabled; the button is released on the fourth frame (frame 3).
		for (var frame = 0; frame == 0 || shown.enabled; frame++) {
			if (frame == 3) Input.Release(button);
			Engine.Frame(() => {
				// The contact is delivered once, in the first frame where layers 8 and 11 are not
				// set to ignore each other, and only in that order of the pair.
				if (!touched && !Physics.GetIgnoreLayerCollision(8, 11)) {
					touched = true;
					paw.SendMessage("OnCollisionEnter", new Collision(target));
				}
			});
		}
		Console.WriteLine(button + " pushed the " + target.name + ": velocity " + target.rigidbody.velocity);
		// After the swat, the target gets one floor contact, as if it had fallen onto it.
		Engine.Frame(() => target.SendMessage("OnCollisionEnter", new Collision(floor)));
	}

	static void Run(int frames, Action physics = null) {
		for (var i = 0; i < frames; i++) Engine.Frame(physics);
	}

	static void Show(string title) {
		Console.WriteLine("-- " + title + " --");
		// Entries that span several lines keep the same indent on each line.
		foreach (var line in GUI.screen) Console.WriteLine("   " + line.Replace("\n", "\n   "));
	}
}
