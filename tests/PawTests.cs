/*
 * Puts a SwatPaw on a paw that is a child of a player yawed 90, with the paw 0.5 to the right and
 * yawed a further 90 locally. The constructor runs one frame before each test, which then presses
 * swat buttons and reports hits through Hit. Each test checks the paw's renderer, sound, layer
 * collisions, local yaw or the velocity it gives.
 */
using UnityEngine;
using Xunit;

// SwatPaw on the player, reading the RoomManager found by its tag.
public class PawTests : Scene {
	readonly RoomManager room;
	readonly GameObject player, paw, outline;
	readonly SwatPaw swat;
	readonly MeshRenderer shown;

	public PawTests() {
		room = Make("Room", "RoomManager").AddComponent<RoomManager>();
		player = Make("Player");
		paw = Make("Paw");
		outline = Make("Outline");
		player.transform.localRotation = Quaternion.Euler(0, 90, 0);
		paw.transform.parent = player.transform;
		paw.transform.localPosition = new Vector3(0.5f, 0, 0);
		paw.transform.localRotation = Quaternion.Euler(0, 90, 0);
		outline.AddComponent<MeshFilter>();
		outline.AddComponent<MeshRenderer>();
		swat = paw.AddComponent<SwatPaw>();
		swat.outlineObj = outline;
		swat.rightPawMesh = new Mesh();
		swat.swatAudios.hitAudio1 = new AudioClip();
		shown = paw.AddComponent<MeshRenderer>();
		paw.AddComponent<MeshFilter>();
		paw.AddComponent<Rigidbody>();
		paw.AddComponent<AudioSource>();
		Engine.Frame();
	}

	/// <summary>
	/// Local yaw relative to the player, so rest reads 90.
	/// </summary>
	float Yaw => paw.transform.localRotation.eulerAngles.y;

	GameObject Hit(float mass) {
		var thing = Make("Thing");
		thing.AddComponent<Rigidbody>().mass = mass;
		// The hit is sent inside the frame's physics action, so its effect shows in that frame's
		// results.
		Engine.Frame(() => paw.SendMessage("OnCollisionEnter", new Collision(thing)));
		return thing;
	}

	[Fact]
	public void ASwatShowsThePawSweepsItsArcAndReturnsToRest() {
		var sound = (AudioSource)paw.GetComponent(typeof(AudioSource));
		Assert.False(shown.enabled);
		Input.Press("Swat2");
		Engine.Frame();
		Assert.True(shown.enabled);
		Assert.True(outline.GetComponent<MeshRenderer>().enabled);
		Assert.Same(swat.rightPawMesh, paw.GetComponent<MeshFilter>().mesh);
		Assert.True(sound.isPlaying);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 11));
		// A Swat2 turns the paw to 90 + 80 = 170, and the first hit moves it back to 162.
		Assert.Equal(170, Yaw, 3);
		sound.isPlaying = false;
		Hit(1);
		Assert.Equal(162, Yaw, 3);
		Assert.Same(swat.swatAudios.hitAudio1, sound.clip);
		Assert.True(sound.isPlaying);
		sound.isPlaying = false;
		// A second hit in the same swat plays no sound.
		Hit(1);
		Assert.False(sound.isPlaying);
		Run(20);
		Assert.False(shown.enabled);
		Assert.True(Physics.GetIgnoreLayerCollision(8, 11));
		// After 20 frames the paw is hidden, layers 8 and 11 ignore each other again and the yaw
		// is back at its rest value of 90.
		Assert.Equal(90, Yaw, 3);
		Input.Press("1");
		Engine.Frame();
		// Key 1 raises swatForce by 10 from 1000 and key 2 lowers it by 10.
		Assert.Equal(1010, swat.swatForce);
		Input.Press("2");
		Engine.Frame();
		Assert.Equal(1000, swat.swatForce);
	}

	[Theory]
	[InlineData("Swat1", 1, 0)]
	[InlineData("Swat2", -1, 0)]
	[InlineData("Swat3", 0, 1)]
	public void ASwatPushesAlongThePlayersRightLeftOrForward(string button, int right, int forward) {
		Input.Press(button);
		Engine.Frame();
		var pushed = Hit(2).rigidbody.velocity;
		// For a mass of 2 the speed expected is (6.316 + 3.684 × 2) / 2 = 6.842, along the
		// player's right, left or forward direction; only x and z are compared.
		var expected = (player.transform.right * right + player.transform.forward * forward) * ((6.316f + 3.684f * 2) / 2);
		Assert.Equal(expected.x, pushed.x, 3);
		Assert.Equal(expected.z, pushed.z, 3);
	}

	[Fact]
	public void ThePokeHoldsOutWhileHeld() {
		Input.Press("Swat3");
		Run(30);
		Assert.True(shown.enabled);
		// Held for 30 frames, the poke stays shown with its local z at 0 and gives no x push.
		Assert.Equal(0, paw.transform.localPosition.z, 3);
		Assert.Equal(0, Hit(1).rigidbody.velocity.x, 3);
		Input.Release("Swat3");
		Engine.Frame();
		Assert.False(shown.enabled);
		// The angles are compared as one-decimal strings, so tiny float leftovers still match
		// (0.0, 90.0, 0.0).
		Assert.Equal(new Vector3(0, 90, 0).ToString(), paw.transform.localRotation.eulerAngles.ToString());
	}

	[Fact]
	public void NoSwatStartsOnceTheGameIsOver() {
		room.gameOver = true;
		Input.Press("Swat1");
		Engine.Frame();
		// With gameOver set, Swat1 shows nothing and the yaw stays at 90.
		Assert.False(shown.enabled);
		Assert.Equal(90, Yaw, 3);
	}
}
