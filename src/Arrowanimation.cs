/*
 * Fades this object's alpha to 0.5 over one second with iTween, looping endlessly.
 */
using UnityEngine;

public class Arrowanimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
        iTween.FadeTo(transform.gameObject, iTween.Hash("alpha", 0.5f, "time", 1f, "looptype", iTween.LoopType.loop));
	}
	
	
}
