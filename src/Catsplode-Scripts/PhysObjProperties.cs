/*
 * Gives a throwable object its score, sounds and effects, and reports it to the RoomManager the
 * first time it touches an object tagged Floor. Start caches the components and copies the three
 * Inspector clips into audioList. On that first floor contact, OnCollisionEnter plays a clip from
 * the list, calls ObjHitFloor with the object's name and pointValue, and spawns the crash and dust
 * prefabs at the object's position and rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class audioClips
{
	public AudioClip audio1;
	public AudioClip audio2;
	public AudioClip audio3;
}

[System.Serializable]
public class PhysObjProperties : MonoBehaviour
{
	string objName = null;
	public int pointValue = 100;
	public objTypeNames objType;
	string objTypeStr = null;
	string[] objTypeList = new string[] { "Food", "Kitchen", "Appliance", "Furniture", "Electronics", "Bedding", "Games", "Toy", "Office", "Toiletry", "Trash" };
	public bool isBreakable;
	public GameObject breakPieces = null;
	public Vector3 massCenter;
	
	public audioClips audios = new audioClips();
	AudioClip[] audioList = new AudioClip[3];
	
	public GameObject crashParticles = null;
	public GameObject dustParticles = null;
	
	ParticleSystem particleSys;
	ParticleSystem particles1;
	ParticleSystem particles2;
	
	AudioSource sound;
	/// <summary>
	/// Set on the first floor hit, so an object is scored once however often it bounces.
	/// </summary>
	bool hasHitFloor = false;
	
	RoomManager stats;
	
	//Permanent Stuff
	public virtual void Start()
	{
		objName = this.name;
		objTypeStr = objType.ToString();
		// Needs a GameObject tagged RoomManager in the scene, or this lookup has nothing to read.
		stats = (RoomManager)GameObject.FindWithTag("RoomManager").GetComponent(typeof(RoomManager));
		// massCenter is in the rigidbody's local space and replaces the center Unity computes.
		rigidbody.centerOfMass = massCenter;
		
		particleSys = (ParticleSystem)this.GetComponent(typeof(ParticleSystem));
		sound = (AudioSource)this.GetComponent(typeof(AudioSource));
		
		audioList[0] = audios.audio1;
		audioList[1] = audios.audio2;
		audioList[2] = audios.audio3;
	}
	
		public virtual void OnCollisionEnter(Collision collision)
	{
		//Play sound
		
		if (collision.gameObject.tag == "Floor" && !hasHitFloor)
		{
			sound.clip = audioList[UnityEngine.Random.Range(0,2)];
			sound.Play();
			stats.ObjHitFloor(objName, pointValue);
			hasHitFloor = true;
			UnityEngine.Object.Instantiate(crashParticles, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Instantiate(dustParticles, this.transform.position, this.transform.rotation);
		}
		
	}
	
	public virtual void  Main()
	{
	}

	
}
