using UnityEngine;

public class itweenArrow : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Called every frame, so a new looping fade to half alpha is requested each frame.
		iTween.FadeTo (gameObject ,iTween.Hash ("alpha", .5f, "time", .9f, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.easeOutBack));
	}
}
