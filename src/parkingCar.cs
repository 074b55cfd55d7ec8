/*
 * Casts a half-unit ray along local down each frame; touching an object named PArkingCar while the
 * game runs sends crash code 2, and complete stops repeats.
 */
using UnityEngine;

public class parkingCar : MonoBehaviour 
{
	protected RaycastHit hit;
	Vector3 pos;
	bool complete;
	// Use this for initialization
	void Start () 
	{
		complete = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		pos = transform.TransformDirection(Vector3.up); 
		if (Physics.Raycast(transform.position,  -pos, out hit, 0.5f) && hit.collider.gameObject.name=="PArkingCar" && complete == true && !GamePlayScript.isGameOver) {
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 2);
			complete=false;
		}
	}
}
