using UnityEngine;

public class Mybutton
{
    /// <summary>
    /// True when the ray from the main camera through the mouse position hits that object's
    /// collider first.
    /// </summary>
    public static bool HitChecker(GameObject target)
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        return Physics.Raycast(ray, out hit) && hit.collider.gameObject == target;
    }
}
