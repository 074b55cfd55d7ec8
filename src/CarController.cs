/*
 * Drives a wheel-collider vehicle from on-screen pedal, gear, lift and camera buttons found by
 * raycasts from hcamera. It reads the mouse in the Unity editors and touches elsewhere. Each
 * Update, while not paused, not game over and started, rebuilds power and brake from the
 * apply_gas, apply_brakes and isForwardGear flags. It then turns these into motor or brake torque
 * on the four colliders under wheels and spins the visible tyres by collider rpm. Start pins the
 * pedals to the right screen edge, reads steering and drive settings from PlayerPrefs and starts a
 * looping idle sound whose pitch follows the gas pedal. A "Collider"-tagged crash sends
 * SetGameOverWithCrash to the "GamePlay" object, and the SmoothFollow camera targets look while
 * the lift animation plays.
 */
using UnityEngine;
using System.Collections.Generic;
public class CarController : MonoBehaviour
{
    //use it to see weither the trailer is being attached to this script object.
    public bool IsTrailerActive;
    /// <summary>
    /// GetCollider indexes wheels 0 to 3, and each must carry a WheelCollider; 0 and 1 steer.
    /// frdisks needs entries 0 and 1; tyre needs 4 entries, or 12 when IsTrailerActive.
    /// </summary>
    public Transform[] wheels, frdisks, tyre;
    private GameObject car;
    /// <summary>
    /// Set as the rigidbody centre of mass at the top of every active frame; Center_of_Mass_Break
    /// replaces it only for frames spent braking.
    /// </summary>
    public Vector3 Center_of_Mass;
    public Vector3 Center_of_Mass_Break;
    public float maxSteer = 30;
    /// <summary>
    /// Cleared each active frame, set to 0.6 or -0.6 by gear, then scaled by enginePower before it
    /// becomes motor torque.
    /// </summary>
    float power = 0.0f;
    public float enginePower;
    /// <summary>
    /// Zero unless braking, when it is rigidbody.mass * 0.07; any positive value cuts all motor
    /// torque that frame.
    /// </summary>
    public float brake = 0.0f;
    /// <summary>
    /// Copied unchanged into the steerAngle of colliders 0 and 1 every active frame.
    /// </summary>
    public float steer = 0.0f;
    public bool isForwardGear = true;
    int keypressed;
    /// <summary>
    /// Replaced in Start by 270 divided by the "steer" preference: the default 15 gives 18. Because
    /// this is float division, a stored 0 gives infinity rather than an exception.
    /// </summary>
    public float divider = 30;
    /// <summary>
    /// Start looks these up by the object names "Gas", "Break", "Gearlevel" and "Gear_Base", the
    /// same names the raycast checks compare against.
    /// </summary>
    public GameObject gas, breakpad, gear, gear_base;
    public Camera hcamera;
    string gearstring = "Forward";
    public GameObject[] Carz;
    bool front, back;
    bool apply_gas, apply_brakes;
    bool isCollisionEnable = true;
    bool isPaused;
    bool animat;
    /// <summary>
    /// The editor horn sounds only while this is false; the touch horn instead needs StartTheCar.
    /// </summary>
    bool EngineStart = true;
    CarController carscript;
    Vector3 v3StartRot;
    Vector2 v2Axis;
    float fStartAngle;
    bool flag;

    Vector2 lastMousePosition;
    public float totalRotation;
    bool reachedMaxRotation;
    bool isMouseUp;

    RuntimePlatform platform;

    RaycastHit hitt;
    public int i;
    RaycastHit hit;
    RaycastHit hit2;
    Ray ray;
    bool isGameOver;

    WheelHit whit;
    public bool isFourWheelDrive;
    public bool isGameStart;
    public AudioClip sound_carIdle;

    public AudioSource carIdle_audio;

    public AudioClip crashsound;

    float timeToCollide;

    Texture2D handleTexture;

    RaycastHit hitinside;

    private bool StartTheCar;

    public AudioClip Carignition;

    public bool soundPlay = true;

    public bool soundStopFlag = true;

    public GameObject StartTheCarText;

    public GameObject hornButton;

    public AudioClip hornSound;

    string previousCollider = string.Empty;
    
    public float Brake;
    
    /// <summary>
    /// iscollided lets a crash be reported once. liftUp and liftDown decide whether the "up" and
    /// "down" buttons respond.
    /// </summary>
    bool iscollided, fallenDown, liftUp, liftDown;

    /// <summary>
    /// Its follow target is switched between this car, found by name, and look while a lift
    /// animation plays.
    /// </summary>
    SmoothFollow smoothFollowScript;
    
    public GameObject look;

    public GameObject[] Tragets;
    
    /// <summary>
    /// True while internalcamera is disabled; each "cambutton" press flips both together.
    /// </summary>
    bool rotatecam;

    public Camera internalcamera;

    /// <summary>
    /// Set once the "Down" animation has played. While set, "up" is ignored and the next "down"
    /// press plays "normal" instead.
    /// </summary>
    bool defaultanimation;

    /// <summary>
    /// Scanned each frame so Arrow can aim at a CarHandling whose IsParked is set.
    /// </summary>
    public List<CarHandling> carhandel;

    public GameObject Arrow;

    /// <summary>
    /// True in frames where the gas pedal is held; it drives the idle pitch ramp.
    /// </summary>
    bool touchDown;

    /// <summary>
    /// Runs in Awake so the reference exists before the first Update. If no object named "Main
    /// Camera" exists, Find returns null and the GetComponent call throws.
    /// </summary>
    void Awake()
    {
        smoothFollowScript = (SmoothFollow)GameObject.Find("Main Camera").GetComponent("SmoothFollow");
    }

    // Use this for initialization
    void Start()
    {
        defaultanimation = false;
        rotatecam = false;
        liftUp = true;
        // Starts the half-second collision window at level time, the same clock that
        // OnCollisionEnter and Update compare against.
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        iscollided = false;
        rigidbody.centerOfMass = Center_of_Mass;
        isForwardGear = true;
        apply_gas = false;
        apply_brakes = false;
        // Update takes mouse input in the editors, resets the pedals on Android and iPhone when no
        // finger is down, and uses touch on anything else.
        platform = Application.platform;
        carscript = (CarController)transform.GetComponent("CarController");
        flag = false;
        gas = GameObject.Find("Gas");
        breakpad = GameObject.Find("Break");
        gear = GameObject.Find("Gearlevel");
        gear_base = GameObject.Find("Gear_Base");
        // Scales the brake pedal up to 7.5 on two axes and the gas pedal to a uniform 4.
        breakpad.transform.localScale = new Vector3(7.5f, 7.5f, 7f);
        gas.transform.localScale = new Vector3(4f, 4f, 4f);


        // Round-trips through screen space so only the horizontal position changes and the pedal
        // keeps its height and depth. On a 1280-wide screen its x becomes 1280 minus
        // Utils.getX(70).
        Vector3 screenpos2 = hcamera.WorldToScreenPoint(gas.transform.position);
        screenpos2.x = Screen.width - Utils.getX(70f);
        Vector3 worldpos2 = hcamera.ScreenToWorldPoint(screenpos2);
        gas.transform.position = worldpos2;


        screenpos2 = hcamera.WorldToScreenPoint(breakpad.transform.position);
        screenpos2.x = Screen.width - Utils.getX(180f);
        worldpos2 = hcamera.ScreenToWorldPoint(screenpos2);
        breakpad.transform.position = worldpos2;

        screenpos2 = hcamera.WorldToScreenPoint(GameObject.Find("gear").transform.position);
        screenpos2.x = Screen.width - Utils.getX(80);
        worldpos2 = hcamera.ScreenToWorldPoint(screenpos2);
        GameObject.Find("gear").transform.position = worldpos2;
        // A higher "steer" setting gives a smaller divider: 30 gives 9.
        divider = 270f / PlayerPrefs.GetInt("steer", 15);
        // Only a stored 1 enables four-wheel drive; a missing key reads 0, so only the rear
        // colliders are driven.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
        sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle", typeof(AudioClip));
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
        // Each Start adds a fresh AudioSource for the idle loop, which begins two seconds later at
        // volume 0.6.
        carIdle_audio = gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 0.6f;
        carIdle_audio.loop = true;
        carIdle_audio.PlayDelayed(2);
    }

    /// <summary>
    /// SoundPlayOneTime and SoundStop set soundPlay and soundStopFlag to opposite values; SoundStop
    /// also halts the idle loop.
    /// </summary>
    public void SoundPlayOneTime()
    {
        soundPlay = false;
        soundStopFlag = true;
    }

    public void SoundStop()
    {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }

    public void isGameStarted(bool temp)
    {
        isGameStart = temp;
    }

    /// <summary>
    /// Only plays the gear lever's up animation; isForwardGear is left as it is.
    /// </summary>
    public void Default()
    {
        gear.animation.Play("GearUpAnimation");
    }

    // Update is called once per frame
    void Update()
    {
        // Later matches overwrite earlier LookAt calls, so the arrow ends up facing the last
        // parked entry in the list.
        if (Arrow)
        {
            for (int i = 0; i < carhandel.Count; i++)
            {
                if (carhandel[i].IsParked)
                {
                    Arrow.transform.LookAt(carhandel[i].gameObject.transform);
                }
            }
        }
        // Once no lift animation plays, the camera goes back to following the first scene object
        // with this object's name.
        if (!transform.animation.isPlaying)
        {
            smoothFollowScript.SetTarget(GameObject.Find(name).transform);
        }
        if (!isPaused && !isGameOver && isGameStart)
        {
            // The mouse ray is replaced by the first touch when one exists; both branches below
            // rebuild the ray for themselves anyway.
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }

            // Resets the centre of mass and the pedal tilt each frame, so the pressed look and the
            // braking centre last only for frames where they are reapplied below.
            rigidbody.centerOfMass = Center_of_Mass;
            gas.transform.localRotation = Quaternion.Euler(90, 180, 0);
            breakpad.transform.localRotation = Quaternion.Euler(90, 180, 0);
            power = 0.0f;
            brake = 0.0f;

            int touchCount = Input.touchCount;
            int i = 0;
            //if above condition is true it means the touch is no more clicked or hold.
            if (touchCount == 0)
            {
                // Only on the phone players. In the editors the mouse block clears the pedals on
                // release instead, so there the flags survive frames with no touches.
                if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                {
                    power = 0;
                    brake = 0;
                    apply_brakes = false;
                    apply_gas = false;
                }

            }

            touchDown = false;
            if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);
                // Here we are looking for a ray cast from the camera to a collider. 

                if (Physics.Raycast(ray, out hit))
                {
                    // The gas check uses GetMouseButton, so gas is reasserted every frame the
                    // button is held. Brake, gear and the other buttons use GetMouseButtonDown and
                    // act once per press.
                    if (Input.GetMouseButton(0))
                    {
                        if (hit.collider.gameObject == hornButton && !EngineStart)
                        {
                            audio.PlayOneShot(hornSound);
                        }
                    }
                    if (Input.GetMouseButton(0))
                    {
                        if (hit.collider.gameObject.name == "Gas")
                        {
                            apply_gas = true;
                            apply_brakes = false;
                            touchDown = true;
                        }
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (hit.collider.gameObject.name == "Break")
                        {
                            apply_brakes = true;
                            apply_gas = false;
                        }
                        // The animation is picked from the gear before the flip: going from
                        // forward to reverse plays GearDownAnimation.
                        if (hit.collider.gameObject.name == "Gearlevel")
                        {
                            if (isForwardGear)
                            {
                                hit.collider.gameObject.animation.Play("GearDownAnimation");
                            }
                            else
                            {
                                hit.collider.gameObject.animation.Play("GearUpAnimation");
                            }
                            isForwardGear = !isForwardGear;
                        }
                    }

                    if (Input.GetMouseButtonDown(0))
                    {


                        // Starts "up" only when no animation is already running, and swaps liftUp
                        // and liftDown only then. While it plays, the camera follows look.
                        if (hit.collider.gameObject.name == "up" && liftUp && !defaultanimation)
                        {
                            if (!transform.animation.isPlaying)
                            {
                                transform.animation.Play("up");
                                liftUp = false;
                                liftDown = true;
                            }

                            if (transform.animation.isPlaying)
                            {
                                smoothFollowScript.SetTarget(look.transform);
                            }
                        }


                        // Trace: the first "down" press after "up" finds defaultanimation false
                        // and no animation running, so it plays "Down" and sets defaultanimation.
                        // The next press plays "normal" and clears defaultanimation, liftDown and
                        // the up block. The "Down" check is then skipped because "normal" is
                        // playing.
                        if (hit.collider.gameObject.name == "down" && liftDown)
                        {
                            if (defaultanimation)
                            {
                                transform.animation.Play("normal");
                                liftDown = false;
                                liftUp = true;
                                defaultanimation = false;
                            }

                            if (!transform.animation.isPlaying && !defaultanimation)
                            {
                                transform.animation.Play("Down");
                                liftUp = true;
                                defaultanimation = true;
                            }

                            if (transform.animation.isPlaying)
                            {
                                smoothFollowScript.SetTarget(look.transform);
                            }
                        }

                        // Disables internalcamera on odd presses and re-enables it on even ones.
                        if (hit.collider.gameObject.name == "cambutton")
                        {
                            if (!rotatecam)
                            {
                                internalcamera.enabled = false;
                                rotatecam = true;
                            }
                            else
                            {
                                internalcamera.enabled = true;
                                rotatecam = false;
                            }
                        }
                    }

                    // Releasing over the lift buttons returns the camera to the car only if the
                    // animation has already finished; otherwise the check at the top of Update
                    // does it later.
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (hit.collider.gameObject.name == "up")
                        {
                            if (!transform.animation.isPlaying)
                            {
                                smoothFollowScript.SetTarget(GameObject.Find(name).transform);
                            }
                        }
                        if (hit.collider.gameObject.name == "down")
                        {
                            if (!transform.animation.isPlaying)
                            {
                                smoothFollowScript.SetTarget(GameObject.Find(name).transform);
                            }
                        }
                    }
                }

                // Releasing the button anywhere lets go of both pedals.
                if (Input.GetMouseButtonUp(0))
                {
                    apply_brakes = false;
                    apply_gas = false;
                }

                // The ramp is per frame, so its speed depends on frame rate. Holding gas raises
                // the pitch 0.01 a frame up to about 1.41, roughly 40 frames from 1.0; releasing
                // drops it 0.02 a frame back to about 1.0 in roughly 20 frames.
                if (touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }
                }
                else if (!touchDown)
                {
                    if (carIdle_audio.pitch > 1.0f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0)
                    {
                        carIdle_audio.pitch = 0;
                    }
                }
            }


            else
            {
                //touch's information about touch characteristic like , touch occured, touch ended, touch moved. etc.. as "phase" described as touchphase.

                for (i = 0; i < Input.touchCount && !isGameOver; ++i)
                {
                    Touch myTouch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(myTouch.position);
                    // Here we are looking for a ray cast from the camera to a collider. 
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (myTouch.phase == TouchPhase.Began)
                        {
                            
                            // Unlike the mouse branch, the horn here depends on StartTheCar.
                            if (hit.collider.gameObject == hornButton && StartTheCar)
                            {
                                audio.PlayOneShot(hornSound);
                            }
                            if (hit.collider.gameObject.name == "Gas")
                            {
                                apply_gas = true;
                                apply_brakes = false;
                                touchDown = true;
                            }
                            if (hit.collider.gameObject.name == "Break")
                            {
                                apply_brakes = true;
                                apply_gas = false;
                            }
                            if (hit.collider.gameObject.name == "Gearlevel")
                            {
                                if (isForwardGear)
                                {
                                    hit.collider.gameObject.animation.Play("GearDownAnimation");
                                }
                                else
                                {
                                    hit.collider.gameObject.animation.Play("GearUpAnimation");
                                }
                                isForwardGear = !isForwardGear;
                            }
                            // Unlike the mouse branch, this plays "up" without first checking that
                            // no animation is running.
                            if (hit.collider.gameObject.name == "up" && liftUp && !defaultanimation)
                            {
                                transform.animation.Play("up");
                                liftUp = false;
                                liftDown = true;
                                if (transform.animation.isPlaying)
                                {
                                    smoothFollowScript.SetTarget(look.transform);
                                }
                            }


                            if (hit.collider.gameObject.name == "down" && liftDown)
                            {
                                if (defaultanimation)
                                {
                                    transform.animation.Play("normal");
                                    liftDown = false;
                                    liftUp = true;
                                    defaultanimation = false;
                                }

                                if (!transform.animation.isPlaying && !defaultanimation)
                                {
                                    transform.animation.Play("Down");
                                    liftUp = true;
                                    defaultanimation = true;
                                }

                                if (transform.animation.isPlaying)
                                {
                                    smoothFollowScript.SetTarget(look.transform);
                                }
                            }

                            if (hit.collider.gameObject.name == "cambutton")
                            {
                                if (!rotatecam)
                                {
                                    internalcamera.enabled = false;
                                    rotatecam = true;
                                }
                                else
                                {
                                    internalcamera.enabled = true;
                                    rotatecam = false;
                                }
                            }
                        }


                        // A touch that ends over either pedal clears both pedals; one that ends
                        // elsewhere leaves them until no touches remain.
                        if (myTouch.phase == TouchPhase.Ended)
                        {
                            if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
                            {
                                power = 0;
                                brake = 0;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }
                }
                // A second pass sets touchDown if any current touch, in any phase, lies over Gas.
                // The first hit ends the search.
                touchDown = false;
                for (i = 0; i < Input.touchCount && !isGameOver; ++i)
                {
                    Touch myTouch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(myTouch.position);
                    // Here we are looking for a ray cast from the camera to a collider. 
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject.name == "Gas")
                        {
                            touchDown = true;
                            break;
                        }
                    }
                }
                // This block acts only while the idle loop is playing. Holding gas reasserts
                // apply_gas only while the pitch is at most 1.4, but the flag stays set from
                // earlier frames.
                if (carIdle_audio.isPlaying && touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                        apply_gas = true;
                        apply_brakes = false;
                    }
                }
                else if (carIdle_audio.isPlaying && !touchDown)
                {
                    // Clearing gas here happens only while the pitch is 1.0 or more, so once it
                    // has settled, release relies on the Ended or no-touch handling.
                    if (carIdle_audio.pitch >= 1.0f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                        power = 0;
                        brake = 0;
                        apply_gas = false;
                    }
                }


            }
            // Gas wins over brake when both flags are set. The pedal tilts to 65 degrees to look
            // pressed.
            if (apply_gas)
            {
                gas.transform.localRotation = Quaternion.Euler(65, 180, 0);
                if (isForwardGear)
                {
                    power = 0.6f;
                }
                else
                {
                    power = -0.6f;
                }

            }
            else if (apply_brakes)
            {
                breakpad.transform.localRotation = Quaternion.Euler(65, 180, 0);
                // Shifts the centre of mass for this frame only; the reset at the top of the next
                // frame restores Center_of_Mass.
                rigidbody.centerOfMass = Center_of_Mass_Break;
                // Scales with mass: a 1200 kg body gives 84.
                brake = rigidbody.mass * 0.07f;
            }

            // With enginePower 1000, forward gear gives 600 motor torque and reverse gives -600.
            power = power * enginePower;
            GetCollider(0).steerAngle = steer;
            GetCollider(1).steerAngle = steer;

            // While braking, the motor torque is zeroed so brake and drive never act together on
            // any wheel.
            if (brake > 0.0f)
            {
                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0;
                GetCollider(1).motorTorque = 0;
                GetCollider(2).motorTorque = 0;
                GetCollider(3).motorTorque = 0;
            }
            else
            {
                GetCollider(0).brakeTorque = 0;
                GetCollider(1).brakeTorque = 0;
                GetCollider(2).brakeTorque = 0;
                GetCollider(3).brakeTorque = 0;
                // Rear colliders 2 and 3 are always driven; the front pair also gets power only in
                // four-wheel drive. Every GetCollider call repeats a component lookup.
                GetCollider(2).motorTorque = power;
                GetCollider(3).motorTorque = power;
                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }
            }
            // With the "steering" preference at 0, the front disks show the collider steer angle.
            // Otherwise they follow accelerometer x times 20, so a tilt of 0.5 shows 10 degrees
            // while the colliders still use steer.
            if (PlayerPrefs.GetInt("steering") == 0)
            {
                frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
                frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
            }
            else
            {
                frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x*20, 0);
                frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x*20, 0);
            }
            // An rpm is 360 degrees per 60 seconds, hence the factor 6: 100 rpm over a 0.02 s
            // frame turns the tyre 12 degrees.
            tyre[0].Rotate((GetCollider(0).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[1].Rotate((GetCollider(1).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[2].Rotate((GetCollider(2).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[3].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
            if (IsTrailerActive)
            {
                // All eight trailer tyres copy the spin of collider 3.
                tyre[4].Rotate((GetCollider(3).rpm*6) * Time.deltaTime, 0, 0);
                tyre[5].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
                tyre[6].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
                tyre[7].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
                tyre[8].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
                tyre[9].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
                tyre[10].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
                tyre[11].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);  
            }
            // Re-enables collision checks half a second after timeToCollide, which
            // OnCollisionEnter keeps pushing forward while checks are off.
            if (Time.timeSinceLevelLoad - timeToCollide > .5f && !isCollisionEnable)
            {
                isCollisionEnable = true;
            }
        }
    }
    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }

    /// <summary>
    /// Looks up the component on every call. If wheels[n] has no WheelCollider, reading or setting
    /// a property on the result throws.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }

    /// <summary>
    /// The full stop is applied whatever val is: every wheel gets brake torque of mass * 0.9 (900
    /// for 1000 kg) and no motor torque. After unpausing, that brake lasts until the next active
    /// Update overwrites brakeTorque.
    /// </summary>
    public void Pause(bool val)
    {
        isPaused = val;
        power = 0;
        brake = 0;
        apply_brakes = false;
        apply_gas = false;
        GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(0).motorTorque = 0;
        GetCollider(1).motorTorque = 0;
        GetCollider(2).motorTorque = 0;
        GetCollider(3).motorTorque = 0;

    }

    /// <summary>
    /// Private, so it is reached only by name, for example through SendMessage.
    /// </summary>
    void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Any tagged "Collider" contact ends the game once, playing the crash sound, unless the
        // level is already completed; hits on "Terrain" only reset the collision timer.
        if (isCollisionEnable && collision.collider.tag != "Terrain")
        {
            // Stops at the first "Collider"-tagged contact, whichever side holds the tag.
            for (int i = 0; i < collision.contacts.Length; i++)
            {
                ContactPoint contact = collision.contacts[i];
                if (contact.thisCollider.tag == "Collider" || contact.otherCollider.tag == "Collider")
                {
                    if (!iscollided && !GamePlayScript.gameCompleted)
                    {
                        // The crash is reported to the object tagged "GamePlay"; iscollided then
                        // blocks any further report from this car.
                        GameObject tempGameObject = GameObject.FindGameObjectWithTag("GamePlay");
                        tempGameObject.SendMessage("SetGameOverWithCrash", 1);
                        audio.PlayOneShot(crashsound);

                        iscollided = true;
                        break;

                    }
                }
            }
        }
        else
        {
            // Also runs for any hit while collision checks are off, so constant contact keeps them
            // disabled.
            timeToCollide = Time.timeSinceLevelLoad;
        }

    }

    void OnCollisionStay(Collision collision)
    {
    }



    /// <summary>
    /// Like isTouchMoved and isTouchEnded, this looks only at the first touch's phase and returns
    /// false when no touch exists.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return true;
            }
        }
        return false;
    }

    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                return true;
            }
        }
        return false;
    }

    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                return true;
            }
        }
        return false;
    }
}
