using UnityEngine;

[System.Serializable]
public class TestPushRigidbody : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.layer == LayerMask.NameToLayer("PhysObj"))
		{
			Debug.Log("Touched a physics object");
			// This pushes along world forward whatever the contact direction is. The other
			// collider needs a rigidbody.
			collision.rigidbody.AddForce(Vector3.forward * 1000);
		}
	}
	public void Main () {}
}
