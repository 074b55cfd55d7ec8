/*
 * On each mouse press that Mybutton.HitChecker reports for this object, toggles InsideCamera
 * between active and inactive.
 */
using UnityEngine;

public class CamerSwitch : MonoBehaviour 
{
    /// <summary>
    /// This flag is the only record of the toggle; because it starts false, the first hit activates
    /// InsideCamera whatever its starting state.
    /// </summary>
    bool FlagForCameraChange = false;

    public GameObject InsideCamera;
    
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetMouseButtonDown(0) && Mybutton.HitChecker(transform.gameObject))
        {
          if (!FlagForCameraChange)
          {
              FlagForCameraChange = true;
              InsideCamera.SetActive(FlagForCameraChange);

          }
          else
          {
            FlagForCameraChange = false;
            InsideCamera.SetActive(FlagForCameraChange);
          }
        }
	}
}
