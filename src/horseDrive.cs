using UnityEngine;

public class horseDrive : MonoBehaviour 
{
	private Vector3         f    ;
	// Use this for initialization
	void Start () 
	{
		
	}                                 

	// Update is called once per frame
	void Update () 
	{
		// Moves forward 0.55 units every frame along its own facing.
		f  = transform.TransformDirection(Vector3.forward); 
		transform.position +=f*.55f;
	}
}
