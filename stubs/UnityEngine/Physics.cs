// Stand-in for the Unity engine: transforms, cameras, colliders and ray casts. Not the engine and
// no physics: a collider is a box, the unit cube under its transform, and a camera is a plain
// orthographic camera looking along +z, one world unit to one pixel, the screen's centre at its
// position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Transforms build world position, rotation and scale from their parent chain. Cameras map
    /// screen pixels to world points by an offset alone. Raycast tests the ray against each enabled
    /// collider of an active object, one box at a time, and keeps the nearest hit.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return localPosition;
                }
                return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                Vector3 scale = parentTransform.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        /// <summary>
        /// Turns about the transform's own axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = g.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The ray always runs along +z from the pixel's world point and ignores both the camera's
        /// rotation and the given z, unlike Unity, where the ray follows the camera's projection
        /// and facing.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }

        /// <summary>
        /// Only the camera's position is used and its rotation is ignored, unlike Unity.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(position.x - c.x + Screen.width / 2f, position.y - c.y + Screen.height / 2f, position.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(position.x - Screen.width / 2f + c.x, position.y - Screen.height / 2f + c.y, position.z + c.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>
        /// Distance along the ray at which it enters this box, or -1 when it misses or starts
        /// inside.
        /// </summary>
        internal float Entry(Ray ray)
        {
            // The box stays aligned with the world axes whatever the transform's rotation, unlike
            // a Unity BoxCollider, which turns with its object.
            Vector3 centre = transform.position;
            Vector3 half = lossyHalf();
            float[] o = { ray.origin.x - centre.x, ray.origin.y - centre.y, ray.origin.z - centre.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] h = { half.x, half.y, half.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) > h[i])
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0 && near <= far ? near : -1;
        }

        Vector3 lossyHalf()
        {
            Vector3 s = transform.lossyScale;
            return new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2);
        }
    }

    public class WheelCollider : Collider
    {
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        /// <summary>
        /// rpm is a plain writable field here and nothing drives it from torque, unlike Unity,
        /// where it is read-only and set by the simulation.
        /// </summary>
        public float rpm;
    }

    public struct WheelHit
    {
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 centerOfMass;
        public bool isKinematic;
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
        public Collider otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        /// <summary>
        /// The nearest enabled collider of an active object that the ray enters within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            Ray ray = new Ray(origin, direction);
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (GameObject g in GameObject.all)
            {
                if (!g.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in g.components)
                {
                    Collider collider = component as Collider;
                    if (collider == null || !collider.enabled)
                    {
                        continue;
                    }
                    float distance = collider.Entry(ray);
                    if (distance >= 0 && distance <= nearest)
                    {
                        nearest = distance;
                        hitInfo.collider = collider;
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }
}
