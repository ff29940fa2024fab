/*
 * Flies a rigidbody every physics step by turning it from axis input and then setting its velocity
 * along its new forward direction at a fixed speed.
 */
using UnityEngine;

public class FlightScript : MonoBehaviour {

    public float AmbientSpeed = 100f;	//前進或後退的速度
    public float RotationSpeed = 100.0f; //旋轉的速度

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate () {
		UpdateFunction();
	}

	void UpdateFunction () {		
		Quaternion Q = Quaternion.identity;
		float H = 0.0f;
		float V = 0.0f;
		float Roll = 0.0f;
		
		H = Input.GetAxis ("Horizontal") * (Time.fixedDeltaTime * RotationSpeed);
		V = Input.GetAxis ("Vertical") * (Time.fixedDeltaTime * RotationSpeed);
		Roll = Input.GetAxis ("Horizontal") * (Time.fixedDeltaTime * RotationSpeed);
		
		// Horizontal input feeds both the y and z angles, so one stick turns about two axes at
		// once; at full axis and RotationSpeed 100 each step turns by 100 times fixedDeltaTime
		// degrees.
		Q.eulerAngles = new Vector3 (-V, Roll, -H);	
		rigidbody.rotation *= Q;
		
		Vector3 Position = Vector3.forward;
		Position = rigidbody.rotation * Position;
		// Velocity is overwritten every step, so speed never builds up or decays and always equals
		// AmbientSpeed.
		rigidbody.velocity = Position * AmbientSpeed;
	}
}
