/*
 * Keeps a player's health within 0..maxHealth and draws it as a box whose width scales with it, at
 * the top for Player1 and lower down for Player2.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	public int maxHealth = 100;
	public int curHealth = 100;
	float healthBarLength = 200;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Adjusting by 0 each frame re-clamps and resizes the bar after other scripts write
		// curHealth directly.
		AddjustCurrentHealth(0);
	}
	void OnGUI () {
		if(gameObject.transform.name == "Player1") {
			GUI.Box(new Rect(10, 10, healthBarLength, 20), curHealth + "/" + maxHealth);
		}
		if(gameObject.transform.name == "Player2") {
			GUI.Box(new Rect(10, 320, healthBarLength, 20), curHealth + "/" + maxHealth);
		}
	}
	public void AddjustCurrentHealth(int adj) {
		curHealth += adj;
		
		if(curHealth < 0) 
			curHealth = 0;
		if(curHealth > maxHealth)
			curHealth = maxHealth;
		
		if(maxHealth < 1)
			maxHealth = 1;
	
		healthBarLength = (200 * ((float)curHealth / (float)maxHealth));
	}
}
