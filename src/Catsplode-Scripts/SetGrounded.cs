using System;
using UnityEngine;

[System.Serializable]
public class SetGrounded : MonoBehaviour
{
	public GameObject player;
	RigidbodyFPS playerScript;
	
	public virtual void Start()
	{
		// player must carry a RigidbodyFPS, or the trigger callbacks below throw.
		playerScript = (RigidbodyFPS)player.GetComponent(typeof(RigidbodyFPS));
	}
	
	//When grounded, if move and space should jump
	
	//http://www.youtube.com/watch?v=_7IB6GYMo00
			public virtual void OnTriggerStay()
	{
		// Runs each physics step while something stays in the trigger, re-setting what
		// RigidbodyFPS clears every step.
		playerScript.setGrounded(true);
	}
	
	//When left floor, the above "should jump" won't recieve any more bools
		public virtual void OnTriggerExit()
	{
		playerScript.setGrounded(false);
	}
	
	//Main()
	public virtual void  Main()
	{
	}
	
}
