/*
 * Destroys its own GameObject once the attached ParticleSystem has no live particles left; without
 * a ParticleSystem it is never destroyed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DestroyParticleObject : MonoBehaviour
{
	ParticleSystem ps;
	
		public virtual void  Start()
	{
		ps = (ParticleSystem)this.GetComponent(typeof(ParticleSystem));	
	}
	
		public virtual void  Update()
	{
		if (ps ? !ps.IsAlive() : false)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	
	public virtual void  Main()
	{
	}
	
	
}
