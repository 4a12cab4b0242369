/*
 * Handles a player's death, respawn and collisions. When health reaches 0 it spawns an explosion
 * removed after 5 seconds, then two seconds later moves the player to the spawn point with full
 * health; the dead flag stops the explosion repeating meanwhile.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {
	public GameObject explosion;
	public GameObject spawn;
	PlayerHealth ph;
	PlayerAttack pA;
	int damage = 10;
	bool wait;
	bool dead;
	// Use this for initialization
	void Start () {
		ph = (PlayerHealth)GetComponent("PlayerHealth");
		pA = (PlayerAttack)GetComponent("PlayerAttack");
	}
	
	// Update is called once per frame
	void Update () {
		if(ph.curHealth <= 0) {
			if(!dead) {
				dead = true;
				GameObject explode = Instantiate(explosion, transform.position, Quaternion.identity) as GameObject;
				Destroy(explode, 5);
				StartCoroutine(Wait());
			}
				if(wait) {
					transform.position = spawn.transform.position;
					ph.curHealth = ph.maxHealth;
					wait = false;
					dead = false;
				}
		}
		
	}
	IEnumerator Wait () {
		Debug.Log("Before Waiting 2 seconds");
		yield return new WaitForSeconds(2);
		Debug.Log("After Waiting 2 Seconds");
		wait = true;
	}
	/// <summary>
	/// Ground costs 10 health and a Streck 30; water sets health to 0 and takes a point of score if
	/// there is one; a power-up enables drops. Negative health set here is clamped by PlayerHealth
	/// on its next Update.
	/// </summary>
	void OnCollisionEnter(Collision col) {
			if(col.gameObject.tag == "Ground") {
				ph.curHealth = ph.curHealth - damage;
			}
			if(col.gameObject.tag == "Water") {
				ph.curHealth = 0;
				if(pA.myScore > 0) {
					pA.myScore -= 1;
				}
			}
			if(col.gameObject.tag == "Power-up") {
				pA.canDrop = true;
				Destroy(col.gameObject);
			}
			if(col.gameObject.tag == "Streck") {
				ph.curHealth = (ph.curHealth - damage * 3);
				Destroy(col.gameObject);
			}
		}
}
