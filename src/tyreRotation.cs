/*
 * Each frame, spins this object's mesh to match its own WheelCollider speed.
 */
using UnityEngine;

public class tyreRotation : MonoBehaviour {
	
	void Start () {}
	
	void Update() {


		// Multiplying rpm by 6 turns it into degrees per second about local X (360/60), so 10 rpm
		// spins 60° each second.
		gameObject.transform.Rotate(transform.GetComponent<WheelCollider>().rpm * 6 * Time.deltaTime, 0, 0);
	}
}
