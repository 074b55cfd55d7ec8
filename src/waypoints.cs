/*
 * Walks a horse around the target waypoints in a loop with one stop. Entering any trigger hides
 * the current waypoint, advances with wraparound and shows the next. At index 1 the horse switches
 * to idle and halts; ForAnimation resumes it five seconds later at walking speed 0.55, and
 * returning to index 0 restores the run at 1.5.
 */
using UnityEngine;
using System.Collections;

public class waypoints : MonoBehaviour 
{
	public  int               	waypoint          ;
	public  Transform[]        target            ;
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
		horseSpeed                     = 1.5f;
	}    

	void Update () 
	{
		// waypoint must index into target or this line throws.
		temp = target[waypoint];
		if (!forStopAnimation)
			move(true,horseSpeed);	
	}

	void OnTriggerEnter(Collider other) 
	{
		target[waypoint].gameObject.SetActive(false);
		waypoint ++;
		if (waypoint == target.Length) 
		{
			waypoint = 0;
		}
		
		target[waypoint].gameObject.SetActive(true);

		// forStopAnimation makes Update skip move until the coroutine clears it.
		if (waypoint ==1 )
		{
			transform.gameObject.animation.CrossFade("Horse_Idle",.2f);
			animation.wrapMode             =    WrapMode.Loop;
			forStopAnimation	           = 	true;
			StartCoroutine("ForAnimation");
		}
		
		// Index 0 is reached only by wrapping past the last target.
		if (waypoint == 0 )
		{
			transform.gameObject.animation.CrossFade("Horse_Run",.2f);
			animation.wrapMode             =    WrapMode.Loop;
			horseSpeed	   =    1.5f;
		}
	}

	private void move(bool move, float speed)
	{
		if (move)
		{
			f  = transform.TransformDirection(Vector3.forward);
			rotation = Quaternion.LookRotation(temp.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 2f);

			// The step is scaled by deltaTime, so speed is in units per second.
			transform.position += f* speed * Time.deltaTime;
			Debug.Log(speed);
		}
	}

	private IEnumerator ForAnimation()
	{
		// The yield pauses only this coroutine; Update keeps running but does not move the horse.
		yield return new WaitForSeconds(5);
		forStopAnimation 					 =      false;
		transform.gameObject.animation.CrossFade("Horse_Walk",.2f);
		animation.CrossFade("Horse_Walk", 2.1f);
		animation.wrapMode                   =      WrapMode.Loop;
		horseSpeed	                         =      0.55f;
		StopCoroutine("ForAnimation");
		
	}
}
