using UnityEngine;

public class WobblyCamera : MonoBehaviour {
	public float amount = 0.3f;
	public float speed = 0.3f;
	Vector3 rotation = Vector3.zero;
	
	private Vector3 lastPos;
	private float dist;
	
	// Use this for initialization
	void Start () {
		lastPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		dist += (transform.position - lastPos).magnitude;
         lastPos = transform.position;
		
		// Roll follows distance travelled rather than time, so a stationary camera holds still.
		rotation.z = Mathf.Sin(dist * speed) * amount;
		transform.localEulerAngles = rotation;
	}
}
