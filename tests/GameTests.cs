/*
 * Runs the game's scripts against the stub engine. Each test starts on a scene cleared by Scene,
 * builds objects with Make and sets Input, GUI.clicked, Application or the scripts' fields. It
 * then steps frames with Engine.Frame or Run and checks the GUI lines, velocities, rotations and
 * Application state the scripts leave behind.
 */
using UnityEngine;
using Xunit;

// The game's scripts in src/Catsplode-Scripts, joined as the game joins them.
public class GameTests : Scene {
	[Fact]
	public void TheMainMenuShowsItsScreenAndStartLoadsLevelOne() {
		Make("Menu").AddComponent<MainMenu>().logo = new Texture2D { name = "Logo" };
		Engine.Frame();
		Assert.Equal(new[] { "[Logo]", "You are a cat. Swat stuff onto the floor. \n2 minute time limit. Get 100,000 points.", "[Start]",
			"Game currently in development by Sam Example (@samdev). More info at www.game.example." }, GUI.screen);
		// GUI.Button returns true once for the matching text and then clears clicked, so this
		// frame should lock the cursor and load level 1.
		GUI.clicked = "Start";
		Engine.Frame();
		Assert.True(Screen.lockCursor);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer, true)]
	[InlineData(RuntimePlatform.WindowsEditor, false)]
	public void EscapeQuitsOnAStandalonePlayerOnly(RuntimePlatform platform, bool quits) {
		Application.platform = platform;
		Assert.Equal(quits, EscapeQuits<MainMenu>());
		Assert.Equal(quits, EscapeQuits<RoomManager>());
	}

	/// <summary>
	/// LoadLevel(0) destroys every scene object, so each call starts without the previous script;
	/// quitting is reset by hand because Quit only ever sets it.
	/// </summary>
	static bool EscapeQuits<T>() where T : Component, new() {
		Application.LoadLevel(0);
		Application.quitting = false;
		Make("Script", "RoomManager").AddComponent<T>();
		Input.Press("escape");
		Engine.Frame();
		return Application.quitting;
	}

	[Fact]
	public void ATimeAttackRoundCountsDownScoresCombosAndEndsAtZero() {
		var room = Make("Room", "RoomManager").AddComponent<RoomManager>();
		room.version = "1.2";
		Engine.Frame();
		// One 0.02 s frame into the two-minute round, the timer reads 01:59.98 and the combo line
		// is empty.
		Assert.Equal(new[] { "Version: 1.2", "Time: 01:59.98", "0", "" }, GUI.screen);
		Input.Press("Swat1");
		room.ObjHitFloor("Cup", 100);
		room.ObjHitFloor("Plate", 150);
		Engine.Frame();
		Assert.True(Screen.lockCursor);
		// Cup and Plate land in the same frame, so 100 + 150 = 250 is held over two objects.
		Assert.Equal("250 x 2\nCup + Plate", GUI.screen[3]);
		// 25 frames in, or 0.5 s, the combo is still held; three frames later it is banked as 250
		// × 2 = 500.
		Run(23);
		Assert.Equal("0", GUI.screen[2]);
		Run(3);
		Assert.Equal(new[] { "500", "" }, GUI.screen.GetRange(2, 2));
		room.ObjHitFloor("Lamp", 300);
		// A timer of 0.01 s runs out within two frames; the final 800 is 500 plus the lamp's 300
		// counted once.
		room.TimeAttack.gameTimer = 0.01f;
		Run(2);
		Assert.True(room.gameOver);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Screen.lockCursor);
		Assert.Equal(new[] { "Version: 1.2", "You Lose...", "Score: 800", "[Play Again?]" }, GUI.screen);
		// Level 1 is set first so that the reload to level 0 shows up.
		Application.loadedLevel = 1;
		GUI.clicked = "Play Again?";
		Engine.Frame();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheRoundIsWonWhenTheScoreReachesTheTarget() {
		var room = Make("Room", "RoomManager").AddComponent<RoomManager>();
		room.TimeAttack.targetScore = 300;
		room.TimeAttack.gameTimer = 1;
		Engine.Frame();
		room.ObjHitFloor("Lamp", 300);
		// 61 frames of 0.02 s pass the 1 s timer, and the one 300-point lamp meets the target of
		// 300.
		Run(60);
		Assert.Equal(new[] { "You Win!", "Score: 300" }, GUI.screen.GetRange(1, 2));
	}

	[Fact]
	public void AnObjectCrashesOnTheFloorOnceAndReportsToTheRoom() {
		Make("Room", "RoomManager").AddComponent<RoomManager>();
		var floor = Make("Floor", "Floor");
		var cup = Make("Cup", "PhysObj");
		cup.AddComponent<Rigidbody>();
		var sound = cup.AddComponent<AudioSource>();
		var properties = cup.AddComponent<PhysObjProperties>();
		properties.pointValue = 150;
		properties.massCenter = new Vector3(0, -1, 0);
		properties.audios.audio1 = properties.audios.audio2 = new AudioClip();
		properties.crashParticles = Particles();
		properties.dustParticles = Particles();
		Engine.Frame();
		Assert.Equal(new Vector3(0, -1, 0), cup.rigidbody.centerOfMass);
		// A table without the Floor tag gives no sound and no particles.
		Engine.Frame(() => cup.SendMessage("OnCollisionEnter", new Collision(Make("Table"))));
		Assert.False(sound.isPlaying);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Particles"));
		// The floor hit is sent in two frames, yet the result is 150 × 1 with one crash and one
		// dust object, so it counts once.
		Run(2, () => cup.SendMessage("OnCollisionEnter", new Collision(floor)));
		Assert.True(sound.isPlaying);
		Assert.Same(properties.audios.audio1, sound.clip);
		Assert.Equal("150 x 1\nCup", GUI.screen[3]);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Particles").Length);
	}

	/// <summary>
	/// Both prefabs are tagged Particles, but the search before the floor hit finds none, so they
	/// are not counted themselves.
	/// </summary>
	static GameObject Particles() {
		var prefab = new GameObject("Particles", true) { tag = "Particles" };
		prefab.AddComponent<ParticleSystem>();
		return prefab;
	}

	[Fact]
	public void AParticleObjectStaysWhileAliveAndIsThenDestroyed() {
		var dust = Make("Dust");
		dust.AddComponent<ParticleSystem>().duration = 0.5f;
		dust.AddComponent<DestroyParticleObject>();
		// With a duration of 0.5 the object is still there after 20 frames (0.4 s) and gone after
		// 30 (0.6 s).
		Run(20);
		Assert.True(dust);
		Run(10);
		Assert.False(dust);
	}

	[Fact]
	public void ThePlayerWalksSprintsAndJumpsOnlyWhenGrounded() {
		var player = Make("Player");
		var body = player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>();
		var jumpSound = player.AddComponent<AudioSource>();
		player.AddComponent<RigidbodyFPS>();
		var feet = Make("Feet");
		feet.AddComponent<SetGrounded>().player = player;
		System.Action touch = () => feet.SendMessage("OnTriggerStay");
		Input.axes["Horizontal"] = 1;
		Input.Press("Jump");
		// No ground touch yet, so pressing Jump gives no sound and only the −0.2 fall for that
		// frame.
		Engine.Frame();
		Assert.False(jumpSound.isPlaying);
		Assert.Equal(-0.2f, body.velocity.y, 3);
		Input.Release("Jump");
		Run(2, touch);
		Assert.Equal(4, body.velocity.x, 3);
		Input.Press("Sprint");
		Run(2, touch);
		Assert.Equal(8, body.velocity.x, 3);
		Assert.True(body.freezeRotation);
		var y = body.velocity.y;
		Input.Press("Jump");
		// A grounded jump adds √44 ≈ 6.633 on top of the −0.2 fall.
		Engine.Frame(touch);
		Assert.True(jumpSound.isPlaying);
		Assert.Equal(y - 0.2f + Mathf.Sqrt(44), body.velocity.y, 3);
		Input.axes["Horizontal"] = -1;
		// Leaving the ground while the axis turns to −1 takes x from 8 to −2 and then to −2.6, and
		// y gains 1.25·√44·0.02 ≈ 0.166.
		Engine.Frame(() => feet.SendMessage("OnTriggerExit"));
		Assert.Equal(-2, body.velocity.x, 3);
		y = body.velocity.y;
		Engine.Frame();
		Assert.Equal(-2.6f, body.velocity.x, 3);
		Assert.Equal(y - 0.2f + 1.25f * Mathf.Sqrt(44) * 0.02f, body.velocity.y, 3);
	}

	[Theory]
	[InlineData(false, 350, 275)]
	[InlineData(true, 10, 85)]
	public void MouseLookTurnsAndPitchesUpToItsLimits(bool inverted, float pitch, float limit) {
		var look = Make("Player").AddComponent<NewMouseLook>();
		look.inverted = inverted;
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = 1;
		// Each unit of mouse input turns the view 10 degrees per frame, so the pitch reads 350
		// (−10) or, when inverted, 10. Nine more frames would make 100 but stop at 85, which reads
		// as 275 or 85.
		Engine.Frame();
		Assert.Equal(pitch, look.transform.rotation.eulerAngles.x, 3);
		Assert.Equal(10, look.transform.rotation.eulerAngles.y, 3);
		Input.axes["Mouse X"] = 0;
		Run(9);
		Assert.Equal(limit, look.transform.rotation.eulerAngles.x, 3);
	}
}
