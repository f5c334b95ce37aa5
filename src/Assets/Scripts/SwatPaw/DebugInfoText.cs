/*
 * Each frame rewrites this object's GUIText with the current movement and mouse axes, the sprint
 * and jump button states, the paw's local rotation in degrees, and the swatForce of the paw's
 * SwatPaw component.
 */
using UnityEngine;

[System.Serializable]
public class DebugInfoText : MonoBehaviour {

	public GameObject player;
	public GameObject paw;

	private float inputX;
	private float inputY;
	private bool ground;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		// Needs paw assigned, with a Rigidbody and a SwatPaw component, before the first Update.
		guiText.text = "Hor In: " + Input.GetAxis("Horizontal") + 
					   "\nVer In: " + Input.GetAxis("Vertical") + 
					   "\nMouse X: " + Input.GetAxis("Mouse X") +
					   "\nMouse Y: " + Input.GetAxis("Mouse Y") +
					   "\nSprinting: " + Input.GetButton("Sprint") +
					   "\njumping: " + Input.GetButton("Jump") +
					   "\nPaw Rot: " + paw.rigidbody.transform.localRotation.eulerAngles +
					   "\nswatForce: " + paw.GetComponent<SwatPaw>().swatForce;
	}

	public void Main () {}
}
