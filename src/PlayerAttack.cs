/*
 * Handles one player's melee attack and Streck drop, with axis names and arm object picked by
 * whether the object is named Player1 or Player2. Attacks and drops share one cooldown,
 * nextAttack, so with the default 0.7 s interval a drop right after an attack must wait. Attack
 * always plays sound and the arm animation, but damages the target only within 10.5 units.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour {
	public GameObject target;
	public GameObject dropper;
	GameObject armTarget;
	public GameObject streck;
	string attack;
	string drop;
	public float attackInterval = 0.7f;
	public int myScore = 0;
	float nextAttack = 0;
	public bool canDrop = false;
	static int maxDrops = 10;
	int currDrops = maxDrops;
	// Use this for initialization
	void Start () {
		if(gameObject.transform.name == "Player1") {
			attack = "Attack1";
			drop = "Drop1";
			armTarget = GameObject.FindGameObjectWithTag("Arm1");
		}
		if(gameObject.transform.name == "Player2") {
			attack = "Attack2";
			drop = "Drop2";
			armTarget = GameObject.FindGameObjectWithTag("Arm2");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetAxis(attack) > 0.3f || Input.GetAxis(attack) < -0.3f) {
			if(Time.time > nextAttack) { 
				nextAttack = Time.time + attackInterval; 
				Attack();
			}
		}
		// Drops need a power-up and stop at zero. currDrops starts at maxDrops, which is 10.
		if((Input.GetAxis(drop) > 0.3f || Input.GetAxis(drop) < -0.3f) && currDrops > 0 && canDrop) {
			if(Time.time > nextAttack) {
				nextAttack = Time.time + attackInterval;
				
				Instantiate(streck, dropper.transform.position, Quaternion.identity);
				currDrops -= 1;
			}
		}
	}
	void Attack () {
		float distance = Vector3.Distance(target.transform.position, transform.position);  
		audio.Play();
		armTarget.animation.Play("Take 0010");
		if(distance < 10.5f) {
			PlayerHealth enemyHealth = (PlayerHealth)target.GetComponent("PlayerHealth");
			// Alive is read before the damage so the score rises only on the hit that takes health
			// from above 0 to 0, not on hits to a target already at 0.
			bool alive = enemyHealth.curHealth > 0;
			enemyHealth.AddjustCurrentHealth(-10);
			if(alive && enemyHealth.curHealth <= 0) {
				myScore += 1;
			}
				Debug.Log("Attack");
		}
	}
}
