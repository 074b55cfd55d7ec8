using UnityEngine;

/// <summary>
/// The follow camera: each frame it moves smoothly toward a point behind and above its target and
/// looks at it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;
    public float damping = 2f;

    public void SetTarget(Transform t)
    {
        target = t;
    }

    void Update()
    {
        if (target)
        {
            Vector3 wantedPosition = target.position - target.TransformDirection(Vector3.forward) * distance + Vector3.up * height;
            transform.position = transform.position + (wantedPosition - transform.position) * Mathf.Clamp(damping * Time.deltaTime, 0f, 1f);
            transform.LookAt(target);
        }
    }
}
