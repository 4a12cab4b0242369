using UnityEngine;

public class Arm : MonoBehaviour {
	string attack;
	// Use this for initialization
	void Start () {
		if(gameObject.transform.name == "Player1") {
			attack = "Attack1";
		}
		if(gameObject.transform.name == "Player2") {
			attack = "Attack2";
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The x position follows this player's attack axis, from -1 to 1.
		transform.position = new Vector3(Input.GetAxis(attack), 0, 0); 
	}
}
