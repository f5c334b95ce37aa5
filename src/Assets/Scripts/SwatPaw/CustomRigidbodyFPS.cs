using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody), typeof(CapsuleCollider))]
public class CustomRigidbodyFPS : MonoBehaviour {
	
	
	public float speed = 8.0f;
	public float gravity = 10.0f;
	public float maxVelocityChange = 10.0f;
	public float inAirControl = 0.1f;
	public bool canJump = true;
	public float jumpHeight = 2.0f;

	private bool grounded = false;
	private Vector3 groundVelocity;

	// Private memeber data
	private CapsuleCollider capsule;
	
	public void  Awake ()
	{
		// Rotation is frozen so contacts cannot tip the capsule. Built-in gravity is off because
		// FixedUpdate applies its own.
		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;
		
		//points the capsule collider reference to the capsule on this component''s gameObject
		capsule = (CapsuleCollider) GetComponent(typeof(CapsuleCollider));
	}
	
	public void  FixedUpdate () {
		if (grounded) {
			// Calculate how fast we should be moving
			Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			targetVelocity = transform.TransformDirection(targetVelocity);
			targetVelocity *= speed;
						
			// Apply a force that attempts to reach our target velocity
			Vector3 velocity = rigidbody.velocity;
			// Adding groundVelocity lets the player ride along with a moving rigidbody underneath.
			Vector3 velocityChange = (targetVelocity - velocity + groundVelocity);
			// Each horizontal axis changes by at most maxVelocityChange per step. y is zeroed so
			// walking never alters vertical speed.
			velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
			velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
			velocityChange.y = 0;
			rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
			
			// Jump
			if (canJump && Input.GetButton("Jump"))
			{
				// Jump by forsing the rigidbody to flip on the up vector
				// This will always jump from 0 to "jump height" when we 
				// continue to apply downward force due to gravity
				rigidbody.velocity = new Vector3(velocity.x, CalculateJumpVerticalSpeed(), velocity.z);
			}
			
			// This is cleared every step. The collision callbacks that run after this physics step
			// must set it again, or ground movement stops.
			grounded = false;
		}
		else // jumping or flipping
		{
			// Calculate our target velocity
			Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			targetVelocity = transform.TransformDirection(targetVelocity) * inAirControl; 
			
			//applies a force to push our ball around while midair. should be less than the movement for walking
			rigidbody.AddForce(targetVelocity, ForceMode.VelocityChange);
		}
		
		//applies a constant downward force for mass effects
		rigidbody.AddForce(new Vector3(0,-gravity * rigidbody.mass,0));
	}

	//sets ground velocity to the velocity of what we hit
	public void TrackGrounded (Collision col) {
	    // Calculate the bottom of our collider
	    float bottom = capsule.bounds.min.y + capsule.radius;
	    // Loop through all the contacts that the collider touched
	    foreach (ContactPoint contact in col.contacts) {
	        // Find out if that contact is below the bottom of our capsule
	        if(contact.point.y < bottom)
	        {
	            // If the rigidbody we collided with has a velocity (aka its not static)
	            if (col.rigidbody)
	                groundVelocity = col.rigidbody.velocity;
	                //track the collider's current ground velocity
	            else
	                groundVelocity = Vector3.zero;
	                //otherwise ground velocity is 0
	            //we are on the ground because we found a contact below our collider
	            grounded = true;
	        }
	    }
	}
	
	//track grounded
	public void OnCollisionStay (Collision col)
	{
		TrackGrounded(col);
	}
	
	//track grounded on enter (besides Stay func for optimization)
	public void OnCollisionEnter (Collision col)
	{
		TrackGrounded(col);
	}
	
	//calculates the jump force according to jump height and gravity
	public float CalculateJumpVerticalSpeed () {
		// v = sqrt(2gh). With jumpHeight 2 and gravity 10 this gives about 6.32 upward.
		return Mathf.Sqrt(2 * jumpHeight * gravity);
	}
	
	public void Main () {}
}
