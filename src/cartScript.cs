/*
 * Steers this object toward target[waypoint] each frame, easing its turn and moving along its
 * facing at horseSpeed units per second, while spinning each of Tyres. Entering any trigger hides
 * the current waypoint, advances the index with wraparound and shows the next one.
 */
using UnityEngine;

public class cartScript : MonoBehaviour
{
	public  int               	waypoint          ;
	public  Transform[]        target            ;
	public  Transform[]        Tyres             ;
	[HideInInspector] 
	public  Quaternion        rotation          ;
	public  Transform         temp              ;
	private bool          		forStopAnimation  ;
	public	Vector3           fwd               ;
	public  float             speed        = 2f ;
	private float             horseSpeed        ;
	private Vector3           f                 ;



	void  Start () 
	{	
		animation.Play("Horse_Run" );
		animation["Horse_Run"].layer   = 1;
		animation["Horse_Idle"].layer  = 1;
		animation["Horse_Walk"].layer  = 1;
		animation.wrapMode             = WrapMode.Loop;
		horseSpeed                     = 1.7f;

	}    

	void Update () 
	{
		temp = target[waypoint];
		if (!forStopAnimation)
			move(true,horseSpeed);	

		foreach (Transform T in Tyres)
		{
			T.Rotate(7f, 0, 0);
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		target[waypoint].gameObject.SetActive(false);
		waypoint ++;
		// Wraps after the last target: with three targets the index runs 0, 1, 2, 0.
		if (waypoint == target.Length) 
		{
			waypoint = 0;
		}
																				   
		target[waypoint].gameObject.SetActive(true);
	}

	private void move(bool move, float speed)
	{
		if (move)
		{
			// The direction is read before the rotation changes, so the step follows last frame's
			// heading.
			f  = transform.TransformDirection(Vector3.forward);
			rotation = Quaternion.LookRotation(temp.position - transform.position);
			// Slerp by deltaTime times 2 covers a fraction of the remaining angle each frame
			// rather than snapping.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2f);

			// The step is scaled by deltaTime, so speed is in units per second.
			transform.position += f* speed * Time.deltaTime;
			Debug.Log(speed);
		}
	}
}
