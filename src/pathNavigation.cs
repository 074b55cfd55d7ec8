/*
 * Each frame shows hurdles only while truck is active in the hierarchy and paths only while
 * Ambulance is itself active. Both groups are found once at start, and that search returns only
 * active tagged objects.
 */
using UnityEngine;

public class pathNavigation : MonoBehaviour {
	
	public GameObject Ambulance;
							  
	public GameObject truck;
	
	public GameObject[] paths;
	public GameObject[] hurdles;
	
	void  Start ()
	{
		paths = GameObject.FindGameObjectsWithTag ("paths");
		hurdles = GameObject.FindGameObjectsWithTag ("hurdle");
	}
	
	void  Update (){

		if (!truck.activeInHierarchy) {
			foreach (GameObject hurdle in hurdles) {
				hurdle.SetActive (false);
			}
		} else {
			foreach (GameObject hurdle in hurdles) {
				hurdle.SetActive (true);
			}
		}

		if (Ambulance.activeSelf) 
		{
			foreach (GameObject path in paths) 
			{
				path.SetActive (true);
			}
		} 
		else
		{
			foreach (GameObject path in paths) 
			{
				path.SetActive (false);
			}
		}
	}
}
