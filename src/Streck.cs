using UnityEngine;
using System.Collections;

public class Streck : MonoBehaviour {
	/// <summary>
	/// After existTime seconds, Update destroys the projectile object.
	/// </summary>
	public int existTime = 5;
	bool wait;
	// Use this for initialization
	void Start () {
		StartCoroutine(Wait());
	}
	
	// Update is called once per frame
	void Update () {
		if(wait) {
			Destroy(gameObject);
		}
	}
	IEnumerator Wait () {
		yield return new WaitForSeconds(existTime);
		wait = true;
	}
}
