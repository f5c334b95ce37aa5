/*
 * Applies a relative y-axis torque of -10000 or +10000 each frame while only Swat1 or only Swat2
 * is held; holding both or neither applies none.
 */
using UnityEngine;

[System.Serializable]
public class testSwatPawTorque : MonoBehaviour {

	private HingeJoint hinge;

	public void Start () {
		hinge = (HingeJoint) GetComponent(typeof(HingeJoint));
	}

	public void Update () {
		if(Input.GetButton("Swat1") && !Input.GetButton("Swat2")) {		//L swat
			rigidbody.AddRelativeTorque(0,-10000,0);
		}
		else if(Input.GetButton("Swat2") && !Input.GetButton("Swat1")) {		//R Swat
			rigidbody.AddRelativeTorque(0,10000,0);
		}
	}
	public void Main () {}
}
