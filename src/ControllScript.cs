/*
 * Each frame it ends the application once either player's PlayerAttack score equals 10, draws both
 * scores in a box near the screen centre, and keeps spawning PowerUp copies at random positions,
 * one at a time with a random pause between them.
 */
using UnityEngine;
using System.Collections;

public class ControllScript : MonoBehaviour {
	PlayerAttack pA1;
	PlayerAttack pA2;
	public GameObject target1;
	public GameObject target2;
	GameObject target3;
	public float displayLength;
	public GameObject PowerUp;
	int minTime = 10;
	int maxTime = 15;
	bool spawning;
	// Use this for initialization
	void Start () {
		pA1 = (PlayerAttack)target1.GetComponent("PlayerAttack");
		pA2 = (PlayerAttack)target2.GetComponent("PlayerAttack");
	}
	
	// Update is called once per frame
	void Update () {
		checkScore();
		if(!spawning) {
			SpawnObject();
		}
	}
	void checkScore () {
		if(pA1.myScore == 10 || pA2.myScore == 10) {
			Application.Quit();
		}
	}
	void OnGUI () {
		GUI.Box(new Rect((Screen.width / 2) - 20, (Screen.height / 2), 100, 20), "P1: " + pA1.myScore + "   P2: " + pA2.myScore);
	}
	void SpawnObject () {
		spawning = true;
		Vector3 powerUpPos = new Vector3(Random.Range(-90, 150), Random.Range(83, 110), Random.Range(-250, -10));
		Instantiate(PowerUp, powerUpPos, Quaternion.identity);
		StartCoroutine(SpawnDelay());
	}
	IEnumerator SpawnDelay() {
		// With int arguments Random.Range excludes its maximum, so the pause is a whole 10 to 14
		// seconds.
		yield return new WaitForSeconds(Random.Range(minTime, maxTime));
		spawning = false;
	}
}
