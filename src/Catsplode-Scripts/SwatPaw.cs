/*
 * Drives a paw that swats physics objects with three buttons: a left sweep, a right sweep and a
 * forward poke. Update starts a swat only while the paw is idle and the RoomManager's game is not
 * over. It then positions and shows the paw, advances it each frame until the swat ends, and hides
 * it again. The swatting field holds the shared state (0 idle, 1 left sweep, 2 right sweep, 3
 * poke), and OnCollisionEnter reads it to choose the push direction. togglePaw ties visibility to
 * collisions between the Paw and PhysObj layers.
 */
using System;
using UnityEngine;

/// <summary>
/// Inspector slots: three swing clips, copied into swatAudioList in Start, plus the clip played on
/// the first hit of each swat.
/// </summary>
[System.Serializable]
public class soundClips
{
	public AudioClip swatAudio1;
	public AudioClip swatAudio2;
	public AudioClip swatAudio3;
	public AudioClip hitAudio1;
}

[System.Serializable]
public class SwatPaw : MonoBehaviour
{
	// http://forum.unity3d.com/threads/47989-Getting-Rotation-of-object-left-and-right-(top-down-and-2D-Movement)-C
	// Setup speeds and spin state variables
	
	//Payload
	public int swatArc = 160;
	/// <summary>
	/// Degrees per second for the sweeps. The poke moves at swatSpeed / 100 units per second with
	/// integer division, so 400 gives 4.
	/// </summary>
	public int swatSpeed = 400;
	public int swatForce = 1000;
	
	public Mesh rightPawMesh;
	//Keep mirrored so it looks like a left paw
	public Mesh leftPawMesh;
	public Mesh rightPawOutlineMesh;
	public Mesh leftPawOutlineMesh;
	public GameObject outlineObj;
	
	//Final sounds being used
	public soundClips swatAudios = new soundClips();
	AudioClip[] swatAudioList = new AudioClip[3];
	
	//Constants
	int defaultAng;
	int startAng;
	int endAng;
	float startPosZ;
	float rightPosX;
	float leftPosX;
	Vector3 defaultPos;
	
	//Flags
	int swatting = 0;
	int pawLayer;
	int physObjLayer;
	
	//Imported Components
	MeshRenderer thisMeshRenderer;
	MeshFilter thisMeshFilter;
	Transform thisTransform;
	Rigidbody thisRigidbody;
	MeshFilter outlineMeshFilter;
	MeshRenderer outlineMeshRenderer;
	
	//Variables
	int pokeRot = 270;
	RoomManager stats;
	AudioSource swatSound;
	/// <summary>
	/// Limits the hit sound to one per swat: the first collision clears it, and togglePaw sets it
	/// again when the paw is hidden.
	/// </summary>
	bool canPlaySwatSound = true;
	
	public virtual void Start()
	{
		//Constant Setup
		defaultAng = (int)this.rigidbody.transform.localRotation.eulerAngles.y;
		// The sweep limits lie half the arc either side of the rest angle; with defaultAng 90 and
		// swatArc 160, startAng is 170 and endAng is 10.
		startAng = defaultAng + swatArc/2;
		endAng = defaultAng - swatArc/2;
		
		defaultPos = this.rigidbody.transform.localPosition;
		// The poke starts one unit back on local z and travels until it is back at defaultPos.z.
		startPosZ = -1;
		rightPosX = defaultPos.x;
		// Left sweeps mirror the paw's resting x across the parent.
		leftPosX = -defaultPos.x;
		
		pawLayer = LayerMask.NameToLayer("Paw");
		physObjLayer = LayerMask.NameToLayer("PhysObj");
		
		thisMeshRenderer = (MeshRenderer)this.GetComponent(typeof(MeshRenderer));
		thisMeshFilter = (MeshFilter)this.GetComponent(typeof(MeshFilter));
		
		thisTransform = this.transform;
		thisRigidbody = this.rigidbody;
		
		outlineMeshFilter = (MeshFilter)outlineObj.GetComponent(typeof(MeshFilter));
		outlineMeshRenderer = (MeshRenderer)outlineObj.GetComponent(typeof(MeshRenderer));
		
		//Variables
		pokeRot = 270;
		// Needs a GameObject tagged RoomManager; its gameOver flag gates all swatting.
		stats = (RoomManager)GameObject.FindWithTag("RoomManager").GetComponent(typeof(RoomManager));
		
		swatSound = (AudioSource)this.GetComponent(typeof(AudioSource));

		swatAudioList[0] = swatAudios.swatAudio1;
		swatAudioList[1] = swatAudios.swatAudio2;
		swatAudioList[2] = swatAudios.swatAudio3;
			
		
		// The paw starts hidden, which also turns off Paw–PhysObj collisions.
		togglePaw(false);
	}
	
		public virtual void Update()
	{
		
		if (swatting == 0 && !stats.gameOver)
		{
			//Input Checks
			if (Input.GetButtonDown("Swat1"))
			{
				// Left sweep: starts at endAng on the mirrored side and rotates toward startAng.
				// pokeRot becomes 90 for any later poke.
				Quaternion localRot = thisRigidbody.transform.localRotation;
				localRot.eulerAngles = new Vector3(0, endAng, 0);
				thisRigidbody.transform.localRotation = localRot;
				Vector3 localPos = thisRigidbody.transform.localPosition;
				localPos.x = leftPosX;
				thisRigidbody.transform.localPosition = localPos;
				thisMeshFilter.mesh = leftPawMesh;
				outlineMeshFilter.mesh = leftPawOutlineMesh;
				pokeRot = 90;
				swatting = 1;
				togglePaw(true);
				swatSound.clip = swatAudioList[UnityEngine.Random.Range(0,2)];
				swatSound.Play();
			}
			else if (Input.GetButtonDown("Swat2"))
			{
				// Right sweep: starts at startAng and rotates toward endAng. pokeRot becomes 270
				// for any later poke.
				Quaternion localRot = thisRigidbody.transform.localRotation;
				localRot.eulerAngles = new Vector3(0, startAng, 0);
				thisRigidbody.transform.localRotation = localRot;
				Vector3 localPos = thisRigidbody.transform.localPosition;
				localPos.x = rightPosX;
				thisRigidbody.transform.localPosition = localPos;
				thisMeshFilter.mesh = rightPawMesh;
				outlineMeshFilter.mesh = rightPawOutlineMesh;
				pokeRot = 270;
				swatting = 2;
				togglePaw(true);
				swatSound.clip = swatAudioList[UnityEngine.Random.Range(0,2)];
				swatSound.Play();
			}
			else if (Input.GetButtonDown("Swat3"))
			{
				// Poke: pitches by the pokeRot left by the last sweep, keeps the current side and
				// mesh, and pulls back to startPosZ.
				Quaternion localRot = thisRigidbody.transform.localRotation;
				localRot.eulerAngles = new Vector3(pokeRot, defaultAng, 0);
				thisRigidbody.transform.localRotation = localRot;
				Vector3 localPos = thisRigidbody.transform.localPosition;
				localPos.z = startPosZ;
				thisRigidbody.transform.localPosition = localPos;
				swatting = 3;
				togglePaw(true);
				swatSound.clip = swatAudioList[UnityEngine.Random.Range(0,2)];
				swatSound.Play();
			}
			
		}
		else
		{
			// swatting can still be 0 here when the game is over, and then nothing moves.
			if (!stats.gameOver)
			{
				switch (swatting)
				{
					case 1:
					// Rotates a step each frame until the euler y reaches startAng, then snaps
					// back to defaultAng and goes idle.
					if (thisRigidbody.transform.localRotation.eulerAngles.y < startAng)
					{
						thisRigidbody.transform.Rotate(Vector3.up, swatSpeed * Time.deltaTime);
					}
					else
					{
						Quaternion localRot = thisRigidbody.transform.localRotation;
						localRot.eulerAngles = new Vector3(0, defaultAng, 0);
						thisRigidbody.transform.localRotation = localRot;
						swatting = 0;
						togglePaw(false);
					}
					break;
					case 2:
					// Mirrors case 1, turning the other way until y falls to endAng.
					if (thisRigidbody.transform.localRotation.eulerAngles.y > endAng)
					{
						thisRigidbody.transform.Rotate(Vector3.up, -swatSpeed * Time.deltaTime);
					}
					else
					{
						Quaternion localRot = thisRigidbody.transform.localRotation;
						localRot.eulerAngles = new Vector3(0, defaultAng, 0);
						thisRigidbody.transform.localRotation = localRot;
						swatting = 0;
						togglePaw(false);
					}
					break;
					case 3:
					//Normally forward is -z
					if (thisRigidbody.transform.localPosition.z < defaultPos.z)
					{
						// Moves each frame until local z reaches defaultPos.z.
						thisRigidbody.transform.Translate(Vector3.left * (swatSpeed / 100) * Time.deltaTime);
					}
					else
					{
						Vector3 localPos = thisRigidbody.transform.localPosition;
						localPos.z = defaultPos.z;
						thisRigidbody.transform.localPosition = localPos;
						// The paw stays extended while Swat3 is held and retracts once it is
						// released.
						if (!Input.GetButton("Swat3"))
						{
							Quaternion localRot = thisRigidbody.transform.localRotation;
							localRot.eulerAngles = new Vector3(0, defaultAng, 0);
							thisRigidbody.transform.localRotation = localRot;
							swatting = 0;
							togglePaw(false);
						}
					}
					break;
				}
			}
		}
		
		// Keys 1 and 2 change swatForce by 10 at any time, even during a swat.
		if (Input.GetKeyDown("1"))
		{
			swatForce += 10;
		}
		if (Input.GetKeyDown("2"))
		{
			swatForce -= 10;
		}
	}
	
		public virtual void OnCollisionEnter(Collision collision)
	{
		// The impulse grows with the struck body's mass: mass 1 gives 6.316 + 3.684 = 10, and mass
		// 2 gives about 13.68.
		float swatPower = 6.316f + 3.684f * collision.rigidbody.mass;


		if (canPlaySwatSound)
		{
			swatSound.clip = swatAudios.hitAudio1;
			swatSound.Play();
			canPlaySwatSound = false;
		}
		
		switch (swatting)
		{
			case 1:
			// A left sweep pushes along the parent's right vector and a right sweep along its
			// negative.
			collision.rigidbody.AddForce(thisTransform.parent.gameObject.transform.right * swatPower, ForceMode.Impulse);
			break;
			case 2:
			collision.rigidbody.AddForce(-thisTransform.parent.gameObject.transform.right * swatPower, ForceMode.Impulse);
			break;
			case 3:
			// A poke only pushes while it is still travelling; once the paw is held at full reach,
			// contact adds no force.
			if (thisRigidbody.transform.localPosition.z < defaultPos.z)
				{
			collision.rigidbody.AddForce(thisTransform.parent.gameObject.transform.forward * swatPower, ForceMode.Impulse);
				}
				
			break;	
		}
	}
	
		public virtual void  togglePaw(bool on)
	{
		thisMeshRenderer.enabled = on;
		outlineMeshRenderer.enabled = on;
		// Collision is ignored while the paw is off, so the hidden paw cannot bump objects.
		Physics.IgnoreLayerCollision(pawLayer, physObjLayer, !on);
		
		// Turning the paw off re-arms the hit sound; turning it on leaves the flag as it is.
		canPlaySwatSound = on ? canPlaySwatSound : true;
	}
	
	
	
	public virtual void  Main()
	{
	}


	
}
