using UnityEngine;

/// <summary>
/// The steering wheel beside the CarController: while stopsteer is set it turns the truck's steer
/// from a horizontal drag begun on the left half of the screen, or from the tilt when the saved
/// "steering" setting is 1.
/// </summary>
public class Rotation : MonoBehaviour
{
    public static bool stopsteer;
    public float wheelAngle;
    public float maxRotation = 270f;
    CarController carController;
    bool dragging;
    float lastX;

    void Start()
    {
        carController = GetComponent<CarController>();
    }

    void Update()
    {
        if (!stopsteer)
        {
            return;
        }
        if (PlayerPrefs.GetInt("steering") == 1)
        {
            carController.steer = Input.acceleration.x * carController.maxSteer;
            return;
        }
        bool held = Input.touchCount > 0 || Input.GetMouseButton(0);
        float x = Input.touchCount > 0 ? Input.GetTouch(0).position.x : Input.mousePosition.x;
        if (!held)
        {
            // Letting go returns the wheel to the centre.
            dragging = false;
            wheelAngle = 0;
        }
        else if (dragging)
        {
            // One degree per pixel of the 800-wide layout, up to maxRotation each way.
            wheelAngle = Mathf.Clamp(wheelAngle + (x - lastX) * 800f / Screen.width, -maxRotation, maxRotation);
            lastX = x;
        }
        else if (x < Screen.width / 2)
        {
            dragging = true;
            lastX = x;
        }
        // divider is 270 / the saved "steer", so full lock gives that angle.
        carController.steer = wheelAngle / carController.divider;
    }
}
