using UnityEngine;

[System.Serializable]
public class swatPaw2Torque : MonoBehaviour {

	public int swatArc = 100;
	public int swatSpeed = 10;

	private int defaultAng;
	private int startAng;
	private int endAng;

	private float startPos;
	private float defaultPos;

	private int swatting = 0; //0:false | 1:swat1 | 2:swat2

	private MeshRenderer mesh;

	private HingeJoint hinge;
	private float startSpring;
	private float startDamper;
	private float startDrag;
	private float startAngDrag;

	public void Start () {

		//Setting Hinge position default values
		defaultAng = (int)rigidbody.transform.localRotation.eulerAngles.y;
		// The ends sit half the arc either side of rest. With rest 0 and arc 100 they are +50 and
		// -50. The division is integer.
		startAng = defaultAng + (swatArc/2);
		endAng = defaultAng - (swatArc/2);
		defaultPos = rigidbody.transform.localPosition.z;
		startPos = -0.5f;

		//Referencing gameobjects/data
		mesh = (MeshRenderer) GetComponent(typeof(MeshRenderer));

		startDrag = rigidbody.drag;
		startAngDrag = rigidbody.angularDrag;

		//Disabling Renderer
		mesh.enabled = false;
		// Collisions between layers 8 and 11 stay off except while the paw is visible mid-swat.
		Physics.IgnoreLayerCollision(8,11,true);

	}

	public void Update () {

		//Listens for LMB
		if(Input.GetButtonDown("Swat1") && swatting == 0)
		{
			//Turning renderer on
			mesh.enabled = true;
			Physics.IgnoreLayerCollision(8,11,false); //testing ignoreLayerCollision

			//Drags should be 0 while it swats but original value otherwise
			rigidbody.drag = 0;
			rigidbody.angularDrag = 0;

			rigidbody.MoveRotation(Quaternion.Euler(0, 60, 0) * rigidbody.rotation);

			//Setting swatting variable true to limit input spam
			swatting = 1;

		}
		else if(Input.GetButtonDown("Swat2") && swatting == 0)
		{
			swatting = 2;

			//Turning renderer on
			mesh.enabled = true;
			Physics.IgnoreLayerCollision(8,11,false); //testing ignoreLayerCollision
		}
	}


	//FIXED UPDATE////////////////////////////////////////

	public void FixedUpdate () {
		if(swatting == 1)
		{
			// An impulse is added on every physics step until the paw passes endAng.
			rigidbody.AddRelativeTorque(Vector3.up * -9000, ForceMode.Impulse);

			// DeltaAngle gives the signed shortest difference, so the 0/360 wrap of eulerAngles
			// and a negative endAng still compare correctly.
			if(Mathf.DeltaAngle(endAng, rigidbody.transform.localRotation.eulerAngles.y) <= 0) //patch to stop this from being called twice
			{
				//Setting the paw back down
				swatting = 0;

				// This restores the drag captured in Start, which was zeroed when the swat began.
				rigidbody.drag = startDrag;
				rigidbody.angularDrag = startAngDrag;

				//Disabling Renderer
				mesh.enabled = false;
				Physics.IgnoreLayerCollision(8,11,true);
			}

		}
		else if(swatting == 2)
		{

		}
	}

	//===============END UPDATE=============================

	public void Main () {}
}
