/*
 * Flies a player's rigidbody each physics step: axis input turns it, and velocity is set along its
 * new forward direction at a speed that a throttle axis raises while energy lasts. Start picks the
 * axis names by whether the object is named Player1 or Player2. Energy is spent and regained one
 * unit per second by two coroutines, each guarded by its own flag so only one of each runs at a
 * time.
 */
using UnityEngine;
using System.Collections;

public class FlightScript : MonoBehaviour {
	public float AmbientSpeed = 200;
	public float RotationSpeed = 100;
	string Roll;
	string Pitch;
	string Yaw;
	string Accelerate;
	string Decelerate;
	bool canDrainEnergy = true;
	bool gainEnergy = true;
	float SpeedMultiplier = 1.2f;
	float energy = 6;
	public float BrakeMax = 50;
// Use this for initialization
	void Start () {
		if(gameObject.transform.name == "Player1") {
			Roll = "Roll";
			Pitch = "Pitch";
			Yaw = "Yaw";
			Accelerate = "Accelerate1";
			Decelerate = "Decelerate1";
		}
		if(gameObject.transform.name == "Player2") {
			Roll = "Roll2";
			Pitch = "Pitch2";
			Yaw = "Yaw2";
			Accelerate = "Accelerate3";
			Decelerate = "Decelerate2";
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate () {
		Fly(); 
	}
	void Fly() {
		
		Quaternion quat = Quaternion.identity;
		float rollTilt = Input.GetAxis(Roll) * (Time.fixedDeltaTime * RotationSpeed);
		float pitchTilt = Input.GetAxis(Pitch) * (Time.fixedDeltaTime * RotationSpeed);
		float yawTilt = Input.GetAxis(Yaw) * (Time.fixedDeltaTime * RotationSpeed);
		
		
		
		// Pitch and roll are negated, and multiplying on the right applies the turn relative to
		// the body's current orientation.
		quat.eulerAngles = new Vector3(-pitchTilt, yawTilt, -rollTilt);
		rigidbody.rotation *= quat;
		
		Vector3 forward = rigidbody.rotation * Vector3.forward;
		if(Input.GetButton(Decelerate)) {
			AmbientSpeed = AmbientSpeed - BrakeMax;
		}
		if(Input.GetAxis(Accelerate) > 0.5f && energy > 0) {
			AmbientSpeed = AmbientSpeed + Input.GetAxis(Accelerate) * 1.5f;
			if(canDrainEnergy) {
				StartCoroutine(DrainEnergy());
			}
		}
		else if(energy < 1) {
			// With energy spent, the boost ends at once and speed returns to 200 while energy
			// refills.
			AmbientSpeed = 200;
			if(gainEnergy) {
				StartCoroutine(GainEnergy());
			}
		}
		else {
			if(gainEnergy) {
				StartCoroutine(GainEnergy());
			}
			if(AmbientSpeed > 200) {
				AmbientSpeed--;
			}
			else {
				
			}
		}
		// Velocity is overwritten every step; with a 0.02 s fixed step, for example, speed 200
		// gives 4 units per second.
		rigidbody.velocity = forward * (Time.fixedDeltaTime * AmbientSpeed);
	}
	IEnumerator DrainEnergy () {
		canDrainEnergy = false;
		energy--;
		yield return new WaitForSeconds(1);
		canDrainEnergy = true;
	}
	IEnumerator GainEnergy () {
		gainEnergy = false;
		yield return new WaitForSeconds(1);
		if(energy < 6) {
			energy = energy + 1;
		}
		gainEnergy = true;
	}
}
