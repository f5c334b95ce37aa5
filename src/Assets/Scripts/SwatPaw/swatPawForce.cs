/*
 * Tracks a paw angle in currRot from the Swat1 and Swat2 buttons, and while both are released
 * pushes the rigidbody back toward rest with small torques. Holding one button steps currRot by
 * rotInc per frame within minRotation and maxRotation. Pressing the other button while one is held
 * starts a fast swat that steps by rotInc*rotMult.
 */
using UnityEngine;

[System.Serializable]
public class swatPawForce : MonoBehaviour {

	public float minRotation = -45;
	public float maxRotation = 45;
	public float rotInc = 6;
	public float rotDec = 3;
	public float rotMult = 3;
	public float currRot;
	public int fastSwat; // 0:false 1:swat1 2:swat2
	
	public void Update () {
		if(!Input.GetButton("Swat1") && !Input.GetButton("Swat2") && currRot != 0 ) {			//Paw rest

			// Steps toward zero by rotDec per frame and snaps to zero once within 2, so 5 goes to
			// 2, then to 0.
			if( Mathf.Abs(0 - currRot) > 2) { //Reset
				if(currRot > 0) {
					rigidbody.AddRelativeTorque(Vector3.up * -20);
					currRot -= rotDec;
				}
				else if(currRot < 0) {
					rigidbody.AddRelativeTorque(Vector3.up * 20);
					currRot += rotDec;
				}
			}
			else
				currRot = 0;
		}
		else if(Input.GetButton("Swat1") && !Input.GetButton("Swat2") && fastSwat == 0) {		//L swat
			if(currRot - rotInc >= minRotation)
				currRot -= rotInc;
		}
		else if(Input.GetButton("Swat2") && !Input.GetButton("Swat1") && fastSwat == 0) {		//R Swat
			if(currRot + rotInc <= maxRotation) {
				currRot += rotInc;
			}
		}
		else if(Input.GetButtonDown("Swat1") && Input.GetButton("Swat2") && fastSwat == 0) {	//R Fast Swat
			fastSwat = 1;
		}
		else if(Input.GetButtonDown("Swat2") && Input.GetButton("Swat1") && fastSwat == 0) {	//L Fast Swat
			fastSwat = 2;
		}
		
		switch(fastSwat) {	
			case 1:
				// With the defaults a fast step is 18, so from 0 it goes to -18 and then -36; the
				// next step would reach -54, past -45, so fastSwat resets.
				if(currRot - rotInc*rotMult >= minRotation) {
					currRot -= rotMult*rotInc;
				}
				else
					fastSwat = 0;
				break;
			case 2:
				if(currRot + rotInc*rotMult <= maxRotation) {
					currRot += rotMult*rotInc;
				}
				else
					fastSwat = 0;
				break;
		}
		Debug.Log("Fast?: " + fastSwat + "; Curr. Rot.: " + currRot);
	}
	public void Main () {}
}
