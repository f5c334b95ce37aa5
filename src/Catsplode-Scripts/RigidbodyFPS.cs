/*
 * Moves a rigidbody player with input-driven velocity changes, its own gravity force, sprinting
 * and a variable-height jump. Update handles jump and sprint input, and FixedUpdate steers the
 * velocity and applies gravity. FixedUpdate then clears grounded, so grounded stays true only
 * while setGrounded(true) is called again before the next physics step.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody), typeof(CapsuleCollider))]
[System.Serializable]
public class RigidbodyFPS : MonoBehaviour
{
	//Movement Related Variables
	public float speed = 4.0f;
	/// <summary>
	/// Applied by hand as an acceleration in FixedUpdate because Start turns off the rigidbody's
	/// own gravity.
	/// </summary>
	public float gravity = 10.0f;
	public float maxVelocityChange = 10.0f;
	public bool canJump = true;
	public float jumpHeight = 2.0f;
	AudioSource soundSource;
	
	//Jump variables
	private bool grounded;
	private float sprintSpeed;
	private float startSpeed;
	private float airMove = 1;
	/// <summary>
	/// Together with extraJumpTime, lets a held Jump button keep lifting after takeoff.
	/// </summary>
	private bool canJumpExtra = false;
	private int extraJumpTime = 0;
	
	//Setup component when first run/added & setup speedboost variables
	public virtual void Start()
	{
		// Freezing rotation keeps collisions from tipping the capsule over.
		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;
		
		sprintSpeed = speed * 2;
		startSpeed = speed;
		
		soundSource = (AudioSource)this.GetComponent(typeof(AudioSource));
	}
	
		public virtual void Update()
	{
		//Jump input check
		if (this.canJump && Input.GetButtonDown("Jump") && this.grounded == true)
		{
			// With gravity 10 and jumpHeight 2 the launch speed is sqrt(2*2*10), about 6.32, or
			// about 6.63 while Sprint is held.
			rigidbody.AddForce(new Vector3(0, CalculateJumpVerticalSpeed(), 0), ForceMode.VelocityChange);
			canJumpExtra = true;
			soundSource.Play();
		}
		
		//Adjust realtime jump drag
		if (Input.GetButtonUp("Jump"))
		{
			canJumpExtra = false;
		}
		// While airborne and still holding Jump, adds upward acceleration for up to 46 frames,
		// from count 0 through 45. Releasing Jump ends it for that jump.
		if (this.grounded ==  false && Input.GetButton("Jump") && canJumpExtra && extraJumpTime <= 45)
		{
			rigidbody.AddForce(new Vector3(0, 1.25f * CalculateJumpVerticalSpeed(), 0), ForceMode.Acceleration);
			extraJumpTime++;
		}
		
		//Sprint check
		if (this.grounded == true)
		{
			if (Input.GetButton("Sprint"))
			{
				// Speed only changes on the ground, so pressing Sprint in the air takes effect on
				// landing.
				speed = sprintSpeed;
			}
			else
			{
				speed = startSpeed;
			}
			
			extraJumpTime = 0;
		}
	}
	
		public virtual void FixedUpdate()
	{
		//While in the air, cut movement short
		airMove = (this.grounded == false) ? 0.1f : 1;
		
		//movement
		Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		targetVelocity = this.transform.TransformDirection(targetVelocity);
		targetVelocity *= speed;
		
		//Vel change for gravity and all
		Vector3 velocity = rigidbody.velocity;
		Vector3 velocityChange = targetVelocity - velocity;
		velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
		velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
		// Vertical velocity is left to gravity and jumping.
		velocityChange.y = 0;
		rigidbody.AddForce(velocityChange * airMove, ForceMode.VelocityChange);
		
		//Gravity thing
		rigidbody.AddForce(new Vector3(0, -gravity * rigidbody.mass, 0));
		
		// Reset every physics step; the ground trigger has to report again to keep it true.
		this.grounded = false;
	}
	
		public virtual float  CalculateJumpVerticalSpeed()
	{
		//From equation for jump height
		float gravMultiplier = (! Input.GetButton("Sprint")) ? 2 : 2.2f;
		return Mathf.Sqrt(gravMultiplier * jumpHeight * gravity);
	}
	
		public virtual void  setGrounded(bool val)
	{
		grounded = val;
	}
	
	
	public virtual void  Main()
	{
	}
	
	
}
