/*
 * Holds a car still with constant brake torque until a contact with a "loaderTruck"-tagged
 * collider loads it. Loading parents the car to trailer at a fixed slot chosen by Cn, removes its
 * Rigidbody and disables the script. A "Boats" collider touching "terrain" or "body" instead
 * reports a crash to "Main Camera". Loading marks the cars in carhandle as parked; CarController
 * aims its arrow from those flags.
 */
using UnityEngine;

public class CarHandling : MonoBehaviour
{
    public GameObject lifter, trailer;
    public GameObject[] loadingCars;
    public GameObject carstopper;
    /// <summary>
    /// picked blocks any later pickup and is also set by a crash. collided ends all contact checks.
    /// </summary>
    private bool picked=false, collided = false;
    public WheelCollider[] Wc;
    public enum CarNumber
    {
        car1,
        car2
    }
    /// <summary>
    /// Kept per instance and guarded by picked, so each car's pickup stores 1 under "Cars".
    /// </summary>
    private int carloaded;
    public CarHandling[] carhandle;
    private bool carpark;
    public bool IsParked = false;
    public CarNumber Cn;
    

	// Use this for initialization
	void Start ()
    {
        picked = false;
        carloaded = 0;
        carpark = false;
        carstopper.SetActive(false);
        trailer.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () 
    {
        ApplyBrakes();
        
	}
    /// <summary>
    /// Applied every frame while enabled, at three times the mass (3000 for 1000 kg). Disabling the
    /// script after loading stops it.
    /// </summary>
    void ApplyBrakes()
    {
        foreach (WheelCollider wc in Wc)
        {
            wc.brakeTorque = rigidbody.mass  * 3;
        }
    }
    /// <summary>
    /// Marks every other listed car parked and this one not. The pickup then sets this car's flag
    /// right after, so every car in the list ends up parked.
    /// </summary>
    void Checkwhichisfirst()
    {
        
        foreach (CarHandling car in carhandle)
        {
            if (car != this)
            {
                car.IsParked = true;
            }
            else
            {
                car.IsParked = false;
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("hhahaah level ha boss"+collision.collider.name);
    }
    void OnCollisionStay(Collision coll)
    {
        // Checks stop once this car has crashed or loaded, or once the game is over.
        if (!collided && !GamePlayScript.isGameOver)
        {
            foreach (ContactPoint contact in coll.contacts)
            {
                if (contact.thisCollider.tag == "Boats")
                {
                    if (contact.otherCollider.tag == "terrain" || contact.otherCollider.tag == "body")
                    {
                        if (!GamePlayScript.gameCompleted)
                        {
                            picked = true;
                            Debug.Log("collided to terrain");
                            collided = true;
                            GameObject.Find("Main Camera").SendMessage("SetGameOverWithCrash",1);
                            break;
                        }
                    
                    }
                }
                
                // A prior crash also sets picked, so a car that hit terrain can no longer load.
                if (contact.otherCollider.tag == "loaderTruck" && !picked)
                {
                    picked = true;
                    transform.tag = "parked";
                    Debug.Log("onTrailer");
                    carstopper.SetActive(true);
                    carloaded++;
                    Checkwhichisfirst();
                    gameObject.transform.parent = trailer.transform;
                    IsParked = true;
                    PlayerPrefs.SetInt("Cars", carloaded);
                    carpark = true;
                    // Each CarNumber maps to a fixed local slot on the trailer, with zero
                    // rotation. Removing the Rigidbody lets the car ride with its new parent.
                    switch (Cn)
                    {
                        case CarNumber.car1:
                            {
                                transform.localPosition = new Vector3(-0.04300116f, 0.272039f, 0.6286857f);
                                transform.localRotation = Quaternion.Euler(0, 0, 0);
                                Destroy(transform.GetComponent<Rigidbody>());
                                enabled = false;
                            } break;
                        case CarNumber.car2:
                            {
                                transform.localPosition = new Vector3(-0.002546f, 0.349195f, -0.5904626f);
                                transform.localRotation = Quaternion.Euler(0, 0, 0);
                                Destroy(transform.GetComponent<Rigidbody>());
                                enabled = false;
                            } break;
                    }

                }
            }
        }
        
            
        
    }
}
