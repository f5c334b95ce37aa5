using System;
using UnityEngine;

[System.Serializable]
public class NewMouseLook : MonoBehaviour
{
	//NOTE: Basic and simple enough that it doesn't need to be bound by physics
	//Required Variables
	public float sensitivityX = 10.0f;
	public float sensitivityY = 10.0f;
	
	public float minY = -85f;
	public float maxY = 85f;
	
	public bool inverted = false;
	
	//On each update, apply mouse movement to the y and x rotation
	public virtual void Update()
	{
		int yDirection = !inverted ? -1 : 1;
		transform.Rotate(new Vector3(0, Input.GetAxis("Mouse X") * sensitivityX, 0));
		// Pitch as a signed angle, so an euler x of 350 becomes -10 and can be compared against
		// minY and maxY.
		float pitch = Mathf.DeltaAngle(0, transform.localRotation.eulerAngles.x);
		// Limiting the step to minY - pitch .. maxY - pitch keeps the result within minY..maxY.
		// With pitch 80 and maxY 85, at most 5 more degrees are allowed that way.
		transform.Rotate(new Vector3(Mathf.Clamp(yDirection * Input.GetAxis("Mouse Y") * sensitivityY, minY - pitch, maxY - pitch), 0 , 0));
		UnityEngine.Debug.Log(transform.rotation.x);
	}
	
	
	public virtual void  Main()
	{
	}
	
}
