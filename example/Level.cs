/*
 * Builds one level's objects in code and then drives them one frame at a time for a host. Build
 * clears the engine, records the scene number and calls Create. Create makes every object as an
 * inactive root or as a child of one, links the scripts' public fields to each other, and
 * activates the roots only at the end. The public fields keep the built objects so the host can
 * aim input at them. Press, Release and Click set the mouse state and play one frame each, Frames
 * plays more, and Touch hands a collision message straight to an object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the engine's part for a level: builds its objects in code as the level's scene would
/// hold them (each built inactive, its public fields set, then activated) and gives the host's
/// input on them. The example and the tests both play levels through it.
/// </summary>
public class Level
{
    /// <summary>
    /// Create fills all of these. gameOverDialogue, cashshow and timeshow stay inactive afterwards,
    /// because its final activation list leaves them out.
    /// </summary>
    public GameObject mainCamera, hud, gas, breakpad, gearlevel, up, down, cambutton, label;
    public GameObject truck1, loader, look, arrow, trailer, car1, car2, truck, parkingSpot;
    public GameObject gameOverDialogue, cashshow, timeshow, mainmenu, restart, next, leaderBoard;
    public GamePlayScript gamePlay;
    /// <summary>
    /// controller belongs to Truck1. truckController belongs to the parked "truck", which Create
    /// leaves disabled.
    /// </summary>
    public CarController controller, truckController;
    public SmoothFollow follow;
    public Camera hcamera, internalcamera;

    /// <summary>
    /// Clears the engine and builds the level of that scene (4 to 23), ready for its first frame.
    /// </summary>
    public static Level Build(int scene)
    {
        Engine.Clear();
        // This is set after Clear, which resets it to 0, and before any frame plays. Program
        // passes 4 for level 1.
        Application.loadedLevel = scene;
        Level level = new Level();
        level.Create();
        return level;
    }

    /// <summary>
    /// A root (null parent) starts inactive, so none of its scripts run until Create activates it.
    /// A child keeps its own active flag and follows its root's state. Position and scale are
    /// local, so a child's values are offsets from its parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 position, Vector3 scale)
    {
        GameObject g = new GameObject(name);
        if (parent == null)
        {
            g.SetActive(false);
        }
        else
        {
            g.transform.parent = parent.transform;
        }
        g.transform.localPosition = position;
        g.transform.localScale = scale;
        return g;
    }

    static Vector3 Size(float size)
    {
        return new Vector3(size, size, size);
    }

    /// <summary>
    /// It returns the same object, so the call can wrap Make directly.
    /// </summary>
    static GameObject WithCollider(GameObject g, string tag)
    {
        g.AddComponent<Collider>();
        g.tag = tag;
        return g;
    }

    /// <summary>
    /// A control of the HUD, in front of hcamera at that screen point.
    /// </summary>
    GameObject Control(string name, float x, float y, float size)
    {
        // (x, y) is a point on the 800 x 480 screen, placed 10 units in front of hcamera. hcamera
        // must therefore exist before any Control call, as it does in Create. Gas at (730, 60)
        // lands near the bottom right.
        GameObject g = Make(name, null, hcamera.ScreenToWorldPoint(new Vector3(x, y, 10)), new Vector3(size, size, 1));
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// A truck: Rigidbody, Animation, four wheel colliders, two front disks, four tyres, and a
    /// CarController and Rotation.
    /// </summary>
    GameObject Truck(string name, Vector3 position, out CarController car)
    {
        GameObject g = Make(name, null, position, Size(1));
        g.AddComponent<Rigidbody>().mass = 1000;
        g.AddComponent<Animation>();
        car = g.AddComponent<CarController>();
        car.wheels = new Transform[4];
        car.tyre = new Transform[4];
        car.frdisks = new Transform[2];
        for (int i = 0; i < 4; i++)
        {
            // i = 0 and 1 are front wheels (z = 2) and 2 and 3 are rear (z = -2); even i is on the
            // left (x = -1.5). So i = 2 gives (-1.5, -0.5, -2), the rear wheel that Program reads
            // for motor torque. Each tyre shares its wheel's point, and the two disks sit on the
            // front wheels.
            Vector3 at = new Vector3(i % 2 == 0 ? -1.5f : 1.5f, -0.5f, i < 2 ? 2 : -2);
            car.wheels[i] = Make("Wheel" + i, g, at, Size(1)).transform;
            car.wheels[i].gameObject.AddComponent<WheelCollider>();
            car.tyre[i] = Make("Tyre" + i, g, at, Size(1)).transform;
        }
        car.frdisks[0] = Make("Disk0", g, new Vector3(-1.5f, -0.5f, 2), Size(1)).transform;
        car.frdisks[1] = Make("Disk1", g, new Vector3(1.5f, -0.5f, 2), Size(1)).transform;
        car.enginePower = 500;
        car.hcamera = hcamera;
        // The list starts empty. Create fills Truck1's list with both cars, while the parked
        // truck's list stays empty.
        car.carhandel = new List<CarHandling>();
        g.AddComponent<Rotation>();
        return g;
    }

    /// <summary>
    /// A waiting car with its four braked wheels and its "Boats" underside.
    /// </summary>
    GameObject Car(string name, Vector3 position, CarHandling.CarNumber number, GameObject stopper)
    {
        GameObject g = Make(name, null, position, Size(1));
        g.AddComponent<Rigidbody>().mass = 1000;
        WithCollider(Make("Body", g, Vector3.zero, Size(1)), "body");
        WithCollider(Make("Bottom", g, new Vector3(0, -0.6f, 0), new Vector3(1, 0.2f, 1)), "Boats");
        CarHandling handling = g.AddComponent<CarHandling>();
        handling.Wc = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            // These are half-size wheels at x = ±1 and z = ±1, with i < 2 in front.
            handling.Wc[i] = Make("Wheel" + i, g, new Vector3(i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1 : -1), Size(0.5f)).AddComponent<WheelCollider>();
        }
        // trailer must already exist at this point. Create builds it before either car, and
        // otherwise each car would get null.
        handling.trailer = trailer;
        handling.carstopper = stopper;
        handling.Cn = number;
        return g;
    }

    void Create()
    {
        mainCamera = Make("Main Camera", null, new Vector3(0, 20, -40), Size(1));
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        follow = mainCamera.AddComponent<SmoothFollow>();
        gamePlay = mainCamera.AddComponent<GamePlayScript>();

        hud = Make("HUD Camera", null, new Vector3(5000, 0, 0), Size(1));
        hcamera = hud.AddComponent<Camera>();
        gas = Control("Gas", 730, 60, 4);
        breakpad = Control("Break", 620, 60, 7.5f);
        gearlevel = Control("Gearlevel", 500, 60, 40);
        gearlevel.AddComponent<Animation>().AddClip("GearUpAnimation", 0.3f);
        gearlevel.animation.AddClip("GearDownAnimation", 0.3f);
        // These are placed like the controls but given no collider, so a click ray cannot stop on
        // them.
        GameObject gearBase = Make("Gear_Base", null, hcamera.ScreenToWorldPoint(new Vector3(500, 60, 12)), Size(40));
        GameObject gear = Make("gear", null, hcamera.ScreenToWorldPoint(new Vector3(720, 150, 12)), Size(1));
        up = Control("up", 560, 200, 40);
        down = Control("down", 560, 140, 40);
        cambutton = Control("cambutton", 740, 300, 40);
        label = Make("Label", null, new Vector3(-0.5f, 0.9f, 0), Size(1));
        label.AddComponent<GUITexture>();

        truck1 = Truck("Truck1", Vector3.zero, out controller);
        truck1.tag = "Trucks";
        foreach (string clip in new string[] { "up", "Down", "normal" })
        {
            // Each clip lasts 1.5 s. Program waits 80 frames (1.6 s) after a lift click so the
            // clip can finish.
            truck1.animation.AddClip(clip, 1.5f);
        }
        // This box sits 4 units behind Truck1. Program passes its collider to Touch to make a car
        // reach the loader.
        loader = WithCollider(Make("Loader", truck1, new Vector3(0, 0.5f, -4), new Vector3(2, 1, 3)), "loaderTruck");
        look = Make("look", truck1, new Vector3(0, 3, -8), Size(1));
        arrow = Make("Arrow", truck1, new Vector3(0, 4, 0), Size(1));
        arrow.AddComponent<Renderer>();
        arrow.AddComponent<Arrowanimation>();
        internalcamera = Make("Internal Camera", truck1, new Vector3(0, 1.5f, 1), Size(1)).AddComponent<Camera>();
        trailer = Make("Trailer", truck1, new Vector3(0, 0, -6), Size(1));
        GameObject stopper = Make("Car Stopper", trailer, new Vector3(0, 0.5f, -2), Size(1));
        controller.look = look;
        controller.Arrow = arrow;
        controller.internalcamera = internalcamera;

        car1 = Car("car1", new Vector3(0, 0, -20), CarHandling.CarNumber.car1, stopper);
        car2 = Car("car2", new Vector3(5, 0, -20), CarHandling.CarNumber.car2, stopper);
        // Both cars get the same two-element array, so each can reach the other. Truck1's
        // controller gets them in the order car1, car2.
        CarHandling[] handlings = { car1.GetComponent<CarHandling>(), car2.GetComponent<CarHandling>() };
        foreach (CarHandling handling in handlings)
        {
            handling.carhandle = handlings;
            controller.carhandel.Add(handling);
        }

        truck = Truck("truck", new Vector3(30, 0, 0), out truckController);
        // The second truck starts kinematic, with its controller and Rotation off, so it neither
        // moves nor steers until they are enabled. Program sees its controller on after car2 is
        // loaded.
        truck.rigidbody.isKinematic = true;
        truckController.enabled = false;
        truck.GetComponent<Rotation>().enabled = false;
        truck.AddComponent<parkingCar>();
        // Program moves the truck onto this centre, (60, -0.4, 0), to finish the level.
        parkingSpot = Make("PArkingCar", null, new Vector3(60, -0.4f, 0), new Vector3(6, 0.2f, 6));
        parkingSpot.AddComponent<Collider>();

        // (400, 240) is the middle of the 800 x 480 screen, 20 units from hcamera.
        gameOverDialogue = Make("GameOverDialogue", null, hcamera.ScreenToWorldPoint(new Vector3(400, 240, 20)), new Vector3(100, 100, 1));
        gameOverDialogue.AddComponent<SpriteRenderer>();
        // The buttons sit below the panel's centre: main menu on the left, restart in the middle
        // and next on the right. Only leaderboard starts active.
        mainmenu = Panel("main menu", -1.1f, -1.163354f, false);
        next = Panel("next", 1.1f, -1.163354f, false);
        restart = Panel("restart", 0, -1.163354f, false);
        leaderBoard = Panel("leaderboard", -1.1f, -0.542648f, true);
        cashshow = Make("Cashshow", null, hcamera.ScreenToWorldPoint(new Vector3(400, 300, 15)), Size(1));
        cashshow.AddComponent<TextMesh>();
        timeshow = Make("Timeshow", null, hcamera.ScreenToWorldPoint(new Vector3(400, 270, 15)), Size(1));
        timeshow.AddComponent<TextMesh>();

        gamePlay.Carz = new GameObject[] { car1, car2 };
        gamePlay.GameOverDialogue = gameOverDialogue;
        gamePlay.timeup = Sprite("timeup");
        gamePlay.crashed = Sprite("crashed");
        gamePlay.Completed = Sprite("Completed");
        gamePlay.Cashshow = cashshow;
        gamePlay.Timeshow = timeshow;
        gamePlay.Mainmenu = mainmenu;
        gamePlay.Restart = restart;
        gamePlay.Next = next;
        gamePlay.hcamera = hcamera;
        gamePlay.leaderBoard = leaderBoard;
        gamePlay.truck = truck;
        controller.crashsound = new AudioClip();

        // The follow camera and the HUD come first, as the trucks look them up when they wake.
        foreach (GameObject g in new GameObject[] { mainCamera, hud, gas, breakpad, gearlevel, gearBase, gear, up, down, cambutton, label, truck1, car1, car2, truck, parkingSpot })
        {
            g.SetActive(true);
        }
    }

    GameObject Panel(string name, float x, float y, bool shown)
    {
        // SetActive(false) on a child keeps it hidden even after its panel is activated, because
        // the child's own flag is kept.
        GameObject g = WithCollider(Make(name, gameOverDialogue, new Vector3(x, y, -0.01385f), new Vector3(0.6f, 0.4f, 1)), "Untagged");
        g.SetActive(shown);
        return g;
    }

    static Sprite Sprite(string name)
    {
        Sprite sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }

    public static void Frames(int count)
    {
        // A count of 0 or less plays nothing. Each frame advances time by 0.02 s times timeScale,
        // so 50 frames make one second at normal speed.
        for (int i = 0; i < count; i++)
        {
            Engine.PlayFrame();
        }
    }

    public WheelCollider Wheel(int n)
    {
        // This reads Truck1's wheels only. n runs 0 to 3 in the layout set by Truck.
        return controller.wheels[n].GetComponent<WheelCollider>();
    }

    /// <summary>
    /// Plays the intro until the level clock runs and Truck1 is told the game has started.
    /// </summary>
    public void PlayIntro()
    {
        // It plays at most 1000 frames, 20 s at timeScale 1. If the flag never sets, it returns
        // quietly and the caller must check.
        for (int i = 0; i < 1000 && !controller.isGameStart; i++)
        {
            Engine.PlayFrame();
        }
    }

    /// <summary>
    /// Where the object shows on the screen of the HUD camera.
    /// </summary>
    public Vector3 ScreenOf(GameObject g)
    {
        return hcamera.WorldToScreenPoint(g.transform.position);
    }

    /// <summary>
    /// The left button goes down at that screen point and stays down for a frame.
    /// </summary>
    public void Press(Vector3 screenPoint)
    {
        // The button counts as down in this frame only if it was up after the last frame. A second
        // Press while held just moves the pointer, as a drag does.
        Input.mousePosition = screenPoint;
        Input.mouseHeld = true;
        Engine.PlayFrame();
    }

    public void Release()
    {
        // GetMouseButtonUp is true in this one frame alone.
        Input.mouseHeld = false;
        Engine.PlayFrame();
    }

    public void Click(GameObject control)
    {
        // This takes two frames: the button goes down in the first and up in the second.
        Press(ScreenOf(control));
        Release();
    }

    /// <summary>
    /// Delivers a contact between two colliders to the receiver, as the named collision message.
    /// </summary>
    public static void Touch(GameObject receiver, string message, Collider own, Collider other)
    {
        // It builds one contact where thisCollider is own and otherCollider and collision.collider
        // are other. No physics runs, so the objects' positions play no part.
        Collision collision = new Collision();
        collision.collider = other;
        ContactPoint contact = new ContactPoint();
        contact.thisCollider = own;
        contact.otherCollider = other;
        collision.contacts = new ContactPoint[] { contact };
        receiver.SendMessage(message, collision);
    }
}
