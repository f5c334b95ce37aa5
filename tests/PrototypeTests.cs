/*
 * Runs the prototype scripts one at a time on a fresh scene from Scene, each test setting Input or
 * a transform, stepping Engine.Frame or Run, and reading back rigidbody velocities, drag,
 * rotations, layer collision flags or text. Physics contacts are sent by SendMessage inside the
 * physics action of a frame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The prototype scripts in src/Assets/Scripts.
public class PrototypeTests : Scene {
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void CustomRigidbodyFPSIsGroundedOnlyByAContactBelowItsCapsule(float contactY, bool grounded) {
		var player = Make("Player");
		player.transform.localPosition = new Vector3(0, 1, 0);
		var body = player.AddComponent<Rigidbody>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<CustomRigidbodyFPS>();
		var platform = Make("Platform");
		platform.AddComponent<Rigidbody>().velocity = new Vector3(1, 0, 0);
		Action touch = () => player.SendMessage("OnCollisionStay", new Collision(platform, new ContactPoint(new Vector3(0, contactY, 0))));
		Input.axes["Vertical"] = 1;
		// The contact at y 0 lies below the capsule of a player at y 1 and grounds it, so the
		// player carries the platform's x speed of 1 and walks forward at 8; the contact at y 1
		// does not, and only 0.2 of forward drift builds up.
		Run(2, touch);
		Assert.True(body.freezeRotation);
		Assert.Equal(grounded ? 1 : 0, body.velocity.x, 3);
		Assert.Equal(grounded ? 8 : 0.2f, body.velocity.z, 3);
		Input.held.Add("Jump");
		Engine.Frame(touch);
		// A grounded jump gives √40 − 0.2 ≈ 6.125; without ground the third frame of falling
		// reaches 3 × −0.2 = −0.6.
		Assert.Equal(grounded ? Mathf.Sqrt(40) - 0.2f : -0.6f, body.velocity.y, 3);
	}

	[Fact]
	public void DebugInfoTextShowsTheInputAndThePaw() {
		var paw = new GameObject("Paw", true);
		paw.transform.localRotation = Quaternion.Euler(0, 90, 0);
		paw.AddComponent<Rigidbody>();
		paw.AddComponent<SwatPaw>().swatForce = 1010;
		var info = Make("Info");
		var text = info.AddComponent<GUIText>();
		info.AddComponent<DebugInfoText>().paw = paw;
		Input.axes["Horizontal"] = 0.5f;
		Input.held.Add("Sprint");
		Engine.Frame();
		// Rot is printed with Vector3.ToString, one decimal per axis.
		Assert.Equal("Hor In: 0.5\nVer In: 0\nMouse X: 0\nMouse Y: 0\nSprinting: True\njumping: False\nPaw Rot: (0.0, 90.0, 0.0)\nswatForce: 1010", text.text);
	}

	[Fact]
	public void TestPushRigidbodyPushesAndLogsOnlyBodiesOnThePhysObjLayer() {
		var pusher = Make("Pusher");
		pusher.AddComponent<TestPushRigidbody>();
		var cup = Make("Cup");
		cup.AddComponent<Rigidbody>().mass = 2;
		cup.AddComponent<Collider>();
		// Debug.Log writes to Console.Error, so a StringWriter swapped in catches the log; stderr
		// is put back before the asserts.
		var log = new StringWriter();
		var stderr = Console.Error;
		Console.SetError(log);
		Engine.Frame(() => pusher.SendMessage("OnCollisionEnter", new Collision(cup)));
		// On the default layer the cup is neither pushed nor logged; on layer 11, named PhysObj by
		// Scene, it moves at 10 along z and logs once.
		Assert.Equal(0, cup.rigidbody.velocity.z);
		cup.layer = 11;
		Engine.Frame(() => pusher.SendMessage("OnCollisionEnter", new Collision(cup)));
		Console.SetError(stderr);
		Assert.Equal(10, cup.rigidbody.velocity.z, 3);
		Assert.Equal("Touched a physics object", log.ToString().Trim());
	}

	[Fact]
	public void SwatPaw2TorqueTurnsThePawKicksItAndPutsItBack() {
		var paw = Make("Paw");
		var body = paw.AddComponent<Rigidbody>();
		body.drag = 1;
		var mesh = paw.AddComponent<MeshRenderer>();
		paw.AddComponent<swatPaw2Torque>();
		// After the first frame the mesh is hidden and collisions between layers 8 and 11 are off,
		// until a swat shows the paw, zeroes drag and turns it to a yaw of 60.
		Engine.Frame();
		Assert.False(mesh.enabled);
		Assert.True(Physics.GetIgnoreLayerCollision(8, 11));
		Input.Press("Swat1");
		Engine.Frame();
		Assert.True(mesh.enabled);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 11));
		Assert.Equal(0, body.drag);
		Assert.Equal(60, paw.transform.rotation.eulerAngles.y, 3);
		// Forcing the yaw to −50 gives an angular velocity of −9000 about y, and the frame after
		// that restores drag 1 and hides the paw again.
		Engine.Frame(() => paw.transform.rotation = Quaternion.Euler(0, -50, 0));
		Assert.Equal(-9000, body.angularVelocity.y, 1);
		Assert.True(mesh.enabled);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 11));
		Engine.Frame();
		Assert.Equal(1, body.drag);
		Assert.False(mesh.enabled);
		Assert.True(Physics.GetIgnoreLayerCollision(8, 11));
		Input.Press("Swat2");
		Engine.Frame();
		Assert.True(mesh.enabled);
	}

	// A right swat up to the limit, a fast swat back, then one frame at rest: the paw's angle after each.
	static float[] Swats(Func<float> angle) {
		// Held without a press, Swat2 turns the paw for 10 frames; the Swat1 press then turns it
		// back fast for 5, and clearing held lets go of both without any up event.
		Input.held.Add("Swat2");
		Run(10);
		var swung = angle();
		Input.Press("Swat1");
		Run(5);
		var fast = angle();
		Input.held.Clear();
		Engine.Frame();
		return new[] { swung, fast, angle() };
	}

	[Fact]
	public void SwatPawForceTracksTheAngleAndTorquesBackToRest() {
		var paw = Make("Paw");
		var body = paw.AddComponent<Rigidbody>();
		var force = paw.AddComponent<swatPawForce>();
		// The angle goes 42, then −30 after the swat back, then −27 after the frame at rest, with
		// 0.4 of spin left about y.
		Assert.Equal(new float[] { 42, -30, -27 }, Swats(() => force.currRot));
		Assert.Equal(0.4f, body.angularVelocity.y, 3);
	}

	[Fact]
	public void SwatPawOldTurnsThePawWithinItsLimits() {
		var paw = Make("Paw").AddComponent<swatPaw_old>();
		var yaws = Swats(() => paw.transform.rotation.eulerAngles.y);
		// The same three angles read through eulerAngles: −30 comes back as 330 and −27 as 333, in
		// 0..360.
		Assert.Equal(new float[] { 42, 330, 333 }, yaws, (a, b) => Math.Abs(a - b) < 0.001);
		Assert.Equal(-27, paw.currRot);
	}

	[Fact]
	public void TestCameraLookKeepsLookingAtItsTarget() {
		var target = Make("Target");
		var look = Make("Camera").AddComponent<testCameraLook>();
		look.target = target.transform;
		// The target sits at distance √(1 + 2 + 1) = 2 from the camera at the origin, so the
		// forward direction is (1, √2, 1)/2 ≈ (0.5, 0.7, 0.5).
		target.transform.localPosition = new Vector3(1, Mathf.Sqrt(2), 1);
		Engine.Frame();
		Assert.Equal("(0.5, 0.7, 0.5)", look.transform.forward.ToString());
	}

	[Fact]
	public void TestSwatPawTorqueTurnsThePawWhileASwatIsHeld() {
		var paw = Make("Paw");
		var body = paw.AddComponent<Rigidbody>();
		paw.AddComponent<testSwatPawTorque>();
		Input.held.Add("Swat1");
		Engine.Frame();
		// Holding Swat1 spins the paw at −200 about y and holding Swat2 at +200, in the first
		// frame and still after two.
		Assert.Equal(-200, body.angularVelocity.y, 3);
		Input.held.Clear();
		Input.held.Add("Swat2");
		Run(2);
		Assert.Equal(200, body.angularVelocity.y, 3);
	}
}
