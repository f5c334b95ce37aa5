/*
 * Turns this object every frame so its forward axis faces target.
 */
using UnityEngine;

[System.Serializable]
public class testCameraLook : MonoBehaviour {

	public Transform target;

	public void Update () {
		transform.LookAt(target);
	}
	
	public void Main () {}
}
