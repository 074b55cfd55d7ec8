/*
 * Each frame sets brake torque 2000 on every child WheelCollider gathered at start.
 */
using UnityEngine;

public class brakes : MonoBehaviour 
{
	public WheelCollider[] wheels;

	void Start ()
	{
		wheels = gameObject.GetComponentsInChildren<WheelCollider>();
	}

	void Update () 
	{
		foreach (WheelCollider wheel in wheels)
		{
			wheel.brakeTorque = 2000;	
		}
	}
}
